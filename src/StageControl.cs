/*
 * Holds every "stage_light"-tagged animation on clip "Take 001" at the frame matching
 * SoundControl.m_time, snapped to 30 fps, and hides child renderers with a small x scale.
 */
using UnityEngine;

public class StageControl : MonoBehaviour {

	public GameObject[] stagesLightObject;
	private SoundControl m_soundParentData;
	private const float FPS = 30f;	// モーター精度（1秒間のコマ数）

	private Animation[] m_anim;
	
	//**************************************************************************
	// Function Name : StageControl::Start
	// Description   : 初期化
	// Parameters    : なし
	// Return Value  : なし
	//--------------------------------------------------------------------------
	
	void Start() {

		stagesLightObject = GameObject.FindGameObjectsWithTag("stage_light");

        if( ReferenceEquals( stagesLightObject , null ) == false ) {
			m_anim = new Animation[ stagesLightObject.Length ]; 
			for ( int i = 0 ; i < stagesLightObject.Length ; ++i ) {
				m_anim[ i ] = stagesLightObject[ i ].GetComponent<Animation>();
				m_anim[ i ].Play( "Take 001" );
				// Speed 0 stops the clip advancing by itself, so Update sets its time each frame.
				m_anim[ i ][ "Take 001" ].speed = 0.0f;
			}
		}

		m_soundParentData = GameObject.FindGameObjectWithTag("sound_parent").gameObject.GetComponent<SoundControl>();

	}

	void Update() {

		if ( stagesLightObject == null ) {
			return;
		}



		for ( int i = 0 ; i < stagesLightObject.Length ; ++i ) {

			// アニメーションを再生中であれば時間調整
			if ( m_anim[ i ].isPlaying ) {
				
				// 経過時間より、アニメーションの時間を調整
				m_anim[ i ][ "Take 001" ].time = m_soundParentData.m_time;
				m_anim[ i ].Play("Take 001");
				
				// フレーム点刻みに変換
				m_anim[ i ][ "Take 001" ].time = Mathf.Floor( m_soundParentData.m_time * FPS ) / FPS;
				m_anim[ i ][ "Take 001" ].speed = 0;
				
				// 小さいStageの表示／非表示を切り替える
				foreach (Renderer r in stagesLightObject[ i ].GetComponentsInChildren<Renderer>())
				{
					// 全ての子オブジェクトのレンダラを取得し有効／無効を切り替える
					if ( r.gameObject.transform.localScale.x <= 0.1f ) {
						// オブジェクトのスケールが小さすぎれば無効にする
						r.enabled = false;
					} else {
						// オブジェクトのスケールが標準的なら有効にする
						r.enabled = true;
					}
				}

			}

		}

	}

}
