/*
 * Runs a gacha result screen as a step machine driven from Update: enInit requests a single or
 * 10-draw, enWaitAPI polls the network manager, then SetSelnezaParameter fills the pods, face
 * icons and center character and starts the panel animation. The steps then play sound effects,
 * handle skip, run one acquisition direction per new character, show optional mail and box-reset
 * popups, run a dialog list, and finally idle on the result with a detail window. Beside the
 * steps, a separate chain of flags (load start, timed wait, shown, greeting, loop) moves the
 * center 3D model from off-screen into place. Any step after enWaitAPI also preloads dummy models
 * for new characters, one at a time. Start must hide the UI root before the first Update, because
 * it stays hidden until the draw succeeds.
 */
using UnityEngine;

public class SelnezaManager : MonoBehaviour
{

    //--------------------

    //定数宣言--------------------
    private const int cRaretyrank2Num = 3;
    /// <summary>
    /// Rarity thresholds are checked from highest to lowest in SetSelnezaParameter, so each rarity
    /// gets the sprite of the highest threshold it reaches.
    /// </summary>
    private const int cRaretyrank3Num = 4;
    private const int cRaretyrank4Num = 5;
    private const int cRaretyrank5Num = 8;

    //UIRootのScaleと本物との比率
    private const float ROOT_BASE_RATIO = 320;

    //モデルのスケールとばーちゃるさいずのさいず
    private const float MODEL_BASE_SCALE = 250f / 80f;          //250 / 80 :  元のアセットがでかすぎるので仕方なく。
    /// <summary>
    /// Passed to HomeModelItem.SetSize when the timed wait in Update ends and the model is placed.
    /// </summary>
    private const float MODEL_SCALE = 1000;                      //モデルのサイズは1000

    //キャラ立ち位置
    private const float MODEL_POS_Z = 100;

    //2回目以降のモデル表示調整
    private const float MODEL_FROM_STAND_RELATIVE_POS_X = 0;
    /// <summary>
    /// Added to the stand's local y before scaling by STAND_SCALE. For example, a stand at (40,
    /// 100) puts the model at x = 40 * 0.55 = 22 and y = (100 + 114) * 0.55 = 117.7, with z =
    /// MODEL_POS_Z.
    /// </summary>
    private const float MODEL_FROM_STAND_RELATIVE_POS_Y = 114;

    //立ち絵のサイズ比率
    private const float STAND_SCALE = 0.55f;

    //横幅の比 480X854 -> 320X533にするので 320 / 480

    //モデルの初期位置
    private static readonly Vector3 MODEL_HIDE_POS = new Vector3(10000000, 0, MODEL_POS_Z);

    /// <summary>
    /// Seconds counted from m_modelWaitStartTime before the center model is placed in a single
    /// draw. MODEL_SHOW_WAIT_TIME_10REN below is used when GameStateManager.g_isJuren is set.
    /// </summary>
    private const float MODEL_SHOW_WAIT_TIME = 6.75f;
    private const float MODEL_SHOW_WAIT_TIME_10REN = 16.0f;

    /// <summary>
    /// Used after skip. PushSkip also resets m_modelWaitStartTime, so the model appears 2 seconds
    /// after the skip press rather than 2 seconds after the draw. For example, a skip at 3 s places
    /// the model at 5 s instead of 6.75 s.
    /// </summary>
    private const float MODEL_SHOW_WAIT_TIME_SKIP = 2f;
    //--------------------

    UnitParameter m_choiceParam = new UnitParameter();
    /// <summary>
    /// Overwritten in enInit from GameStateManager.g_isJuren before any other use.
    /// </summary>
    EGachaType m_gachatype = EGachaType.e10TIMES;

    //公開ゲームオブジェクト--------------------
    public GameObject m_SelnezaUIRoot;
    //演出系
    public GameObject m_SelnezaAnimationPanel;
    //ポッド
    public GameObject[] m_CenterPods;   //中央
    /// <summary>
    /// Indexed in parallel with m_CenterPods for i below the draw count, so both arrays need at
    /// least 1 or 10 entries.
    /// </summary>
    public GameObject[] m_CenterPods_uturikomi;   //中央
    /// <summary>
    /// May be shorter than the draw count; SetSelnezaParameter bounds-checks it.
    /// </summary>
    public GameObject[] m_CirclePods;   //周り

    //顔写真
    public GameObject[] m_characterPanel;

    //センターキャラ
    public GameObject m_centerMember;
    //センタースタンド
    public GameObject m_centermemberStand;
    
    //初期時オフしておくオブジェクト達
    public GameObject[] m_ActiveOff;

    //ボタン
    public GameObject m_DecideButton;       //決定
    public GameObject m_ReturnButton;       //戻る
    //詳細ウィンドウ
    public GameObject m_charaDeteil;

    //フラグ
    private bool m_bReturn;             //もうすでに詳細にいっているか
    /// <summary>
    /// Set by PressCharacterFaceSelectIcon and PressCenterCharacterIcon. Consumed and cleared in
    /// enWaitResult, which opens the detail window for m_choiceParam.
    /// </summary>
    private bool m_bPush_Icon;          //アイコン押したかとモデル押したか
    //要素
    public CharaGetDirection m_getDirection;        //SE鳴らすため
    /// <summary>
    /// Accumulates Time.deltaTime in enWaitAnim1 and is reset to 0 each time a sound effect fires.
    /// </summary>
    private float m_seTimer;                        //SE鳴らすタイマー
    private int m_seCount;                          //SE鳴らしたカウント
    /// <summary>
    /// Holds the list index of the next character to examine for an acquisition direction, not a
    /// running total; enWaitNewMember advances it past each handled index.
    /// </summary>
    private int m_newMemberCount;                     //演出再生した数

    public UILabel m_centerCharaName;
    public UISprite m_centerCharaAttr;

    //遅い端末で新規が2キャラ以上の時にSE演出が消えてしまうので、スキップ用オブジェクトがあればONにする
    public GameObject[] m_skipOffObjects;
    /// <summary>
    /// Turned on only when skip is pressed in enWaitAnim1, together with m_skipOnCharas in the
    /// 10-draw.
    /// </summary>
    public GameObject[] m_skipOnObjects;
    public GameObject[] m_skipOnCharas;        //10連時のみのオブジェクトなので個別に制御する
    /// <summary>
    /// Stopped on skip. The panel animation checked in enWaitAnim2 is a separate component on
    /// m_SelnezaAnimationPanel.
    /// </summary>
    public Animation m_mainAnimation;           //演出停止用

    //スキップフラグ
    private bool m_pushSkip;        //スキップボタン押したか
    public GameObject m_skipButton;  //スキップボタン
    /// <summary>
    /// Reused as elapsed seconds in enWaitSkip after being reset to 0 on skip.
    /// </summary>
    public float m_skipCount;       //スキップ時間リミット

    public DialogWindowManager m_dialog;        //センターダイアログ

    //ガチャ処理の状態
    private enum enSelnezaStep
    {
        /// <summary>
        /// The declaration order matters, because Update compares (int)m_step against enWaitAPI to
        /// enable dummy preloading in any later step.
        /// </summary>
        enInit = 0,
        enWaitAPI,
        enWaitAnim1,
        enWaitSkip,
        enWaitAnim2,
        enNewMember,
        enWaitNewMember,
        enMailPopUp,
        enWaitPopUp,
        enDialog,
        enDialogWait,
        enBoxSelnezaResetPopUp,
        enWaitBoxSelnezaResetPopUp,
        enWaitResult,
        enWaitTimeOverPopUp,
    };
    /// <summary>
    /// Starts at enInit, the default value 0, so the first Update issues the draw request.
    /// </summary>
    private enSelnezaStep m_step;


    //モデル
    public GameObject m_modelObject;

    /// <summary>
    /// True during the timed wait between the load request and placing the model on screen.
    /// </summary>
    private bool m_modelLoadFlag;
    /// <summary>
    /// Set by SetSelnezaParameter and consumed on the next Update, so SetModelNum is called once
    /// per draw.
    /// </summary>
    private bool m_modelLoadStartFlag;
    /// <summary>
    /// Set once the greeting motion starts; enWaitAnim1 and enWaitAnim2 both require it before they
    /// can finish.
    /// </summary>
    private bool m_modelMotionFlag;
    /// <summary>
    /// Set when enWaitAnim2 hides the model; the first enWaitResult frame clears it and brings the
    /// model back at m_modelPos.
    /// </summary>
    private bool m_modelSuspendFlag;
    /// <summary>
    /// Enables the idle motion rotation in Update from enWaitResult onward.
    /// </summary>
    private bool m_modelLoopFlag;
    private bool m_modelShowedFlag;
    private UnitParameter m_modelParam;
    private Vector3 m_modelPos;
    private ModelObjectManager.MODELANIMATIONTYPE m_modelMotionType;
    /// <summary>
    /// Wall-clock time from DateTime.Now, so the wait does not follow Time.deltaTime or Unity's
    /// time scale.
    /// </summary>
    private System.DateTime m_modelWaitStartTime;
    /// <summary>
    /// Index into the character list for dummy preloading; it advances past entries that are not
    /// new and past each finished load.
    /// </summary>
    private int m_dummyModelLoadCnt = 0;
    private bool m_dummyModelLoadingFlag;

    private Vector3 m_touchPos;
    //---------------------

    // Use this for initialization
    void Start()
    {
        // Hides every initially-off object; the skip branch in enWaitAnim1 runs the same loop
        // again.
        for (int i = 0; i < m_ActiveOff.Length; i++)
        {
            m_ActiveOff[i].SetActive(false);
        }
        m_DecideButton.SetActive(false);
        m_ReturnButton.SetActive(false);
        // Stays hidden until SetSelnezaParameter turns it on after a successful draw, so a failed
        // draw shows only the error popup.
        m_SelnezaUIRoot.SetActive(false);
        m_pushSkip = false;
    }

    void OnDestroy()
    {
        // Releases the model data held by AssetBundleCtrl when this screen is destroyed.
        AssetBundleCtrl.sInstance.UnloadModelData();
    }

    // Update is called once per frame
    void Update()
    {

        //最初の何体かだけ事前にモデルをロードしておく
        if ((int)m_step > (int)enSelnezaStep.enWaitAPI && m_getDirection.IsDummyModelLoadable())
        {
            UnitParameter[] modelParam = Selneza_NW_Manager.GetInst().GetSelnezaCharacterList();
            // Preloading needs more than one character, so a single draw never preloads. It walks
            // the list one index per frame or per finished load until the index reaches the list
            // length.
            if (modelParam.Length > 1 && m_dummyModelLoadCnt < modelParam.Length)
            {
                if (!m_dummyModelLoadingFlag)
                {
                    // Only new characters are loaded. m_dummyModelLoadingFlag blocks the next
                    // request until IsLoadedMemberModelDummy reports that this one has finished.
                    if (modelParam[m_dummyModelLoadCnt].isNew)
                    {
                        m_getDirection.LoadMemberModelDummy(modelParam[m_dummyModelLoadCnt]);
                        m_dummyModelLoadingFlag = true;
                    }
                    else
                    {
                        m_dummyModelLoadCnt++;
                    }
                }
                else
                {
                    if (m_getDirection.IsLoadedMemberModelDummy())
                    {
                        m_dummyModelLoadCnt++;
                        m_dummyModelLoadingFlag = false;
                    }
                }
            }
        }

        //モデル制御 ここから
        if (m_modelLoadStartFlag)
        {
            // Clears the request so the model number is set once. The model is then parked at
            // MODEL_HIDE_POS, far off-screen, while it loads.
            m_modelLoadStartFlag = false;
            m_modelObject.GetComponent<ModelObjectManager>().SetModelNum(m_modelParam.id, m_modelParam.kind, m_modelParam.accessory, 1);
            HideMemberModel();
            m_modelLoadFlag = true;
        }
        else if (m_modelLoadFlag)
        {
            // Elapsed seconds since SetSelnezaParameter or since the last skip press; they are
            // compared with the wait chosen below.
            System.TimeSpan span = (System.DateTime.Now - m_modelWaitStartTime);
            float fTimes = (float)span.TotalSeconds;

            float fSecond;
            if (m_pushSkip)
            {
                fSecond = MODEL_SHOW_WAIT_TIME_SKIP;
            }
            else
            {
                if (GameStateManager.g_isJuren)
                {
                    fSecond = MODEL_SHOW_WAIT_TIME_10REN;
                }
                else
                {
                    fSecond = MODEL_SHOW_WAIT_TIME;
                }
            }

            
            // After the wait, the model is sized and placed relative to the center stand.
            // m_modelPos is stored so that later steps can restore the model to the same place.
            if (fTimes >= fSecond)
            {
                m_modelLoadFlag = false;
                m_modelObject.GetComponent<HomeModelItem>().SetSize(MODEL_SCALE);
                float offsetX = m_centermemberStand.transform.localPosition.x * STAND_SCALE;
                float offsetY = (m_centermemberStand.transform.localPosition.y + MODEL_FROM_STAND_RELATIVE_POS_Y) * STAND_SCALE;
                m_modelPos = new Vector3(offsetX, offsetY, MODEL_POS_Z);
                m_modelObject.GetComponent<HomeModelItem>().SetModelPos(m_modelPos);
                m_modelShowedFlag = true;
            }
        }
        else if (m_modelShowedFlag)
        {
            // Starts the greeting only after loading completes. m_modelMotionFlag lets the
            // enWaitAnim steps detect the motion.
            if (!m_modelObject.GetComponent<ModelObjectManager>().IsModelLoading())
            {
                m_modelShowedFlag = false;
                m_modelMotionType = ModelObjectManager.MODELANIMATIONTYPE.e_AISATU;
                m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(m_modelMotionType);
                m_modelMotionFlag = true;
            }
        }
        else if (m_modelLoopFlag)
        {
            if (!m_modelObject.GetComponent<ModelObjectManager>().IsModelLoading())
            {
                bool isPlaying = m_modelObject.GetComponent<ModelObjectManager>().m_modelIsPlaying;
                bool isPlayingVo = SoundManager.Instance.IsPlayingVO();

                // A new motion is chosen only when both the model animation and the voice have
                // stopped. The rotation alternates HURAHURA with AISATU or JUMP.
                if (!isPlaying && !isPlayingVo)
                {
                    if (m_modelMotionType == ModelObjectManager.MODELANIMATIONTYPE.e_HURAHURA)
                    {
                        // Random.Range with int arguments excludes the maximum, so rnd is 0 or 1
                        // and each branch has an even chance.
                        int rnd = Random.Range(0, 2);
                        if (rnd == 0)
                        {
                            m_modelMotionType = ModelObjectManager.MODELANIMATIONTYPE.e_AISATU;
                        }
                        else if (rnd == 1)
                        {
                            m_modelMotionType = ModelObjectManager.MODELANIMATIONTYPE.e_JUMP;
                        }
                    }
                    else
                    {
                        m_modelMotionType = ModelObjectManager.MODELANIMATIONTYPE.e_HURAHURA;
                    }
                    m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(m_modelMotionType);
                }
            }
        }

        //モデル制御 ここまで

        switch (m_step)
        {
            //APヒット確認----
            case enSelnezaStep.enInit:
                // The draw request is sent exactly once, because the step moves to enWaitAPI in
                // the same frame.
                if (GameStateManager.g_isJuren)
                {
                    m_gachatype = EGachaType.e10TIMES;
                }
                else
                {
                    m_gachatype = EGachaType.eNORMAL;
                }

                //抽選アクセス
                Selneza_NW_Manager.GetInst().SelnezaAPI(m_gachatype);
                //次のステップへ
                m_step = enSelnezaStep.enWaitAPI;

                break;
            //APヒット確認
            case enSelnezaStep.enWaitAPI:
                // Polled every frame until the network manager reports that the access has ended.
                if (Selneza_NW_Manager.GetInst().IsAccessEnd())
                {
                    //抽選失敗
                    if (Selneza_NW_Manager.GetInst().GetResult() == 2)
                    {
                        //エラーポップ
                        PopUpManager.Instance.Create(0, -1, false);
                        // A result of 2 takes the error path: the popup is shown, and
                        // enWaitTimeOverPopUp reloads the gacha scene once it is answered.
                        PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 648));
                        PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
                        m_step = enSelnezaStep.enWaitTimeOverPopUp;
                    }
                    else
                    {
                        // A tracking event is sent only on success, with a different action type
                        // for single and 10-draw.
                        if(m_gachatype == EGachaType.eNORMAL)
                        {
                            Tracking.Send(ETrackActionType.eSELNEZA);
                        }
                        else
                        {
                            Tracking.Send(ETrackActionType.e10SELNEZA);
                        }
                        //APの所属アイコンとか顔写真とか設定する
                        SetSelnezaParameter();
                        // SetSelnezaParameter must run first because it starts the panel animation
                        // and the model load that the following steps wait on.
                        m_step = enSelnezaStep.enWaitAnim1;
                    }
                }
                break;

            //演出終了待ち
            case enSelnezaStep.enWaitAnim1:
                {
                    // Plays sound effect 16 once for a single draw and ten times for a 10-draw:
                    // first at 2 s, then every 1 s. A 10-draw that stays in this step fires at 2,
                    // 3, …, 11 s, and any overshoot past each threshold is discarded when the
                    // timer resets.
                    int max = 10;
                    if (m_gachatype == EGachaType.eNORMAL)
                    {
                        max = 1;
                    }
                    if (m_seCount < max)
                    {
                        m_seTimer += Time.deltaTime;
                        if (m_seCount == 0)
                        {
                            //1回目だけ2秒後に鳴らす
                            if (m_seTimer >= 2f)
                            {
                                m_seTimer = 0f;
                                m_seCount++;
                                SoundManager.Instance.PlaySE(16);
                            }
                        }
                        else
                        {
                            if (m_seTimer >= 1f)
                            {
                                m_seTimer = 0f;
                                m_seCount++;
                                SoundManager.Instance.PlaySE(16);
                            }
                        }
                    }
                }

                bool isEndModel = false;

                //キャラ演出終了したか
                if (m_modelMotionFlag && m_modelObject.GetComponent<ModelObjectManager>().m_modelIsPlaying)
                {
                    isEndModel = true;
                }

                // Skip is checked only when the model condition is not met. The skip branch stops
                // the shared animation, swaps the skip object sets, also turns on the
                // per-character objects for a 10-draw, and starts the enWaitSkip counter from 0.
                if (isEndModel)
                {
                    m_step = enSelnezaStep.enWaitAnim2;
                    //終わったんだぜ
                    m_skipButton.SetActive(false);
                }
                else if (m_pushSkip)
                {
                    //ガチャスキップ

                    //オフにするオブジェクト
                    for (int i = 0; i < m_ActiveOff.Length; i++)
                    {
                        m_ActiveOff[i].SetActive(false);
                    }
                    //共通再生していたアニメーションを切る
                    m_mainAnimation.Stop();

                    //オフオブジェクト
                    for (int i = 0; i < m_skipOffObjects.Length; i++)
                    {
                        m_skipOffObjects[i].SetActive(false);
                    }
                    //オンオブジェクト
                    for (int i = 0; i < m_skipOnObjects.Length; i++)
                    {
                        m_skipOnObjects[i].SetActive(true);
                    }

                    //10連考慮
                    if (m_gachatype == EGachaType.e10TIMES)
                    {
                        //更に10連
                        for (int i = 0; i < m_skipOnCharas.Length; i++)
                        {
                            m_skipOnCharas[i].SetActive(true);
                        }
                    }
                    // The counter must be reset here because m_skipCount is a public field and
                    // keeps its value between uses.
                    m_step = enSelnezaStep.enWaitSkip;
                    m_skipCount = 0f;

                    //スキップボタンが消える
                    m_skipButton.SetActive(false);
                }

                break;
            //スキップ後SE鳴らし終わるまで待機
            case enSelnezaStep.enWaitSkip:
                m_skipCount += Time.deltaTime;
                // A fixed 1.35 s pause after skip before enWaitAnim2 starts checking.
                if (m_skipCount > 1.35f)
                {
                    m_step = enSelnezaStep.enWaitAnim2;
                }
                break;
            //演出処理(SE鳴らし終わる待ち含む、SE鳴らしNewMemberシーケンスへ移行)
            case enSelnezaStep.enWaitAnim2:
                
                bool isEndModel2 = false;
                //キャラ演出終了したか
                if (m_modelMotionFlag && !m_modelObject.GetComponent<ModelObjectManager>().m_modelIsPlaying)
                {
                    isEndModel2 = true;
                }

                if (isEndModel2)
                {
                    if (m_pushSkip || !m_SelnezaAnimationPanel.animation.isPlaying)
                    {
                        // The model is parked off-screen during the directions and popups;
                        // m_modelSuspendFlag makes enWaitResult restore it.
                        if (m_modelObject != null)
                        {
                            HideMemberModel();
                            m_modelSuspendFlag = true;
                        }

                        //1人でも新規がいれば次へ
                        bool isAddChara = false;
                        // One new character is enough to enter enNewMember; otherwise the flow
                        // goes straight to the mail check.
                        UnitParameter[] param = Selneza_NW_Manager.GetInst().GetSelnezaCharacterList();
                        for (int i = 0; i < param.Length; i++)
                        {
                            if (param[i].isNew)
                            {
                                isAddChara = true;
                                break;
                            }
                        }
                        if (isAddChara)
                        {
                            m_step = enSelnezaStep.enNewMember;
                        }
                        else
                        {
                            m_step = enSelnezaStep.enMailPopUp;
                        }
                    }
                }
                break;

            case enSelnezaStep.enNewMember:
                bool isNewMember = false;
                // True only on the first pass, while m_newMemberCount is still 0 from its default.
                bool isNotBorI = m_newMemberCount == 0;
                int endMember = 0;
                UnitParameter[] param2 = Selneza_NW_Manager.GetInst().GetSelnezaCharacterList();
                NewCharacterInfo[] newInfoParam = Selneza_NW_Manager.GetInst().GetNewCharacterInfoList();
                // Scans forward from m_newMemberCount: the first new index is written back to
                // m_newMemberCount and the last new index goes to endMember. With new entries at
                // 2, 5 and 7, the passes call StartDirectionContinue with (false, true), then
                // (true, true), then (true, false). A single new character uses StartDirection
                // instead.
                for (int i = m_newMemberCount; i < param2.Length; i++)
                {
                    if (param2[i].isNew)
                    {
                        if (!isNewMember)
                        {
                            isNewMember = true;
                            m_newMemberCount = i;
                        }

                        endMember = i;
                    }
                }
                // When no new entry remains, endMember stays 0; the isNewMember check below then
                // sends the flow to the mail step regardless.
                bool isEndMember = endMember == m_newMemberCount;

                //新規キャラがいた
                if (isNewMember)
                {
                    m_step = enSelnezaStep.enWaitNewMember;
                    if (isNotBorI && isEndMember)
                    {
                        m_getDirection.StartDirection(param2[m_newMemberCount], newInfoParam[m_newMemberCount]);
                    }
                    else if (isNotBorI)
                    {
                        m_getDirection.StartDirectionContinue(param2[m_newMemberCount], false, true, newInfoParam[m_newMemberCount]);
                    }
                    else if (isEndMember)
                    {
                        m_getDirection.StartDirectionContinue(param2[m_newMemberCount], true, false, newInfoParam[m_newMemberCount]);
                    }
                    else
                    {
                        m_getDirection.StartDirectionContinue(param2[m_newMemberCount], true, true, newInfoParam[m_newMemberCount]);
                    }
                    // Lighting is turned off on the direction's model for each character handled.
                    m_getDirection.SetModelLightEnable(false);
                }
                else
                {
                    m_step = enSelnezaStep.enMailPopUp;
                }
                break;
            case enSelnezaStep.enWaitNewMember:
                // Moves past the character just shown. The list is rescanned from the next index
                // until it is exhausted, and a rescan that finds no new entry also ends in
                // enMailPopUp.
                if (m_getDirection.IsEnd())
                {
                    m_newMemberCount++;
                    if (m_newMemberCount < Selneza_NW_Manager.GetInst().GetSelnezaCharacterList().Length)
                    {
                        m_step = enSelnezaStep.enNewMember;
                    }
                    else
                    {
                        m_step = enSelnezaStep.enMailPopUp;

                    }
                }
                break;


            //Mail発生フラグ
            case enSelnezaStep.enMailPopUp:
                // A count of zero or less skips the mail popup entirely.
                if (Selneza_NW_Manager.GetInst().GetSelnezaMemberMailInNum() <= 0)
                {
                    m_step = enSelnezaStep.enBoxSelnezaResetPopUp;
                    m_bPush_Icon = false;
                }
                else
                {
                    // The received-mail count is formatted into the localized text before the
                    // confirm popup is created.
                    string str = string.Format(SystemGlobalText.Instance.GetText(0, 330), Selneza_NW_Manager.GetInst().GetSelnezaMemberMailInNum());
                    PopUpManager.Instance.Create(0, -1, false);
                    PopUpManager.Instance.ChangeLabel(str);
                    PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
                    m_step = enSelnezaStep.enWaitPopUp;
                    m_bPush_Icon = false;
                }
                break;

            case enSelnezaStep.enWaitPopUp:
                // Waits until the popup's m_returnData is no longer -1, meaning a button was
                // chosen.
                if (PopUpManager.Instance.m_returnData != -1)
                {
                    m_step = enSelnezaStep.enBoxSelnezaResetPopUp;
                    m_bPush_Icon = false;

                }
                break;

            // BOXダス周回随時チェック発生フラグ
            case enSelnezaStep.enBoxSelnezaResetPopUp:
                // The box reset notice appears only when the network manager flags a reset for
                // this draw.
                if (Selneza_NW_Manager.GetInst().GetIsBoxSelnezaReset() == false)
                {
                    m_step = enSelnezaStep.enDialog;
                    m_bPush_Icon = false;
                }
                else
                {
                    string strReset = SystemGlobalText.Instance.GetText(0, 625);
                    PopUpManager.Instance.Create(0, -1, false);
                    PopUpManager.Instance.ChangeLabel(strReset);
                    PopUpManager.Instance.ChangeButtonType(eBUTTON_TYPE.CONFIRM);
                    m_step = enSelnezaStep.enWaitBoxSelnezaResetPopUp;
                    m_bPush_Icon = false;
                }
                break;

            case enSelnezaStep.enWaitBoxSelnezaResetPopUp:
                if (PopUpManager.Instance.m_returnData != -1)
                {
                    m_step = enSelnezaStep.enDialog;
                    m_bPush_Icon = false;

                }
                break;



            case enSelnezaStep.enDialog:
                // The dialog list from the network result is handed over once; the next step polls
                // m_dialog.IsEnd.
                m_dialog.SetList(Selneza_NW_Manager.GetInst().GetDialogList());
                m_step = enSelnezaStep.enDialogWait;
                break;
            case enSelnezaStep.enDialogWait:
                if (m_dialog.IsEnd())
                {
                    m_step = enSelnezaStep.enWaitResult;
                    // The decide button becomes available only after every popup and dialog has
                    // finished.
                    m_DecideButton.SetActive(true);
                }
                break;
            //結果待ち
            case enSelnezaStep.enWaitResult:

                // Runs on the first enWaitResult frame after the suspend. It puts the model back
                // at m_modelPos in HURAHURA and starts the idle rotation in Update.
                if (m_modelObject != null && m_modelSuspendFlag)
                {
                    m_modelSuspendFlag = false;
                    m_modelObject.GetComponent<HomeModelItem>().Set1stPos(m_modelPos);
                    m_modelMotionType = ModelObjectManager.MODELANIMATIONTYPE.e_HURAHURA;
                    m_modelObject.GetComponent<ModelObjectManager>().SetAnimation(m_modelMotionType);
                    m_modelLoopFlag = true;
                }

                //詳細ウィンドウが表示されていたら
                if (m_charaDeteil.activeSelf)
                {
                    //戻るボタンが押されていたら
                    if (m_bReturn)
                    {
                        // Return pressed: closes the detail window, swaps the buttons back, and
                        // returns the model to its stored position.
                        m_charaDeteil.SetActive(false);
                        m_bReturn = false;
                        m_bPush_Icon = false;
                        m_ReturnButton.SetActive(false);
                        m_DecideButton.SetActive(true);
                        m_modelObject.GetComponent<HomeModelItem>().Set1stPos(m_modelPos);
                    }
                }
                else
                {
                    //アイコンまたはモデル押下
                    if (!m_bPush_Icon && IsTouchMemberModel())
                    {
                        // A touch that ends on the model acts the same as pressing the center
                        // icon. The next check then opens the detail window in the same frame.
                        PressCenterCharacterIcon(null);
                    }
                    if (m_bPush_Icon)
                    {
                        // The detail window shows m_choiceParam, chosen by whichever icon handler
                        // ran last. The model is hidden while the window is open.
                        m_charaDeteil.SetActive(true);
                        m_charaDeteil.GetComponent<CharacterDeteilWindow>().CreateCharaDeteil(m_choiceParam);
                        m_ReturnButton.SetActive(true);
                        m_bReturn = false;
                        m_bPush_Icon = false;
                        m_DecideButton.SetActive(false);
                        HideMemberModel();
                        m_charaDeteil.GetComponent<CharacterDeteilWindow>().SetModelLightEnable(false);
                    }
                }
                break;
            case enSelnezaStep.enWaitTimeOverPopUp:
                if (PopUpManager.Instance.m_returnData != -1)
                {
                    // Reloads the gacha scene after the error popup is answered.
                    GameStateManager.LoadLevel("gacha", true);
                }
                break;
        }
    }

    /// <summary>
    /// Reads param[0] through param[times - 1], so the character list must hold at least 1 entry,
    /// or 10 for a 10-draw. The chosen animation clip is the one that enWaitAnim2 later waits on.
    /// </summary>
    private void SetSelnezaParameter()
    {
        //キャラクター全員の情報取得
        UnitParameter[] param = Selneza_NW_Manager.GetInst().GetSelnezaCharacterList();

        // UIの表示をON
        m_SelnezaUIRoot.SetActive(true);

        //ガチャ回数
        int times = 1;

        //単発or10連関係
        if (m_gachatype == EGachaType.e10TIMES)
        {
            //10連
            times = 10;
            //アニメーション再生
            m_SelnezaAnimationPanel.animation.Play("selneza10");
        }
        else
        {
            //アニメーション再生
            m_SelnezaAnimationPanel.animation.Play("selneza1");
        }

        //ポッド背景と顔アイコン入れ替え
        for (int i = 0; i < times; i++)
        {
            //背景画像取得
            string base_image = "jk_pod_00";
            // For example, rarity 6 fails the 8 check but passes 5, giving jk_pod_03. Rarity below
            // 3 keeps jk_pod_00.
            if (param[i].rarity >= cRaretyrank5Num)
            {
                base_image = "jk_pod_04";
            }
            else if (param[i].rarity >= cRaretyrank4Num)
            {
                base_image = "jk_pod_03";
            }
            else if (param[i].rarity >= cRaretyrank3Num)
            {
                base_image = "jk_pod_02";
            }
            else if (param[i].rarity >= cRaretyrank2Num)
            {
                base_image = "jk_pod_01";
            }

            //ポッドに表示する背景
            m_CenterPods[i].GetComponent<UISprite>().spriteName = base_image;
            m_CenterPods_uturikomi[i].GetComponent<UISprite>().spriteName = base_image;

            //ポッドのフレーム
            if (i < m_CirclePods.Length)
            {
                m_CirclePods[i].GetComponent<UISprite>().spriteName = base_image;
            }

            //10連のみ
            if (m_gachatype == EGachaType.e10TIMES && i < m_characterPanel.Length)
            {
                // Face icons are filled only in the 10-draw; each one receives this object and its
                // character entry.
                m_characterPanel[i].GetComponent<CharacterFaceSelectIcon>().SetParam(this.gameObject, param[i]);
            }
        }

        //センターに表示するキャラクター
        int centerCharaNum = 0;
        if (m_gachatype == EGachaType.e10TIMES)
        {
            // The center shows the last of ten for a 10-draw and the only one otherwise.
            // PressCenterCharacterIcon picks the last list entry, which is index 9 when the list
            // holds ten.
            centerCharaNum = 9;
        }
        //モデル読み込みフラグ
        m_modelObject.SetActive(true);
        m_modelParam = param[centerCharaNum];
        // Update picks up this request on its next run and starts the timed wait from
        // m_modelWaitStartTime.
        m_modelLoadStartFlag = true;
        m_modelWaitStartTime = System.DateTime.Now;
        m_modelShowedFlag = false;

        //センター立ち絵
        this.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_centermemberStand.GetComponent<UITexture>(), DataBase.GetCharacterStand(param[centerCharaNum].rarity), true);

        //キャラクター名
        m_centerCharaName.text = SystemGlobalText.Instance.GetText(4, param[centerCharaNum].id);
        //属性カラー名
        m_centerCharaAttr.color = DataBase.GetAttrColor3D2D(param[centerCharaNum].attr);
    }


    /// <summary>
    /// 決定ボタン押下。ガチャ画面に戻る。
    /// </summary>
    void PressDecide()
    {
        // The first-state value is written after the level load is requested.
        GameStateManager.LoadLevel("gacha", true);
        GameStateManager.g_gachaFirstState = EGACHA_FIRST_STATE.e_SELNEZA;
    }

    /// <summary>
    /// 戻るボタン
    /// </summary>
    void PressReturn()
    {
        m_bReturn = true;
    }
    void PushSkip()
    {
        // Restarting the model timer makes the skip wait of MODEL_SHOW_WAIT_TIME_SKIP count from
        // this press.
        m_pushSkip = true;
        m_modelWaitStartTime = System.DateTime.Now;
    }

    /// <summary>
    /// 顔協力アイコンの夢判定
    /// </summary>
    public void PressCharacterFaceSelectIcon(GameObject obj)
    {
        // Takes the character from the pressed face icon; enWaitResult opens its details.
        m_bPush_Icon = true;
        m_choiceParam = obj.GetComponent<CharacterFaceSelectIcon>().GetParam();
    }

    /// <summary>
    /// センターキャラの押下判定
    /// </summary>
    public void PressCenterCharacterIcon(GameObject obj)
    {
        m_bPush_Icon = true;

        // Single draw uses the first entry and 10-draw the last, which matches the center index
        // set in SetSelnezaParameter.
        UnitParameter[] param2 = Selneza_NW_Manager.GetInst().GetSelnezaCharacterList();
        if (m_gachatype == EGachaType.eNORMAL)
        {
            //1回目
            m_choiceParam = param2[0];
        }
        else
        {
            //10回目
            m_choiceParam = param2[param2.Length - 1];
        }
    }


    /// <summary>
    /// モデルを隠す
    /// </summary>
    private void HideMemberModel()
    {
        // Moves the model off-screen instead of deactivating it, so its loading and animation
        // state is kept.
        m_modelObject.GetComponent<HomeModelItem>().SetModelPos(MODEL_HIDE_POS);
    }

    private bool IsTouchMemberModel()
    {
        // Looks for a child named "Camera" under the model's root object. It takes the first touch
        // in the Ended phase and casts a ray from that camera through the touch point. The result
        // is true when the hit collider belongs to a root with the same name as the model's root,
        // and false when no touch ended this frame.
        GameObject acardObj = m_modelObject.transform.root.gameObject;
        if (acardObj != null)
        {
            GameObject cameraObj = acardObj.transform.FindChild("Camera").gameObject;
            if (cameraObj != null)
            {
                Camera camera = cameraObj.GetComponent<Camera>();
                if (camera != null)
                {
                    bool isTouchCollider = false;
                    foreach (Touch touch in Input.touches)
                    {
                        if (touch.phase == TouchPhase.Ended)
                        {
                            isTouchCollider = true;
                            m_touchPos = touch.position;
                            break;
                        }
                    }

                    if (isTouchCollider)
                    {
                        Ray ray = camera.ScreenPointToRay(m_touchPos);
                        RaycastHit hit = new RaycastHit();
                        if (Physics.Raycast(ray, out hit))
                        {
                            GameObject hitObj = hit.collider.gameObject;
                            if (hitObj != null)
                            {
                                GameObject hitModelRoot = hitObj.transform.root.gameObject;
                                // Roots are matched by name with CompareTo returning 0, not by
                                // object identity.
                                if (hitModelRoot != null && (hitModelRoot.name.CompareTo(acardObj.name) == 0))
                                {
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
