/*
 * Spins this object about Z in step with the song clock read from the sound_parent object's
 * SoundControl. Each frame the elapsed sound time is added to a phase counter, and one period from
 * the shared oneRotateTime table turns 180 degrees. m_hanCheck adds a further 180 on alternate
 * periods, so two periods make a full turn. The table index lives in the shared GameStateManager
 * settings and is advanced here when its change time passes.
 */
using UnityEngine;

public class RotationRhythmListener : MonoBehaviour {
	const float ONE_ROTATE = 180;				//一回転は角度のなかで一周は180度
	public bool m_reverseCheck;					//逆向きの回転にしたい場合、これにチェックを入れる。
	private SoundControl m_soundData; 	//サウンドのデータを取ってくるクラス
	private float m_prevSoundTime;				//前のフレームのサウンドの時間
	private float m_nowRotate;					//回転の状態がどれぐらいの時間かを此処ない持つ
	private bool m_hanCheck;					//「回転」の半分の時true,それ以外false

	// Use this for initialization
	void Start () {
		m_soundData = GameObject.FindGameObjectWithTag("sound_parent").GetComponent<SoundControl>();
		m_prevSoundTime = 0;

		m_hanCheck = true;
	}
	
	// Update is called once per frame
	void Update () {
		//今どんな時間帯か
		float soundTime = m_soundData.m_time + GameStateManager.g_rhythmDefaultSetting.hoseiNum;	

		//oneRotateElementの要素数以下かつ、oneRotateChangeTimeの場所が現在暖かを超えていたら次の要素番号に移行
		if (GameStateManager.g_rhythmDefaultSetting.oneRotateElement <= (GameStateManager.g_rhythmDefaultSetting.oneRotateTime.Length - 2) && GameStateManager.g_rhythmDefaultSetting.oneRotateChangeTime[GameStateManager.g_rhythmDefaultSetting.oneRotateElement] < soundTime) {
			// Advances at most one entry per frame, and only while the index is at most Length -
			// 2, so the incremented index stays inside oneRotateTime.
			GameStateManager.g_rhythmDefaultSetting.oneRotateElement++;
		}

		if (0f < (soundTime + GameStateManager.g_rhythmDefaultSetting.oneRotateTime[GameStateManager.g_rhythmDefaultSetting.oneRotateElement])) {										//そもそもの描画開始地点前で実行してはいけない処理をスルーする
			m_nowRotate += soundTime - m_prevSoundTime;																	//前のサウンドタイムから増えた分を回転分だけ足す

			//一周分した時の条件分岐
			if (GameStateManager.g_rhythmDefaultSetting.oneRotateTime[GameStateManager.g_rhythmDefaultSetting.oneRotateElement] <= m_nowRotate) {
				// Only one period is removed per frame; crossing it flips which half-turn is
				// drawn.
				m_nowRotate -= GameStateManager.g_rhythmDefaultSetting.oneRotateTime[GameStateManager.g_rhythmDefaultSetting.oneRotateElement];

				if (m_hanCheck) {
					m_hanCheck = false;
				} else {
					m_hanCheck = true;
				}
			}

			float rotatePer = m_nowRotate / GameStateManager.g_rhythmDefaultSetting.oneRotateTime[GameStateManager.g_rhythmDefaultSetting.oneRotateElement];	//初期値の回転の割合
			float rotateTime = ONE_ROTATE * rotatePer;													//初期値に実際に足す角度


			// E.g. period 2, m_nowRotate 0.5, m_hanCheck true: 45 + 180 = 225 degrees, or 180 -
			// 225 = -45 when reversed.
			if (m_hanCheck) {
				rotateTime += ONE_ROTATE;
			}

			//マスクを後ろ向きに回転させるか逆向きに回転させるか
			if (m_reverseCheck) {
				transform.localRotation = Quaternion.Euler (0, 0, ONE_ROTATE - rotateTime);	//指定された角度にする
			} else {
				transform.localRotation = Quaternion.Euler (0, 0, rotateTime);	//指定された角度にする
			}

			m_prevSoundTime = soundTime;
		}
	}
}
