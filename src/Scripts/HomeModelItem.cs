/*
 * Drives the character model on the home screens. In the HomeMenu scene it waits for the network
 * motion-line list, flattens it into one table with an index array per category, and then starts
 * random entries that play an animation, a voice and speech text. In any other scene it only pins
 * the model to its start position and scale while updating is off. The On* handlers only record
 * input, and Update_HomeMenu consumes it later. ChangeMotionLine is the one place a motion line
 * starts; it sets m_step and the current index that the movement and idle checks read. Run and
 * walk motions slide the model sideways, reversing direction after each leg.
 */
using UnityEngine;

//ホームのキャラクター表示
public class HomeModelItem : MonoBehaviour
{
	//定数
	private const bool m_bDispText = true;	//テキスト表示
	private const bool m_bMovePos = true;	//画面内を移動する
    private const bool m_bIdlingWhileVoicing = true; // ボイス再生中にアイドリングする.

	private const int m_iForceMotionIndex = -1;

	//ロードレベル名
	private const string m_strLoadedLevelName_Lesson = "Lesson";	//レッスン
	private const string m_strLoadedLevelName_HomeMenu = "HomeMenu";	//ホームメニュー

	//キャラクター発言テキス物体名
	private const string m_strCharaSpeakItemObj = "UI Root (2D)_01_home";

	/// <summary>
	/// Sentinel voice ID: ChangeMotionLine plays no voice for an entry carrying it.
	/// </summary>
	private const int VOICE_ID_NOTPLAY = 9999;

    //時間で動くモーションの時の動いている時間
    private const float m_runTime = 1.5f;

    //移動速度に歩きのモーションが設定されている時の倍率
    private const float m_moveSpeed_Walk_Rate = 1f / 3f;

    /// <summary>
    /// Layout values used in Start: the move speed is this fraction of the UI width, the start
    /// position is offset from the screen corner by m_fModelPosX and m_fModelPosY, and the scale
    /// replaces the value set in Awake.
    /// </summary>
    public const float m_fMoveSpeedFactor = 0.2f;
    public const float m_fModelPosX = 300.0f;
    public const float m_fModelPosY = -40.0f;
    public const float m_fModelScale = 1000.0f;

    //列挙型
	//モーションタイプ
	private enum eMOTION_TYPE
	{
		/// <summary>
		/// Records which server list an entry came from; at runtime only eIdle is tested, to decide
		/// whether the idle line must follow the motion that just ended.
		/// </summary>
		eIdle,	//ジッとしている時
		eDefault,	//デフォルト
		eTime,	//時間
		eScreen,	//スクリーン
		eTap,		//タップ

		eNumOf,
	}
	//アクションID
	private enum eACTION_ID
	{
		/// <summary>
		/// Matched against the ACTION_ID of tap entries to sort them into the tap, double-tap and
		/// flick lists; a tap entry with any other value is stored in the table but lands in none
		/// of the three lists.
		/// </summary>
		eNone,	//無し
		eTap,	//タップ
		eDoubleTap,	//ダブルタップ
		eFlick,	//フリック

		eNumOf,
	}
	//アクションタイプ
	private enum eACTION_TYPE
	{
		/// <summary>
		/// With eRun or eWalk, ChangeMotionLine leaves the facing alone and Update_HomeMenu moves
		/// the model; any other value turns the model to Vector3.back and plays the motion in
		/// place.
		/// </summary>
		eNone,
		eStand,	//その場に立つ
		eWalk,	//歩く
		eRun,	//走る

		eNumOf,
	}
	//各ステップ
	private enum eMAIN_STEP
	{
		/// <summary>
		/// Stored as an int in m_step. Start advances it from INIT to INIT_WAIT and
		/// ChangeMotionLine sets RUN or ACTION; this class never assigns WAIT or ACTION_WAIT.
		/// </summary>
		INIT,	// 初期化
		INIT_WAIT,	//初期化待ち

		WAIT,	//待ち
		RUN,	//走る
		ACTION,	// アクション処理.
		ACTION_WAIT,	// アクション待ち.
	}

    //情報構造体
    //アニメーション管理用情報構造体
	private struct tMotionLineInfo
	{
		/// <summary>
		/// m_bInitMotionLine gates the one-time table build, m_bPlayedScreenMotion makes the screen
		/// pose play once after the first finished motion, and m_iPlayIndexCur is the table index
		/// started last.
		/// </summary>
		public bool m_bInitMotionLine;
		public bool m_bPlayedScreenMotion;
		public int m_iPlayIndexCur;

		public void Init()
		{
			Clear();
		}
		/// <summary>
		/// MotionReset uses this too, so the next HomeMenu update rebuilds the table and plays the
		/// screen pose again.
		/// </summary>
		public void Clear()
		{
			m_bInitMotionLine = false;
			m_bPlayedScreenMotion = false;
			m_iPlayIndexCur = 0;
		}
	}
	//イベント情報構造体
	public enum eEVENT
	{
		eNone,
		eOnClick,	//クリック
		eOnDoubleClick,	//ダブル クリック
		eOnDrag,	//ドラック

		eOnPress,	//長押し
		eOnHover,

		eNumOf,
	}
	/// <summary>
	/// Holds one pending input event; a new event overwrites the old one, and Update_HomeMenu
	/// clears it once handled. Press and hover events are not handled in that switch, so they stay
	/// pending until overwritten; the drag delta is stored but not read in this class.
	/// </summary>
	public struct tEventInfo
	{
		public eEVENT	m_eEvent;	//イベント タイプ
		public float m_fEventTime;	//イベント 時間
		public Vector2 m_vDelta;	//デルタ値

		public void Init()
		{
			Clear();
		}
		public void Clear()
		{
			m_eEvent = eEVENT.eNone;
			m_fEventTime = 0.0f;
			m_vDelta = Vector2.zero;
		}
	}

	//モーションライン構造体
	private struct MotionLine
	{
		/// <summary>
		/// MOTION_ID is cast to ModelObjectManager.MODELANIMATIONTYPE when played; SetMotionLine
		/// fills WEBVIEW_URL only for screen entries.
		/// </summary>
		public eMOTION_TYPE MOTION_TYPE;	//モーションのタイプ
		public int MOTION_ID;	//モーションID
		public int LINES_ID;	//吹き出しID
		public string LINES;	//吹き出し文
		public string WEBVIEW_URL;	//WEBVIEW_URL
		public int VOICE_ID;	//ボイスID
		public int ACTION_ID;	//アクションID
		public int ACTION_TYPE;	//アクションタイプ
	}

	//変数
	private ModelObjectManager.MODELANIMATIONTYPE m_eMotionCur;
	/// <summary>
	/// Flat table laid out as time, tap, screen, default and wait entries, in that order; the index
	/// arrays below hold positions in it.
	/// </summary>
	MotionLine[] m_aMotionLine = null;	//モーションライン構造体

	/// <summary>
	/// Each array holds table indices for one category; the GetRand helpers pick one uniformly.
	/// </summary>
	private int[] m_aMotionLine_Time = null;
	private int[] m_aMotionLine_Tap_Tap = null;
	private int[] m_aMotionLine_Tap_DTap = null;
	private int[] m_aMotionLine_Tap_Flick = null;
	private int[] m_aMotionLine_Screen = null;	//画面を見たときのモーション情報
	/// <summary>
	/// Also holds the time entries' indices, so time motions can be picked whenever a default line
	/// is wanted.
	/// </summary>
	private int[] m_aMotionLine_Default = null;	//デフォルトのモーション情報
	private int[] m_aMotionLine_Idle = null;	//ジッとしているときのモーション情報

	private tMotionLineInfo	m_tMotionLineInfo = new tMotionLineInfo();

    public tEventInfo m_tEventInfo = new tEventInfo();	//イベント情報

    /// <summary>
    /// Set when an idle line was started because a voice played with no motion running;
    /// ChangeMotionLine clears it on every start.
    /// </summary>
    private bool m_bVoicingIdleMotion;  // ボイス再生中のアイドル状態か.

	/// <summary>
	/// Animation numbers given to ModelObjectManager.SetAnimationList: a fixed list outside
	/// HomeMenu, the table's motion IDs inside it.
	/// </summary>
	int[] m_animationNoList = null;

	//変数
	public int	m_step;
	public GameObject	m_modelObject; //モデルのオブジェクト
	public GameObject m_modelRoot;
	/// <summary>
	/// Scaled time elapsed in the current movement leg; Start sets 0.75, half of m_runTime, so the
	/// first leg runs half its usual length.
	/// </summary>
	public float	m_time;
	/// <summary>
	/// false moves the model toward negative X and faces it left; true moves and faces it right.
	/// </summary>
	bool m_rotRight;
	Vector3		m_runPoint;
    /// <summary>
    /// The distance covered in one full leg: at run speed a leg lasts m_runTime, so the per-frame
    /// step divides by it.
    /// </summary>
    private float m_moveSpeed;    //移動速度
	/// <summary>
	/// Rest position of the model root, restored every frame while updating is off.
	/// </summary>
	Vector3	m_1stPosition = new Vector3(1.0f, -1.0f, 0.0f);
	private float m_size;

	//２Dカメラ以外のカメラ
	public Camera m_MainCamera = null;
	public Camera m_2DCamera = null;
	/// <summary>
	/// Gates press, click and double-click only; drag and hover are recorded regardless.
	/// </summary>
	private bool m_isClickable = true;	//クリックを許可するかどうか

	//エフェクトオブジェクト
	public GameObject m_enterEffect = null;

	public GameObject m_cdManagerObj;

	/// <summary>
	/// When false, the model is pinned to m_1stPosition and m_size every frame and all motion logic
	/// is skipped.
	/// </summary>
	public bool m_isUpdate;		// 更新するか否か.
    public bool m_NotAnimSet;	//もしセットせず、外でセットするならtrue にする

    #region 20150723reduce
    //便利メソッド
    private static bool _TF_(int tf)
    {
        return (tf == 0) ? false : true;
    }

    //動く系取得
    //時間に紐づいているモーションをランダムで引っ張って来ます
    private int GetRandMotionLine_Time()
    {
        // Returns -1 for an empty list, which ChangeMotionLine treats as "start nothing".
        // Random.Range with int arguments excludes its upper bound, so any element can be chosen.
        // All seven helpers need SetMotionLine to have built their arrays first.
        if (m_aMotionLine_Time.Length <= 0) return -1;

        int result;

        result = m_aMotionLine_Time[Random.Range(0, m_aMotionLine_Time.Length)];

        return result;
    }
    //Tap_Tap
    private int GetRandMotionLine_Tap_Tap()
    {
        if (m_aMotionLine_Tap_Tap.Length <= 0) return -1;

        int result;

        result = m_aMotionLine_Tap_Tap[Random.Range(0, m_aMotionLine_Tap_Tap.Length)];

        return result;
    }
    //Tap_DTap
    private int GetRandMotionLine_Tap_DTap()
    {
        if (m_aMotionLine_Tap_DTap.Length <= 0) return -1;

        int result;

        result = m_aMotionLine_Tap_DTap[Random.Range(0, m_aMotionLine_Tap_DTap.Length)];

        return result;
    }
    //Tap_Flick
    private int GetRandMotionLine_Tap_Flick()
    {
        if (m_aMotionLine_Tap_Flick.Length <= 0) return -1;

        int result;

        result = m_aMotionLine_Tap_Flick[Random.Range(0, m_aMotionLine_Tap_Flick.Length)];

        return result;
    }
    //画面
    private int GetRandMotionLine_Screen()
    {
        if (m_aMotionLine_Screen.Length <= 0) return -1;

        int result;

        result = m_aMotionLine_Screen[Random.Range(0, m_aMotionLine_Screen.Length)];

        return result;
    }
    //デフォルト
    private int GetRandMotionLine_Default()
    {
        if (m_aMotionLine_Default.Length <= 0) return -1;

        int result;

        result = m_aMotionLine_Default[Random.Range(0, m_aMotionLine_Default.Length)];

        return result;
    }
    //アイドル
    private int GetRandMotionLine_Idle()
    {
        if (m_aMotionLine_Idle.Length <= 0) return -1;

        int result;

        result = m_aMotionLine_Idle[Random.Range(0, m_aMotionLine_Idle.Length)];

        return result;
    }
    #endregion

    public void EnableClick(bool flag)
    {
        m_isClickable = flag;
    }
	public void EnableUpdate(bool isUpdate)
	{
		m_isUpdate = isUpdate;
	}

	void Awake() 
    {
        //イベント情報初期化
		m_tEventInfo.Init();

		//モーションライン構造体初期化
		m_tMotionLineInfo.Init();

        m_bVoicingIdleMotion = false;

        // Provisional values: Start replaces both from the UI root before the first Update.
        m_moveSpeed = Screen.width * 0.15f;    //移動速度
        m_size = (200.0f * Screen.height) / 120f;
    }
    void Start()
    {
		//変数初期化
		m_time = 0.75f;

		//1stPositionはその画面での真ん中
		UIRoot UIROOT_2D = NGUITools.FindInParents<UIRoot>(this.gameObject);
		// Converts the screen to UI units. With activeHeight 640 on a 1280x720 screen, fRate is
		// about 0.889, fWidth is 1138 and fHeight is 640.
		float	fRate = (float)UIROOT_2D.activeHeight / Screen.height;
		float	fWidth = Mathf.Ceil(Screen.width * fRate);
		float	fHeight = Mathf.Ceil(Screen.height * fRate);

		m_moveSpeed = fWidth * m_fMoveSpeedFactor * 1.0f;

        m_size = m_fModelScale;
		// Continuing that example, m_moveSpeed is 227.6 and the start position is (569 - 300, -320
		// + 40) = (269, -280).
		m_1stPosition = new Vector3(fWidth / 2.0f - m_fModelPosX, -(fHeight / 2.0f) - m_fModelPosY, 0.0f);

        m_step = (int)eMAIN_STEP.INIT;
        // Scale and position are applied at once, so the model is placed before the first Update.
        m_modelObject.transform.localScale = new Vector3(m_size, m_size, m_size);
		m_modelRoot.transform.localPosition = m_1stPosition;

		// The step moves from INIT to INIT_WAIT, a step that makes the first free frame pick a
		// default line.
		m_step++;

		//HomeMenuに応じて、処理を分ける
		switch (Application.loadedLevelName)
		{
			//ホームメニューではモーションライン受信後にセットする
			case m_strLoadedLevelName_HomeMenu:
				// In HomeMenu the animation list is set by Update_HomeMenu after the motion lines
				// arrive.
				break;
			default:
                if (m_NotAnimSet)
                {
                }
                else
                {
                    // Outside HomeMenu this fixed list is used only when m_NotAnimSet is false.
                    m_animationNoList = new int[] { 1, 2, 3, 4, 5, 6, 8, 14, 15, 16, 17, 18, 19, 20 };	//5月の仕様書変更に伴うアニメーション更新
                    m_modelObject.GetComponent<ModelObjectManager>().SetAnimationList(m_animationNoList);
                }
				break;
		}
	}

	void Update()
    {
		//HomeMenuに応じて、処理を分ける
		switch (Application.loadedLevelName)
		{
			//ホームメニュー(主にランダイモーション化)
			case m_strLoadedLevelName_HomeMenu:
				Update_HomeMenu();
				break;
			default:
				Update_Default();
				break;
		}
	}

	/// <summary>
	/// With updating on, nothing happens here, so the model stays wherever other code puts it.
	/// </summary>
	void Update_Default()
	{
		//基本的な更新はしない
		if (m_isUpdate == false)
		{
			//場所を明示的に変更
			m_modelObject.transform.localScale = new Vector3(m_size, m_size, m_size);
			m_modelRoot.transform.localPosition = m_1stPosition;
			return;
		}
	}

	void Update_HomeMenu()
	{
		//モーションラインの初期化
		if (m_tMotionLineInfo.m_bInitMotionLine == false)
		{
			//HomeMenu_NW_Managerが必要
			if (HomeMenu_NW_Manager.GetInst().Get_NW_MotionLineList().IsRecieved() == true)
			{
				// SetMotionLine returns true, so the table and the animation list are built once
				// per received list, or again after SetInitMotionLine or MotionReset.
				m_tMotionLineInfo.m_bInitMotionLine = SetMotionLine();
				m_modelObject.GetComponent<ModelObjectManager>().SetAnimationList(m_animationNoList);
			}
			else
			{
				// Until the list is received, nothing below runs, including the pinning done while
				// updating is off.
				return;
			}
		}

		//主に切り替えアニメーションが動いている時は何も出来ない
		if (m_modelObject.GetComponent<ModelObjectManager>().m_modelInfo.type != ModelObjectManager.NOWMODELTYPE.e_END)
		{
			// While ModelObjectManager reports any type other than e_END, the update stops here
			// and pending events wait.
			return;
		}

		//基本的な更新はしない
		if (m_isUpdate == false)
		{
			//場所を明示的に変更
			m_modelObject.transform.localScale = new Vector3(m_size, m_size, m_size);
			m_modelRoot.transform.localPosition = m_1stPosition;
			return;
		}

		#region イベント処理
		switch (m_tEventInfo.m_eEvent)
		{
			case eEVENT.eOnClick:
				// A click is acted on only after 1/2.4 s (about 0.417 s) has passed, so a double
				// click arriving in that window overwrites it first; until then the click stays
				// pending.
				if (Time.time - m_tEventInfo.m_fEventTime > (1.0f / 2.4f))
				{
					m_tEventInfo.Clear();
					int iIndex = GetRandMotionLine_Tap_Tap();
					ChangeMotionLine(iIndex);
				}
				break;
			case eEVENT.eOnDoubleClick:
				m_tEventInfo.Clear();
				// Double-click and drag act at once, with no delay.
				int iIndex2 = GetRandMotionLine_Tap_DTap();
				ChangeMotionLine(iIndex2);
				break;
			case eEVENT.eOnDrag:
				m_tEventInfo.Clear();
				int iIndex3 = GetRandMotionLine_Tap_Flick();
				ChangeMotionLine(iIndex3);
				break;
		}

		#endregion

		bool bPlaying = m_modelObject.GetComponent<ModelObjectManager>().m_modelIsPlaying;
        bool isPlayingVoice = SoundManager.Instance.IsPlayingVO();
		if ( isPlayingVoice )
        {
			// A voice playing while no motion plays starts an idle line and counts as playing, so
			// the screen-pose and default logic below wait until the voice ends.
			if( bPlaying == false )
            {
				ChangeMotionLine( GetRandMotionLine_Idle() );
				m_bVoicingIdleMotion = true;

				bPlaying = true;
			}
        }
        else if( m_bVoicingIdleMotion )
        {
        }

		if (bPlaying)
		{
			//走る系だったら移動を行います
			if (m_aMotionLine[m_tMotionLineInfo.m_iPlayIndexCur].ACTION_TYPE == (int)eACTION_TYPE.eRun ||
			    m_aMotionLine[m_tMotionLineInfo.m_iPlayIndexCur].ACTION_TYPE == (int)eACTION_TYPE.eWalk)
			{
				{
					// Walking scales both the step and the timer by 1/3, so a walk leg lasts 4.5 s
					// instead of 1.5 s and covers the same m_moveSpeed. With m_moveSpeed 227.6, a
					// run moves about 151.7 units per second and a walk about 50.6.
					float	fMoveSpeedRate = 1.0f;
					//歩きの場合はスピードを変えます
					if (m_aMotionLine[m_tMotionLineInfo.m_iPlayIndexCur].ACTION_TYPE == (int)eACTION_TYPE.eWalk)
					{
						fMoveSpeedRate *= m_moveSpeed_Walk_Rate;
					}

					m_modelRoot.transform.localPosition += new Vector3(((!m_rotRight) ? -1.0f : 1.0f) * ((m_moveSpeed) * Time.deltaTime * fMoveSpeedRate / m_runTime), 0, 0);
				}
				// The facing follows m_rotRight every frame, Vector3.left or Vector3.right.
				this.m_modelObject.transform.rotation = Quaternion.LookRotation((!m_rotRight) ? Vector3.left : Vector3.right);
		
				//反対方面へ移動
				if (m_time >= m_runTime)
				{
					// After m_runTime of scaled time the direction flips and the timer restarts;
					// the position has no bound other than these alternating legs.
					m_time = 0.0f;
					m_rotRight = !m_rotRight;
				}
				else
				{
					float	fTimeRate = 1.0f;
					if (m_aMotionLine[m_tMotionLineInfo.m_iPlayIndexCur].ACTION_TYPE == (int)eACTION_TYPE.eWalk)
					{
						fTimeRate *= m_moveSpeed_Walk_Rate;
					}
					m_time += Time.deltaTime * fTimeRate;
				}
			}
			// While any motion plays, nothing below runs, so new lines start only after the
			// current one ends.
			return;
		}

		//モーションが終わった時
		//画面を見たポーズの処理
		if (m_tMotionLineInfo.m_bPlayedScreenMotion == false)
		{
			// The first motion to finish after init or MotionReset is followed by one screen pose;
			// the flag is set even when the screen list is empty.
			int iIndex = GetRandMotionLine_Screen();
			ChangeMotionLine(iIndex);
			m_tMotionLineInfo.m_bPlayedScreenMotion = true;	//画面を見たポーズをやった
			return;
		}
		if (m_aMotionLine.Length > 0)
		{
			// When the line that just ended was not idle, an idle line follows. When an idle line
			// ends, the switch below picks a default line, so default and idle lines alternate.
			if (m_aMotionLine[m_tMotionLineInfo.m_iPlayIndexCur].MOTION_TYPE != eMOTION_TYPE.eIdle)
			{
				int iIndex = GetRandMotionLine_Idle();
				ChangeMotionLine(iIndex);
				return;
			}
		}

		// INIT_WAIT, RUN and ACTION all pick a random default line; any other step value starts
		// nothing here.
		switch (m_step)
		{
			//最初のモーションです
			case (int)eMAIN_STEP.INIT_WAIT:
				{
					int iAnimationNo = GetRandMotionLine_Default();
					ChangeMotionLine(iAnimationNo);
				}
				break;
			case (int)eMAIN_STEP.RUN:
				{
					int iAnimationNo = GetRandMotionLine_Default();
					ChangeMotionLine(iAnimationNo);
				}
				break;
			case (int)eMAIN_STEP.ACTION:
				{
					int iAnimationNo = GetRandMotionLine_Default();
					ChangeMotionLine(iAnimationNo);
				}
				break;
		}

		if (m_enterEffect != null)
		{
			// The effect is moved only on frames that reach this point, which means no motion was
			// playing.
			m_enterEffect.transform.position = this.gameObject.transform.position;
		}
	}

	#region EVENT

	/// <summary>
	/// The input callbacks only record the event; Update_HomeMenu acts on it later.
	/// </summary>
	public void OnPress()
	{
		if(m_isClickable == true)
		{
			m_tEventInfo.m_eEvent = eEVENT.eOnPress;
		}
	}

	public void OnHover()
	{
		m_tEventInfo.m_eEvent = eEVENT.eOnHover;
	}

	public void OnClick()
	{
        if (m_isClickable == true)
        {
            m_tEventInfo.m_eEvent = eEVENT.eOnClick;
            // The timestamp feeds the 1/2.4 s wait that Update_HomeMenu applies to single clicks.
            m_tEventInfo.m_fEventTime = Time.time;
        }
	}
	public void OnDoubleClick()
	{
        if (m_isClickable == true)
        {
            m_tEventInfo.m_eEvent = eEVENT.eOnDoubleClick;
        }
	}
	/// <summary>
	/// Recorded even while clicks are disabled; each call overwrites the delta.
	/// </summary>
	public void OnDrag(Vector2 delta)
	{
		m_tEventInfo.m_eEvent = eEVENT.eOnDrag;
		m_tEventInfo.m_vDelta = delta;
	}

	#endregion

	#region セッター／ゲッター

	/// <summary>
	/// Clearing the flag makes the next HomeMenu update rebuild the table once the network list
	/// reports received.
	/// </summary>
	public void SetInitMotionLine()
	{
		m_tMotionLineInfo.m_bInitMotionLine = false;
	}

	public void Set1stPos(Vector3 pos)
	{
		m_1stPosition = pos;
	}

	/// <summary>
	/// Also updates m_1stPosition, so the position survives the pinning done while updating is off;
	/// SetModelSize does the same for scale.
	/// </summary>
	public void SetModelPos(Vector3 pos)
	{
		Set1stPos(pos);

		m_modelRoot.transform.localPosition = pos;
	}

	public Vector3 GetModelPos()
	{
		return m_modelRoot.transform.localPosition;
	}

	public void SetSize(float size)
	{
		m_size = size;
	}

	public void SetModelSize(float size)
	{
		SetSize(size);

		m_modelObject.transform.localScale = new Vector3(size, size, size);
	}
	#endregion

	//音声再生
	void PlayVoice(int index, int memberId = -1)
	{
		//保存された音声です
		SoundManager.Instance.PlayVO((memberId != -1 ? memberId : GameStateManager.g_oshimenId), index);
	}

	//テキストの切り替え
	void ChangeText(string text, string eventWebUrl = null)
	{

		// The link is kept only when the tutorial value is 0 or 69; otherwise the URL is blanked
		// and the text shows without a link.
		eLINK Link = eLINK.NONE;
        if (GameStateManager.g_tutorial != 0 && GameStateManager.g_tutorial != 69)
        {
            eventWebUrl = string.Empty;
        }
		if (!string.IsNullOrEmpty(eventWebUrl))
		{
			Link = eLINK.REMOTE_URL;
		}

		GameObject Ob = GameObject.Find(m_strCharaSpeakItemObj);
		// CharaSpeakItem gets eLINK.REMOTE_URL only when a non-empty URL remains.
		Ob.GetComponentInChildren<CharaSpeakItem>().ChangeText(text, Link, eventWebUrl);
	}

	//モーションラインの切り替え
	void ChangeMotionLine(int index)
	{
		// -1 comes from an empty category list; nothing changes then, not even m_iPlayIndexCur.
		if (index == -1)
		{
			return;
		}

        ModelObjectManager.MODELANIMATIONTYPE	eMotionNo = (ModelObjectManager.MODELANIMATIONTYPE)(m_aMotionLine[index].MOTION_ID);

		switch (m_aMotionLine[index].ACTION_TYPE)
		{
			case (int)eACTION_TYPE.eRun:
			case (int)eACTION_TYPE.eWalk:
				m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(eMotionNo);
				// RUN keeps the current facing, because the move loop in Update_HomeMenu turns the
				// model each frame.
				m_step = (int)eMAIN_STEP.RUN;
				break;
			default:
				this.m_modelObject.transform.rotation = Quaternion.LookRotation( Vector3.back );
				m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(eMotionNo);
				m_step = (int)eMAIN_STEP.ACTION;
				break;
		}

		if (m_aMotionLine[index].VOICE_ID != VOICE_ID_NOTPLAY)
		{
			PlayVoice(m_aMotionLine[index].VOICE_ID);
		}

		//ダイアログのテキスト表示の切り替え処理
		if (m_bDispText)
		{
			// Text changes only for entries with a positive LINES_ID and non-empty LINES; for the
			// others the speech item keeps its previous text.
			if (m_aMotionLine[index].LINES_ID > 0 &&
				m_aMotionLine[index].LINES != null && m_aMotionLine[index].LINES.Length > 0)
			{
				ChangeText(m_aMotionLine[index].LINES, m_aMotionLine[index].WEBVIEW_URL);
			}
		}

		// Recorded here so that Update_HomeMenu's run/walk and idle checks read the line just
		// started.
		m_tMotionLineInfo.m_iPlayIndexCur = index;

        m_eMotionCur = eMotionNo;

        m_bVoicingIdleMotion = false;
	}

	public void MotionReset()
	{
		m_tMotionLineInfo.Clear();
		m_modelObject.GetComponent<ModelObjectManager>().Reset();
	}

	//モーションラインのセット
	bool SetMotionLine()
	{
		// j runs across all five categories. With counts time 2, tap 3, screen 1, default 2 and
		// wait 2, the table has 10 entries: time at 0-1, tap at 2-4, screen at 5, default at 6-7
		// and wait at 8-9.
		motion_line_list	MotionLine = HomeMenu_NW_Manager.GetInst().Get_NW_MotionLineList().GetMotionLineList();

        int j = 0;
		m_aMotionLine = new MotionLine[MotionLine.COUNT_MOTION_TIME + MotionLine.COUNT_MOTION_TAP +
			                           MotionLine.COUNT_MOTION_SCREEN + MotionLine.COUNT_MOTION_DEFAULT +
			                           MotionLine.COUNT_MOTION_WAIT];
		{
			//時間のもの
			m_aMotionLine_Time = new int[MotionLine.COUNT_MOTION_TIME];
			for (int i = 0; i < MotionLine.COUNT_MOTION_TIME; i++, j++)
			{
				m_aMotionLine[j].MOTION_TYPE = eMOTION_TYPE.eTime;	//時間のっもの
				m_aMotionLine[j].MOTION_ID = MotionLine.MOTION_ID_TIME[i].MOTION_ID;
				m_aMotionLine[j].LINES_ID = MotionLine.MOTION_ID_TIME[i].LINES_ID;
				m_aMotionLine[j].LINES = MotionLine.MOTION_ID_TIME[i].LINES;
				m_aMotionLine[j].VOICE_ID = MotionLine.MOTION_ID_TIME[i].VOICE_ID;
				m_aMotionLine[j].ACTION_ID = (int)eACTION_ID.eNone;	//なし
				m_aMotionLine[j].ACTION_TYPE = MotionLine.MOTION_ID_TIME[i].ACTION_TYPE;
				m_aMotionLine_Time[i] = j;
			}
		}
		{
			//修正前の配列の数を数える
			int iCountTap = 0;
			int iCountDTap = 0;
			int iCountFlick = 0;
			// The first pass counts each tap action kind so the three index arrays are sized
			// exactly; the second pass fills them.
			for (int i = 0; i < MotionLine.COUNT_MOTION_TAP; i++)
			{
				switch (MotionLine.MOTION_ID_TAP[i].ACTION_ID)
				{
					case (int)eACTION_ID.eTap: ++iCountTap; break;
					case (int)eACTION_ID.eDoubleTap: ++iCountDTap; break;
					case (int)eACTION_ID.eFlick: ++iCountFlick; break;
				}
			}

			//アクションごとの管理情報
			m_aMotionLine_Tap_Tap = new int[iCountTap];
			m_aMotionLine_Tap_DTap = new int[iCountDTap];
			m_aMotionLine_Tap_Flick = new int[iCountFlick];

			//アクションごとの
			iCountTap = 0;
			iCountDTap = 0;
			iCountFlick = 0;

			//アクションに応じて登録するかどうか
			for (int i = 0; i < MotionLine.COUNT_MOTION_TAP; i++, j++)
			{
				m_aMotionLine[j].MOTION_TYPE = eMOTION_TYPE.eTap;
				m_aMotionLine[j].MOTION_ID = MotionLine.MOTION_ID_TAP[i].MOTION_ID;
				m_aMotionLine[j].LINES_ID = MotionLine.MOTION_ID_TAP[i].LINES_ID;
				m_aMotionLine[j].LINES = MotionLine.MOTION_ID_TAP[i].LINES;
				m_aMotionLine[j].VOICE_ID = MotionLine.MOTION_ID_TAP[i].VOICE_ID;
				m_aMotionLine[j].ACTION_ID = MotionLine.MOTION_ID_TAP[i].ACTION_ID;
				m_aMotionLine[j].ACTION_TYPE = MotionLine.MOTION_ID_TAP[i].ACTION_TYPE;
				switch (MotionLine.MOTION_ID_TAP[i].ACTION_ID)
				{
					case (int)eACTION_ID.eTap:
						m_aMotionLine_Tap_Tap[iCountTap] = j;
						++iCountTap;
						break;
					case (int)eACTION_ID.eDoubleTap:
						m_aMotionLine_Tap_DTap[iCountDTap] = j;
						++iCountDTap;
						break;
					case (int)eACTION_ID.eFlick:
						m_aMotionLine_Tap_Flick[iCountFlick] = j;
						++iCountFlick;
						break;
				}
			}
		}

		//画面を見たときの処理
		{
			m_aMotionLine_Screen = new int[MotionLine.COUNT_MOTION_SCREEN];
			for (int i = 0; i < MotionLine.COUNT_MOTION_SCREEN; i++, j++)
			{
				m_aMotionLine[j].MOTION_TYPE = eMOTION_TYPE.eScreen;
				m_aMotionLine[j].MOTION_ID = MotionLine.MOTION_ID_SCREEN[i].MOTION_ID;
				m_aMotionLine[j].LINES_ID = MotionLine.MOTION_ID_SCREEN[i].LINES_ID;
				m_aMotionLine[j].LINES = MotionLine.MOTION_ID_SCREEN[i].LINES;
				// Only screen entries copy a WEBVIEW_URL, so only screen lines can show a link.
				m_aMotionLine[j].WEBVIEW_URL = MotionLine.MOTION_ID_SCREEN[i].WEBVIEW_URL;
				m_aMotionLine[j].VOICE_ID = MotionLine.MOTION_ID_SCREEN[i].VOICE_ID;
				m_aMotionLine[j].ACTION_ID = 0;
				m_aMotionLine[j].ACTION_TYPE = (int)MotionLine.MOTION_ID_SCREEN[i].ACTION_TYPE;
				m_aMotionLine_Screen[i] = j;
			}
		}
		//デフォルトの処理
		{
			
			// Sized for the default entries plus the time entries. In the example above, slots 0-1
			// hold the default indices 6-7 and slots 2-3 hold the time indices 0-1.
			m_aMotionLine_Default = new int[MotionLine.COUNT_MOTION_DEFAULT + MotionLine.COUNT_MOTION_TIME];
			int iIndex = 0;
			for (int i = 0; i < MotionLine.COUNT_MOTION_DEFAULT; i++, j++, iIndex++)
			{
				m_aMotionLine[j].MOTION_TYPE = eMOTION_TYPE.eDefault;
				m_aMotionLine[j].MOTION_ID = MotionLine.MOTION_ID_DEFAULT[i].MOTION_ID;
				m_aMotionLine[j].LINES_ID = MotionLine.MOTION_ID_DEFAULT[i].LINES_ID;
				m_aMotionLine[j].LINES = MotionLine.MOTION_ID_DEFAULT[i].LINES;
				m_aMotionLine[j].VOICE_ID = MotionLine.MOTION_ID_DEFAULT[i].VOICE_ID;
				m_aMotionLine[j].ACTION_ID = (int)eACTION_ID.eNone;
				m_aMotionLine[j].ACTION_TYPE = MotionLine.MOTION_ID_DEFAULT[i].ACTION_TYPE;
				m_aMotionLine_Default[i] = j;
			}
			for (int i = 0; i < MotionLine.COUNT_MOTION_TIME; i++, iIndex++)
			{
				m_aMotionLine_Default[iIndex] = m_aMotionLine_Time[i];
			}
		}
		//ジッとしているときの処理
		{
			m_aMotionLine_Idle = new int[MotionLine.COUNT_MOTION_WAIT];
			for (int i = 0; i < MotionLine.COUNT_MOTION_WAIT; i++, j++)
			{
				m_aMotionLine[j].MOTION_TYPE = eMOTION_TYPE.eIdle;
				m_aMotionLine[j].MOTION_ID = MotionLine.MOTION_ID_WAIT[i].MOTION_ID;
				m_aMotionLine[j].LINES_ID = MotionLine.MOTION_ID_WAIT[i].LINES_ID;
				m_aMotionLine[j].LINES = MotionLine.MOTION_ID_WAIT[i].LINES;
				m_aMotionLine[j].VOICE_ID = MotionLine.MOTION_ID_WAIT[i].VOICE_ID;
				m_aMotionLine[j].ACTION_ID = (int)eACTION_ID.eNone;
				m_aMotionLine[j].ACTION_TYPE = MotionLine.MOTION_ID_WAIT[i].ACTION_TYPE;
				m_aMotionLine_Idle[i] = j;
			}
		}
		// Every motion ID in table order, duplicates kept, plus one trailing slot, so the length
		// is the table length plus one.
		m_animationNoList = new int[m_aMotionLine.Length + 1];
		int k = 0;
		for (k = 0; k < m_aMotionLine.Length; k++)
		{
			m_animationNoList[k] = m_aMotionLine[k].MOTION_ID;
		}
		m_animationNoList[k] = 1;	//なぜか最後だけ 1 に設定する必要がある

		// The result is always true, and Update_HomeMenu stores it as the built flag.
		return true;
	}
}
