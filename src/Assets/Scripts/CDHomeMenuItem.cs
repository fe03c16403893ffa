/*
 * Drives the home menu's rotating disc of five member photos, names and a background. OnDrag turns
 * finger movement into a signed rotation power m_power, and Update, once EnableUpdate(true) has
 * been called, turns that power into the angle m_deg, decays it and slows the disc as it nears a
 * full turn. When a turn completes, m_memberNo steps by one, wrapping within 0..4, and the
 * matching highlight in m_onButtonObj is switched on. PlayAuto sets a large power and a turn count
 * so the disc spins by itself to a chosen member. The class also cycles voice playback through the
 * voices the player has obtained, plays the particle effect and loads textures from asset bundles.
 */
using UnityEngine;

public class CDHomeMenuItem : MonoBehaviour {
	//各情報へのオブジェクトの参照
	public GameObject m_rollParentPhotoObj;
	public GameObject m_rollParentNameObj;
	public GameObject m_rollParentBgObj;
	public GameObject m_rollPhotoObj;
	public GameObject m_rollPhotoObjPool;
	public GameObject m_rollNameObj;
	public GameObject m_rollNameObjPool;
	public GameObject m_rollBGObj;

	//角度と回転の強さ
	public float m_deg;
	public float m_power;
	public float m_prevPower;
	public float m_time=1.0f; //止まるのにかかる時間

	//スピード
	public float m_threshold=1.5f; //Powerの閾値の変化量

	private float m_maxDefaultSpeed=1.2f; //減速中の最大スピード
	private float m_maxSpeed; //減速中の最大スピード

	//各変更角度、スピードの境目の閾値
	private float m_modeChangeDeg=15.0f; //モードチェンジの閾値
	/// <summary>
	/// These thresholds are compared with m_deg in Update: past 300 degrees the speed cap becomes
	/// m_1stSpeed, and past 350 it becomes m_3rdSpeed and a member change is flagged.
	/// </summary>
	private float m_1stChangeDeg=300.0f; //360 から引いた値
	private float m_2ndChangeDeg=350.0f; //360 から引いた値
	private float m_3rdChangeDeg=350.0f; //360 から引いた値
	private float m_1stSpeed=1.5f;
	private float m_2ndSpeed=0.2f;
	private float m_3rdSpeed=0.1f;

	//現在の回転の方向情報
	public enum ROLL_MODE {
		NONE, //静止状態
		CLOCK, //回転時計回り
		REVERSE //回転反時計回り
	}
	/// <summary>
	/// NONE is set while m_deg is within ±15 degrees or beyond ±345 degrees; otherwise the mode
	/// keeps its previous value from frame to frame.
	/// </summary>
	public ROLL_MODE m_mode;

	//現在の回転状態
	public bool m_changeFlag;
	public float m_rotateNum;

	//自動再生かどうか
	public bool m_isAutoPlay;

	//現在のメンバーナンバー
	public int m_memberNo;
	public GameObject[] m_onButtonObj;

	public GameObject[] m_photoObj;
	private float m_discAlpha=1.0f;

	public GameObject[] m_nameObj;
	private float m_nameAlpha=1.0f;
	
	private bool m_isUpdate;
	public GameObject m_effectObj;
	public GameObject m_homeManagerObj;

	private int m_voiceNum;

	// Use this for initialization
	void Start () {
		m_mode=ROLL_MODE.NONE;
		m_changeFlag=false;
		m_isAutoPlay=false;
		m_rotateNum=0.0f;
		m_memberNo=0;
		m_voiceNum=0;

		// Start needs at least five entries in both m_photoObj and m_nameObj; slot 0 is the
		// visible texture and slot 1 the pool.
		m_rollPhotoObj=m_photoObj[0];
		m_rollPhotoObjPool=m_photoObj[1];

		m_rollNameObj=m_nameObj[0];
		m_rollNameObjPool=m_nameObj[1];

		// Every slot is hidden, and then only the current photo and name are shown at full alpha.
		for (int i=0; i<5; i++) {
			m_photoObj[i].GetComponent<UITexture>().alpha=0.0f;
			m_nameObj[i].GetComponent<UITexture>().alpha=0.0f;
		}
		m_rollPhotoObj.GetComponent<UITexture>().alpha=m_discAlpha;
		m_rollNameObj.GetComponent<UITexture>().alpha=m_nameAlpha;
		//イベントの処理を一時的に無効
		m_isUpdate=false;
	}
	
	// Update is called once per frame
	void Update () {
		//メンバー情報を含んだ処理のみUpdateする
		if(m_isUpdate==false){ return; }
		if(m_rollPhotoObj!=null){
			//内部処理時計惑星と反時計回転のどちらかを決定し
			//その情報を元に速度を調整する
			//回転する向きのモードを決定
			float speed=0.0f;
			//一定の角度まで回転したら、モードは無く力をなくしていく状態にする。
			if(m_power>0.0f && m_deg > m_modeChangeDeg){
				m_mode=ROLL_MODE.REVERSE;
			}else if(m_power < 0.0f && m_deg < -m_modeChangeDeg){
				m_mode=ROLL_MODE.CLOCK;
			}else if(m_deg<m_modeChangeDeg && m_deg > -m_modeChangeDeg){
				m_mode=ROLL_MODE.NONE;
			}else if(m_deg>360.0f-m_modeChangeDeg){
				m_mode=ROLL_MODE.NONE;
			}else if(m_deg<-(360.0f-m_modeChangeDeg)){
				m_mode=ROLL_MODE.NONE;
			}

			//回転中は力を減衰させる
			if(m_mode!=ROLL_MODE.NONE){ 			
				// Power moves toward zero by m_threshold per second and snaps to zero once it is
				// within one frame's step; at 60 fps the step is 1.5/60 = 0.025.
				if(m_power<m_threshold*Time.deltaTime && m_power>-m_threshold*Time.deltaTime){
					m_power=0.0f;
				}else if(m_power>0.0f){
					m_power-=m_threshold*Time.deltaTime;
				}else{
					m_power+=m_threshold*Time.deltaTime;
				}
			}
			//値初期化
			m_maxSpeed=m_maxDefaultSpeed;
			//回転させて回転速度調整
			if(m_mode==ROLL_MODE.REVERSE){
				if(m_power>0.0f){
					if(m_deg>m_3rdChangeDeg){
						m_changeFlag=true;
						if(m_isAutoPlay==false){
						m_maxSpeed=m_3rdSpeed;
						}
					}else if(m_deg>m_2ndChangeDeg){	
						if(m_isAutoPlay==false){
						m_maxSpeed=m_2ndSpeed;
						}	
					}else if(m_deg>m_1stChangeDeg){	
						if(m_isAutoPlay==false){
						m_maxSpeed=m_1stSpeed;
						}
					}		
				}			
			}else if(m_mode==ROLL_MODE.CLOCK){
				if(m_power<0.0f){
					if(m_deg<-m_3rdChangeDeg){
						m_changeFlag=true;
						if(m_isAutoPlay==false){
							m_maxSpeed=m_3rdSpeed;
						}
					}else if(m_deg<-m_2ndChangeDeg){	
						if(m_isAutoPlay==false){
							m_maxSpeed=m_2ndSpeed;
						}	
					}else if(m_deg<-m_1stChangeDeg){	
						if(m_isAutoPlay==false){
							m_maxSpeed=m_1stSpeed;
						}
					}		
				}					
			}else{
				//モードが切り替わった瞬間
				if(m_changeFlag==true){
					if(m_deg<=360.0f-m_3rdChangeDeg && m_deg>=-(360.0f-m_3rdChangeDeg) ){
						// Positive power steps the member down and negative power steps it up,
						// wrapping around the five members; for example, member 0 with positive
						// power becomes 4.
						if(m_power>0.0f){
							m_onButtonObj[m_memberNo].SetActive(false);
							m_memberNo-=1;
							if(m_memberNo<0){ m_memberNo+=5; }
							m_onButtonObj[m_memberNo].SetActive(true);
						}else{
							m_onButtonObj[m_memberNo].SetActive(false);
							m_memberNo+=1;
							m_memberNo = m_memberNo  % 5 ;
							m_onButtonObj[m_memberNo].SetActive(true);
						}
						m_changeFlag=false;
						//新しいジャケットに移行し、初期化
						m_deg=0.0f;//角度初期化
						// During auto play each committed change uses up one turn, and the disc
						// stops when m_rotateNum is 1 or less; rotateNum 2 gives two changes.
						if(m_isAutoPlay==true){
							if(m_rotateNum>1){
								m_rotateNum-=1.0f;
							}else{
								//初期化
								m_isAutoPlay=false;
								//強さ初期化
								m_power=0.0f;
							}
						}else{
							//強さ初期化
							m_power=0.0f;
						}
					}else if(m_deg>m_modeChangeDeg){
						m_power=0.1f;
					}else if(m_deg<-m_modeChangeDeg){
						m_power=-0.1f;
					}
				}
			}

			//回転のスピードを決める
			if(m_power>0){
				speed=Mathf.Min(m_maxSpeed,m_power);
			}else{
				speed=Mathf.Max(-m_maxSpeed,m_power);
			}

			//角度
			m_deg+=speed*360.0f*Time.deltaTime/m_time;
			//一定角度回転したら、入れ替える
			if(Mathf.Abs(m_deg)>360.0f){
				//001_10668【CD】回転が止まらない場合がある
				m_changeFlag=true;
				// Zeroing the angle after passing a full turn puts it inside the ±10 band, so the
				// next frame's NONE branch commits the flagged change.
				m_deg=0.0f;//角度初期化
			}
			// C# % keeps the sign, so the angle stays within -360..360 in either direction.
			m_deg%=360.0f;		
			//回転を反映
			m_rollParentPhotoObj.transform.rotation=Quaternion.Euler(new Vector3(0.0f,0.0f,m_deg));
			m_rollParentNameObj.transform.rotation=Quaternion.Euler(new Vector3(0.0f,0.0f,m_deg));
			m_rollParentBgObj.transform.rotation=Quaternion.Euler(new Vector3(0.0f,0.0f,m_deg));
		}

	}

	private void OnPress (bool isDown)
	{
		// Presses are ignored while the tutorial's PhotoButtonFlag is set; only press-down reaches
		// HomeMenuManager.OnCD.
		if (TutorialProcess.Instance.PhotoButtonFlag) {
			return;
		}

		if (isDown == true) {
					m_homeManagerObj.GetComponent<HomeMenuManager>().OnCD();
				}
	}

	/// <summary>
	/// Drags are ignored while a change is pending or auto play runs; a movement shorter than 2
	/// units zeroes the power instead.
	/// </summary>
	void OnDrag(Vector2 delta){
		//自動再生中と回転モードが切り替わっているときは何もできない
		if(m_changeFlag!=false || m_isAutoPlay!=false){ return; }
		//最低限の反応
		if (Vector2.Distance(delta, new Vector2(0, 0)) >= 2.0f)
		{
			//タップの位置を得るため
			Vector2 pos;
			float px=-182;//タップする位置の相対座標を現在のUI描画に対応させるための補正値
			Vector3 optPos=Input.mousePosition;
			// The pointer position is taken relative to the screen centre, and px shifts the
			// horizontal comparison below.
			pos = new Vector2(optPos.x - Screen.width/2f, Input.mousePosition.y - Screen.height/2f);

			//エフェクトの再生
			if (Vector2.Distance(delta, Vector2.zero) > 30.0f)
			{
				// Only fast drags, longer than 30 units per event, restart the particle effect.
				m_effectObj.SetActive(true);
				m_effectObj.GetComponent<ParticleSystem>().Clear();
				m_effectObj.GetComponent<ParticleSystem>().Play();
			}
		
			//ドラッグの長軸返りちの値を折算し、その値からかかる力を変化させ、回転速度を調整する
			if(Mathf.Abs(delta.x)>Mathf.Abs(delta.y)){
				//タップした場所が写真よりも上方
				if(pos.y >= m_rollPhotoObj.transform.position.y){
					// For a mostly horizontal drag, the direction of push flips depending on
					// whether the pointer is above or below the photo, so the disc follows the
					// finger around its centre. Each event adds 0.02 times the drag length; a
					// delta of (10,0) gives 0.2.
					if(delta.x<=0){
						m_power += 0.02f*Vector2.Distance(delta, new Vector2(0, 0));
					}else{
						m_power -= 0.02f*Vector2.Distance(delta, new Vector2(0, 0));
					}			
				}else{
					if(delta.x<=0){
						m_power-= 0.02f*Vector2.Distance(delta, new Vector2(0, 0));
					}else{
						m_power+= 0.02f*Vector2.Distance(delta, new Vector2(0, 0));
					}
				}
			}else{
				//タップした場所が写真よりも左方
				if(pos.x-px <= m_rollPhotoObj.transform.position.x){
					if(delta.y<=0){
						m_power += 0.02f*Vector2.Distance(delta, new Vector2(0, 0));
					}else{
						m_power -= 0.02f*Vector2.Distance(delta, new Vector2(0, 0));
					}			
				}else{
					if(delta.y<=0){
						m_power -= 0.02f*Vector2.Distance(delta, new Vector2(0, 0));
					}else{
						m_power += 0.02f*Vector2.Distance(delta, new Vector2(0, 0));
					}
				}
			}
		}else{
			m_power=0.0f;
		}
	}

	//トップ画面でのOnClickではここに引数を入れてね
	public void PlayAuto(int num){
		//再生中はそのまま。無視
		if(m_isAutoPlay==true){ return; }

		// Buttons number members from 1, and memberNo counts from 0.
		num-=1;//ナンバーの調整。デフォルトのナンバー設定だと使いづらいので、00からのナンバーにするため

		//右向きならば正回転
		if(m_memberNo<num){
			if(Mathf.Abs(m_memberNo-num)<=2){
				m_power=-100.0f;
				m_isAutoPlay=true;
				m_rotateNum=Mathf.Abs(m_memberNo-num);
			}else{
				m_power=100.0f;
				m_isAutoPlay=true;
				m_rotateNum=5-Mathf.Abs(m_memberNo-num);
			}	
			
			m_effectObj.SetActive(true);
			m_effectObj.GetComponent<ParticleSystem>().Clear();
			m_effectObj.GetComponent<ParticleSystem>().Play();
		}else if(m_memberNo>num){
			if(Mathf.Abs(m_memberNo-num)<=2){
				m_power=100.0f;
				m_isAutoPlay=true;
				m_rotateNum=Mathf.Abs(m_memberNo-num);
			}else{
				m_power=-100.0f;
				m_isAutoPlay=true;
				m_rotateNum=5-Mathf.Abs(m_memberNo-num);
			}
			
			m_effectObj.SetActive(true);
			m_effectObj.GetComponent<ParticleSystem>().Clear();
			m_effectObj.GetComponent<ParticleSystem>().Play();
		}
	}

	//情報を読み込んだら処理を始める
	public void EnableUpdate(bool isUpdate){
		m_isUpdate=isUpdate;
	}

	public void PlayVoice(){

		int member = GameStateManager.g_oshimenId;
		// int.MinValue marks "nothing found", which the voice < 0 checks below test for.
		int voice  = int.MinValue;
		if (HomeMenu_NW_Manager.GetInst ().IsAccessEnd ()) {
			stZukanVoiceInfo[] voiceMemberList = HomeMenu_NW_Manager.GetInst ().GetVoiceList ();
						// The search resumes from m_voiceNum and takes the first obtained voice;
						// after a pick, m_voiceNum points just past it so the next call continues
						// from there.
						for (int i = m_voiceNum; i < voiceMemberList.Length; i++) {
								if (voiceMemberList [i].m_bGet) {
										voice = voiceMemberList [i].m_voiceID;
										m_voiceNum = i + 1;
										break;
								}
			m_voiceNum = i;
						}
			//最後までいったらリセット
			if (voice < 0) {
				m_voiceNum = 0;
				for (int i = 0; i < voiceMemberList.Length; i++){
					if(voiceMemberList[i].m_bGet){
						voice = voiceMemberList[i].m_voiceID;
						m_voiceNum = i + 1;
						break;
					}

			m_voiceNum = i;
				}
			}
			//最後のを再生し終える
			if (voice < 0) {
				voice = 0;
				m_voiceNum=1;
			}
		} else {
			voice = 0;
			m_voiceNum=1;
		}
		SoundManager.Instance.PlayVO(member, voice);
	}


	public void PlayParticle(){
		m_effectObj.SetActive (true);
		m_effectObj.GetComponent<ParticleSystem> ().Clear ();
		m_effectObj.GetComponent<ParticleSystem> ().Play ();
	}

	//ユニット情報を読み込む
	public void LoadUnitData(){
		// Each call adds new AttachAssetBundleTexture components: one for the background and one
		// for photo slot 0 of the current favourite member.
		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( m_rollBGObj.GetComponent<UITexture>(),DataBase.GetDiscBGAdress(1),true);	
		//写真を読み込む
		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( m_photoObj[0].GetComponent<UITexture>(), DataBase.GetDiscMemberAdress(GameStateManager.g_oshimenId,1),true);
	}

	//ロードするメンバーを指定
	public void LoadUnitData(int member,int photo){
		// Same as above, except the member and photo are chosen by the caller instead of
		// g_oshimenId and photo 1.
		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( m_rollBGObj.GetComponent<UITexture>(),DataBase.GetDiscBGAdress(1),true);	
		//写真を読み込む
		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( m_photoObj[0].GetComponent<UITexture>(), DataBase.GetDiscMemberAdress(member,photo),true);
	}
}
