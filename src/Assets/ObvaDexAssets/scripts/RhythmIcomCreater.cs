/*
 * Drives the note chart of one live: it reads the chart and tuning text, keeps pools of note icons
 * and effects, and spawns icons as the song time reaches each note's appearance time. Awake parses
 * the chart through Read, parses the tuning values through DefaultSettingRead, and then FeverCheck
 * picks the fever multipliers. All three write into GameStateManager's shared settings. Start
 * registers the single instance, places the event icons at random, and builds the object pools.
 * Each Update publishes per-side judge numbers through the static g_judgeNumber, rolls the
 * time-triggered skills, and spawns every note that is due in that frame. The public helpers let
 * other components recolour icons, show judge effects, particles, stars and bonuses, and score the
 * notes that never spawned.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public partial class RhythmIcomCreater : MonoBehaviour
{
    /// <summary>
    /// Number of icons spawned during the live tutorial before spawning stops. When m_tutorialCount
    /// reaches this value, the spawned icon is flagged as the tutorial's end, m_element rewinds to
    /// 0, and Update returns right after publishing the judge numbers.
    /// </summary>
    private const int TUTORIAL_COUNT_MAX = 4;
public GameObject m_rhythmIcomObject;                                             //リズムコンのオブジェクト
    public GameObject m_rhythmiconTextureObject;
	public Texture m_rhythmiconDefaultOutlineTexture;
	public GameObject m_longtapObject;                                             //リズムコンのオブジェクト
    public GameObject m_startLabelObject;                                             //リズムコンのオブジェクト
    public GameObject m_douziStartObject;                                             //リズムコンのオブジェクト

    public GameObject m_rhythmIconL;                                                  //リズムコンL
    public GameObject m_rhythmIconR;                                                  //リズムコンR
    public GameObject m_rhythmListenerL;                                              //リズムコン判定位置L
    public GameObject m_rhythmListenerR;                                              //リズムコン判定位置R
    public GameObject m_effectObjectLeft;                                             //左ジャッジエフェクト
    public GameObject m_effectObjectRight;                                            //右ジャッジエフェクト
    public GameObject m_tapParticleObject;                                            //タップパーティクルエフェクト
    public GameObject m_starObject;                                                   //星


    public Color m_rhythmIconColor_Red;                                               //アイコンカラー
    public Color m_rhythmIconColor_Blue;                                              //アイコンカラー
    public Color m_rhythmIconColor_Yellow;                                            //アイコンカラー
    public Color m_rhythmIconColor_Green;                                             //アイコンカラー
    public Color m_rhythmIconColor_Purple;                                            //アイコンカラー
    /// <summary>
    /// Passed unchanged to every RhythmIconControl.Init call as the curve speed argument.
    /// </summary>
    public float m_curveSpeedFactor = 0.5f;                                      //演出スピードファクター
    /// <summary>
    /// Alpha of the right base sprite, read in Start just before the base outline sprites are made
    /// transparent. Every spawned icon receives this value in Init.
    /// </summary>
    float m_copyAlpha;

    public int m_songNum;
    public int m_difficultyNum;

    /// <summary>
    /// Per-side sequence counter, with index 0 for left and 1 for right. Start seeds left with 1000
    /// and right with 0. Each spawned icon takes the current value for its side, and the counter
    /// then increments. The forced tutorial icon is the exception: it leaves the counter unchanged.
    /// </summary>
    private int[] m_myNumber = new int[2];                                      //リズムコンに振られた順番号
    /// <summary>
    /// Rewritten on every Update with the lowest sequence number among active, unfinished icons on
    /// each side. The value is one lower when that icon has m_longtapJudgecheck set. It is
    /// 0x7fffffff when a side has no such icon.
    /// </summary>
    public static int[] g_judgeNumber = new int[2];                             // Judge class OnTriggerStayで判定をおこないたい順番号
    /// <summary>
    /// Per-side counter that pairs long tap starts with their ends. A start (tap type 1) is tagged
    /// with the current value. Only an end (tap type 2) that finds the DrawLongtap carrying that
    /// number advances the counter.
    /// </summary>
    private int[] m_longtapNumber = new int[2];                                 //ロングタップアイコンの順番号
    /// <summary>
    /// Chart entries in file order, filled by Read. Update consumes them through m_element, and the
    /// fever-to-normal tap type mapping may rewrite m_tapType in place.
    /// </summary>
    private List<RhythmData> m_rhythmDataList;
    /// <summary>
    /// Index of the next chart entry to spawn. SetRemainderIconScore scores every entry from this
    /// index to the end as unplayed.
    /// </summary>
    private int m_element;                                                      //リズムコンを作成していくデータリスト
    private RhythmBasicData m_rhythBasicData;
    /// <summary>
    /// Set from the second value of the chart's tempo section. Update divides g_length by it to get
    /// the travel time, so a zero here would make that time infinite.
    /// </summary>
    public static float g_speed;                                                    //移動スピード
    /// <summary>
    /// Measured in Start as the local-space distance from the left base icon to the left listener.
    /// The right side is assumed to be the same length.
    /// </summary>
    public static float g_length;                                                   //リズムコン作成位置からリスナーまでの距離

    /// <summary>
    /// Both icon pools hold 32 objects created in Start and are handed out round robin through
    /// m_RhythmIconCounter and m_RhythmIconTextureCounter. The texture pool serves skill and event
    /// icons, and the normal pool serves every other icon.
    /// </summary>
    private List<GameObject> m_RhythmIconList = new List<GameObject>();
    private List<GameObject> m_RhythmIconTextureList = new List<GameObject>();
    /// <summary>
    /// Starts at 10000 and drops by 3 for each counted icon, so later icons get lower depth values.
    /// A simultaneous-tap marker uses this value plus 4.
    /// </summary>
    private int m_Depth;                                                        //リズムコンの重なり順

    public GameObject m_LeftBonus;                                              //左ボーナスUI
    public GameObject m_RightBonus;                                             //右ボーナスUI

    private BonusUIControl m_LeftBonusUI;
    private BonusUIControl m_RightBonusUI;
    /// <summary>
    /// Wraps to 0 when it reaches the pool size. When a note needs a new icon, the oldest icon is
    /// therefore reused, even if it is still active.
    /// </summary>
    private int m_RhythmIconCounter;                                            //循環するリズムコンを使うやつのカウンタ
    private int m_RhythmIconTextureCounter;
    /// <summary>
    /// Two judge effects per side, cycled by m_judgeEffectIndexL and m_judgeEffectIndexR in
    /// CreateJudgeEffect.
    /// </summary>
    private List<GameObject> m_judgeEffectL = new List<GameObject>();
    private List<GameObject> m_judgeEffectR = new List<GameObject>();
    private int m_judgeEffectIndexL;
    private int m_judgeEffectIndexR;

    private List<GameObject> m_tapParticleList = new List<GameObject>();
    private int m_tapParticleIndex;

    /// <summary>
    /// Static flag. Start clears it, and Update consumes it on the next plain tap that is eligible
    /// for a star. That note is then spawned as a star icon and StarControl.m_checkStarRun is set.
    /// </summary>
    public static bool m_nextStarCreateFlag;                                    //次のアイコンが星作成かどうか

    /// <summary>
    /// Holds the first instance that reached Start. Any later instance destroys itself in Start,
    /// and OnDestroy clears the field only when the owner itself is destroyed.
    /// </summary>
    public static RhythmIcomCreater sInstance = null;
    private int m_longTapNum;
    public bool m_auotModeFlag;
    public static bool g_auotModeFlag;

    /// <summary>
    /// Awake sets this to false before reading. Read and DefaultSettingRead therefore take the
    /// downloaded LiveAssetDownLoad data instead of Resources.Load.
    /// </summary>
    public bool m_resouseLoadCheck;                                             //レソース読み込みかどうかの確認

    public GameObject m_scoreObject;                                            //新スコアを伝える先（実スコアでもあり）

    private SoundControl m_soundData;                                      //音楽時間を取る

    public GameObject m_longtapRightObj;
    public GameObject m_longtapLeftObj;
    public Transform m_longtapRightTrn;
    public Transform m_longtapLeftTrn;

    /// <summary>
    /// One flag per plain tap (tap type 0) in the chart, set to true where an event icon should
    /// appear. It is allocated only in Start, and only when event mode is on.
    /// </summary>
    private bool[] m_eventIconList;
    /// <summary>
    /// Counts the plain taps spawned while event mode is on and fever is off. It indexes
    /// m_eventIconList, and SetRemainderIconScore starts from it.
    /// </summary>
    private int m_tapCount;

    public SkillControl m_skillInfo;                                            //スキル情報を持っているクラス
	public MentalControl m_mentalControl;                                       //メンタル情報を持っているクラス'

    private FeverControl m_feverInfo;                                           //フィーバー情報を持っているクラス
    /// <summary>
    /// Set by LiveStartTutorialIconCreate. The next Update then spawns the current entry at once,
    /// whatever the song time is, at position 0, and clears the flag.
    /// </summary>
    private bool m_liveTutorialCreateIconFlag;                                  //チュートリアル用強制アイコン作成フラグ
    public bool m_pvMode;
    private int m_tutorialCount;                                                //チュートリアル用カウント
    public GameObject m_startFade;
    /// <summary>
    /// Number of plain taps in the chart up to and including the note at which the fever icon count
    /// first reaches 5. Start uses it to split event icon placement before and after that point.
    /// </summary>
    private int m_afterFeverPositionCount;
    /// <summary>
    /// Start sets this to 15 after activating every pooled object. Update counts it down and, on
    /// reaching 0, hides those objects and plays the start fade.
    /// </summary>
    private int m_initFrame = 1;

    private List<GameObject> m_doujiUIList = new List<GameObject>();            //同時入力UI格納リスト

    private List<GameObject> m_longTapList = new List<GameObject>();            //ロングタップアイコン格納リスト

    private List<GameObject> m_starObjectList = new List<GameObject>();         //スターオブジェクト格納リスト



    /// <summary>
    /// Runs before Start and must keep this order. Read can turn feverCheck off before FeverCheck
    /// reads it, and Start needs the filled chart list and m_afterFeverPositionCount. A duplicate
    /// instance also runs this before Start destroys it.
    /// </summary>
    private void Awake()
    {
        // なにかのテスト用で作ったものをnewしているので、レソースを持ってくるか、サーバから持ってくるかを判断するようにしている
        m_resouseLoadCheck = false;


        // LiveInfo から引用している
        m_difficultyNum = GameStateManager.g_LiveData.Difficulty;
        // Song and difficulty numbers build the Resources path in Read and are shown by the start
        // label in Start.
        m_songNum = GameStateManager.g_LiveData.SongNo;


        // 譜面データ格納用
        m_rhythmDataList = new List<RhythmData>();
        // 基本設定情報格納用
        m_rhythBasicData = new RhythmBasicData();


        // 各データをサーバかレソースから引っ張ってくる
        Read();
        // Fills tuning values that are used later. FeverCheck copies the fever coefficients and
        // points that it loads, and SetRemainderIconScore uses tapSeidHoseiGood and chapKeisu.
        DefaultSettingRead();

        // Turns fever off when the live has no fever kinds, and otherwise selects the fever
        // multiplier.
        FeverCheck();
    }

    // Use this for initialization
    void Start()
    {
		m_pvMode = false;
		
		// PV用カメラOFF
		if ( m_pvMode )
		{
			base.gameObject.transform.FindChild("Camera").GetComponent<UnityEngine.Camera>().cullingMask = 0;
		}	

        // インスタンスあるなら削除して終了する　（多重生成抑止）
        if (sInstance != null)
        {
            // A second instance stops here, before the tag lookups, pool creation and result
            // resets.
            Destroy(this.gameObject);
            return;
        }

        // インスタンスをセットする
        sInstance = this;

        //リズムコンLとリズムコンRかを取ってくる
        m_rhythmIconL = GameObject.FindGameObjectWithTag("rhythm_icom_base_left").gameObject;
        m_rhythmIconR = GameObject.FindGameObjectWithTag("rhythm_icom_base_right").gameObject;


        //判定位置を取ってくる
        m_rhythmListenerL = GameObject.FindGameObjectWithTag("rhythm_listener_left").gameObject;
        m_rhythmListenerR = GameObject.FindGameObjectWithTag("rhythm_listener_right").gameObject;

        m_longtapLeftObj = GameObject.FindGameObjectWithTag("longtap_left").gameObject;
        m_longtapRightObj = GameObject.FindGameObjectWithTag("longtap_right").gameObject;
        // The parents of the long tap objects are kept as transforms for other code to reach.
        m_longtapLeftTrn = m_longtapLeftObj.transform.parent.transform;
        m_longtapRightTrn = m_longtapRightObj.transform.parent.transform;

        //音楽制御のクラスを取り出す
        m_soundData = GameObject.FindGameObjectWithTag("sound_parent").GetComponent<SoundControl>();

        // Spawning restarts from the first chart entry, and any pending star request is dropped.
        m_element = 0;
        m_nextStarCreateFlag = false;
		
        m_startLabelObject.GetComponent<StartLabelManager>().SetLavel(m_songNum, m_difficultyNum);

        m_LeftBonusUI = m_LeftBonus.GetComponent<BonusUIControl>();
        m_RightBonusUI = m_RightBonus.GetComponent<BonusUIControl>();

        //リズムコンの長さを取る
        g_length = Vector2.Distance(m_rhythmIconL.transform.localPosition ,m_rhythmListenerL.gameObject.transform.localPosition);

        //コピーアルファ値の取得
        //左    ***** 文字列でとってくるので、リソース名前が違ったら、ここでクラッシュします。　*****
        UISprite sp = m_rhythmIconR.transform.FindChild("Sprite (sp_Rhythm_icom_arrow_base_W)").gameObject.GetComponent<UISprite>();
        UISprite sp2 = m_rhythmIconL.transform.FindChild("Sprite (sp_Rhythm_icom_arrow_base_W)").gameObject.GetComponent<UISprite>();
        UISprite sp3 = m_rhythmIconR.transform.FindChild("Sprite (sp_Rhythm_icom_arrow_outline)").gameObject.GetComponent<UISprite>();
        UISprite sp4 = m_rhythmIconL.transform.FindChild("Sprite (sp_Rhythm_icom_arrow_outline)").gameObject.GetComponent<UISprite>();

        // Only the right base sprite's alpha is kept, and it serves as the copy alpha for both
        // sides.
        m_copyAlpha = sp.color.a;

        // The base outline and arrow sprites on both sides keep their colour but become fully
        // transparent.
        sp.color = new Color(sp.color.r, sp.color.g, sp.color.b, 0);  //輪郭を薄いか
        sp3.color = new Color(sp3.color.r, sp3.color.g, sp3.color.b, 0);  //輪郭を薄いか
        sp2.color = new Color(sp2.color.r, sp2.color.g, sp2.color.b, 0);  //輪郭を薄いか
        sp4.color = new Color(sp4.color.r, sp4.color.g, sp4.color.b, 0);  //輪郭を薄いか


        //音ゲーシステム用の値初期化
        for (int i = 0; i < 2; i++)
        {
            // Index 0 (left) gets 1000 and index 1 (right) gets 0, for the sequence, judge and
            // long tap counters alike.
            if (i == 0)
            {
                m_myNumber[i] = 1000; //リズムコンに振られた順番
                g_judgeNumber[i] = 1000;
                m_longtapNumber[i] = 1000;
            }
            else
            {
                m_myNumber[i] = 0;
                g_judgeNumber[i] = 0;
                m_longtapNumber[i] = 0;
            }
        }

        m_Depth = 10000;

        //アウトプット用の値初期化
        GameStateManager.g_outputResultData.UltimateCount = 0;
        GameStateManager.g_outputResultData.perfectCount = 0;
        GameStateManager.g_outputResultData.exCount = 0;
        GameStateManager.g_outputResultData.greateCount = 0;
        GameStateManager.g_outputResultData.goodCount = 0;
        GameStateManager.g_outputResultData.badCount = 0;
        GameStateManager.g_outputResultData.missCount = 0;

        // Counts only plain taps (tap type 0). Event icons can land only on those, so every event
        // index below is a plain-tap ordinal, not a chart index.
        int MaxTapCount = 0;

        //イベントチェック
        GameStateManager.g_rhythmDefaultSetting.eventTotalPoint = 0;
        GameStateManager.g_rhythmDefaultSetting.eventIconTotalNum = 0;
        GameStateManager.g_rhythmDefaultSetting.eventFeverIconTotalNum = 0;
        if (GameStateManager.g_rhythmDefaultSetting.eventCheck)
        {
            for (int i = 0; i < m_rhythmDataList.Count; i++)
            {
                if (m_rhythmDataList[i].m_tapType == 0)
                {
                    MaxTapCount++;
                }
            }

            int iconCount = MaxTapCount;
            // Total number of event icons to place: the count before the fever point plus the
            // count after it.
            int createNum = GameStateManager.g_rhythmDefaultSetting.eventIconNum + GameStateManager.g_rhythmDefaultSetting.eventAfetrFeverIconNum;
            int[] createNumList = new int[createNum];
            m_eventIconList = new bool[MaxTapCount];

            int subAF = 0;
            int mFeverCount = 0;
            // With fever active, event icons are placed separately in the plain taps before
            // m_afterFeverPositionCount and in those after it.
            if (GameStateManager.g_rhythmDefaultSetting.feverCheck)
            {
                // One slot per plain tap before the fever point. A value of -1 marks a free slot.
                int[] afMax = new int[m_afterFeverPositionCount];

                //AF前
                for (int i = 0; i < afMax.Length; i++)
                {
                    afMax[i] = -1;
                }

                int afInt = m_afterFeverPositionCount;
                int icCountAF = GameStateManager.g_rhythmDefaultSetting.eventIconNum;

                // Sampling without replacement: draw r from the free-slot count, then mark the
                // r-th still-free slot. Example with 5 slots and 2 icons: a draw of 3 in [0,5)
                // marks slot 3, and a draw of 3 in [0,4) marks the fourth free slot, which is slot
                // 4.
                while (icCountAF > 0)
                {
                    subAF++;
                    // Random.Range with int arguments excludes its maximum, and the post-decrement
                    // shrinks the range by one after each draw, matching the free slots left.
                    int afRandom = Random.Range(0, afInt--);
                    int ax = 0;
                    for (int i = 0; i < afMax.Length; i++)
                    {
                        if (afMax[i] != -1)
                        {
                            continue;
                        }

                        if (ax++ == afRandom)
                        {
                            afMax[i] = afRandom;
                            icCountAF--;
                            break;
                        }
                    }
                }

                // Collects the marked slot indices in ascending order at the front of
                // createNumList.
                int aix = 0;
                for (int i = 0; i < afMax.Length; i++)
                {
                    if (afMax[i] == -1)
                    {
                        continue;
                    }

                    createNumList[aix++] = i;
                }
                //AF前

                //AF後
                int[] bfMax = new int[MaxTapCount - m_afterFeverPositionCount];

                for (int i = 0; i < bfMax.Length; i++)
                {
                    bfMax[i] = -1;
                }

                int bfInt = MaxTapCount - m_afterFeverPositionCount;
                int icCountBf = GameStateManager.g_rhythmDefaultSetting.eventAfetrFeverIconNum;

                while (icCountBf > 0)
                {
                    subAF++;
                    int bfRandom = Random.Range(0, bfInt--);
                    int bx = 0;
                    for (int i = 0; i < bfMax.Length; i++)
                    {
                        if (bfMax[i] != -1)
                        {
                            continue;
                        }

                        if (bx++ == bfRandom)
                        {
                            bfMax[i] = bfRandom;
                            icCountBf--;
                            break;
                        }
                    }
                }

                int bix = 0;
                for (int i = 0; i < bfMax.Length; i++)
                {
                    if (bfMax[i] == -1)
                    {
                        continue;
                    }

                    // Indices after the fever point are offset by m_afterFeverPositionCount and
                    // stored after the before-fever picks. Example: with a fever point of 40 and
                    // eventIconNum 3, slot 5 becomes plain tap 45 at createNumList[3 + k].
                    createNumList[GameStateManager.g_rhythmDefaultSetting.eventIconNum + bix++] = m_afterFeverPositionCount + i;
                }
                //AF後
            }
            else //フィーバーじゃなかったら
            {
                //他の街はこうやってた
                //システム外で作って、渡す形になってる。

                //最大タップ数を作る
                int[] max = new int[MaxTapCount];

                //最大数の初期化
                for (int i = 0; i < max.Length; i++)
                {
                    max[i] = -1;        // 末の-1は、リザルト用
                }

                int intOne = MaxTapCount;             // 最大タップ数
                int iconCouont = createNum;
                while (iconCouont > 0)
                {
                    subAF++;
                    int ransu = Random.Range(0, intOne--);
                    int xss = 0;
                    for (int i = 0; i < max.Length; i++)
                    {
                        if (max[i] != -1)
                        {
                            continue;
                        }

                        if (xss++ == ransu)
                        {
                            max[i] = ransu;
                            iconCouont--;
                            break;
                        }
                    }
                }

                //余分な数を詰める
                int ox = 0;
                for (int i = 0; i < max.Length; i++)
                {
                    if (max[i] == -1)
                    {
                        continue;
                    }

                    createNumList[ox++] = i;
                }
            }

            //作るんでターンも消す
            for (int i = 0; i < MaxTapCount; i++)
            {
                m_eventIconList[i] = false;
            }
            iconCount = MaxTapCount;
            for (int i = 0; i < createNum; i++)
            {
                m_eventIconList[createNumList[i]] = true;
            }
        }

        m_tapCount = 0;

        //最大コンボ数の確認用の一時保存。これはゲームの最大数じゃないです。
        GameStateManager.g_outputResultData.gameMaxCombo = m_rhythmDataList.Count - 1;

        // FeverControl must sit on the same GameObject. Update and SetRemainderIconScore read its
        // fever state.
        m_feverInfo = this.gameObject.GetComponent<FeverControl>();

        //リズムコンを作成をする
        m_RhythmIconList.Clear();
        m_RhythmIconTextureList.Clear();
        // Creates 32 of each icon kind, inactive, on this object's layer and with the base icon's
        // local transform.
        for (int i = 0; i < 32; i++)
        {
            //テクスチャでできてるアイコン
            GameObject iconTexture = (GameObject)GameObject.Instantiate(m_rhythmiconTextureObject);
            iconTexture.SetActive(false);
            iconTexture.layer = this.gameObject.layer;
            // Texture icons go under the right base's parent, while normal icons go under the left
            // base's parent.
            iconTexture.transform.parent = m_rhythmIconR.transform.parent;
            iconTexture.transform.localScale = m_rhythmIconR.transform.localScale;
            iconTexture.transform.localPosition = m_rhythmIconR.transform.localPosition;
            iconTexture.transform.localRotation = m_rhythmIconR.transform.localRotation;
            m_RhythmIconTextureList.Add(iconTexture); // リストに格納

            //各画像でできてるアイコン
            GameObject icom = (GameObject)GameObject.Instantiate(m_rhythmIcomObject);
            icom.SetActive(false);
            icom.layer = this.gameObject.layer;
            icom.transform.parent = m_rhythmIconL.transform.parent;
            icom.transform.localScale = m_rhythmIconL.transform.localScale;
            icom.transform.localPosition = m_rhythmIconL.transform.localPosition;
            icom.transform.localRotation = m_rhythmIconL.transform.localRotation;
            m_RhythmIconList.Add(icom); // リストに格納
        }
        // Two judge effects per side and two tap particles, all inactive. CreateJudgeEffect and
        // CreateTapParticle later reparent them.
        for (int i = 0; i < 2; i++)
        {
            GameObject eL = (GameObject)GameObject.Instantiate(m_effectObjectLeft);
            eL.transform.parent = m_rhythmIconL.transform.parent;
            eL.transform.localScale = new Vector3(1, 1, 1);
            eL.SetActive(false);
            m_judgeEffectL.Add(eL);

            GameObject eR = (GameObject)GameObject.Instantiate(m_effectObjectRight);
            eR.transform.parent = m_rhythmIconR.transform.parent;
            eR.transform.localScale = new Vector3(1, 1, 1);
            eR.SetActive(false);
            m_judgeEffectR.Add(eR);

            GameObject tapParticle = (GameObject)GameObject.Instantiate(m_tapParticleObject);
            tapParticle.layer = this.gameObject.layer;
            tapParticle.transform.parent = m_rhythmIconR.transform.parent;
            tapParticle.transform.localScale = new Vector3(1, 1, 1);
            tapParticle.SetActive(false);
            m_tapParticleList.Add(tapParticle);
        }
        m_judgeEffectIndexL = 0;
        m_judgeEffectIndexR = 0;

        m_tapParticleIndex = 0;
        // Six simultaneous-tap markers cloned beside their template. Update reuses an inactive
        // one, or instantiates an extra one when all six are active.
        for (int i = 0; i < 6; i++)
        {
            GameObject doujiUI = (GameObject)GameObject.Instantiate(m_douziStartObject);
            doujiUI.transform.parent = m_douziStartObject.transform.parent;
            doujiUI.transform.localPosition = m_douziStartObject.transform.localPosition;
            doujiUI.transform.localScale = m_douziStartObject.transform.localScale;
            doujiUI.SetActive(false);
            m_doujiUIList.Add(doujiUI);
        }

        // Six long tap drawers. Each creates its particle effects before it is deactivated.
        for (int i = 0; i < 6; i++)
        {
            GameObject longtapIcon = (GameObject)GameObject.Instantiate(m_longtapObject);
            longtapIcon.transform.parent = m_longtapObject.transform.parent;
            longtapIcon.transform.localPosition = m_longtapObject.transform.localPosition;
            longtapIcon.transform.localScale = m_longtapObject.transform.localScale;
			longtapIcon.GetComponent<DrawLongtap>().ParticleEffectInstantiate();
			longtapIcon.SetActive(false);
            m_longTapList.Add(longtapIcon);
        }
        // Stars are not parented here. CreateStarObject sets the parent and position each time it
        // uses one.
        for (int i = 0; i < 2; i++)
        {
            GameObject star = (GameObject)GameObject.Instantiate(m_starObject);
            star.SetActive(false);
            m_starObjectList.Add(star);
        }

        m_tutorialCount = 0;
        // No star effect is running at the start of the live, so the first star request can be
        // honoured.
        StarControl.m_checkStarRun = false;

        // Every pooled object is switched on now, and Update switches them all off again after 15
        // frames.
        SetActiveAllObject(true);
        m_initFrame = 15;

        GameStateManager.g_inputResultData.complete = 0;
        GameStateManager.g_inputResultData.fullExFlag = 0;

        g_auotModeFlag = false;
    }

	void OnDestroy()
	{
        if (sInstance == this)
        {
            sInstance = null;
        }
	}

    //更新
    void Update()
    {
        // Counts down the frames set in Start. On the frame the count reaches 0, all pooled and
        // dependent objects are hidden and the start fade animation plays.
        if (m_initFrame > 0)
        {
            m_initFrame--;
            if (m_initFrame == 0)
            {
                SetActiveAllObject(false);
                m_startFade.animation.Play("start_fade");
            }
        }

        // ライブチュートリアルに入っていたとしても効果終了してないならRETURN
        if (false == LiveTutorial.m_liveLiveTutorialFlag && LiveTutorial.m_liveLiveTutorialEndFlag)
        {
            return;
        }

        //リズムアイコン出現から判定位置にいくまでの時間
        float chTime = g_length / g_speed;
        int MyNumberL = 0x7fffffff;
        int MyNumberR = 0x7fffffff;


        //判定用の番号
        for (int i = 0; i < (m_RhythmIconList.Count + m_RhythmIconTextureList.Count); i++)
        {
            GameObject rhythmIcon = null;
            if (i < m_RhythmIconList.Count)
            {
                rhythmIcon = m_RhythmIconList[i];
            }
            else
            {
                rhythmIcon = m_RhythmIconTextureList[i - m_RhythmIconList.Count];
            }

            if (!rhythmIcon.activeSelf)
            {
                continue;
            }

            RhythmIconControl rC = rhythmIcon.GetComponent<RhythmIconControl>();
            // A position type of 0 is the left side, and any other value counts as right.
            if (rC.m_positionTypeNum == 0)
            {
                if (rC.m_myNumber < MyNumberL && !rC.m_endFlag)
                {
                    MyNumberL = rC.m_myNumber;
                    // An icon in a long tap judge publishes one less than its own number. Example:
                    // an icon numbered 12 publishes 11.
                    if (rC.m_longtapJudgecheck)
                    {
                        MyNumberL--;
                    }
                }
            }
            else
            {
                if (rC.m_myNumber < MyNumberR && !rC.m_endFlag)
                {
                    MyNumberR = rC.m_myNumber;
                    if (rC.m_longtapJudgecheck)
                    {
                        MyNumberR--;
                    }
                }
            }
        }
        g_judgeNumber[0] = MyNumberL;
        g_judgeNumber[1] = MyNumberR;

        // チュートリアル中の場合はこれ以降使われないのでRETURN
        if (LiveTutorial.m_liveLiveTutorialFlag && (TUTORIAL_COUNT_MAX <= m_tutorialCount))
        {
            return;
        }

        //スター出現率を上げるのを解除
        bool starCount = false;
        // Checks the seven skill slots for time-triggered skills (TriggerType 2) that are idle,
        // undrawn, past their trigger time and that win their probability roll.
        for (int i = 0; i < 7; i++)
        {
            if (GameStateManager.g_SkillData[i].TriggerType != 2)
            {
                // TIME 時間 以外のスキルは通らない
                continue;
            }

            if (GameStateManager.g_SkillData[i].RunCheck)
            {
                // 効果発動中のスキルは通らない
                continue;
            }

            if (GameStateManager.g_SkillData[i].TriggerCheck)
            {
                // 発動予定のスキルは通らない
                continue;
            }

            if (GameStateManager.g_SkillData[i].EndCheck)
            {
                // 効果終了済みのスキルは通らない
                continue;
            }

            if (GameStateManager.g_SkillData[i].SkillDrawCheck)
            {
                // すでに引かれているスキルは通らない
                continue;
            }

            // The trigger time is compared with the sound time as an integer. Example: with intNum
            // 30 the skill stays blocked while m_time is 30 or less.
            if (GameStateManager.g_SkillData[i].TriggerProbability.intNum >= m_soundData.m_time)
            {
                // スキル発動時間になってないものは通らない
                continue;
            }

            // The chance is converted to a percentage. Example: a TriggerKakuritu of 0.35 becomes
            // Randx100(35).
            if (false == GameStateManager.Randx100((int)(GameStateManager.g_SkillData[i].TriggerKakuritu * 100.0f)))
            {
                // 確率で効果発動しないものは通らない
                continue;
            }

            // 発動フラグ立て（スター率上昇系の場合、何故か2回判定が通るので、2回目は素通りさせるようにした）
            if (6 == i)
            {
                if (false == GameStateManager.g_SkillData[i].scEndCheck)
                {
                    GameStateManager.g_SkillData[i].scEndCheck = true;
                    starCount = true;
                }
            }
            else
            {
                GameStateManager.g_SkillData[i].TriggerCheck = true;
            }
        }

        if (true == starCount)
        {
            // 発動スキルの時間設定
            int ssrType = 7;
            GameStateManager.g_SkillData[(ssrType - 1)].RunCheck= true;
            GameStateManager.g_SkillData[(ssrType - 1)].EffectNowTime = GameStateManager.g_SkillData[(ssrType - 1)].EffectTime;
        }

        //リズムコンの作成
        bool createFlag;
        GameObject beforeIconObject = null;
        GameObject beforeIconObject2 = null;
        float beforeTime = -100;
        int beforeice = -1;
        bool isStar = false;
        // Spawns as many due entries as possible in a single frame. A frame that falls behind
        // therefore catches up several notes at once.
        do
        {
            createFlag = false;
            // Once every chart entry has been used, spawning stops for good.
            if (m_rhythmDataList.Count <= m_element)
            {
                break;
            }

            //音楽の再生時間を取り出す
            float time = 0;
            // Before playback the time is minus the start delay, so notes due in the first seconds
            // can spawn before the music starts. After that the sound clock is used.
            if (m_soundData.m_playCheck)
            {
                time = -m_soundData.m_playStartTime;
            }
            else
            {
                time = m_soundData.m_time;
            }

			// The user's timing option shifts when icons appear.
			time += GameStateManager.g_optionData.rhythmTimingLata;
            //リズムコンの出現タイミングかどうかの確認
            RhythmData rData = m_rhythmDataList[m_element];
            // An entry is due when its appearance time has passed, the time is non-zero and the
            // sound allows icon creation. The tutorial flag forces the entry out regardless.
            if ((((rData.m_time - chTime) <= time)
                && (0.0f != time)
                && (true == m_soundData.m_createIcomflag))
                || (true == m_liveTutorialCreateIconFlag)
            )
            {
				// PV時は常にリズムCが表示されないように
				if ( m_pvMode || GameStateManager.g_isSkipUse )
				{
					return;
				}
				
                createFlag = true;
                isStar = false;

                // How far past its appearance time the icon already is. Example: a note at 10.0
                // with a travel time of 0.5 and a current time of 9.52 gives 0.02.
                float position = time - (rData.m_time - chTime);
                if (m_liveTutorialCreateIconFlag)
                {
                    position = 0;
                }

                // An entry with a negative colour ends this frame without advancing m_element.
                if (rData.m_colorType < 0)
                {
                    return;
                }

                //フィーバーじゃなかったらコンボチャレンジ自体をサスペンド
                if (GameStateManager.g_rhythmDefaultSetting.feverCheck == false)
                {
                    switch (rData.m_tapType) // フィーバーじゃないなら他の物に変換
                    {
                        case 6:
                            rData.m_tapType = 0;
                            break;

                        case 7:
                            rData.m_tapType = 3;
                            break;

                        case 8:
                            rData.m_tapType = 4;
                            break;

                        case 9:
                            rData.m_tapType = 5;
                            break;
                    }
                }

                //フィーバーアイコンならフィーバー用のカウントを追加
                bool ch = false;
                // Each fever tap type that is still present here counts toward the fever progress
                // passed to the icon's Init.
                switch (rData.m_tapType)
                {
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                        m_feverInfo.m_feverCount++;
                        ch = true;
                        break;
                }

                bool eventCheck = false;
                // Only plain taps outside fever consume an event slot, in order. Once the list is
                // exhausted, no more event icons occur.
                if (GameStateManager.g_rhythmDefaultSetting.eventCheck && m_feverInfo.m_feverCheck == false && rData.m_tapType == 0)
                {
                    if (m_tapCount < m_eventIconList.Length)
                    {
                        if (m_eventIconList[m_tapCount] == true)
                        {
                            eventCheck = true;
                        }

                        m_tapCount++;
                    }
                }

                // A star replaces a plain tap only outside the tutorial, when no star is running,
                // when the pot is not full, and when the note is neither an event icon nor a fever
                // icon.
                if ((false == LiveTutorial.m_liveLiveTutorialFlag)
                    && m_nextStarCreateFlag && rData.m_tapType == 0
                    && !StarControl.m_checkStarRun && !SurprisePotControl.m_surprisePotMaxCheck && !eventCheck && !ch)
                {
                    isStar = true;
                    m_nextStarCreateFlag = false;

                    StarControl.m_checkStarRun = true;
                }

                int kakuninTrigger = 0;

                //スキル確認
                //リズムコン作成の前に、各スキル効果から、アイコンの種類を作る（というスキル獲得アイコン作成判定を作る）
                if (((false == LiveTutorial.m_liveLiveTutorialFlag)
                    && (false == m_feverInfo.m_feverCheck) && (false == isStar) && (rData.m_tapType == 0)
                    && (false == eventCheck)
                    && (false == ch))
                )
                {
                    for (int i = 0; i < 7; i++)
                    {
                        if (GameStateManager.g_SkillData[i].TriggerCheck)
                        {
                            if (true == m_skillInfo.GetHaveSkill(i + 1))
                            {
                                GameStateManager.g_SkillData[i].TriggerCheck = false;
                                continue;
                            }

                            GameStateManager.g_SkillData[i].TriggerCheck = false;
                            GameStateManager.g_SkillData[i].SkillDrawCheck = true;
                            kakuninTrigger = i + 1;
                            break;
                        }
                    }
                }

                // During fever, every plain tap is treated as an event icon, so it is drawn from
                // the texture pool.
                if (true == m_feverInfo.m_feverCheck && 0 == rData.m_tapType)
                {
                    eventCheck = true;
                }

                // Skill and event icons take the next texture icon, and every other note takes the
                // next normal icon. An icon that is still active is switched off first so that
                // activation restarts it.
                if( 0 < kakuninTrigger || eventCheck )
                {
                    GameObject icom = m_RhythmIconTextureList[m_RhythmIconTextureCounter];
                    m_RhythmIconTextureCounter++;
                    if (m_RhythmIconTextureList.Count <= m_RhythmIconTextureCounter)
                    {
                        m_RhythmIconTextureCounter = 0;
                    }
                    //やっぱりアクティブのもの作ろうとしてた
                    //レンジが回ってきた時に出すと、たまにアクティブのものを作ろうとして、落ちるので、先に非アクティブにしておくことにした。
                    if (icom.activeSelf)
                    {
                        icom.SetActive(false);
                    }
                    beforeIconObject = icom;
                    beforeIconObject.SetActive(true);
                }
                else
                {
                    GameObject icom = m_RhythmIconList[m_RhythmIconCounter];
                    m_RhythmIconCounter++;
                    if (m_RhythmIconList.Count <= m_RhythmIconCounter)
                    {
                        m_RhythmIconCounter = 0;
                    }
                    //やっぱりアクティブのもの作ろうとしてた
                    //レンジが回ってきた時に出すと、たまにアクティブのものを作ろうとして、落ちるので、先に非アクティブにしておくことにした。
                    if (icom.activeSelf)
                    {
                        icom.SetActive(false);
                    }
                    beforeIconObject = icom;
                    beforeIconObject.SetActive(true);
                }

                beforeIconObject.layer = this.gameObject.layer;
                //rhythmIconControl取り出し
                RhythmIconControl rIC = beforeIconObject.GetComponent<RhythmIconControl>();

                int s = rData.m_colorType;
                int colorType = s;
                //ロングタップだった時の対応
                if (rData.m_tapType == 2)
                {

                    //0が左、1が右
                    if (0 == rData.m_positionType)
                    {
                        //中に入っているリストから目的の数字がないか確認
                        for (int i = 0; i < m_longTapList.Count; i++)
                        {
                            DrawLongtap lTC = m_longTapList[i].GetComponent<DrawLongtap>();
                            if (lTC.m_longtapNum == m_longtapNumber[rData.m_positionType])
                            {
                                lTC.SetEndLongObject(beforeIconObject);
                                m_longtapNumber[rData.m_positionType]++;
                                colorType = lTC.m_colorNum;//ロングタップの色を受け渡し
                                break;
                            }
                        }
                    }
                    else
                    {
                        //中に入っているリストから目的の数字がないか確認
                        for (int i = 0; i < m_longTapList.Count; i++)
                        {
                            DrawLongtap lTC = m_longTapList[i].GetComponent<DrawLongtap>();
                            if (lTC.m_longtapNum == m_longtapNumber[rData.m_positionType])
                            {
                                lTC.SetEndLongObject(beforeIconObject);
                                m_longtapNumber[rData.m_positionType]++;
                                colorType = lTC.m_colorNum;//ロングタップの色を受け渡し
                                break;
                            }
                        }
                    }
                }
                //色を変えるバフがアクティブになっていたら、その色で設定しなおす
                int ch3 = m_skillInfo.GetRunSkill(7);
                if (ch3 >= 0)
                {
                    colorType = GameStateManager.g_SkillData[ch3].EffectProbability.intNum;
                }

                //アイコン生成と同時にカラーを作るようにする
                Color iconColor = new Color();
                // A colour outside the five known types yields alpha 0. The entry is then skipped,
                // even though the icon was already activated, and spawning ends for this frame.
                GetRhythmIconColor((EIconColorType)colorType, out iconColor);
                if (iconColor.a <= 0.0f)
                {
                    m_element++;
                    return;
                }

                //アイコン生成と同時にカラーを作るようにする
                Color iconColor2 = new Color();
                // The chart's own colour is checked as well and passed on as the second colour.
                // Example: a colour-override skill can change colorType while iconColor2 keeps the
                // charted colour.
                GetRhythmIconColor((EIconColorType)rData.m_colorType, out iconColor2);
                if (iconColor2.a <= 0.0f)
                {
                    m_element++;
                    return;
                }
                

                // A long tap start needs a DrawLongtap. The first inactive pooled one is used, or
                // a new one is instantiated when all are busy.
                if (rData.m_tapType == 1)
                {
                    //ロングタップ用オブジェクト格納用の変数宣言
                    GameObject longtapObject = null;
                    for (int i = 0; i < m_longTapList.Count; i++)
                    {
                        if (!m_longTapList[i].activeSelf)
                        {
                            longtapObject = m_longTapList[i];
                            break;
                        }
                    }
                    if (longtapObject == null)
					{
                        longtapObject = (GameObject)GameObject.Instantiate(m_longtapObject);
						longtapObject.GetComponent<DrawLongtap>().ParticleEffectInstantiate();
					}

                    //同時にカラーのパスを送っておく
                    longtapObject.GetComponent<DrawLongtap>().SetStartLongObject(beforeIconObject, m_longtapNumber[rData.m_positionType], colorType, rData.m_positionType, iconColor, iconColor2);
                }

                //同時入力だった場合
                //今生成したのと、１つ前のやつを参照させる
                if (rData.m_tapType != 2)
                {
                    if ((beforeTime == rData.m_time) && (beforeice != rData.m_positionType) && (beforeIconObject2 != null))
                    {
                        GameObject douji = null;
                        for (int i = 0; i < m_doujiUIList.Count; i++)
                        {
                            if (!m_doujiUIList[i].activeSelf)
                            {
                                douji = m_doujiUIList[i];
                                break;
                            }
                        }
                        if (douji == null)
                        {
                            douji = (GameObject)GameObject.Instantiate(m_douziStartObject);
                        }
                        douji.transform.parent = m_douziStartObject.transform.parent;
                        douji.transform.localPosition = m_douziStartObject.transform.localPosition;
                        douji.transform.localScale = m_douziStartObject.transform.localScale;
                        douji.GetComponent<DrawDoujiIcon>().Init(beforeIconObject2, beforeIconObject, m_Depth + 4);
                    }
                    else
                    {
                        beforeTime = rData.m_time;
                        beforeIconObject2 = beforeIconObject;
                        beforeice = rData.m_positionType;
                    }
                }

                // Each icon spawned during the tutorial counts toward TUTORIAL_COUNT_MAX.
                if (LiveTutorial.m_liveLiveTutorialFlag)
                {
                    ++m_tutorialCount;
                }

                bool isTuTorialEnd = false;
                if (LiveTutorial.m_liveLiveTutorialFlag && (TUTORIAL_COUNT_MAX <= m_tutorialCount))
                {
                    isTuTorialEnd = true;
                }

                //rhythmIconControlにデータを送る
                //0 左、1 右
                //イベント判定情報を追加してイベント判定する
                rIC.Init(rData.m_positionType, rData.m_tapType, colorType, ref iconColor, m_copyAlpha, m_myNumber[rData.m_positionType], m_Depth, position, m_scoreObject, this.gameObject, isStar, kakuninTrigger, eventCheck, m_curveSpeedFactor, m_feverInfo.m_feverCheck, isTuTorialEnd, rData.m_colorType, ref iconColor2, m_feverInfo.m_feverCount, m_feverInfo);

                // The tutorial component is told about every spawned icon, not only the first one.
                this.gameObject.GetComponent<LiveTutorial>().SetLiveStartIcon(beforeIconObject);

                // A forced tutorial icon stops the loop before the counters advance, so the same
                // chart entry spawns again later with its normal timing.
                if (m_liveTutorialCreateIconFlag)
                {
                    m_liveTutorialCreateIconFlag = false;
                    break;
                }

                // Depth drops by 3 and the side's sequence number and chart index advance for the
                // next icon.
                m_Depth -= 3;
                m_myNumber[rData.m_positionType]++; //出現順番
                m_element++;

                // At the end of the tutorial, the chart rewinds to the first entry.
                if (isTuTorialEnd)
                {
                    m_element = 0;
                    break;
                }
            }
        } while (createFlag);
    }
    //リズムコン作成のためのデータ読み込み--------------
    private void Read()
    {
        // Zero-padded keys for the Resources path. Example: song 7 at difficulty 2 gives 007 and
        // 02.
        string songNo = string.Format("{0:000}", m_songNum);
        string difficultyNo = string.Format("{0:00}", m_difficultyNum);

        //2015/07/28 ダウンロードしたリソース読み込む前提で 
        TextAsset obj;
        string haishin;
        // A non-empty shared chart string is used as a prefix, and the asset text follows it.
        if (GameStateManager.strRhythmData != string.Empty)
        {
            haishin = GameStateManager.strRhythmData;
        }
        else
        {           
            haishin = string.Empty;
        }
        // Resources is used only when the load check is true. Awake sets it to false, so the
        // downloaded chart asset is read.
        if (m_resouseLoadCheck == true)
        {
            obj = Resources.Load("Live/NewRhythmData/new_rhythm_data_" + songNo + "_" + difficultyNo) as TextAsset;
        }
        else
        {
            obj = LiveAssetDownLoad.g_liveModelData.rhythmData;
        }
        
        // The asset is split on CRLF only to count the tokens on its first line and to append
        // lines from a fixed index.
        string[] lines = obj.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
        string[] lineOne = lines[0].Split(' ');

        // When a prefix exists and the asset's first line has fewer than 4 space-separated tokens,
        // only the asset lines from index 56 onward are appended, each followed by CRLF. Otherwise
        // the whole asset text is appended.
        if (!string.IsNullOrEmpty(haishin) && lineOne.Length < 4)
        {
            for (int i = 56; i < lines.Length; i++)
            {
                haishin = haishin + lines[i] + "\r\n";
            }
        }
        else
        {
            haishin += obj.text;
        }

		string s = null;

        // A scratch record filled field by field. Each finished note is copied into a new
        // RhythmData, so list entries are not shared.
        RhythmData rdjson = new RhythmData();

        //カウント
        int num = 0;
        int bc = 0;

        //番号数
        float fIn;
        List<float> defaultTime = new List<float>();
        List<float> defaultTime2 = new List<float>();

        int feverCount = 0;  //フィーバーアイコン数カウント
        int noteCount = 0;  //テキストのノート数カウント
        bool isFeverCountCheck = false;

        // A character tokenizer in which CR is skipped and a space or LF ends a token. The bc
        // variable selects the section: 0 is the header, 1 is four ignored values, 2 is tempo and
        // rotation, and after that come the notes.
        for (int i = 0; i < haishin.Length; i++)
        {
            char c = haishin[i];
            //ファイルに\r記号が入ってるので。
            if (bc == 0)
            {
                //改行コードの無視
                if (c == '\r')
                {
                    continue;
                }
                else if (c == ' ' || c == '\n') //次に入る場所に入ったかどうかの確認
                {
                    // The 49 header tokens fill the star icon settings and default settings in a
                    // fixed order. Each separator here parses the pending text, so tokens must be
                    // separated by exactly one space or line break.
                    switch (num)
                    {
                        //各数値をそれぞれに入れる
                        case 0:
                            {
                                // The rank reward values in slots 0 to 14 are integers. Slots 15
                                // to 22 are float rank-change thresholds, parsed with the
                                // invariant culture so that a dot is always the decimal point.
                                GameStateManager.g_starIconSetting.getSSRea = int.Parse(s);
                                s = null;
                                num++;
                                break;
                            }
                        case 1:
                            {
                                GameStateManager.g_starIconSetting.getSSNormal = int.Parse(s);
                                s = null;
                                num++;
                                break;
                            }
                        case 2:
                            {
                                GameStateManager.g_starIconSetting.getSSBad = int.Parse(s);
                                s = null;
                                num++;
                                break;
                            }
                        case 3:
                            {
                                GameStateManager.g_starIconSetting.getSRea = int.Parse(s);
                                s = null;
                                num++;
                                break;
                            }
                        case 4:
                            {
                                GameStateManager.g_starIconSetting.getSNormal = int.Parse(s);
                                s = null;
                                num++;
                                break;
                            }
                        case 5:
                            {
                                GameStateManager.g_starIconSetting.getSBad = int.Parse(s);
                                s = null;
                                num++;
                                break;
                            }
                        case 6:
                            {
                                GameStateManager.g_starIconSetting.getARea = int.Parse(s);
                                s = null;
                                num++;
                                break;
                            }
                        case 7:
                            {
                                GameStateManager.g_starIconSetting.getANormal = int.Parse(s);
                                s = null;
                                num++;
                                break;
                            }
                        case 8:
                            {
                                GameStateManager.g_starIconSetting.getABad = int.Parse(s);
                                s = null;
                                num++;
                                break;
                            }
                        case 9:
                            {
                                GameStateManager.g_starIconSetting.getBRea = int.Parse(s);
                                s = null;
                                num++;
                                break;
                            }
                        case 10:
                            {
                                GameStateManager.g_starIconSetting.getBNormal = int.Parse(s);
                                s = null;
                                num++;
                                break;
                            }
                        case 11:
                            {
                                GameStateManager.g_starIconSetting.getBBad = int.Parse(s);
                                s = null;
                                num++;
                                break;
                            }
                        case 12:
                            {
                                GameStateManager.g_starIconSetting.getCRea = int.Parse(s);
                                s = null;
                                num++;
                                break;
                            }
                        case 13:
                            {
                                GameStateManager.g_starIconSetting.getCNormal = int.Parse(s);
                                s = null;
                                num++;
                                break;
                            }
                        case 14:
                            {
                                GameStateManager.g_starIconSetting.getCBad = int.Parse(s);
                                s = null;
                                num++;
                                break;
                            }
                        case 15:
                            {
                                GameStateManager.g_starIconSetting.change_C_B_Bad_Normal = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }
                        case 16:
                            {
                                GameStateManager.g_starIconSetting.change_C_B_Normal_Rea = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }
                        case 17:
                            {
                                GameStateManager.g_starIconSetting.change_B_A_Bad_Normal = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }
                        case 18:
                            {
                                GameStateManager.g_starIconSetting.change_B_A_Normal_Rea = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }
                        case 19:
                            {
                                GameStateManager.g_starIconSetting.change_A_S_Bad_Normal = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }
                        case 20:
                            {
                                GameStateManager.g_starIconSetting.change_A_S_Normal_Rea = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }
                        case 21:
                            {
                                GameStateManager.g_starIconSetting.change_S_SS_Bad_Normal = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }
                        case 22:
                            {
                                GameStateManager.g_starIconSetting.change_S_SS_Normal_Rea = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }
                        case 23:
                            {
                                GameStateManager.g_rhythmDefaultSetting.songDamage = int.Parse(s);
                                s = null;
                                num++;
                                break;
                            }
                        case 24:
                            {
                                GameStateManager.g_starIconSetting.outputStar = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }
                        case 25:
                            {
                                // These two counts are the numbers of event icons placed before
                                // and after the fever point in Start.
                                GameStateManager.g_rhythmDefaultSetting.eventIconNum = int.Parse(s);
                                s = null;
                                num++;
                                break;
                            }
                        case 26:
                            {
                                GameStateManager.g_rhythmDefaultSetting.eventAfetrFeverIconNum = int.Parse(s);
                                s = null;
                                num++;
                                break;
                            }
                        case 27:
                            {
                                // Slots 27 to 32 are the outer timing limits and slots 33 to 38
                                // the inner limits for each judge grade.
                                GameStateManager.g_rhythmDefaultSetting.tapBadOut = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }
                        case 28:
                            {
                                GameStateManager.g_rhythmDefaultSetting.tapGoodOut = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }
                        case 29:
                            {
                                GameStateManager.g_rhythmDefaultSetting.tapGreatOut = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }
                        case 30:
                            {
                                GameStateManager.g_rhythmDefaultSetting.tapExcellentOut = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }
                        case 31:
                            {
                                GameStateManager.g_rhythmDefaultSetting.tapPerfectOut = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }
                        case 32:
                            {
                                GameStateManager.g_rhythmDefaultSetting.tapUltimateOut = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }
                        case 33:
                            {
                                GameStateManager.g_rhythmDefaultSetting.tapBadIn = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }
                        case 34:
                            {
                                GameStateManager.g_rhythmDefaultSetting.tapGoodIn = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }
                        case 35:
                            {
                                GameStateManager.g_rhythmDefaultSetting.tapGreatIn = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }
                        case 36:
                            {
                                GameStateManager.g_rhythmDefaultSetting.tapExcellentIn = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }
                        case 37:
                            {
                                GameStateManager.g_rhythmDefaultSetting.tapPerfectIn = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }
                        case 38:
                            {
                                GameStateManager.g_rhythmDefaultSetting.tapUltimateIn = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }
                        case 39:
                            {
                                // Slots 39 to 45 hold one damage value per colour step.
                                GameStateManager.g_rhythmDefaultSetting.colorDamage_06 = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }


                        //2014年の10月バージョンから追加した変数
                        case 40:
                            {
                                GameStateManager.g_rhythmDefaultSetting.colorDamage_05 = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }
                        case 41:
                            {
                                GameStateManager.g_rhythmDefaultSetting.colorDamage_04 = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }
                        case 42:
                            {
                                GameStateManager.g_rhythmDefaultSetting.colorDamage_03 = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }
                        case 43:
                            {
                                GameStateManager.g_rhythmDefaultSetting.colorDamage_02 = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }
                        case 44:
                            {
                                GameStateManager.g_rhythmDefaultSetting.colorDamage_01 = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }
                        case 45:
                            {
                                GameStateManager.g_rhythmDefaultSetting.colorDamage_00 = float.Parse(s, CultureInfo.InvariantCulture);
                                s = null;
                                num++;
                                break;
                            }
                        case 46:
                            {
                                GameStateManager.g_rhythmDefaultSetting.vocalColor = int.Parse(s);
                                s = null;
                                num++;
                                break;
                            }
                        case 47:
                            {
                                GameStateManager.g_rhythmDefaultSetting.baseColor = int.Parse(s);
                                s = null;
                                num++;
                                break;
                            }
                        case 48:
                            {
                                GameStateManager.g_rhythmDefaultSetting.ainoteColor = int.Parse(s);
                                s = null;
                                // The last header value moves the parser into the section of four
                                // ignored values.
                                num = 0;
                                bc++;
                                break;
                            }
                    }
                }
                else
                {
                    s += c;
                }
            }
			else if (bc == 1)
            {
                if (c == '\r')
                {
                    continue;
                }
                else if (c == ' ' || c == '\n') //次に入る場所に入ったかどうかの確認
                {
                    // These four tokens are read and discarded. The fourth one moves the parser on
                    // to the tempo section.
                    switch (num)
                    {
                        //各数値をそれぞれに入れる
                        case 0:
                            {
                                s = null;
                                num++;
                                break;
                            }
                        case 1:
                            {
                                s = null;
                                num++;
                                break;
                            }
                        case 2:
                            {
                                s = null;
                                num++;
                                break;
                            }
                        case 3:
                            {
                                s = null;
                                num = 0;
                                bc++;
                                break;
                            }
                    }
                }
                else
                {
                    s += c;
                }
            }
            else if (bc == 2)
            {
                if (c == '\r')
                {
                    continue;
                }
                else if (c == ' ' || c == '\n') //次に入る場所に入ったかどうかの確認
                {
                    // A separator with no pending token falls through and is appended. It becomes
                    // leading whitespace of the next token, which int.Parse and float.Parse accept
                    // by default, so repeated separators are allowed from here on.
                    if (s != null)
                    {
                        switch (num)
                        {
                            //各数値をそれぞれに入れる
                            case 0:
                                {
                                    // The first value is stored both as the basic tempo and as the
                                    // shared correction number.
                                    m_rhythBasicData.m_temp = float.Parse(s, CultureInfo.InvariantCulture);
                                    GameStateManager.g_rhythmDefaultSetting.hoseiNum = float.Parse(s, CultureInfo.InvariantCulture);
                                    s = null;
                                    num++;
                                    break;
                                }
                            case 1:
                                {
                                    // The second value becomes the scroll speed, both here and in
                                    // the static g_speed that Update uses.
                                    m_rhythBasicData.m_speed = float.Parse(s, CultureInfo.InvariantCulture);
                                    g_speed = float.Parse(s, CultureInfo.InvariantCulture);
                                    s = null;
                                    num++;
                                    break;
                                }
                            case 2:
                                {
                                    // A value of 0 or more is the single rotation time, which ends
                                    // the section. A negative value opens a list of rotation
                                    // pairs.
                                    fIn = float.Parse(s, CultureInfo.InvariantCulture);
                                    GameStateManager.g_rhythmDefaultSetting.oneRotateElement = 0;
                                    if (fIn < 0)
                                    {
                                        s = null;
                                        num++;
                                    }
                                    else
                                    {
                                        GameStateManager.g_rhythmDefaultSetting.oneRotateTime = new float[1];
                                        GameStateManager.g_rhythmDefaultSetting.oneRotateChangeTime = new float[1];
                                        GameStateManager.g_rhythmDefaultSetting.oneRotateTime[0] = fIn;
                                        s = null;
                                        num = 0;
                                        bc++;
                                    }
                                    break;
                                }
                            case 3:
                                {
                                    // Pairs of a rotation time and a change time are read until a
                                    // negative marker. Example: "-1 2.0 0.5 4.0 1.0 -1" gives
                                    // rotation times [2.0, 4.0] and change times [0.5, 1.0].
                                    fIn = float.Parse(s, CultureInfo.InvariantCulture);
                                    if (fIn < 0)
                                    {
                                        GameStateManager.g_rhythmDefaultSetting.oneRotateTime = new float[defaultTime.Count];
                                        GameStateManager.g_rhythmDefaultSetting.oneRotateChangeTime = new float[defaultTime.Count];
                                        for (int j = 0; j < defaultTime.Count; j++)
                                        {
                                            GameStateManager.g_rhythmDefaultSetting.oneRotateTime[j] = defaultTime[j];
                                            GameStateManager.g_rhythmDefaultSetting.oneRotateChangeTime[j] = defaultTime2[j];
                                        }

                                        s = null;
                                        num = 0;
                                        bc++;
                                    }
                                    else
                                    {
                                        defaultTime.Add(fIn);
                                        num++;
                                        s = null;
                                    }
                                    break;
                                }
                            case 4:
                                {
                                    fIn = float.Parse(s, CultureInfo.InvariantCulture);
                                    defaultTime2.Add(fIn);
                                    num--;
                                    s = null;
                                    break;
                                }
                        }

                        continue;
                    }
                }

                s += c;
            }
            else //乗る譜面データ
            {
                if (c == '\r')
                {
                    continue;
                }
                else if (c == ' ' || c == '\n') //次に入る場所に入ったかどうかの確認
                {
                    if (s != null)
                    {
                        switch (num)
                        {
                            //各数値をそれぞれに入れる
                            case 0:
                                {
                                    // Each note has four tokens: time, side, tap type and colour.
                                    // The colour token commits the note, so the last note needs a
                                    // trailing space or line break to be kept.
                                    rdjson.m_time = float.Parse(s, CultureInfo.InvariantCulture);
                                    s = null;
                                    num++;
                                    break;
                                }
                            case 1:
                                {
                                    rdjson.m_positionType = int.Parse(s);
                                    s = null;
                                    num++;
                                    break;
                                }
                            case 2:
                                {
                                    rdjson.m_tapType = int.Parse(s);
                                    // Without fever the fever types are mapped to normal ones at
                                    // once. With fever they are counted instead, to find the fever
                                    // point.
                                    if (GameStateManager.g_rhythmDefaultSetting.feverCheck == false)
                                    {
                                        switch (rdjson.m_tapType)
                                        {
                                            case 6:
                                                rdjson.m_tapType = 0;
                                                break;

                                            case 7:
                                                rdjson.m_tapType = 3;
                                                break;

                                            case 8:
                                                rdjson.m_tapType = 4;
                                                break;

                                            case 9:
                                                rdjson.m_tapType = 5;
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        switch (rdjson.m_tapType)
                                        {
                                            case 6:
                                            case 7:
                                            case 8:
                                            case 9:
                                                feverCount++;
                                                break;
                                        }
                                    }
                                    s = null;
                                    num++;
                                    break;
                                }
                            case 3:
                                {
                                    rdjson.m_colorType = int.Parse(s);
                                    RhythmData temp = new RhythmData(rdjson.m_time, rdjson.m_colorType, rdjson.m_tapType, rdjson.m_positionType);
                                    this.m_rhythmDataList.Add(temp);
                                    num = 0;
                                    if (temp.m_tapType == 0)
                                    {
                                        ++noteCount;
                                    }
                                    // The fever point is the count of plain taps at the moment the
                                    // fifth fever icon is committed. Example: if the fifth fever
                                    // note comes after 40 plain taps, m_afterFeverPositionCount is
                                    // 40.
                                    if (feverCount == 5 && false == isFeverCountCheck)
                                    {
                                        m_afterFeverPositionCount = noteCount;
                                        isFeverCountCheck = true;
                                    }
                                    s = null;
                                    break;
                                }
                        }

                        continue;
                    }
                }

                s += c;
            }
        }
        // A chart that does not contain exactly five fever icons turns fever off and maps every
        // fever type already stored to its normal type.
        if (feverCount != 5)
        {
            GameStateManager.g_rhythmDefaultSetting.feverCheck = false;
            for(int i = 0; i < m_rhythmDataList.Count; i++)
            {
                switch (m_rhythmDataList[i].m_tapType)
                {
                    case 6:
                        m_rhythmDataList[i].m_tapType = 0;
                        break;

                    case 7:
                        m_rhythmDataList[i].m_tapType = 3;
                        break;

                    case 8:
                        m_rhythmDataList[i].m_tapType = 4;
                        break;

                    case 9:
                        m_rhythmDataList[i].m_tapType = 5;
                        break;
                }
            }
        }
    }
    //--------------------------------------------------
    private void DefaultSettingRead()
    {
        //2015/07/28 ダウンロードしたリソース読み込む前提で 
        TextAsset obj;
        string haishin;
        // The tuning text comes from the shared string when it is non-empty, and otherwise from
        // the downloaded asset or Resources, like the chart. The tokenizer uses the same rules as
        // the chart's header.
        if (GameStateManager.strDefaultSetting == string.Empty)
        {
            if (m_resouseLoadCheck == true)
            {
                obj = Resources.Load("Live/NewRhythmData/NewDefaultSetting") as TextAsset;
            }
            else
            {
                obj = LiveAssetDownLoad.g_liveModelData.defaultData;
            }
            haishin = obj.text;
        }
        else
        {
            haishin = GameStateManager.strDefaultSetting;
        }

        string s = null;
        int num = 0;

        for (int i = 0; i < haishin.Length; i++)
        {
            char c = haishin[i];
            //ファイルに\r記号が入ってるので。
            if (c == '\r')
            {
                continue;
            }
            else if (c == ' ' || c == '\n') //次に入る場所に入ったかどうかの確認
            {
                switch (num)
                {
                    // The first eight tokens are skipped. Tokens after index 35 are collected but
                    // never parsed, because no case handles them.
                    case 0:
                        {
                            s = null;
                            num++;
                            break;
                        }
                    case 1:
                        {
                            s = null;
                            num++;
                            break;
                        }
                    case 2:
                        {
                            s = null;
                            num++;
                            break;
                        }
                    case 3:
                        {
                            s = null;
                            num++;
                            break;
                        }
                    case 4:
                        {
                            s = null;
                            num++;
                            break;
                        }
                    case 5:
                        {
                            s = null;
                            num++;
                            break;
                        }
                    case 6:
                        {
                            s = null;
                            num++;
                            break;
                        }
                    case 7:
                        {
                            s = null;
                            num++;
                            break;
                        }
                    case 8:
                        {
                            // Slots 8 to 13 hold the score correction per judge grade.
                            // SetRemainderIconScore uses the Good value.
                            GameStateManager.g_rhythmDefaultSetting.tapSeidHoseiUltimate = float.Parse(s, CultureInfo.InvariantCulture);
                            s = null;
                            num++;
                            break;
                        }
                    case 9:
                        {
                            GameStateManager.g_rhythmDefaultSetting.tapSeidHoseiPerfect = float.Parse(s, CultureInfo.InvariantCulture);
                            s = null;
                            num++;
                            break;
                        }
                    case 10:
                        {
                            GameStateManager.g_rhythmDefaultSetting.tapSeidHoseiExcellent = float.Parse(s, CultureInfo.InvariantCulture);
                            s = null;
                            num++;
                            break;
                        }

                    case 11:
                        {
                            GameStateManager.g_rhythmDefaultSetting.tapSeidHoseiGreat = float.Parse(s, CultureInfo.InvariantCulture);
                            s = null;
                            num++;
                            break;
                        }
                    case 12:
                        {
                            GameStateManager.g_rhythmDefaultSetting.tapSeidHoseiGood = float.Parse(s, CultureInfo.InvariantCulture);
                            s = null;
                            num++;
                            break;
                        }
                    case 13:
                        {
                            GameStateManager.g_rhythmDefaultSetting.tapSeidHoseiBad = float.Parse(s, CultureInfo.InvariantCulture);
                            s = null;
                            num++;
                            break;
                        }
                    case 14:
                        {
                            // Slots 14 to 16 hold corrections per icon type, and slots 17 to 20
                            // hold combo corrections per combo range.
                            GameStateManager.g_rhythmDefaultSetting.iconTypeHseiTap = float.Parse(s, CultureInfo.InvariantCulture);
                            s = null;
                            num++;
                            break;
                        }
                    case 15:
                        {
                            GameStateManager.g_rhythmDefaultSetting.iconTypeHseiLongTap = float.Parse(s, CultureInfo.InvariantCulture);
                            s = null;
                            num++;
                            break;
                        }
                    case 16:
                        {
                            GameStateManager.g_rhythmDefaultSetting.iconTypeHseiFlic = float.Parse(s, CultureInfo.InvariantCulture);
                            s = null;
                            num++;
                            break;
                        }
                    case 17:
                        {
                            GameStateManager.g_rhythmDefaultSetting.comboHosei_0_49 = float.Parse(s, CultureInfo.InvariantCulture);
                            s = null;
                            num++;
                            break;
                        }
                    case 18:
                        {
                            GameStateManager.g_rhythmDefaultSetting.comboHosei_50_99 = float.Parse(s, CultureInfo.InvariantCulture);
                            s = null;
                            num++;
                            break;
                        }
                    case 19:
                        {
                            GameStateManager.g_rhythmDefaultSetting.comboHosei_100_199 = float.Parse(s, CultureInfo.InvariantCulture);
                            s = null;
                            num++;
                            break;
                        }
                    case 20:
                        {
                            GameStateManager.g_rhythmDefaultSetting.comboHosei_200 = float.Parse(s, CultureInfo.InvariantCulture);
                            s = null;
                            num++;
                            break;
                        }
                    case 21:
                        {
                            GameStateManager.g_rhythmDefaultSetting.prefHosei = float.Parse(s, CultureInfo.InvariantCulture);
                            s = null;
                            num++;
                            break;
                        }
                    case 22:
                        {
                            GameStateManager.g_rhythmDefaultSetting.chapKeisu = float.Parse(s, CultureInfo.InvariantCulture);
                            s = null;
                            num++;
                            break;
                        }
                    case 23:
                        {
                            // Slot 23 holds the event icon points, and slots 24 to 29 hold fever
                            // event points for one to six matching members. FeverCheck picks one
                            // of the six.
                            GameStateManager.g_rhythmDefaultSetting.eventIconPoint = int.Parse(s);
                            s = null;
                            num++;
                            break;
                        }
                    case 24:
                        {
                            GameStateManager.g_rhythmDefaultSetting.eventFeverIconPoint01 = int.Parse(s);
                            s = null;
                            num++;
                            break;
                        }
                    case 25:
                        {
                            GameStateManager.g_rhythmDefaultSetting.eventFeverIconPoint02 = int.Parse(s);
                            s = null;
                            num++;
                            break;
                        }
                    case 26:
                        {
                            GameStateManager.g_rhythmDefaultSetting.eventFeverIconPoint03 = int.Parse(s);
                            s = null;
                            num++;
                            break;
                        }
                    case 27:
                        {
                            GameStateManager.g_rhythmDefaultSetting.eventFeverIconPoint04 = int.Parse(s);
                            s = null;
                            num++;
                            break;
                        }
                    case 28:
                        {
                            GameStateManager.g_rhythmDefaultSetting.eventFeverIconPoint05 = int.Parse(s);
                            s = null;
                            num++;
                            break;
                        }
                    case 29:
                        {
                            GameStateManager.g_rhythmDefaultSetting.eventFeverIconPoint06 = int.Parse(s);
                            s = null;
                            num++;
                            break;
                        }
                    case 30:
                        {
                            // Slots 30 to 35 hold the fever score coefficients for one to six
                            // matching members.
                            GameStateManager.g_rhythmDefaultSetting.feverScoreKeisu01 = float.Parse(s, CultureInfo.InvariantCulture);
                            s = null;
                            num++;
                            break;
                        }
                    case 31:
                        {
                            GameStateManager.g_rhythmDefaultSetting.feverScoreKeisu02 = float.Parse(s, CultureInfo.InvariantCulture);
                            s = null;
                            num++;
                            break;
                        }
                    case 32:
                        {
                            GameStateManager.g_rhythmDefaultSetting.feverScoreKeisu03 = float.Parse(s, CultureInfo.InvariantCulture);
                            s = null;
                            num++;
                            break;
                        }
                    case 33:
                        {
                            GameStateManager.g_rhythmDefaultSetting.feverScoreKeisu04 = float.Parse(s, CultureInfo.InvariantCulture);
                            s = null;
                            num++;
                            break;
                        }
                    case 34:
                        {
                            GameStateManager.g_rhythmDefaultSetting.feverScoreKeisu05 = float.Parse(s, CultureInfo.InvariantCulture);
                            s = null;
                            num++;
                            break;
                        }
                    case 35:
                        {
                            GameStateManager.g_rhythmDefaultSetting.feverScoreKeisu06 = float.Parse(s, CultureInfo.InvariantCulture);
                            s = null;
                            num++;
                            break;
                        }
                }
            }
            else
            {
                s += c;
            }
        }
    }
    //ライブチュートリアル用強制アイコン作成パス
    public void LiveStartTutorialIconCreate()
    {
        // Only sets the flag. The next Update that gets past the tutorial checks spawns the
        // current entry at once.
        m_liveTutorialCreateIconFlag = true;
    }

    //ボーナス制御
    public void SetBonus(int type, float f, EIconColorType colorType)
    {
        // A type of 0 or 1 selects the left or right bonus UI through the position enum. Any other
        // value is ignored, as is a missing UI.
        switch ((RhythmDefine.eTAPICONPOSITIONTYPE)type)
        {
            case RhythmDefine.eTAPICONPOSITIONTYPE.e_TAPPOSITION_LEFT:
                {
                    if (m_LeftBonusUI != null)
                    {
                        m_LeftBonusUI.SetBonus(f, colorType);
                    }
                    break;
                }
            case RhythmDefine.eTAPICONPOSITIONTYPE.e_TAPPOSITION_RIGHT:
                {
                    if (m_RightBonusUI != null)
                    {
                        m_RightBonusUI.SetBonus(f, colorType);
                    }
                    break;
                }
        }
    }

    //アイコンの色を取得する(色の種類が無い時は透明:a=0を返す)
    public void GetRhythmIconColor(EIconColorType colorType, out Color color)
    {
        // An unknown colour yields transparent black. Update relies on alpha 0 to skip such notes.
        switch (colorType)
        {
            case EIconColorType.eCOLOR_TYPE_RED:        color = m_rhythmIconColor_Red;      break;
            case EIconColorType.eCOLOR_TYPE_BLUE:       color = m_rhythmIconColor_Blue;     break;
            case EIconColorType.eCOLOR_TYPE_GREEN:      color = m_rhythmIconColor_Green;    break;
            case EIconColorType.eCOLOR_TYPE_YELLOW:     color = m_rhythmIconColor_Yellow;   break;
            case EIconColorType.eCOLOR_TYPE_PURPRE:     color = m_rhythmIconColor_Purple;   break;
            default:                                    color = new Color(0, 0, 0, 0);      break;
        }
    }

    //アイコンの色を変える(認識するべき肉セット)
    public void ChangeIconColor(EIconColorType colorType)
    {
        Color colore;

        // An unknown colour returns without changing anything.
        switch (colorType)
        {
            case EIconColorType.eCOLOR_TYPE_BLUE:
                {
                    colore = m_rhythmIconColor_Blue;
                    break;
                }
            case EIconColorType.eCOLOR_TYPE_GREEN:
                {
                    colore = m_rhythmIconColor_Green;
                    break;
                }
            case EIconColorType.eCOLOR_TYPE_PURPRE:
                {
                    colore = m_rhythmIconColor_Purple;
                    break;
                }
            case EIconColorType.eCOLOR_TYPE_RED:
                {
                    colore = m_rhythmIconColor_Red;
                    break;
                }
            case EIconColorType.eCOLOR_TYPE_YELLOW:
                {
                    colore = m_rhythmIconColor_Yellow;
                    break;
                }
            default:
                return;
        }

        // Recolours only the active icons from the normal pool and the active pooled long taps.
        // Texture-pool icons keep their colour.
        for (int i = 0; i < m_RhythmIconList.Count; i++)
        {
            GameObject icon = m_RhythmIconList[i];
            if (!icon.activeSelf)
            {
                continue;
            }
            icon.GetComponent<RhythmIconControl>().ChangeColor(ref colore, (int)colorType);
        }

        for (int i = 0; i < m_longTapList.Count; i++)
        {
            GameObject icon = m_longTapList[i];
            if (!icon.activeSelf)
            {
                continue;
            }
            icon.GetComponent<DrawLongtap>().ChangeColor(ref colore);
        }
    }

    //アイコンの色を戻す
    public void ChangeIconDefaultColor()
    {
        // Restores the default colour on the same objects that ChangeIconColor recolours.
        for (int i = 0; i < m_RhythmIconList.Count; i++)
        {
            GameObject icon = m_RhythmIconList[i];
            if (!icon.activeSelf)
            {
                continue;
            }
            icon.GetComponent<RhythmIconControl>().ChangeDefaultColor();
        }

        for (int i = 0; i < m_longTapList.Count; i++)
        {
            GameObject icon = m_longTapList[i];
            if (!icon.activeSelf)
            {
                continue;
            }
            icon.GetComponent<DrawLongtap>().ChangeDefaultColor();
        }
    }
    //ジャッジエフェクト作成
    public void CreateJudgeEffect(bool isLeft, GameObject obj, Transform parent, int judge, bool ultimateFlag, bool parfectFlag)
    {
        // Each side cycles through its two pooled effects, so a third call reuses the first effect
        // even if it is still showing.
        GameObject judgeEffect = null;
        if (isLeft)
        {
            judgeEffect = m_judgeEffectL[m_judgeEffectIndexL];
            m_judgeEffectIndexL++;
            if (m_judgeEffectIndexL >= m_judgeEffectL.Count)
            {
                m_judgeEffectIndexL = 0;
            }
        }
        else
        {
            judgeEffect = m_judgeEffectR[m_judgeEffectIndexR];
            m_judgeEffectIndexR++;
            if (m_judgeEffectIndexR >= m_judgeEffectR.Count)
            {
                m_judgeEffectIndexR = 0;
            }
        }

        judgeEffect.SetActive(true);
        judgeEffect.transform.parent = parent;
        judgeEffect.transform.localPosition = Vector3.zero;
        judgeEffect.transform.localScale = new Vector3(1, 1, 1);
        // Ultimate takes precedence over perfect: Init receives 1 for ultimate, 2 for perfect and
        // 0 otherwise.
        if (ultimateFlag)
        {
            judgeEffect.GetComponent<JudgeTextEffectControl>().Init(judge, 1);
        }
        else if (parfectFlag)
        {
            judgeEffect.GetComponent<JudgeTextEffectControl>().Init(judge, 2);
        }
        else
        {
            judgeEffect.GetComponent<JudgeTextEffectControl>().Init(judge, 0);
        }
        judgeEffect.layer = obj.layer;
    }
    //タップパーティクル作成
    public void CreateTapParticle(Transform parent, RhythmDefine.eJUDGETYPE judge, RhythmDefine.eTAPICONPOSITIONTYPE posType, RhythmDefine.eTAPICONTYPE iconType)
    {
        GameObject tapParticle = null;
        // Cycles through the two pooled particles. The particle is reparented to the tapped
        // position, and its Init gets the judge result, side and icon type.
        tapParticle = m_tapParticleList[m_tapParticleIndex];
        m_tapParticleIndex++;
        if (m_tapParticleIndex >= m_tapParticleList.Count)
        {
            m_tapParticleIndex = 0;
        }

        tapParticle.transform.parent = parent;
        tapParticle.layer = this.gameObject.layer;
        tapParticle.transform.localScale = new Vector3(1, 1, 1);
        tapParticle.GetComponent<JudgeParticleEffectControl>().Init(judge, (int)posType, iconType);
    }
    //演出オブジェクト生成
    public void CreateStarObject(Transform icon, int rankCheck)
    {
        GameObject star = null;
        // Reuses the first inactive star, or creates a new one and adds it to the pool, so the
        // pool only grows.
        for (int i = 0; i < m_starObjectList.Count; i++)
        {
            if (!m_starObjectList[i].activeSelf)
            {
                star = m_starObjectList[i];
                break;
            }
        }
        if (star == null)
        {
            star = (GameObject)GameObject.Instantiate(m_starObject);
            m_starObjectList.Add(star);
        }

        star.transform.parent = icon.parent;
        star.transform.localPosition = icon.localPosition;
        star.transform.localScale = new Vector3(1, 1, 1);
        star.GetComponent<StarControl>().Init(rankCheck);
    }
    //リストで渡したオブジェクトの一括アクティブ制御
    private void SetActiveList(List<GameObject> objectList ,bool value)
    {
        // Switches every object in the given list on or off.
        for (int i = 0; i < objectList.Count; i++)
        {
            objectList[i].SetActive(value);
        }
    }
    //特定オブジェクトの一括アクティブ制御
    private void SetActiveAllObject( bool value )
    {
        // Toggles the effect templates, every pool, and the skill, bonus and mental components.
        // Components that are not assigned are skipped.
        m_effectObjectLeft.SetActive(value);
        m_effectObjectRight.SetActive(value);
        SetActiveList(m_RhythmIconList, value);
        SetActiveList(m_RhythmIconTextureList, value);
        SetActiveList(m_judgeEffectL, value);
        SetActiveList(m_judgeEffectR, value);
        SetActiveList(m_tapParticleList, value);
        SetActiveList(m_doujiUIList, value);
        SetActiveList(m_longTapList, value);
        SetActiveList(m_starObjectList, value);
        if (null != m_skillInfo)
        {
            m_skillInfo.SetActiveAllObject(value);
        }
        if (null != m_LeftBonusUI)
        {
            m_LeftBonusUI.SetActiveAllObject(value);
        }
        if (null != m_RightBonusUI)
        {
            m_RightBonusUI.SetActiveAllObject(value);
        }
        if (null != m_mentalControl)
		{
			m_mentalControl.SetActiveAllObject(value);
		}
    }
    //エクストラチャンスの準備（する人数を確認する)
    private void FeverCheck()
    {
        //データサーバから送られてきたデータの中でフィーバーあるかどうかを確認する
        if (GameStateManager.g_rhythmDefaultSetting.feverKindList == null)
        {
            // A live without fever kinds has no fever at all.
            GameStateManager.g_rhythmDefaultSetting.feverCheck = false;
            return;
        }

        // Fever may already be off here, for example after Read found fewer or more than five
        // fever icons.
        if (GameStateManager.g_rhythmDefaultSetting.feverCheck == false)
        {
            return;
        }

        // Counts the members in the six slots of the current unit whose kind matches any fever
        // kind. A member matched by two list entries counts twice.
        int fKindMax = GameStateManager.g_rhythmDefaultSetting.feverKindList.Length;
        int count = 0;

        //最大数分
        for (int i = 0; i < fKindMax; i++)
        {
            //現在そろってるパーティの数字
            
            //常時、3人のはずだったのを、6人に変更・6にハードコーディングされたとか言われた…
            for (int j = 0; j < 6; j++)
            {
                //フィーバーの確認

                if (GameStateManager.g_UnitData[GameStateManager.g_LiveData.UnitNo, j].kind == GameStateManager.g_rhythmDefaultSetting.feverKindList[i])
                {
                    count++;
                }
            }
        }

        // With no matching member, fever is turned off, but the default multiplier below is still
        // set.
        if (count <= 0)
        {
            GameStateManager.g_rhythmDefaultSetting.feverCheck = false;
        }

        // Counts from 1 to 6 select the matching coefficient and points. Any other count,
        // including 0, uses the values for one member.
        switch (count)
        {
            case 1:
                {
                    GameStateManager.g_rhythmDefaultSetting.feverScoreKeisu = GameStateManager.g_rhythmDefaultSetting.feverScoreKeisu01;
                    GameStateManager.g_rhythmDefaultSetting.eventFeverIconPoint = GameStateManager.g_rhythmDefaultSetting.eventFeverIconPoint01;
                    break;
                }

            case 2:
                {
                    GameStateManager.g_rhythmDefaultSetting.feverScoreKeisu = GameStateManager.g_rhythmDefaultSetting.feverScoreKeisu02;
                    GameStateManager.g_rhythmDefaultSetting.eventFeverIconPoint = GameStateManager.g_rhythmDefaultSetting.eventFeverIconPoint02;
                    break;
                }

            case 3:
                {
                    GameStateManager.g_rhythmDefaultSetting.feverScoreKeisu = GameStateManager.g_rhythmDefaultSetting.feverScoreKeisu03;
                    GameStateManager.g_rhythmDefaultSetting.eventFeverIconPoint = GameStateManager.g_rhythmDefaultSetting.eventFeverIconPoint03;
                    break;
                }

            case 4:
                {
                    GameStateManager.g_rhythmDefaultSetting.feverScoreKeisu = GameStateManager.g_rhythmDefaultSetting.feverScoreKeisu04;
                    GameStateManager.g_rhythmDefaultSetting.eventFeverIconPoint = GameStateManager.g_rhythmDefaultSetting.eventFeverIconPoint04;
                    break;
                }
            case 5:
                {
                    GameStateManager.g_rhythmDefaultSetting.feverScoreKeisu = GameStateManager.g_rhythmDefaultSetting.feverScoreKeisu05;
                    GameStateManager.g_rhythmDefaultSetting.eventFeverIconPoint = GameStateManager.g_rhythmDefaultSetting.eventFeverIconPoint05;
                    break;
                }

            case 6:
                {
                    GameStateManager.g_rhythmDefaultSetting.feverScoreKeisu = GameStateManager.g_rhythmDefaultSetting.feverScoreKeisu06;
                    GameStateManager.g_rhythmDefaultSetting.eventFeverIconPoint = GameStateManager.g_rhythmDefaultSetting.eventFeverIconPoint06;
                    break;
                }

            default:
                {
                    GameStateManager.g_rhythmDefaultSetting.feverScoreKeisu = GameStateManager.g_rhythmDefaultSetting.feverScoreKeisu01;
                    GameStateManager.g_rhythmDefaultSetting.eventFeverIconPoint = GameStateManager.g_rhythmDefaultSetting.eventFeverIconPoint01;
                    break;
                }
        }

        // The coefficient never drops below 1.0. Example: a loaded 0.8 becomes 1.0.
        if (GameStateManager.g_rhythmDefaultSetting.feverScoreKeisu < 1.0f)
        {
            GameStateManager.g_rhythmDefaultSetting.feverScoreKeisu = 1.0f;
        }
    }

    //余りのアイコンスコア入れる処理について
    //想定 残り1秒のタイミング
    //リズムコンがないリストまで処理まとめる　→ どれだけアイコン残ってるか確認
    //リズムコン非表示
    //基本設定値と同じのを入れる。
    public void SetRemainderIconScore()
    {
        // 残りアイコン分と、EvenBonusCount分を、Goodの制度としてスコアに追加する。
        {
            // Hides every pooled object, then scores each entry that has not spawned yet as a Good
            // hit.
            SetActiveAllObject(false);

            // Each remaining entry with a non-negative colour adds g_perf × Good correction ×
            // chapter coefficient, truncated to an integer. Example: 100 × 0.5 × 1.2 adds 60.
            for (int i = m_element; i < m_rhythmDataList.Count; i++)
            {
                if (m_rhythmDataList[i].m_colorType < 0)
                {
                    continue;
                }

                //アイコン自体のデータ計算
                float damageData = ScoreControl.g_perf;
                damageData *= GameStateManager.g_rhythmDefaultSetting.tapSeidHoseiGood;

                //チャプターボーナスの戻し
                damageData *= GameStateManager.g_rhythmDefaultSetting.chapKeisu;

                ScoreControl.AddScore((int)(damageData));
            }

            //残りイベントの加点
            if (GameStateManager.g_rhythmDefaultSetting.eventCheck && m_feverInfo.m_feverCheck == false)
            {
                // Event icons not yet reached are still credited, from m_tapCount to the end of
                // the list. Each adds its points and increments the collected count.
                for (int i = m_tapCount; i < m_eventIconList.Length; i++)
                {
                    if (m_eventIconList[i] == true)
                    {
                        //合計スコア数
						
                        if ( GameStateManager.g_LiveData.g_isBoost )
                        {
                            // In boost mode each remaining event icon's points are multiplied by
                            // the boost magnification.
                            GameStateManager.g_rhythmDefaultSetting.eventTotalPoint += GameStateManager.g_rhythmDefaultSetting.eventIconPoint * GameStateManager.g_boostMagnification;
                        }
                        else
                        {
                            GameStateManager.g_rhythmDefaultSetting.eventTotalPoint += GameStateManager.g_rhythmDefaultSetting.eventIconPoint;
                        }
                        //ステージクリア用に保存しておくデータ
                        GameStateManager.g_rhythmDefaultSetting.eventIconTotalNum += 1;
                    }
                }
            }
        }
    }

}
