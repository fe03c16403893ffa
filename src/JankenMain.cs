using UnityEngine;
using System;

/// <summary>
/// State shared between frames lives in m_step, m_result, the star counters and the m_model* flags.
/// Those flags are declared near the end of the class but are read at the top of Update.
/// </summary>
public class JankenMain : MonoBehaviour {

	public float cAppearPodCharaWaitTime = 0.8f;	// 編成チャレンジのポッド見せるのに次の画像を出すまでの待ち秒数
	/// <summary>
	/// Delay between each pod star lighting up in enWait_StarPod_result1; with 0.25 and six stars,
	/// the count-up takes 1.5 seconds.
	/// </summary>
	public float cCountUpStarBase = 0.25f;			// 星を出すまでの秒数
	/// <summary>
	/// One-off pause in enWait_StarPod_result0_5, after the first pod animation and before the
	/// per-star count-up starts.
	/// </summary>
	public float cCountUpStarFarst = 1.20f;
	public float cDeteilWaitTime = 2.8f;		// デティールを表示するまでのタメの時間
	/// <summary>
	/// Overwritten with m_result.m_battleTime after every judgement, so the Inspector value is only
	/// the starting value; it is the time limit and gauge length for the koubou input.
	/// </summary>
	public	float	cKoubouWaitTime = 1.0f;			// 攻防戦で待つ時間
	/// <summary>
	/// Used by enWait_KoubouMiss as the time the timeout gauge stays up before the koubou UI slides
	/// out.
	/// </summary>
	public	float	cKoubouNoInputWaitTime = 2.5f;	// 攻防戦タイムアップ後、結果を表示するまでの時間
	/// <summary>
	/// Used only by enWait_Draw, as the pause before JankenContinue restarts the hand choice.
	/// </summary>
	public	float	cResultDrawWaitTime = 1.0f;		// 結果画面のあいこが付いた後に、ポッドの加算をスタートするまでのウエイト
	/// <summary>
	/// Spacing between successive StarAnimation calls, both when stars are gained and when they are
	/// played back in reverse.
	/// </summary>
	public	float	cStarAnimationInterval = 0.2f;	// 星のアニメーション次のアニメーションに移行するまでの時間

	/// <summary>
	/// Replaced wholesale by each network result getter (judge, battle, stop), so fields read later
	/// always come from the most recent response.
	/// </summary>
	StJankenInfo m_result = new StJankenInfo();		// 総合結果
	// キャライメージ
	int charangerMaxNum = 3;	// const

	/// <summary>
	/// Set in enWait_KoubouStop and read later: by the star count, by enWait_WinLose routing, by
	/// the stone number passed to the continue popup and by tracking in enWait_JankenContinueWait.
	/// </summary>
	KoubouJadge m_koubouJadge = KoubouJadge.None;

	/// <summary>
	/// Cap for m_StarCount. When the pod count-up reaches it, the center pod switches to its last
	/// sprite.
	/// </summary>
	private const int	m_StarCountMax = 10;


	//---------INSPECTOR---------
	public bool m_isDebugKoubouForceSuccess = false;
	/// <summary>
	/// True only on the first run on a device, when PlayerPrefs has no "JANKEN" key; Start writes
	/// the key at once, so the tutorial shows only once.
	/// </summary>
	private bool m_IsTutorial = false;
	public GameObject[] m_ShuffleCharacter;							// じゃんけんキャラ選択
	public GameObject m_titleObject;								// マッチ情報を表示させる親のゲームオブジェクト
	public GameObject m_titleSprite;								// マッチ情報を表示させる親のゲームオブジェクト
	public GameObject m_matchInfoObject;							// マッチ情報を表示させる親のゲームオブジェクト
	public GameObject[] m_matchInfoNumber;							// マッチ情報の勝利のアニメーション
	public UISprite m_matchInfoWinCount;							// マッチ情報の勝利数
	public GameObject m_jankenPlayer;								// じゃんけんキャラ用
	public GameObject m_JankenFaceTexture;							// じゃんけんキャラフェイス
	public GameObject m_JankenRestartFaceTexture;					// じゃんけんキャラフェイス（勝負続行時）
	public GameObject m_JankenNameTexture;							// じゃんけんキャラ名前
	public GameObject m_JankenRestartNameTexture;					// じゃんけんキャラ名前（勝負続行時）
	public GameObject m_KoubouCharaFace;							// 攻防戦キャラ用
	public GameObject[] m_ActiveOff;								// 何も出ていない状態にするボタン郡
	public GameObject[] m_JankenHandButtons;						// 手ボタンたち
	public GameObject[] m_JankenHandButtonsEffect;					// 手ボタンたちのエフェクト
	public GameObject[] m_KoubouButtons;							// 攻撃防御ボタンたち
	/// <summary>
	/// Chosen at random (0 or 1) at each koubou start; GetKoubouType treats the button at this
	/// index as Defense and the other as Attack.
	/// </summary>
	int m_KoubouDefenseIndex;										// 攻撃防御どっちが防御か
	/// <summary>
	/// Pod stars, indexed by m_starpodCount during the count-up; up to m_StarCountMax entries are
	/// touched.
	/// </summary>
	public GameObject[] m_WinStars;
	public GameObject m_podApperChara;
	public GameObject m_podApperStand;
	public GameObject m_Common;
	public GameObject m_WhiteBeta;
	/// <summary>
	/// Only entries 0, 1 and 2 are used; they are the three call-out texts that m_JanText,
	/// m_KenText and m_PonText point at.
	/// </summary>
	public GameObject[] m_AiKodeSyoText;
	public GameObject m_JankenUI;
	public GameObject m_JankenUI_AnimCnt;
	public GameObject m_JankenFirstUI;								// 初回じゃんけんUI要素
	public GameObject m_JankenTefudaUI;								// 手札UI要素
	public GameObject m_JankenBG;									// じゃんけんBGオブジェクトID
	public GameObject m_KoubouUI;
	public GameObject m_WinLoseUI;
	public GameObject m_WinNumSprite;
	public GameObject m_StarPodUI;
	public GameObject m_StarPodUI_result1;
	public GameObject m_StarPodUI_result2;
	public GameObject[] m_StarButtonUI;
	public GameObject m_stoneNumObject;
	public GameObject m_useStoneNumObject;
	public GameObject m_ProgressBar;
	public GameObject m_ProgressBarForeground;
	public GameObject m_CenterPod;

	public GameObject m_charaDeteilPref;
	public GameObject m_CharaGetDirection;

	public GameObject m_enemyHand;
	public GameObject m_enemyAnimationHand;

	public GameObject m_WinTexture;
	public GameObject m_DrawTexture;
	public GameObject m_LoseTexture;
	public GameObject m_PerfectTexture;
	public GameObject m_StarUI;
	/// <summary>
	/// Star-gain icons indexed 0 to 9 by StarAnimation, each with its own clip.
	/// </summary>
	public GameObject[] m_StarGet;
	/// <summary>
	/// Adds up over every round played in the scene and is reset only in Start, so stars carry over
	/// when the player continues; capped at m_StarCountMax.
	/// </summary>
	private int m_StarCount = 0;								// 獲得スター数
	/// <summary>
	/// How many of m_StarCount have already been animated; when it is below m_StarCount, stars
	/// still need animating. It is reset to 0 before the reverse star playback.
	/// </summary>
	private int m_StarAnimCount = 0;							// アニメーションが終了した数

	public UILabel m_centerCharaName;
	public UISprite m_centerCharaAttr;
	public GameObject m_modelObject;


	//---------MEMBER---------
	private GameObject m_pushedJunkenButton = null;				// じゃんけん手ボタン
	/// <summary>
	/// Stays null unless PushKoubou ran during enWait_KoubouWait; a later tap overwrites an earlier
	/// one.
	/// </summary>
	private GameObject m_pushedKoubouButton = null;				// 攻防入力ボタン
	/// <summary>
	/// Starts at enScore because that is the first enum member, so the first Update sends the score
	/// request.
	/// </summary>
	private JankenState m_step;
	/// <summary>
	/// Last result-screen button pressed. It is cleared whenever a screen that reads it is
	/// (re)entered, so stale presses are not acted on.
	/// </summary>
	private ResultButton m_resultButton = ResultButton.enNone;
	/// <summary>
	/// Set by PressReturn and consumed only in enWait_Deteil; cleared again when the detail window
	/// has closed.
	/// </summary>
	private bool m_pressReturn = false;
	/// <summary>
	/// Declaration order matters only for the default value: enScore, the first member, is the
	/// start state.
	/// </summary>
	private enum JankenState
	{
		enScore,
		enInit,
		enWait_Tutorial,
		enWait_ImageLoad,
		enWait_Title,
		enWait_MatchInfo,
		enWait_JankenStart,
		enWait_JankenContinue,
		enWait_JankenContinueWait,
		enWait_PushHand,
		// これ以降は押したタイミンクの処理
		enWait_Jadge,
		enWait_Anim_Pon,
		enWait_KoubouStart,
		enWait_KoubouWait,
		enWait_KoubouMiss,
		enWait_KoubouStop,
		enWait_StarGet,
		enWait_StarAnim,
		enWait_WinLose,
		enWait_Draw,

		enWait_StarPod_result0,
		enWait_StarPod_result0_5,
		enWait_StarPod_result1,
		enWait_StarPod_result1_5,
		enWait_StarPod_result2,
		enWait_StarPod_result2_5,
		enWait_StarPod_result_NewMember,
		enWait_StarPod_result_WaitNewMember,
		enWait_StarPod_result3,	
		enWait_Deteil,
		enWait_Deteil_CloseWait,
		enWait_ReveseChara,
		enWait_Continue,
		enWait_ReveseStarAnim,
		enWait_Revese,
		enWait_End,

		enWait_SendMail,
	}
	private enum ResultButton
	{
		enNone,
		enOK,
		enStop,
		enNext,
		enDetail,
	}

	/// <summary>
	/// Chooses the "Sho" sound instead of "Pon" in enWait_Jadge; set by JankenContinue, true only
	/// for the restart that follows a drawn hand.
	/// </summary>
	private bool m_isAikode = false;

	// -----
	private int m_starpodCount = 0;
	/// <summary>
	/// Accumulates time in the pod-star states; reset whenever a step or a star fires.
	/// </summary>
	private float m_starpodTimer = 0.0f;
	private float m_apperCharaWaitTimer = 0.0f;
	/// <summary>
	/// General-purpose timer shared by the koubou, star and draw states; each state that uses it
	/// resets it on entry or on every step.
	/// </summary>
	private float m_stateTimer = 0.0f;

	/// <summary>
	/// These three alias m_AiKodeSyoText[0..2]; they are reassigned in Start, JankenStart and
	/// JankenContinue before use.
	/// </summary>
	private GameObject m_JanText;
	private GameObject m_KenText;
	private GameObject m_PonText;
	/// <summary>
	/// Hidden clones of m_DrawTexture, used only as texture holders; enWait_KoubouStop copies one
	/// of their textures back into m_DrawTexture.
	/// </summary>
	private GameObject m_DrawAttackIllust;
	private GameObject m_DrawDefenseIllust;
	private GameObject m_DrawMissIllust;

	/// <summary>
	/// Hides the common, janken and koubou UI until the network flow reaches the title. It also
	/// resets the star counters, which nothing else resets apart from the reverse playback.
	/// </summary>
	void Start()
	{
		m_Common.SetActive( false );
		m_JankenUI.SetActive( false );
		m_KoubouUI.SetActive( false );
		m_JanText = m_AiKodeSyoText[0];
		m_KenText = m_AiKodeSyoText[1];
		m_PonText = m_AiKodeSyoText[2];

		m_StarCount = 0;
		m_StarAnimCount = 0;

		m_isAikode = false;
		// The first launch sets the tutorial flag and writes the key in the same call, so an
		// interrupted tutorial is not shown again.
		if( !PlayerPrefs.HasKey( "JANKEN"))
		{
			m_IsTutorial = true;
			PlayerPrefs.SetInt("JANKEN",1 );
		}

		m_CharaGetDirection.SetActive(false);
	}

	/// <summary>
	/// Releases model asset bundle data loaded for the reward model when the scene object goes
	/// away.
	/// </summary>
	void OnDestroy()
	{
		AssetBundleCtrl.sInstance.UnloadModelData();
	}

	/// <summary>
	/// 挑戦相手の設定
	/// </summary>
	void SetVsMember()
	{
		// 相手情報汁取得
		stJankenVsMemberInfo info = JankenGacha_NW_Manager.GetInst().GetVSMember();

		// ユニットショップのGetCharacterFaceOfKindを移植
		bool bPRIDELOR  = false;
		bool bALBETOR  = false;
		bool bTELREVIO  = false;
		bool bTELNORA  = false;
		// Exactly one of the four group flags ends up true; an unmatched group falls back to the
		// PRIDELOR flag.
		switch ( GameStateManager.g_selectedGroup )
		{
		case SELECTED_GROUP.SELECTED_GROUP_PRIDELOR: bPRIDELOR = true;  bALBETOR = false; bTELREVIO = false; bTELNORA = false; break;
		case SELECTED_GROUP.SELECTED_GROUP_ALBETOR: bPRIDELOR = false; bALBETOR = true;  bTELREVIO = false; bTELNORA = false; break;
		case SELECTED_GROUP.SELECTED_GROUP_TELREVIO: bPRIDELOR = false; bALBETOR = false; bTELREVIO = true;  bTELNORA = false; break;
		case SELECTED_GROUP.SELECTED_GROUP_TELNORA: bPRIDELOR = false; bALBETOR = false; bTELREVIO = false; bTELNORA = true;  break;
		default               : bPRIDELOR = true;  bALBETOR = false; bTELREVIO = false; bTELNORA = false; break;
		}
		// Loads the opponent face into the koubou character texture from the info returned by
		// GetVSMember; this needs the access started in enWait_Tutorial or enInit to have
		// finished.
		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( m_KoubouCharaFace.GetComponent<UITexture>(), DataBase.GetCharacterFace( info.m_memberID, info.m_kind, info.m_Accessery, info.m_rarelity, bPRIDELOR, bALBETOR, bTELREVIO, bTELNORA ), true );
		// ----

		int plusArray = 0;				// 配列の添え字にプラスする数値
		int plusArrayForKoubou = 0;		// 攻防チャラ専用のプラス
		// No default case, so an unmatched group keeps both offsets at 0 and uses the first index
		// block.
		switch ( GameStateManager.g_selectedGroup )
		{
		case SELECTED_GROUP.SELECTED_GROUP_PRIDELOR: plusArray = 0;     plusArrayForKoubou = 0; break;
		case SELECTED_GROUP.SELECTED_GROUP_ALBETOR: plusArray = 5;     plusArrayForKoubou = 3; break;
		case SELECTED_GROUP.SELECTED_GROUP_TELREVIO: plusArray = 10;    plusArrayForKoubou = 6; break;
		case SELECTED_GROUP.SELECTED_GROUP_TELNORA: plusArray = 15;    plusArrayForKoubou = 9; break;
		}
		
		// ゲットキャラ
		int charangerNo = UnityEngine.Random.Range( 1 + plusArray, charangerMaxNum + plusArray + 1 );
		// Random.Range with ints excludes its upper bound. For ALBETOR, plusArray 5 gives Range(6,
		// 9), so charangerNo is 6, 7 or 8; the same number picks the win, lose and perfect images.
		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( m_WinTexture.GetComponent<UITexture>(), DataBase.GetJankenWin( charangerNo ), true );
		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( m_LoseTexture.GetComponent<UITexture>(), DataBase.GetJankenLose( charangerNo ), true );
		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( m_PerfectTexture.GetComponent<UITexture>(), DataBase.GetJankenWin( charangerNo ), true );
		// 攻防
		int koubouCharangerNo = UnityEngine.Random.Range( 1 + plusArrayForKoubou, charangerMaxNum + plusArrayForKoubou + 1 );
		// For the koubou range, ALBETOR gives Range(4, 7), so koubouCharangerNo is 4, 5 or 6; the
		// defense and miss images use it, while the attack image uses charangerNo.
		m_DrawAttackIllust = Instantiate( m_DrawTexture ) as GameObject;
		m_DrawDefenseIllust = Instantiate( m_DrawTexture ) as GameObject;
		m_DrawMissIllust = Instantiate( m_DrawTexture ) as GameObject;
		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( m_DrawAttackIllust.GetComponent<UITexture>(), DataBase.GetJankenDrawAttack( charangerNo ), true );
		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( m_DrawDefenseIllust.GetComponent<UITexture>(), DataBase.GetJankenDrawDefense( koubouCharangerNo ), true );
		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( m_DrawMissIllust.GetComponent<UITexture>(), DataBase.GetJankenDrawMiss( koubouCharangerNo ), true );
		// The clones stay inactive; only their mainTexture is read, in enWait_KoubouStop.
		m_DrawAttackIllust.SetActive( false );
		m_DrawDefenseIllust.SetActive( false );
		m_DrawMissIllust.SetActive( false );
	}


	/// <summary>
	/// The model block runs before the state switch on every frame. Its first four branches are
	/// exclusive (else-if), so each frame advances at most one model phase; the fade-out check runs
	/// in addition.
	/// </summary>
	void Update()
	{
		// 表示準備
		if (m_modelLoadStartFlag) {
			// Consumed one frame after ResultStart sets it. The model starts loading at scale 1.0
			// and is parked off-screen at once, so nothing shows before the pod sequence asks for
			// it.
			m_modelLoadStartFlag = false;
			m_modelObject.GetComponent<ModelObjectManager>().SetModelNum( m_modelParam.id, m_modelParam.kind , m_modelParam.accessory, 1.0f );
			HideMemberModel();
			m_modelLoadFlag = true;
		}
		// 読み込み完了→表示
		else if (m_modelLoadFlag && m_modelShowFlag) {
			// Uses wall-clock DateTime, not Time.deltaTime. The model appears MODEL_SHOW_WAIT_TIME
			// seconds after enWait_StarPod_result1 set m_modelShowFlag, and only if loading has
			// been started.
			TimeSpan ts = DateTime.Now - m_modelWaitStartTime;
			float ms = (float)ts.TotalSeconds;
			if (m_modelShowFlag && ms >= MODEL_SHOW_WAIT_TIME) {
				m_modelLoadFlag = false;
				m_modelShowFlag = false;
				m_modelObject.GetComponent<HomeModelItem>().SetSize(1000.0f);
				Vector3 standposChange = m_podApperStand.transform.localPosition;
				// Places the model relative to the stand texture. A stand at (100, 50) gives
				// ((100)*0.55, (50+109)*0.55, 100) = (55, 87.45, 100); m_modelPos keeps this for
				// later resets.
				float modelX = standposChange.x * 0.55f;
				float modelY = (m_podApperStand.transform.localPosition.y + 109.0f) * 0.55f;
				m_modelPos = new Vector3(modelX, modelY, 100.0f);
				m_modelObject.GetComponent<HomeModelItem>().SetModelPos( m_modelPos );
				m_modelShowedFlag = true;
			}
		}
		// 表示直後
		else if (m_modelShowedFlag) {
			// Waits until ModelObjectManager stops loading, then plays the e_AISATU motion once.
			// m_modelMotionFlag lets enWait_StarPod_result2_5 notice when that motion has
			// finished.
			if (!m_modelObject.GetComponent<ModelObjectManager>().IsModelLoading()) {
				m_modelShowedFlag = false;
				m_modelMotionType = ModelObjectManager.MODELANIMATIONTYPE.e_AISATU;
				m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(m_modelMotionType);
				m_modelMotionFlag = true;
			}
		}
		// ループモーション
		else if (m_modelLoopFlag && !m_modelObject.GetComponent<ModelObjectManager>().IsModelLoading()) {
			// Idle loop: a new motion is picked only when both the model animation and the voice
			// have stopped. After e_HURAHURA comes e_AISATU or e_JUMP at random; after anything
			// else comes e_HURAHURA.
			bool isModelPlaying = m_modelObject.GetComponent<ModelObjectManager>().m_modelIsPlaying;
			bool isVoicePlaying = SoundManager.Instance.IsPlayingVO();
			if (!isModelPlaying && !isVoicePlaying) {
				if (m_modelMotionType == ModelObjectManager.MODELANIMATIONTYPE.e_HURAHURA) {
					int rand = UnityEngine.Random.Range(0, 2);
					if (rand == 0) {
						m_modelMotionType = ModelObjectManager.MODELANIMATIONTYPE.e_AISATU;
					}
					else if (rand == 1) {
						m_modelMotionType = ModelObjectManager.MODELANIMATIONTYPE.e_JUMP;
					}
				}
				else {
					m_modelMotionType = ModelObjectManager.MODELANIMATIONTYPE.e_HURAHURA;
				}
				m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(m_modelMotionType);
			}
		}

		// フェードアウト
		if (m_modelFadeoutFlag) {
			// Progress is elapsed seconds over MODEL_FADEOUT_TIME, clamped to 1. At 0.25 s
			// progress is 0.5, so the scale is Lerp(1000, 1, 0.5) = 500.5 and the model has risen
			// 328*0.55*0.5 = 90.2 units.
			TimeSpan ts = DateTime.Now - m_modelFadeoutStartTime;
			m_modelFadeoutProgress = (float)ts.TotalSeconds / MODEL_FADEOUT_TIME;
			if (m_modelFadeoutProgress >= 1.0f) {
				m_modelFadeoutProgress = 1.0f;
				m_modelFadeoutFlag = false;
			}
			// スケール増加
			float scale = Mathf.Lerp(1000.0f, MODEL_FADEOUT_SCALE, m_modelFadeoutProgress);
			m_modelObject.GetComponent<HomeModelItem>().SetSize(scale);
			// 座標移動
			float modelY = Mathf.Lerp(m_modelPos.y, m_modelPos.y + MODEL_FADEOUT_Y * STAND_SCALE, m_modelFadeoutProgress);
			m_modelObject.GetComponent<HomeModelItem>().SetModelPos(new Vector3(m_modelPos.x, modelY, m_modelPos.z));
		}

		switch ( m_step )
		{
		// Runs once per scene: it sends the score request and resets the result before waiting on
		// the same access in enInit.
		case	JankenState.enScore:
			
			JankenGacha_NW_Manager.GetInst().JankenScore();

			m_step = JankenState.enInit;
			m_result.Reset();
			SoundManager.Instance.PlayBGM( EnBgm.Janken );

			m_WhiteBeta.animation.Play( "UI Root (BG)" );
			break;

		case	JankenState.enInit:

			// Nothing continues until the score request has finished; the tutorial or the start
			// request is sent only after that.
			if ( ! JankenGacha_NW_Manager.GetInst().IsAccessEnd() )	break;
				
			if ( m_IsTutorial )
			{

				TutorialManager.Instance.Init();
				TutorialManager.Instance.StartTutorial(eTUTORIAL_STEP.JANKEN,null);

				m_step = JankenState.enWait_Tutorial;
	
			}
			else
			{

				JankenGacha_NW_Manager.GetInst().JankenStart();
	
				// 通信→読み込み待ちへ
				m_step = JankenState.enWait_ImageLoad;
			}

			
		break;
		
		case JankenState.enWait_Tutorial:


			// Waits until PopUpManager's m_returnData casts to a non-negative int before sending
			// the start request that the tutorial was holding back.
			if (0 <= (int)PopUpManager.Instance.m_returnData )
			{
				JankenGacha_NW_Manager.GetInst().JankenStart();
	
				// 通信→読み込み待ちへ
				m_step = JankenState.enWait_ImageLoad;
			}

			break;

		// 読み込み待ちステップ
		case JankenState.enWait_ImageLoad:
			// SetVsMember must run only after the start request has finished, because it reads the
			// opponent returned by that request.
			if (JankenGacha_NW_Manager.GetInst().IsAccessEnd()) {// マッチ情報ステップへ移行
				SetVsMember();

				m_step = JankenState.enWait_Title;
				Tracking.Send( ETrackActionType.eJANKEN );
				// タイトル有効化
				m_JankenUI.SetActive(true);
				m_Common.SetActive(false);
				m_titleObject.SetActive(true);
				m_titleSprite.SetActive(true);
				m_titleSprite.GetComponent<Animation>().Play("title");
			}
			break;
		// タイトル表示ステップ
		case JankenState.enWait_Title:
		{
			// Polls the "title" clip's time against its length instead of an end event;
			// SetMatchInfoStep then destroys the title object.
			Animation anim = m_titleSprite.GetComponent<Animation>();
			float titleAnimLen = anim["title"].length;
			float titleAnimTimer = anim["title"].time;
			if (titleAnimTimer >= titleAnimLen) {
				SetMatchInfoStep();
			}
		}
			break;
			// マッチ情報表示ステップ
		case	JankenState.enWait_MatchInfo:
			{	
				// アニメーションの終了を待つ
				if( ! m_matchInfoObject.GetComponent<AnimationController>().IsAnimationEnd() ){
					break;
				}

				if( Input.GetMouseButtonUp(0) )	// エミュレーターのときは左ボタンを押して離す
				{
					SoundManager.Instance.PlaySE( EnSE.Tap );
					m_matchInfoObject.GetComponent<AnimationController>().PlayOutAnimation();
					m_step = JankenState.enWait_JankenStart;
				}
			}	
			break;
		// 通常試合開始
		case	JankenState.enWait_JankenStart:
			// Also waits for every asset bundle load to finish, so the textures requested in
			// SetVsMember are ready before the hands appear.
			if( m_matchInfoObject.GetComponent<AnimationController>().IsAnimationEnd() &&
				!AssetBundleCtrl.sInstance.isLoading() ){

				// The match info array has five entries, so streaks of 4 and above share index 4;
				// a winNum of 7 hides m_matchInfoNumber[4].
				int winNum = Math.Min( m_result.m_winNum, 4 );	// 0から4までが連勝数の配列
				m_matchInfoNumber[winNum].SetActive( false );
				m_matchInfoObject.SetActive( false );
				JankenStart();
				m_step = JankenState.enWait_PushHand;
				m_pushedJunkenButton = null;
			}
			break;

		// 通常試合開始
		case	JankenState.enWait_JankenContinue:

			// A continue sends a fresh start request; the result decides in the next state whether
			// match info is shown again.
			JankenGacha_NW_Manager.GetInst().JankenStart();

			m_step = JankenState.enWait_JankenContinueWait;
			break;

		// 通常試合開始
		case	JankenState.enWait_JankenContinueWait:
			if ( JankenGacha_NW_Manager.GetInst().IsAccessEnd() )	
            {
				// Under 5 wins, the match info screen is replayed; from 5 wins on, play goes
				// straight to the hand choice.
				if( m_result.m_winNum < 5 )
				{
					SetMatchInfoStep();
				}
				else
				{
					JankenStart();
					m_step = JankenState.enWait_PushHand;
					m_pushedJunkenButton = null;
				}

				// 連勝打ち止めのチェック
				   if ( m_koubouJadge == KoubouJadge.Win_Perfect )
				   {
					   Tracking.Send( ETrackActionType.eJANKEN_ONESMORE );
				   }
				   else
				   {
				       Tracking.Send ( ETrackActionType.eJANKEN_CONTINUE );
			       }
             }
		break;

		// ボタンを押すのを待つステップ
		case	JankenState.enWait_PushHand:

			// The first tapped button is kept (PushJanken ignores later taps). Every collider is
			// disabled and the unchosen buttons are dimmed before the judgement request goes out.
			if ( m_pushedJunkenButton != null )
			{
				JankenHand hand = JankenHand.Guu;

				for ( int i = 0; i < m_JankenHandButtons.Length; ++i )
				{
					if ( !m_JankenHandButtons[i].Equals ( m_pushedJunkenButton ) )
					{
						m_JankenHandButtons[i].GetComponent<UIButton>().enabled = false;
						m_JankenHandButtonsEffect[i].animation.Play( "pivot_p_plate_eff_Light_circle_off" );
					}
					else
					{
						// Hands are numbered from 1, following button order: button 0 becomes
						// (JankenHand)1, button 2 becomes (JankenHand)3.
						hand = (JankenHand)( 1 + i );
					}
					m_JankenHandButtons[i].GetComponent<BoxCollider>().enabled = false;
				}

				// m_result is passed by ref into the request, but the state still replaces it with
				// GetJankenJadgeResult once the access has finished.
				JankenGacha_NW_Manager.GetInst().JankenJadge( hand, ref m_result );

				m_step = JankenState.enWait_Jadge;
			}
			break;

		// 帰ってくるのを待つステップ
		case	JankenState.enWait_Jadge:
			
			if ( JankenGacha_NW_Manager.GetInst().IsAccessEnd() )
			{
				 m_PonText.animation.Play( "cutin_pon" );
				 m_enemyHand.SetActive( true );
				 
				 // Taking the result here also sets cKoubouWaitTime below, so the server decides
				 // how long the koubou input window lasts.
				 m_result = JankenGacha_NW_Manager.GetInst().GetJankenJadgeResult();
				 if (m_isAikode) {
					 SoundManager.Instance.PlaySE(EnSE.Sho);
				 } else {
					 SoundManager.Instance.PlaySE(EnSE.Pon);
				 }
                 cKoubouWaitTime = m_result.m_battleTime;

				// Each CPU hand maps to a fixed plate sprite; any other value keeps the previous
				// sprite.
				switch( m_result.m_CPU_Hand )
				{	
				case JankenHand.Guu:
					m_enemyHand.GetComponent<UISprite>().spriteName = "jk_e_plate00";
					break;
				case JankenHand.Choki:
					m_enemyHand.GetComponent<UISprite>().spriteName = "jk_e_plate01";
					break;
				case JankenHand.Paa:
					m_enemyHand.GetComponent<UISprite>().spriteName = "jk_e_plate02";
					break;
				}

				m_enemyAnimationHand.SetActive( false );
				// Replays the glow effect and scale tween only on the button the player chose; the
				// other buttons were dimmed in enWait_PushHand.
				if (  m_JankenHandButtons[0].Equals( m_pushedJunkenButton ) )
				{
					m_JankenHandButtonsEffect[0].animation.Play( "pivot_p_plate_eff_Light_circle" );
					m_JankenHandButtons[0].GetComponentInChildren<TweenScale>().PlayForward();
				}
				else if (  m_JankenHandButtons[1].Equals( m_pushedJunkenButton ) )
				{
					m_JankenHandButtonsEffect[1].animation.Play( "pivot_p_plate_eff_Light_circle" );
					m_JankenHandButtons[1].GetComponentInChildren<TweenScale>().PlayForward();
				}
				else if (  m_JankenHandButtons[2].Equals( m_pushedJunkenButton ) )
				{
					m_JankenHandButtonsEffect[2].animation.Play( "pivot_p_plate_eff_Light_circle" );
					m_JankenHandButtons[2].GetComponentInChildren<TweenScale>().PlayForward();
				}
				
				m_step = JankenState.enWait_Anim_Pon;
			}
			break;
		
		// ポン、石のアニメが終わるのを待つステップ
		case	JankenState.enWait_Anim_Pon:
			// A drawn hand restarts in place with the aikode texts; a win or a loss opens the
			// koubou screen.
			if ( ! m_PonText.animation.isPlaying )
			{
				if ( m_result.m_jadge == JankenJadge.Draw )
				{
					m_WinLoseUI.SetActive( false );
					JankenContinue( true, true );
				}
				else
				{
					// 攻防画面
					m_KoubouDefenseIndex = UnityEngine.Random.Range(0, 2);
					// The two buttons swap icons at random. With defense index 1, button 1's
					// "Sprite (defense_icon)" child gets defense_icon and button 0's "Sprite
					// (attack_icon)" child gets attack_icon; with index 0, the icons trade places.
					int m_defenseIndex = m_KoubouDefenseIndex == 0 ? 1 : 0;
					string nameDef = m_KoubouDefenseIndex == 0 ? "Sprite (attack_icon)" : "Sprite (defense_icon)";
					string nameAtk = m_defenseIndex == 0 ? "Sprite (attack_icon)" : "Sprite (defense_icon)";
					
					Transform defObj = m_KoubouButtons[m_KoubouDefenseIndex].transform.FindChild(nameDef);
					defObj.GetComponent<UISprite>().spriteName = "defense_icon";
					defObj.GetComponent<TweenScale>().Reset();
					
					Transform atkObj = m_KoubouButtons[m_defenseIndex].transform.FindChild(nameAtk);
					atkObj.GetComponent<UISprite>().spriteName = "attack_icon";
					atkObj.GetComponent<TweenScale>().Reset();
					
					m_KoubouUI.SetActive( true );
					m_KoubouUI.animation.Play( "koubou_in" );
					
					// Buttons stay disabled while "koubou_in" plays, so no input can arrive before
					// the timer starts.
					for ( int i = 0; i < m_KoubouButtons.Length; ++i )
					{
						m_KoubouButtons[i].GetComponent<UIButton>().enabled = false;
						m_KoubouButtons[i].GetComponent<BoxCollider>().enabled = false;
					}

					m_ProgressBar.GetComponent<UISlider>().value = 0.0f;
					m_ProgressBarForeground.animation.Play("koubou_gauge_default");
					
					
					m_step = JankenState.enWait_KoubouStart;
				}
			}
			break;

		case	JankenState.enWait_KoubouStart:
			// Input is enabled and the timer reset only after the in-animation ends, so the full
			// cKoubouWaitTime is available to the player.
			if ( !m_KoubouUI.animation.IsPlaying( "koubou_in" ) )
			{
				m_KoubouUI.animation.Play( "koubou_select" );
				m_step = JankenState.enWait_KoubouWait;

                for ( int i = 0; i < m_KoubouButtons.Length; ++i )
                {
                    m_KoubouButtons[i].GetComponent<BoxCollider>().enabled = true;
                    m_KoubouButtons[i].GetComponent<UIButton>().enabled = true;
                }

                m_stateTimer = 0;

				m_pushedKoubouButton = null;
			}
			break;

		case	JankenState.enWait_KoubouWait:

			// The gauge fills linearly: with a 1.5 s limit, 0.75 s elapsed shows 0.5, and the
			// value is clamped at 1.
			m_stateTimer += Time.deltaTime;
			float ratio = m_stateTimer / cKoubouWaitTime;
			if ( ratio > 1.0f )	ratio = 1.0f;
			m_ProgressBar.GetComponent<UISlider>().value = ratio;

			if ( m_pushedKoubouButton != null || m_stateTimer >= cKoubouWaitTime )
			{
				for ( int i = 0; i < m_KoubouButtons.Length; ++i )
				{
					m_KoubouButtons[i].GetComponent<UIButton>().enabled = false;
					m_KoubouButtons[i].GetComponent<BoxCollider>().enabled = false;
				}

				// On timeout, a tap made in the same frame is thrown away and counts as no input.
				if ( m_stateTimer >= cKoubouWaitTime )	m_pushedKoubouButton = null;
				
				// 時間内に入力できなかった
				if ( m_pushedKoubouButton == null && !m_isDebugKoubouForceSuccess )
				{
					m_ProgressBarForeground.animation.Play("koubou_gauge_timeup");
					m_step = JankenState.enWait_KoubouMiss;
					m_stateTimer = 0;
				}
				else
				{
					m_KoubouUI.animation.Play( "koubou_out" );
					m_step = JankenState.enWait_KoubouStop;
				}

				
				
				// Success means Attack after a won hand or Defense after a lost hand; anything
				// else, including no input, is sent as Failed. The debug flag forces Success.
				KoubouInput koubouInput = KoubouInput.Failed;
				KoubouType koubouType = GetKoubouType();
				switch ( m_result.m_jadge )
				{
				case JankenJadge.Win:
					if (  koubouType == KoubouType.Attack )		koubouInput = KoubouInput.Success;
					if ( m_isDebugKoubouForceSuccess )				koubouInput = KoubouInput.Success;
					break;

				case JankenJadge.Lose:
					if (  koubouType == KoubouType.Defense )	koubouInput = KoubouInput.Success;
					if ( m_isDebugKoubouForceSuccess )				koubouInput = KoubouInput.Success;
					break;
				}

				JankenGacha_NW_Manager.GetInst().JankenBattle( koubouInput, ref m_result );
			}
			break;

		// Keeps the time-up gauge visible for cKoubouNoInputWaitTime seconds before the
		// out-animation.
		case	JankenState.enWait_KoubouMiss:
			
			m_stateTimer +=Time.deltaTime;
			if ( m_stateTimer >= cKoubouNoInputWaitTime )
			{
				m_ProgressBarForeground.animation.Stop();
				m_KoubouUI.animation.Play( "koubou_out" );
				m_step = JankenState.enWait_KoubouStop;
			}
			
			break;

		case	JankenState.enWait_KoubouStop:
			// Waits first for "koubou_out" to finish, then for the battle request, before it reads
			// the battle result.
			if ( m_KoubouUI.animation.IsPlaying( "koubou_out" ) )	break;	// アニメ中は石を取得しない
			
			if ( !JankenGacha_NW_Manager.GetInst().IsAccessEnd() )	break;	// 通信してない
				
			m_result = JankenGacha_NW_Manager.GetInst().GetJankenBattleResult();

			m_KoubouUI.SetActive( false );
			m_WinLoseUI.SetActive( true );
			// Outcome table: Win with no input gives Draw_Attack; Win with Attack gives Win, or
			// Win_Perfect at 5 or more wins; Win with Defense gives Draw_Miss. Lose with Defense
			// gives Draw_Defense; Lose otherwise gives Lose. Any other judgement leaves None.
			m_koubouJadge = KoubouJadge.None;
			
			switch ( m_result.m_jadge )
			{
				
			case JankenJadge.Win:
				if ( m_pushedKoubouButton == null )
				{
					m_koubouJadge = KoubouJadge.Draw_Attack;
				}
				else
				{
					
					KoubouType koubouType = GetKoubouType();
					if ( koubouType == KoubouType.Attack )
					{
						if ( m_result.m_winNum >= 5 )
						{
							m_koubouJadge = KoubouJadge.Win_Perfect;
						}
						else
						{
							m_koubouJadge = KoubouJadge.Win;
						}
					}
					else
					{
						m_koubouJadge = KoubouJadge.Draw_Miss;
					}
				}

				// The debug flag overrides the table: Win becomes Win or Win_Perfect by the same
				// 5-win threshold, and Lose becomes Draw_Defense.
				if ( m_isDebugKoubouForceSuccess )
				{
					if ( m_result.m_winNum >= 5 )
					{
						m_koubouJadge = KoubouJadge.Win_Perfect;
					}
					else
					{
						m_koubouJadge = KoubouJadge.Win;
					}
			
				}
				
				
				break;
				
			case JankenJadge.Lose:
				if ( m_pushedKoubouButton == null )
				{
					m_koubouJadge = KoubouJadge.Lose;
				}
				else
				{
					
					KoubouType koubouType = GetKoubouType();
					if ( koubouType == KoubouType.Attack )
					{
						m_koubouJadge = KoubouJadge.Lose;
					}
					else
					{
						m_koubouJadge = KoubouJadge.Draw_Defense;
					}
				}

				if ( m_isDebugKoubouForceSuccess )
				{
					m_koubouJadge = KoubouJadge.Draw_Defense;
				}
				
				break;
				
			}

			switch ( m_koubouJadge )
			{
			case KoubouJadge.Win:
				m_WinLoseUI.animation.Play( "win_lose_draw_1" );
				// The streak sprite is named from the server win count, so 3 wins selects
				// "jk_win_no_3".
				m_WinNumSprite.GetComponent<UISprite>().spriteName = "jk_win_no_" + m_result.m_winNum;
				break;
				
			case KoubouJadge.Lose:
				m_WinLoseUI.animation.Play( "win_lose_draw_2" );
				m_WinNumSprite.GetComponent<UISprite>().spriteName = "jk_win_no_" + m_result.m_winNum;
				break;
				
			case KoubouJadge.Draw_Miss:
				// The three draw outcomes share one clip and one texture slot; the matching hidden
				// clone's texture is copied in first.
				m_DrawTexture.GetComponent<UITexture>().mainTexture = m_DrawMissIllust.GetComponent<UITexture>().mainTexture;
				m_WinLoseUI.animation.Play( "win_lose_draw_3" );
				break;
				
			case KoubouJadge.Draw_Attack:
				m_DrawTexture.GetComponent<UITexture>().mainTexture = m_DrawAttackIllust.GetComponent<UITexture>().mainTexture;
				m_WinLoseUI.animation.Play( "win_lose_draw_3" );
				break;
				
			case KoubouJadge.Draw_Defense:
				m_DrawTexture.GetComponent<UITexture>().mainTexture = m_DrawDefenseIllust.GetComponent<UITexture>().mainTexture;
				m_WinLoseUI.animation.Play( "win_lose_draw_3" );
				break;
				
			case KoubouJadge.Win_Perfect:
				m_WinLoseUI.animation.Play( "win_lose_draw_4" );
				m_WinNumSprite.GetComponent<UISprite>().spriteName = "jk_win_no_" + m_result.m_winNum;
				break;
				
			}

			// 星の数を決める
			switch (m_koubouJadge)
			{
			// Wins and perfect wins add 2 stars, a loss adds 1, and the draw outcomes add none.
			case KoubouJadge.Win:
			case KoubouJadge.Win_Perfect:
				m_StarCount+=2;
				SoundManager.Instance.PlaySE( EnSE.Win );
				break;
			case KoubouJadge.Lose:
				m_StarCount++;
				SoundManager.Instance.PlaySE( EnSE.Lose );
				break;
			}
			// Caps the running total: 9 stars plus a win (+2) gives 11, which becomes 10.
			m_StarCount = Math.Min(m_StarCountMax, m_StarCount);	// 10個を上限とする


			// Equal counts mean there are no new stars to show; a higher m_StarCount starts the
			// star animation; any other case goes to the timed draw restart.
			if ( m_StarCount == m_StarAnimCount ){	// 星の数え上げがないとき
				m_step = JankenState.enWait_WinLose;
			}else if ( m_StarCount > m_StarAnimCount ){	// 星の数え上げがあるとき
				m_StarUI.SetActive(true);
				m_step = JankenState.enWait_StarAnim;
			}else{	// アイコが入ってる時はここに来るらしい
				m_step = JankenState.enWait_Draw;
			}
			// Clears any earlier button press so enWait_WinLose waits for a fresh OK, and resets
			// the timer shared by the next states.
			m_resultButton = ResultButton.enNone;
			m_stateTimer = 0;
			break;
		case JankenState.enWait_StarAnim:
			{	// 星のアニメーション
				// Animates one star per cStarAnimationInterval. Going from 0 to 2 stars, star 0
				// fires at 0.2 s and star 1 at 0.4 s, and the state moves on at 0.6 s.
				m_stateTimer+= Time.deltaTime;
				if ( m_stateTimer < cStarAnimationInterval ) {	// 次のアニメーションまで待つ
					break;
				}
				if ( m_StarCount > m_StarAnimCount ) {
					StarAnimation( m_StarAnimCount );
					m_StarAnimCount++;
					m_stateTimer = 0;
					SoundManager.Instance.PlaySE( EnSE.Selneza );
				} else {
					m_step = JankenState.enWait_WinLose;
				}
			}
			break;
		case JankenState.enWait_WinLose:
			// Waits for all star clips and then for Push_OK. Win, perfect and lose go to the star
			// pod; the draw outcomes restart the hand choice.
			if ( IsPlayingStarAnimation() ) {
				break;
			}
			if (m_resultButton != ResultButton.enNone ) {
				switch (m_koubouJadge) {
				case KoubouJadge.Lose:
				case KoubouJadge.Win:
				case KoubouJadge.Win_Perfect:
					m_step = JankenState.enWait_StarPod_result0;
					ResultStart();	// スターポッドの開始
					break;
				default:
					JankenContinue( true, false );
					break;
				}
			}
			break;
		case JankenState.enWait_Draw:
			{	// あいこなのでリスタートへ
				// m_stateTimer was reset in enWait_KoubouStop, so the restart follows
				// cResultDrawWaitTime seconds after the result was shown.
				m_stateTimer+= Time.deltaTime;
				if ( m_stateTimer < cResultDrawWaitTime ) {
					break;
				}
				SoundManager.Instance.StopOption();
				JankenContinue( true, false );
			}
			break;
		case JankenState.enWait_StarPod_result0:
			// Waits for the pod intro on m_StarPodUI_result1, which ResultStart activated.
			if ( !m_StarPodUI_result1.animation.isPlaying ) {
				m_step = JankenState.enWait_StarPod_result0_5;
			}
			break;
		case JankenState.enWait_StarPod_result0_5:
			// One-off pause of cCountUpStarFarst before the first pod star lights.
			m_starpodTimer += Time.deltaTime;
			if ( m_starpodTimer >= cCountUpStarFarst ) {
				m_step = JankenState.enWait_StarPod_result1;
				m_starpodTimer = 0;
			}
			break;
		case JankenState.enWait_StarPod_result1:
			// Once every star is lit and the last star's clip has ended, the pod may switch to its
			// rarity-5 sprite and wait for that animation; then the result continues and the model
			// show timer starts.
			if ( m_starpodCount >= m_StarCount ) {
				if ( (m_starpodCount == 0) ||
				     (!m_WinStars[m_starpodCount -1].animation.isPlaying) ) {

					// 勝者限定アニメを取得
					StJankenInfo result = JankenGacha_NW_Manager.GetInst().GetJankenBattleResult();

					// 星5以上でポッド切り替え
					if( 5 <= result.unitParam.rarity)
					{
						if( m_CenterPod.GetComponent<UISprite>().spriteName != "jk_pod_03" )
						{
							m_CenterPod.SetActive( false );
							m_CenterPod.GetComponent<UISprite>().spriteName = "jk_pod_03";
							m_CenterPod.SetActive( true );
						}
					}

					// 5以上でポッド切り替え中は次に進まない
					if ( m_CenterPod.GetComponent<UISprite>().spriteName != "jk_pod_03" ||
						 !m_CenterPod.GetComponent<Animation>().animation.isPlaying )
					{
						// A perfect win first re-skins every pod star to "jk_star_on2" and waits
						// in enWait_StarPod_result1_5; other outcomes go straight to the second
						// result panel.
						if (m_koubouJadge == KoubouJadge.Win_Perfect) {
							m_step = JankenState.enWait_StarPod_result1_5;
							for ( int i = 0; i < m_WinStars.Length; i++ )
							{
								m_WinStars[i].SetActive( false );
								m_WinStars[i].GetComponent<UISprite>().spriteName = "jk_star_on2";
								m_WinStars[i].SetActive( true );
							}
							SoundManager.Instance.PlaySE( EnSE.Selneza );
						} else {
							m_step = JankenState.enWait_StarPod_result2;
							m_StarPodUI_result2.SetActive( true );
							m_StarPodUI_result2.animation.Play( "star_result2" );
							SoundManager.Instance.PlaySE( EnSE.ResultPod );
						}
						m_modelWaitStartTime = DateTime.Now;
						m_modelShowFlag = true;
					}
				}
			} else {
				// Count-up branch: each cCountUpStarBase one pod star is lit and its star-gain
				// icon hidden. With 6 stars this takes 1.5 s, and the pod switches to "jk_pod_01"
				// after the sixth.
				m_starpodTimer += Time.deltaTime;
				if ( m_starpodTimer >= cCountUpStarBase ) {
					m_starpodTimer = 0;
					m_WinStars[m_starpodCount].SetActive( true );
					m_StarGet[m_starpodCount].SetActive( false );
					SoundManager.Instance.PlaySE( EnSE.Selneza );
						
					m_starpodCount ++;
						
					if ( m_starpodCount == 6 )
					{
						m_CenterPod.SetActive( false );
						m_CenterPod.GetComponent<UISprite>().spriteName = "jk_pod_01";
					}
					else if ( m_starpodCount == m_StarCountMax )
					{
						m_CenterPod.SetActive( false );
						m_CenterPod.GetComponent<UISprite>().spriteName = "jk_pod_02";
					}
				}
				// Runs on every count-up frame, so the pod, hidden at a sprite swap above, is
				// shown again in the same frame.
				m_CenterPod.SetActive( true  );
			}
			break;
		case JankenState.enWait_StarPod_result1_5:
			// Waits until no pod star clip is playing after the perfect re-skin.
			if (!IsPlayingPodStarAnimation()) {
				m_step = JankenState.enWait_StarPod_result2;
				m_StarPodUI_result2.SetActive( true );
				m_StarPodUI_result2.animation.Play( "star_result2" );
				SoundManager.Instance.PlaySE( EnSE.ResultPod );
			}
			break;
		case JankenState.enWait_StarPod_result2:
			if ( !m_StarPodUI_result2.animation.isPlaying ) {
				m_step = JankenState.enWait_StarPod_result2_5;
			}
			break;
		case JankenState.enWait_StarPod_result2_5:
			// Waits until the greeting motion started in the model block has finished. Then the
			// model is parked off-screen and flagged so enWait_StarPod_result3 restores it.
			bool isAnimEnd = false;
			if (m_modelMotionFlag && !m_modelObject.GetComponent<ModelObjectManager>().m_modelIsPlaying) {
				isAnimEnd = true;
				m_modelMotionFlag = false;
			}
			if (isAnimEnd) {
				if (m_modelObject != null) {
					HideMemberModel();
					m_modelSuspendFlag = true;
				}

				// 獲得キャラクターを作る
				StJankenInfo charainfo = JankenGacha_NW_Manager.GetInst().GetJankenBattleResult();

				// A new character first plays the CharaGetDirection sequence, with model lighting
				// turned off; a known one shows the result buttons at once.
				if( charainfo.unitParam.isNew )
				{
					// スタート前にフラグを立てておく
					m_CharaGetDirection.GetComponent<CharaGetDirection>().SetJankenFlag();

					m_CharaGetDirection.GetComponent<CharaGetDirection>().StartDirection( JankenGacha_NW_Manager.GetInst().GetJankenBattleResult().unitParam, JankenGacha_NW_Manager.GetInst().GetJankenBattleResult().m_newinfo );
					m_step = JankenState.enWait_StarPod_result_WaitNewMember;
					// モデルのライトを消す
					m_CharaGetDirection.GetComponent<CharaGetDirection>().SetModelLightEnable(false);
				}
				else
				{
					m_step = JankenState.enWait_StarPod_result3;
					SetStarButton(true);
					m_resultButton = ResultButton.enNone;
				}
			}
			break;
		case JankenState.enWait_StarPod_result_WaitNewMember:
			if ( m_CharaGetDirection.GetComponent<CharaGetDirection>().IsEnd() ) {
				m_step = JankenState.enWait_StarPod_result3;
				SetStarButton(true);
				m_resultButton = ResultButton.enNone;
			}
			break;
		case JankenState.enWait_StarPod_result3:
			// Restores the parked model once, at its stored position, and starts the idle loop in
			// the model block.
			if (m_modelObject != null && m_modelSuspendFlag) {
				m_modelSuspendFlag = false;
				m_modelObject.GetComponent<HomeModelItem>().Set1stPos( m_modelPos );
				m_modelMotionType = ModelObjectManager.MODELANIMATIONTYPE.e_HURAHURA;
				m_modelObject.GetComponent<ModelObjectManager>().SetAnimation( m_modelMotionType );
				m_modelLoopFlag = true;
			}
			
			switch ( m_resultButton )
			{
				case ResultButton.enNext:
				
					// The value passed as the popup's third argument depends only on whether the
					// win was perfect.
					int stoneNum = m_koubouJadge == KoubouJadge.Win_Perfect ? 248 : 246;
				
				    // The popup shows m_result.m_otoishi; enWait_Continue reads the player's
				    // choice once the popup reports it has finished.
				    gameObject.GetComponent<JankenPopupControl>().Open( JankenPopupControl.POPUP_TYPE.e_CONTINUE, m_result.m_otoishi, stoneNum );
				    m_step = JankenState.enWait_Continue;
				    SetStarButton( false );
				    break;
				
				case ResultButton.enStop:
				    JankenEnd();
				    break;
				    
				// The detail button and a tap on the model (default case) open the same window:
				// buttons hidden, model parked, and model light off in the window.
				case ResultButton.enDetail:
				    m_charaDeteilPref.SetActive(true);
					m_charaDeteilPref.GetComponent<CharacterDeteilWindow>().CreateCharaDeteil( m_result.unitParam );
				    
				    m_step = JankenState.enWait_Deteil;
				    m_Common.SetActive( true );

					for ( int i = 0; i < m_ActiveOff.Length; ++i )
					{
						m_ActiveOff[i].SetActive( false );
					}

				    SetStarButton( false );

					HideMemberModel();
					m_charaDeteilPref.GetComponent<CharacterDeteilWindow>().SetModelLightEnable(false);
					
				break;

			default:
				// Checked on every frame while no button has been pressed; see IsTouchMemberModel
				// for what counts as a touch.
				if (IsTouchMemberModel()) {
					m_charaDeteilPref.SetActive(true);
					m_charaDeteilPref.GetComponent<CharacterDeteilWindow>().CreateCharaDeteil( m_result.unitParam );
					m_step = JankenState.enWait_Deteil;
					m_Common.SetActive( true );
					for ( int i = 0; i < m_ActiveOff.Length; ++i )
					{
						m_ActiveOff[i].SetActive( false );
					}
					SetStarButton( false );
					HideMemberModel();
					m_charaDeteilPref.GetComponent<CharacterDeteilWindow>().SetModelLightEnable(false);
				}
				break;
			}
			
			
			break;

		case	JankenState.enWait_Deteil:
			// The window closes only on PressReturn, which is ignored while star-gain clips play.
			if ( m_pressReturn )
			{
				m_charaDeteilPref.GetComponent<CharacterDeteilWindow>().Close();
				m_step = JankenState.enWait_Deteil_CloseWait;
			}
			
		break;
		
		
	case	JankenState.enWait_Deteil_CloseWait:
		// 消えたら戻す
		if ( m_charaDeteilPref.GetComponent<CharacterDeteilWindow>().IsAnimationEnd() )
		{
			m_resultButton = ResultButton.enNone;
			m_pressReturn = false;
			m_Common.SetActive( false );
			m_charaDeteilPref.SetActive( false );
			SetStarButton( true );

			// ここでモデルの初期化をしてあげないとモデルが別の場所にある
			m_modelObject.GetComponent<HomeModelItem>().Set1stPos( m_modelPos );

			m_step = JankenState.enWait_StarPod_result3;
		}
		break;
		
	case	JankenState.enWait_Continue:
		// If the player continues, the model fade-out and the "chara_good_by" clip start together;
		// declining returns to the result buttons.
		if ( gameObject.GetComponent<JankenPopupControl>().IsFinish() )
		{
		    if ( gameObject.GetComponent<JankenPopupControl>().IsContinue() )
		    {
		        m_modelFadeoutFlag = true;
		        m_modelFadeoutStartTime = DateTime.Now;
				m_StarPodUI_result2.animation.Play( "chara_good_by" );
				SoundManager.Instance.PlaySE( EnSE.Cancel );

				m_step = JankenState.enWait_ReveseChara;
		    }
			else
			{
				SetStarButton( true );
				m_resultButton = ResultButton.enNone;
				m_step = JankenState.enWait_StarPod_result3;
			}
		}
		break;

	case JankenState.enWait_ReveseChara:
		// After the farewell clip, the counters restart from 0 for the reverse playback and the
		// model's asset bundle data is unloaded.
		if ( ! m_StarPodUI_result2.animation.isPlaying ) {
			m_starpodCount = 0;
			m_StarAnimCount = 0;
			m_step = JankenState.enWait_ReveseStarAnim;
			m_modelObject.SetActive( false );
			AssetBundleCtrl.sInstance.UnloadModelData();
		}
		break;

	// 星のリバースアニメ
	case JankenState.enWait_ReveseStarAnim:
		{	// 星のアニメーション
			// Replays the star-gain clips one at a time while hiding the matching pod star;
			// m_StarCount is kept, so the stars carry into the next round.
			m_stateTimer+= Time.deltaTime;
			if ( m_stateTimer < cStarAnimationInterval ) {	// 次のアニメーションまで待つ
				break;
			}
			if ( m_StarCount > m_StarAnimCount ) {
				StarAnimation( m_StarAnimCount );
				m_WinStars[m_StarAnimCount].SetActive(false);
				m_StarAnimCount++;
				m_stateTimer = 0;
				SoundManager.Instance.PlaySE( EnSE.Selneza );
			} else {
				m_step = JankenState.enWait_Revese;
			}
		}
		break;
	case JankenState.enWait_Revese:
		// After the last reverse clip, a new match starts through JankenContinue with isDraw
		// false, which sends a fresh start request.
		if ( IsPlayingStarAnimation() ) {
			break;
		}
		JankenContinue( false, false );
		break;

	case	JankenState.enWait_End:
		// The stop result decides between a mail popup (when m_SendMailCount is above 0) and
		// loading the "gacha" scene directly; both paths set the gacha first state beforehand.
		if ( JankenGacha_NW_Manager.GetInst().IsAccessEnd() )
		{
			GameStateManager.g_gachaFirstState = EGACHA_FIRST_STATE.e_JANKEN;
			m_result = JankenGacha_NW_Manager.GetInst().GetJankenStopResult();

			if ( m_result.m_SendMailCount > 0 )
			{
				m_step = JankenState.enWait_SendMail;
				gameObject.GetComponent<JankenPopupControl>().Open( JankenPopupControl.POPUP_TYPE.e_SENDMAIL, m_result.m_SendMailCount, 330 );
			}
			else
			{
				SoundManager.Instance.PlayHomeBGM();
				GameStateManager.LoadLevel( "gacha", true );
			}
		}
		break;

	case	JankenState.enWait_SendMail:
		if ( gameObject.GetComponent<JankenPopupControl>().IsFinish() )
		{
			SoundManager.Instance.PlayHomeBGM();
			GameStateManager.LoadLevel( "gacha", true );
		}
		break;
	}
}

	// 星のアニメーションが終わっているか調べる
	bool IsPlayingPodStarAnimation() {
		// Returns true while any pod star clip is still playing, and false when none is.
		for (int i=0; i < m_WinStars.Length; i++) {
			if ( m_WinStars[i].animation.isPlaying ) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Activates m_StarGet[no] and plays its own clip: no 0 to 9 map to "jk_star01" to "jk_star10",
	/// so no 4 plays "jk_star05". Other values only activate the object.
	/// </summary>
	void StarAnimation( int no ) {
		m_StarGet[no].SetActive( true );
		switch (no) {
		case 0: 
			m_StarGet[0].animation.Play( "jk_star01" );
			break;
		case 1: 
			m_StarGet[1].animation.Play( "jk_star02" );
			break;
		case 2: 
			m_StarGet[2].animation.Play( "jk_star03" );
			break;
		case 3: 
			m_StarGet[3].animation.Play( "jk_star04" );
			break;
		case 4: 
			m_StarGet[4].animation.Play( "jk_star05" );
			break;
		case 5: 
			m_StarGet[5].animation.Play( "jk_star06" );
			break;
		case 6: 
			m_StarGet[6].animation.Play( "jk_star07" );
			break;
		case 7: 
			m_StarGet[7].animation.Play( "jk_star08" );
			break;
		case 8: 
			m_StarGet[8].animation.Play( "jk_star09" );
			break;
		case 9: 
			m_StarGet[9].animation.Play( "jk_star10" );
			break;
		}
	}

	/// <summary>
	/// True while any star-gain clip plays; enWait_WinLose, enWait_Revese and PressReturn use it as
	/// a gate.
	/// </summary>
	bool IsPlayingStarAnimation() {
		for (int i=0; i < m_StarGet.Length; i++) {
			if ( m_StarGet[i].animation.isPlaying ) {
				return true;
			}
		}
		return false;
	}

	// UIライブラリ経由で下の方の処理をよびだすのがもう嫌になったから、関数で直接よぶ

	public void JankenStart()
	{
		// First-hand setup: resets the three call-out sprites to the normal texts, shows the
		// animated enemy hand instead of the result plate, and clears the aikode flag before
		// JankenAnimationControl takes over.
		m_JankenUI.SetActive(true);
		m_Common.SetActive( false );

		m_JanText = m_AiKodeSyoText[0];
		m_KenText = m_AiKodeSyoText[1];
		m_PonText = m_AiKodeSyoText[2];

		m_JanText.GetComponent<UISprite>().spriteName = "jk_text_jyan";
		m_KenText.GetComponent<UISprite>().spriteName = "jk_text_ken";
		m_PonText.GetComponent<UISprite>().spriteName = "jk_text_pon";
		m_JanText.SetActive( true );
		m_KenText.SetActive( true );
		m_PonText.SetActive( true );

		m_enemyHand.SetActive( false );
		m_enemyAnimationHand.SetActive( true );

		m_isAikode = false;

		m_JankenUI_AnimCnt.GetComponent<JankenAnimationControl>().JankenStart();
	}
	// スターポッドの開始
	public void ResultStart()
	{
		// スターの状態をかえる
		m_WinLoseUI.SetActive( false );

		// Prepares the pod screen: pod sprite "jk_pod_00", every star hidden with sprite
		// "jk_star_on", count reset. The model load is only queued; the flag is consumed by the
		// next Update.
		m_JankenUI.SetActive( false );
		m_StarPodUI.SetActive( true );
		m_StarPodUI_result1.SetActive( true );
		m_StarPodUI_result2.SetActive( false );
		m_CenterPod.GetComponent<UISprite>().spriteName = "jk_pod_00";
		m_starpodCount=0;
		for ( int i = 0; i < m_WinStars.Length; i++ )
		{
			m_WinStars[i].SetActive( false );
			m_WinStars[i].GetComponent<UISprite>().spriteName = "jk_star_on";
		}

		// モデルの生成
		m_modelObject.SetActive(true);
		m_modelParam = m_result.unitParam;
		m_modelLoadStartFlag = true;
		m_modelLoopFlag = false;
		m_modelFadeoutProgress = 0;

		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( m_podApperStand.GetComponent<UITexture>(), DataBase.GetCharacterStand( m_result.unitParam.rarity ), true );
		// キャラ名
		m_centerCharaName.text = SystemGlobalText.Instance.GetText(SystemGlobalText.Type.CHARACTER_NAME,m_result.unitParam.id);
		// 属性色
		m_centerCharaAttr.color =  DataBase.GetAttrColor3D2D(m_result.unitParam.attr);
	}

	/// <summary>
	/// With isDraw true, it restarts the hand choice on the same screen, with aikode texts when
	/// isAikode is true. With isDraw false, it hides the first-round UI and goes to
	/// enWait_JankenContinue for a new server round.
	/// </summary>
	void JankenContinue( bool isDraw , bool isAikode )
	{
		m_isAikode = isAikode;

		m_StarPodUI.SetActive( false );
		m_StarPodUI_result1.SetActive( false );
		m_StarPodUI_result2.SetActive( false );
		for ( int i = 0; i < m_ActiveOff.Length; ++i )
		{
			m_ActiveOff[i].SetActive( false );
		}

		m_WinLoseUI.SetActive( false );
		m_Common.SetActive( false );
		m_charaDeteilPref.SetActive( false );

		m_JankenUI.SetActive( true );
		m_AiKodeSyoText[0].SetActive( false );
		m_AiKodeSyoText[1].SetActive( false );
		m_AiKodeSyoText[2].SetActive( false );

		m_JanText = m_AiKodeSyoText[0];
		m_KenText = m_AiKodeSyoText[1];
		m_PonText = m_AiKodeSyoText[2];

		if ( isAikode )
		{
			m_JanText.GetComponent<UISprite>().spriteName = "jk_text_aico";
			m_KenText.GetComponent<UISprite>().spriteName = "jk_text_kode";
			m_PonText.GetComponent<UISprite>().spriteName = "jk_text_sho";
		}
		else
		{
			m_JanText.GetComponent<UISprite>().spriteName = "jk_text_jyan";
			m_KenText.GetComponent<UISprite>().spriteName = "jk_text_ken";
			m_PonText.GetComponent<UISprite>().spriteName = "jk_text_pon";
		}
		// ボタンの有効化
		for ( int i = 0; i < m_JankenHandButtons.Length; ++i )
		{
			if ( m_JankenHandButtons[i] != null )
			{
				m_JankenHandButtons[i].GetComponent<UIButton>().enabled = true;
				m_JankenHandButtons[i].GetComponent<BoxCollider>().enabled = true;
				m_JankenHandButtons[i].GetComponentInChildren<TweenScale>().Reset();
			}
			
			// Playing the glow clip, setting it to time 0, sampling and stopping puts the effect
			// back in its first-frame pose after it was dimmed. The effect array is indexed with
			// the hand button count.
			if ( m_JankenHandButtonsEffect[i] != null )
			{
				m_JankenHandButtonsEffect[i].animation.Play( "pivot_p_plate_eff_Light_circle" );
				m_JankenHandButtonsEffect[i].animation["pivot_p_plate_eff_Light_circle"].time = 0.0f;
				m_JankenHandButtonsEffect[i].animation.Sample();
				m_JankenHandButtonsEffect[i].animation.Stop();
			}
		}

		// Clears pending inputs so no earlier tap carries into the restarted round.
		m_pressReturn = false;
		m_resultButton = ResultButton.enNone;
		
		m_pushedJunkenButton = null;

		if ( isDraw )
		{
			m_JanText.SetActive( true );
			m_KenText.SetActive( true );
			m_PonText.SetActive( true );
			
			m_enemyHand.SetActive( false );
			m_enemyAnimationHand.SetActive( true );
			
			// Samples "janken_restart" at frame 0 so the UI starts from its first pose before
			// JankenRestart plays it.
			m_JankenUI_AnimCnt.animation["janken_restart"].time = 0.0f;
			m_JankenUI_AnimCnt.animation["janken_restart"].enabled = true;
			m_JankenUI_AnimCnt.animation.Sample();
			
			m_JankenUI_AnimCnt.GetComponent<JankenAnimationControl>().JankenRestart( isAikode );
			m_step = JankenState.enWait_PushHand;
		}
		else
		{
			m_JankenFirstUI.SetActive( false );
			m_JankenTefudaUI.SetActive( false );
			m_JankenBG.SetActive( false );
			m_step = JankenState.enWait_JankenContinue;
		}
	}

	/// <summary>
	/// Sends the stop request; enWait_End waits for it and then reads GetJankenStopResult.
	/// </summary>
	void JankenEnd()
	{
		JankenGacha_NW_Manager.GetInst().JankenStop( ref m_result );
		m_step = JankenState.enWait_End;
	}

	/// <summary>
	/// Only the first tap during enWait_PushHand counts; later taps are ignored until
	/// JankenContinue clears the field.
	/// </summary>
	public void PushJanken( GameObject obj )
	{
		if ( m_step == JankenState.enWait_PushHand && null == m_pushedJunkenButton )
		{
			m_pushedJunkenButton = obj;
			SoundManager.Instance.PlaySE( EnSE.Tap );
		}
	}

	/// <summary>
	/// Unlike PushJanken, a later tap in the same window replaces the earlier one;
	/// enWait_KoubouWait reacts on the next frame.
	/// </summary>
	public void PushKoubou( GameObject obj )
	{
		if ( m_step == JankenState.enWait_KoubouWait )
		{
			m_pushedKoubouButton = obj;
			SoundManager.Instance.PlaySE( EnSE.Tap );
		}
	}
	
	


	/// <summary>
	/// Accepted only in enWait_WinLose, which is the only state that treats enOK as its go signal.
	/// </summary>
	public void Push_OK()
	{
		if ( m_step == JankenState.enWait_WinLose )
		{
			m_resultButton = ResultButton.enOK;
			SoundManager.Instance.PlaySE( EnSE.Tap );
		}
	}

	/// <summary>
	/// Recorded without a state check; enWait_StarPod_result3 reads it, and the states that show
	/// buttons clear it on entry.
	/// </summary>
	public void Push_Next()
	{
		m_resultButton = ResultButton.enNext;
		SoundManager.Instance.PlaySE( EnSE.Tap );
	}

	public void Push_Stop()
	{
		m_resultButton = ResultButton.enStop;
		SoundManager.Instance.PlaySE( EnSE.Tap );
	}
	
	public void Push_Detail()
	{
		m_resultButton = ResultButton.enDetail;
		SoundManager.Instance.PlaySE( EnSE.Tap );
	}
	
	/// <summary>
	/// Ignored while any star-gain clip plays; otherwise the flag waits for enWait_Deteil.
	/// </summary>
	public void PressReturn()
	{
		if( IsPlayingStarAnimation() )
		{
			return;
		}

		m_pressReturn = true;
		SoundManager.Instance.PlaySE( EnSE.Cancel );
	}
	/// <summary>
	/// No tap gives None; the button at m_KoubouDefenseIndex gives Defense; any other tapped button
	/// gives Attack.
	/// </summary>
	KoubouType GetKoubouType()
	{
		if ( null == m_pushedKoubouButton )
		{
			return KoubouType.None;
		}
		
		if ( m_KoubouButtons[m_KoubouDefenseIndex].Equals( m_pushedKoubouButton ) )
		{
			return KoubouType.Defense;
		}
		else
		{
			return KoubouType.Attack;
		}
	}

	/// <summary>
	/// ダイアログを表示する直前に呼び出す（前処理をする）
	/// </summary>
	void SetStarButton( bool b )
	{
		// After a lost hand, button 0 is hidden and button 2 gets the OK sprite. Otherwise all
		// buttons show, the stone counts are drawn (5 digits total, 2 digits m_otoishi) and button
		// 2 gets the stop sprite. Passing false hides every button.
		if ( b )	// オンだったときは正しく表示する処理を入れる
		{
			switch( m_result.m_jadge )
			{
			case JankenJadge.Lose:
				m_StarButtonUI[0].SetActive( false );
				m_StarButtonUI[1].SetActive( b );
				m_StarButtonUI[2].SetActive( b );

				m_StarButtonUI[2].GetComponentInChildren<UISprite>().spriteName = "jk_OK_button";
				break;
			default:

				for ( int i = 0; i < m_StarButtonUI.Length; ++i ) {
					m_StarButtonUI[i].SetActive( b );
				}

				StoneChangeNum( m_stoneNumObject, GameStateManager.g_stoneNum, 5 );
				StoneChangeNum( m_useStoneNumObject, m_result.m_otoishi, 2 );
				m_StarButtonUI[2].GetComponentInChildren<UISprite>().spriteName = "jk_stop_button";
				break;
			}
		}
		else
		{
			for ( int i = 0; i < m_StarButtonUI.Length; ++i ) {
				m_StarButtonUI[i].SetActive( b );
			}
		}
	}

	// 石の数を表示させるやつ
	void StoneChangeNum( GameObject numObject, int stoneNum, int degit )
	{
		// Negative counts are shown as 0. All digit slots "crystal_point_4_1" to degit are made
		// transparent first, so leftover digits from a longer earlier value disappear.
		if ( stoneNum < 0 )	stoneNum = 0;

		string intStoneNum = stoneNum.ToString();
		for( int i = 1 ; i <= degit ; i++ )
			numObject.transform.FindChild("crystal_point_4_" + i).gameObject.GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		for( int i = 1 ; i <= intStoneNum.Length ; i++ )
		{
			if( i <= degit )
			{
				char tmp = intStoneNum[i-1];
				// Slots are filled right to left from slot 1. For "1234", i=1 writes '1' to slot 4
				// and i=4 writes '4' to slot 1.
				int j = intStoneNum.Length - (i-1);
				numObject.transform.FindChild("crystal_point_4_" + j).gameObject.GetComponent<UISprite>().spriteName = "common_guage_numR_" + tmp.ToString();
				numObject.transform.FindChild("crystal_point_4_" + j).gameObject.GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}
		}
		
		// The comma object exists only for widths of 4 and up; it is shown for values of four or
		// more digits, such as 1234, and hidden for 999.
		if( 4 <= degit )
		{
			if( 4 <= intStoneNum.Length )
			{
				numObject.transform.FindChild("crystal_point_4_3_comma").gameObject.SetActive(true);
			}
			else
			{
				numObject.transform.FindChild("crystal_point_4_3_comma").gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Destroys the title object and clears both title references, then plays the match info
	/// in-animation; enWait_MatchInfo polls that animation.
	/// </summary>
	void SetMatchInfoStep(){

		// 他のシーンでこのシーンのオブジェを使いにこないの改善するまで無理やり
		m_step = JankenState.enWait_MatchInfo;
		Destroy(m_titleObject);
		m_titleObject = null;
		m_titleSprite = null;
		m_matchInfoObject.SetActive( true );

		// num - 1をする
		int winNum = Math.Min( m_result.m_winNum, 4 );	// 0から4までが連勝数の配列
		m_matchInfoNumber[winNum].SetActive( true );

		// The match counter is one ahead of the win count: 2 wins selects "jk_text_senme_3".
		m_matchInfoWinCount.spriteName = "jk_text_senme_" + ( m_result.m_winNum + 1 );

		m_matchInfoObject.GetComponent<AnimationController>().PlayInAnimation();
	}
	// --------------------------------
	// モデル関連定義とフィールド
	// --------------------------------
	const float MODEL_SHOW_WAIT_TIME = 1.75f;
	/// <summary>
	/// Off-screen park position used by HideMemberModel; the model stays active and is moved away
	/// instead of being hidden.
	/// </summary>
	static readonly Vector3 MODEL_HIDE_POS = new Vector3( 10000000.0f , 0.0f, 100.0f );			// 非表示のときの移動位置は固定	// サイズが小さくなっても爆発したようにビームが出てくるキャラがいる
	const float ROOT_BASE_RATIO = 320.0f;
	const float MODEL_BASE_SCALE = 3.125f;
	const float MODEL_SCALE = 1000.0f;		// モデル本来のスケールとは違う（HomeModelManagerで作っているスケール）
	const float MODEL_POS_Z = 100.0f;
	const float MODEL_FROM_STAND_RELATIVE_POS_X = 0.0f;
	const float MODEL_FROM_STAND_RELATIVE_POS_Y = 109.0f;
	const float STAND_SCALE = 0.55f;
	/// <summary>
	/// With MODEL_FADEOUT_TIME and MODEL_FADEOUT_Y, drives the continue fade-out: scale falls from
	/// 1000 to this value while the model rises by MODEL_FADEOUT_Y times STAND_SCALE.
	/// </summary>
	const float MODEL_FADEOUT_SCALE = 1.0f;
	const float MODEL_FADEOUT_TIME = 0.5f;
	const float MODEL_FADEOUT_Y = 328.0f;

	/// <summary>
	/// Model phases run in order: m_modelLoadStartFlag to m_modelLoadFlag (with m_modelShowFlag set
	/// by the pod), then m_modelShowedFlag, then m_modelMotionFlag. m_modelSuspendFlag and
	/// m_modelLoopFlag cover parking and the idle loop.
	/// </summary>
	bool m_modelLoadFlag = false;
	bool m_modelLoadStartFlag = false;	// 1度外部倒れるとうまくロードされないため
	bool m_modelMotionFlag = false;
	bool m_modelSuspendFlag = false;
	bool m_modelLoopFlag = false;
	bool m_modelShowedFlag = false;
	UnitParameter m_modelParam;
	Vector3 m_modelPos = Vector3.zero;
	ModelObjectManager.MODELANIMATIONTYPE m_modelMotionType = ModelObjectManager.MODELANIMATIONTYPE.e_HURAHURA;
	DateTime m_modelWaitStartTime;
	DateTime m_modelFadeoutStartTime;
	float m_modelFadeoutProgress;
	bool m_modelFadeoutFlag = false;
	bool m_modelShowFlag = false;
	/// <summary>
	/// Screen position of the last ended touch; it feeds the raycast in IsTouchMemberModel.
	/// </summary>
	Vector3 m_touchPos;

	/// <summary>
	/// Moves the model to MODEL_HIDE_POS rather than deactivating it, so loading and animation
	/// carry on out of sight.
	/// </summary>
	void HideMemberModel() {
		m_modelObject.GetComponent<HomeModelItem>().SetModelPos(MODEL_HIDE_POS);
	}

	/// <summary>
	/// Reads only Input.touches, taking the first touch that ended this frame. It casts a ray from
	/// the "Camera" child of the model's root object and returns true only when the ray hits a
	/// collider and the root name check passes.
	/// </summary>
	bool IsTouchMemberModel() {
		GameObject container = m_modelObject.transform.root.gameObject;
		if (container != null) {
			GameObject cameraObj = container.transform.FindChild("Camera").gameObject;
			if (cameraObj != null) {
				Camera cameraCmp = cameraObj.GetComponent<Camera>();
				if (cameraCmp != null) {
					bool isTouched = false;
					foreach (Touch touch in Input.touches) {
						if (touch.phase == TouchPhase.Ended) {
							isTouched = true;
							m_touchPos = touch.position;
							break;
						}
					}
					if (isTouched) {
						Ray ray = cameraCmp.ScreenPointToRay(m_touchPos);
						RaycastHit hit = new RaycastHit(); 
						if (Physics.Raycast(ray, out hit)) {
							GameObject hitObj = hit.collider.gameObject;
							if (hitObj != null) {
								GameObject memberModel = m_modelObject.transform.root.gameObject;
								if (memberModel != null && memberModel.name.CompareTo(container.name) == 0) {
									return true;
								}
							}
						}
					}
				}
			}
		}
		return false;
	}

}
