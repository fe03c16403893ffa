/*
 * Drives every object tagged "model" from the song clock instead of letting its animation run
 * freely, and keeps accessory head nodes locked to their characters' head nodes. Start collects
 * the models, plays "Take 001" on each and keeps its AnimationState. Update sets each state's time
 * from SoundControl.m_time. LateUpdate follows the head/accessory pairs that CharacterCreate
 * registers in GameStateManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterControl : MonoBehaviour {
	
	private const float m_baseBpm = 148;
	
	private int m_scShotNum;
	public bool m_scCheck;
		
	public Color m_DiffuseColor = Color.white;
	public Color m_AmbientColor = Color.white;
	
	private GameObject[] m_modelsObject;
	private SoundControl m_soundData;
	
    private float m_characterMoveY;
    private float m_characterBaseY;
    private bool m_moveChackFlag;
	
	private AnimationState[] m_modelsAnimState;
   
    void Start(){
		m_scShotNum = 0;
		m_scCheck = false;
		
		m_modelsObject = GameObject.FindGameObjectsWithTag("model");
		m_soundData = GameObject.FindGameObjectWithTag("sound_parent").GetComponent<SoundControl>();

        m_characterMoveY = 0.0f;
        m_characterBaseY = 0.0f;
        m_moveChackFlag = false;

		// 各アニメーションのステートを取得
		m_modelsAnimState = new AnimationState[m_modelsObject.Length];
		for(int i = 0; i < m_modelsObject.Length; i++) {
			Animation m_anim = m_modelsObject[i].animation;
			m_anim.Play("Take 001");
			m_modelsAnimState[i] = m_anim["Take 001"];
		}
	}

	void Update(){
		// 各キャラクターのアニメーションを曲の再生時間に合わせる
		for(int i = 0; i < m_modelsObject.Length; i++) {
			Animation m_anim = m_modelsObject[i].animation;
			if (m_anim.isPlaying) {
				AnimationState a = m_modelsAnimState[i];
			    switch(GameStateManager.g_LiveData.motionType) {
			    case 0:
				    a.time = m_soundData.m_time;
				    break;
			    default:
				    // Non-zero motion types rescale by motionSpeed over the 148 base. At m_time 10
				    // and motionSpeed 74, the clip time is 10 * 74 / 148 = 5. Looping wraps the
				    // time past the clip's end.
				    a.time = m_soundData.m_time * GameStateManager.g_LiveData.motionSpeed / m_baseBpm;
				    m_anim.wrapMode = WrapMode.Loop;
				    break;
				}
			    // A speed of zero stops Unity from advancing the clip itself, so only the assigned
			    // time moves it.
			    a.speed = 0.0f;
			}
			
			// The vertical offset holds only in frames where SetMoveY was called before this
			// Update, because the flag is cleared after the loop. Otherwise this object goes back
			// to the origin.
			if(m_moveChackFlag){
				gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, m_characterMoveY, gameObject.transform.localPosition.z);
			}else{
				gameObject.transform.localPosition = Vector3.zero;
				m_characterMoveY = 0.0f;
			}
		}
        m_moveChackFlag = false;
	}

    public void LateUpdate()
    {
		foreach( List<GameObject> objPair in GameStateManager.lsLiveMemberHeadAccPair ) {
			// An entry needs both a head node at index 0 and an accessory node at index 1; shorter
			// entries are skipped.
			if( 2 > objPair.Count ) continue;
			
			GameObject headNode = objPair[0];
			GameObject accNode = objPair[1];
			accNode.transform.localPosition = headNode.transform.localPosition;
			accNode.transform.localRotation = headNode.transform.localRotation;
			
        }
    }

    public void ResetPositionY() {
		 foreach(GameObject obj in m_modelsObject) {
                 // m_characterBaseY is only ever set to 0 in this class, so every model drops to
                 // local Y 0.
                 obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, m_characterBaseY, obj.transform.localPosition.z);
         }
    }

    public void SetMoveY(float moveY) {
        m_characterMoveY = moveY;
        m_moveChackFlag = true;
    }
}
