/*
 * Loads one character model in stages through AssetBundleCtrl, builds it under this GameObject,
 * then plays motions on it and swaps face textures along a timeline. SetAnimationList must supply
 * the motion numbers first, because Update does nothing while that list is null or empty.
 * SetModelNum records the head, body and accessory numbers and moves the stage to face loading.
 * After that, each Update runs the current m_loadTypeCheck stage, and m_loadWait splits each stage
 * into a request half and a polling half. Each stage's loaded objects pass through m_myObjects
 * into m_privateModelInfo, which SetModel turns into head, body and accessory instances. Once the
 * model is built the state becomes e_END, SetAnimation can start a motion, and the ANIMATION stage
 * advances face textures every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

//モデル用マネージャー
//引数としてキャラと着せ替え情報をもらい
//アニメーションをして欲しい時もここに依頼
public class ModelObjectManager : MonoBehaviour
{
    //モデルの状態
    public enum NOWMODELTYPE
    {
        /// <summary>
        /// e_NONE is the default left by new ModelInfo() in Start. SetModelNum sets e_LOADING, and
        /// the ANIMATION stage sets e_END. SetAnimation only acts in e_END, and IsModelLoading only
        /// reports e_LOADING.
        /// </summary>
        e_NONE,
        e_LOADING,
        e_END,
    }

    /// <summary>
    /// Update runs the stages in this order: FACE, HEAD_BODY_FIX, BODY, AC_CHARA_FIX, AC, MOTION,
    /// FACE_TEXT, SETMODEL, ANIMATION. This differs from the declaration order, because FACE_TEXT
    /// runs before SETMODEL. No branch matches e_NONE, so Start leaves the component idle until
    /// SetModelNum is called.
    /// </summary>
    private enum LOADTYPE {
        e_NONE      ,
        e_FACE      ,
        e_HEAD_BODY_FIX,
        e_BODY      ,
        e_AC_CHARA_FIX,
        e_AC        ,
        e_MOTION   ,
        e_SETMODEL ,
        e_ANIMATION,
        e_FACE_TEXT,
        e_END       ,
    }

    /// <summary>
    /// Update only uses e_INIT and e_WAIT. e_INIT sends a request and switches to e_WAIT. Because
    /// both checks are separate ifs, the poll can succeed in the same frame as the request.
    /// </summary>
    private enum LOADWAIT
    {
        e_NONE,
        e_INIT,
        e_WAIT,
        e_SET,
        e_END,
    }

    //モデルのロードが終わるまでも含め
    //モデルマネージャーの情報
    public ModelInfo                 m_modelInfo;

    //演技タイプ
    public enum MODELANIMATIONTYPE {
        /// <summary>
        /// Each value is a motion number, not an index. SetAnimation casts it to int, looks it up
        /// in m_animationNoList and plays the clip named "othm" plus three digits. For example,
        /// e_TUMAZUKU = 20 plays "othm020".
        /// </summary>
        e_HURAHURA = 1,
        e_PETANTOSUWARU = 2,
        e_NOBI = 3,
        e_SLEEP = 4,
        e_TURN = 5,
        e_KUBI = 6,
        e_TERE = 8,
        e_AISATU = 14,
        e_KOBUSHI = 15,
        e_CRY = 16,
        e_JUMP = 17,
        e_GAKKARI = 18,
        e_RUN = 19,
        e_TUMAZUKU = 20,
        e_MATTARI = 23,
        e_WINK = 24,
    };
    //モデル情報
    public struct ModelInfo
    {
        /// <summary>
        /// Start sets this to the component's own GameObject. Every instance, and the loading
        /// icon's parent lookup, hangs off its transform, and its layer is copied onto everything
        /// built.
        /// </summary>
        public GameObject               modelObject;
        public NOWMODELTYPE             type;
    }

    //モデルの男女と顔のタイプ選択
    public int                         m_faceNum;
    /// <summary>
    /// These three numbers are only read by the debug model button in Update, which passes them to
    /// SetModelNum.
    /// </summary>
    public int                         m_bodyNum;
    public int m_acNum;

    //プレハブを使うにはInspecterでセットしてから使ってね
    public GameObject m_loadingIcon;
    /// <summary>
    /// SetModel writes this colour into the "_DiffuseColor" property of the face, hair, body and
    /// accessory materials.
    /// </summary>
    public Color m_diffuseColor;
    public Color m_ambientColor;

    //個別モデルデータ
    struct PrivateModelData {
        /// <summary>
        /// The first four fields hold loaded prefabs or the icon prefab; the Instance fields hold
        /// the live copies. SetModel and SetModelNum destroy and replace the copies, while the
        /// prefabs persist until the next load overwrites them.
        /// </summary>
        public GameObject modelObject;
        public GameObject bodyObject;
        public GameObject acObject;
        public GameObject loadingObject;

        //ゲーム内に出るプレハブ
        public GameObject modelObjectInstance;
        public GameObject bodyObjectInstance;
        public GameObject acObjectInstance;
        public GameObject loadingObjectInstance;

        //動きのClip
        public AnimationClip[] animationClips;
        /// <summary>
        /// There is one face-timing text per motion, in the same order as m_animationNoList.
        /// FaceTextureDataRead parses them into m_faceTextureInfo.
        /// </summary>
        public TextAsset[] textFaceList;
        //顔のTexturedata
        public Texture[] faceTextures;
        /// <summary>
        /// faceTextures has 11 slots filled by LoadFace. A face event of type N shows slot N-1, so
        /// valid types run from 1 to 11.
        /// </summary>
        public Texture hairTexture;
        public Texture bodyTexture;
        public Texture acTexture;
        //顔のTextureが変わるタイミング
        public FaceTextureData[] changeFacedatas;
    } 
    /// <summary>
    /// This is a struct field, so every write goes straight into the field through member access
    /// rather than through a copy.
    /// </summary>
    private PrivateModelData           m_privateModelInfo;

    //モデル全体が再生されているか
    public bool m_modelIsPlaying;

    //Updateの関数は一つ一つのタスクをやり終えていくようにするものとする
    private string m_startLoadUrl;
    private string m_loadUrl;
    private string m_endLoadUrl;

    /// <summary>
    /// This is the current load stage. Each stage's code changes it to the next stage when its work
    /// finishes.
    /// </summary>
    private LOADTYPE m_loadTypeCheck;
    private LOADWAIT m_loadWait;

    //デバック用のボタン
    public bool m_debugSetmodelButton;
    /// <summary>
    /// Both debug flags are meant to be ticked in the Inspector. Update handles one per frame and
    /// clears it, but only once an animation list is set.
    /// </summary>
    public bool m_debugSetAnimationButton;

    private AssetBundle m_bundle;
    /// <summary>
    /// m_charaNo, m_bodyNo and m_acNo are the numbers in use for the current load. They are written
    /// by SetModelNum and read by every stage and by SetModel.
    /// </summary>
    private int m_charaNo;
    private int m_bodyNo;
    /// <summary>
    /// A value of 0 means no accessory, and every accessory step checks 0 &lt; m_acNo. SetModelNum
    /// maps an argument of 1 to 0.
    /// </summary>
    private int m_acNo;
    /// <summary>
    /// This counts the face events already applied in the current motion. SetAnimation resets it to
    /// 0, and AnimationControl adds 1 for each texture swap.
    /// </summary>
    private int m_element;
    /// <summary>
    /// This is the motion index walked by the MOTION and FACE_TEXT stages, one asset per pass.
    /// MOTION sets it back to 0 when it finishes, and SetAnimation clears it as well.
    /// </summary>
    private int m_motionElement;
    private int[] m_animationNoList;
    /// <summary>
    /// This holds the face events of every motion in one list, in motion order. m_countList marks
    /// where each motion's events end.
    /// </summary>
    private List<FaceTextureData> m_faceTextureInfo;
    /// <summary>
    /// These are cumulative event counts: entry i is the total number of events for motions 0 to i.
    /// For example, texts with 3 and 2 events give {3, 5}.
    /// </summary>
    private int[] m_countList;
    /// <summary>
    /// This is the index into m_animationNoList of the motion SetAnimation last started, not the
    /// motion number itself.
    /// </summary>
    private int m_animationNum;

    /// <summary>
    /// This holds the result of the most recent getResource. The matching Load method reads it
    /// right away, before the next stage replaces it.
    /// </summary>
    private Object[] m_myObjects;

    //AC掛け合わせのIDをとってくるためのajf
    private TextAsset m_AcCharaFixAsset;
    /// <summary>
    /// This is the two-digit variant number used in the accessory bundle path. AcCharaFixRead sets
    /// it from the FixAcMember text.
    /// </summary>
    private int m_AcCharaFixNum;
    /// <summary>
    /// Once loaded, this asset is kept. Later loads parse it again without sending another request.
    /// </summary>
    private TextAsset m_headBodyfixTextAsset;
    private int m_headBodyFixNum;

    /// <summary>
    /// This guards the one-time allocation of the per-motion arrays in Update. Reset clears it so
    /// that the arrays are resized for a new list.
    /// </summary>
    private bool bNewed = false;
    private string m_loadingResourcePath = string.Empty;
    
    /// <summary>
    /// This only resets the stage machine and the counters. Nothing loads until SetModelNum and
    /// SetAnimationList are both called.
    /// </summary>
    void Start()
    {
        m_modelInfo = new ModelInfo();
        m_modelInfo.modelObject = gameObject;
        m_loadTypeCheck = LOADTYPE.e_NONE;
        m_loadWait = LOADWAIT.e_NONE;
        m_debugSetmodelButton = false;
        m_debugSetAnimationButton = false;
        m_modelIsPlaying = false;
        m_motionElement = 0;
        m_AcCharaFixNum = 0;
        m_headBodyFixNum = 0;
    }

    /// <summary>
    /// This clears the motion list, which stops Update at its early return until SetAnimationList
    /// runs again, and it forces the arrays to be allocated again. Unity also calls a method named
    /// Reset in the editor when the component is added or reset.
    /// </summary>
    public void Reset() {
        m_animationNoList = null;
        bNewed = false;
    }

    void Update()
    {
        //アニメーションがセットされたらかく
        if (m_animationNoList == null || m_animationNoList.Length == 0) {
            return;
        }

        if (!bNewed) {
            if (m_animationNoList.Length > 0) {
                // The 11 slots match LoadFace, which fills faceTextures[0..10]. The clip and text
                // arrays need one slot per motion in the list.
                m_privateModelInfo.faceTextures = new Texture[11];
                m_privateModelInfo.animationClips = new AnimationClip[m_animationNoList.Length];
                m_privateModelInfo.textFaceList = new TextAsset[m_animationNoList.Length];
                bNewed = true;
            }
        }

        ///デバック用ボタン
        if (m_debugSetmodelButton)
        {
            SetModelNum(m_faceNum, m_bodyNum, m_acNum, 1f);
            m_debugSetmodelButton = false;
        }
        else if (m_debugSetAnimationButton)
        {
            SetAnimation(MODELANIMATIONTYPE.e_TUMAZUKU);
            m_debugSetAnimationButton = false;
        }
        //FaceクラスのModelがロードされなかったらLoadFace関数に入る
        else if (m_loadTypeCheck==LOADTYPE.e_FACE)
        {
            if (m_loadWait == LOADWAIT.e_INIT) {
                // The loop fills twelve names, face01 through face12, and index 11 is then
                // replaced by the hair name. For m_charaNo 7 the list is "ched007_00_face01" to
                // "ched007_00_face11" plus "ched007_00_hair", and the path is
                // "Character/Head/ched007_00".
                int texNum = 11;
                string[] face = new string[texNum + 1];
                for (int i = 0; i <= texNum; i++) {
                    face[i] = ("ched" + string.Format("{0:000}", m_charaNo) + "_00_face" + string.Format("{0:00}", i + 1));
                }
                face[11] = ("ched" + string.Format("{0:000}", m_charaNo) + "_00_hair");

                m_loadingResourcePath = "Character/Head/" + "ched" + string.Format("{0:000}", m_charaNo) + "_00";
                AssetBundleCtrl.sInstance.requestAsset(m_loadingResourcePath, face);
                m_loadWait = LOADWAIT.e_WAIT;
            }

            if (m_loadWait == LOADWAIT.e_WAIT) {
                if (AssetBundleCtrl.sInstance.IsLoadedResource(m_loadingResourcePath)) {
					// m_loadWait goes back to e_INIT before the stage changes, so that the next
					// stage begins by sending its own request.
					m_loadWait = LOADWAIT.e_INIT;
					m_myObjects = AssetBundleCtrl.sInstance.getResource(m_loadingResourcePath);
                    LoadFace();
					m_loadTypeCheck = LOADTYPE.e_HEAD_BODY_FIX;
				}
            }
        }
        else if (m_loadTypeCheck == LOADTYPE.e_HEAD_BODY_FIX)
        {
            // When the cached asset exists, m_headBodyFixNum is set to 0 before parsing. A
            // character that has no line in the text therefore gets the body variant 00.
            if (m_headBodyfixTextAsset != null)
            {
                m_headBodyFixNum = 0;
                HeadBodyFixRead();
                m_loadWait = LOADWAIT.e_INIT;
                m_loadTypeCheck = LOADTYPE.e_BODY;
            }
            else
            {
                if (m_loadWait == LOADWAIT.e_INIT) {
                    m_loadingResourcePath = "Character/CharacterData/" + "HeadBodyFix";
                    // Passing null names requests the whole asset. Element 0 of the result is then
                    // treated as the TextAsset.
                    AssetBundleCtrl.sInstance.requestAsset(m_loadingResourcePath, null);
                    m_loadWait = LOADWAIT.e_WAIT;
                }

                if (m_loadWait == LOADWAIT.e_WAIT) {
                    if (AssetBundleCtrl.sInstance.IsLoadedResource(m_loadingResourcePath)) {
                        m_loadWait = LOADWAIT.e_INIT;
                        m_headBodyfixTextAsset = (TextAsset)(AssetBundleCtrl.sInstance.getResource(m_loadingResourcePath)[0]);
                        HeadBodyFixRead();
                        m_loadTypeCheck = LOADTYPE.e_BODY;
                    }
                }
            }
        }
        ///BodyクラスのModelがロードされなかったらLoadBody関数に入る
        else if (m_loadTypeCheck == LOADTYPE.e_BODY)
        {
            if (m_loadWait == LOADWAIT.e_INIT) {
                int texNum = 1;
                string[] body = new string[texNum];
                // For m_bodyNo 3 and m_headBodyFixNum 1, this requests "cbdy003_01_texture" from
                // "Character/Body/cbdy003_01".
                body[0] = ("cbdy" + string.Format("{0:000}", m_bodyNo) + "_" + m_headBodyFixNum.ToString("D2") + "_texture");

                m_loadingResourcePath = "Character/Body/" + "cbdy" + string.Format("{0:000}", m_bodyNo) + "_" + m_headBodyFixNum.ToString("D2");
                AssetBundleCtrl.sInstance.requestAsset(m_loadingResourcePath, body);
                m_loadWait = LOADWAIT.e_WAIT;
            }

            if (m_loadWait == LOADWAIT.e_WAIT) {
                if (AssetBundleCtrl.sInstance.IsLoadedResource(m_loadingResourcePath)) {
					m_loadWait = LOADWAIT.e_INIT;
					m_myObjects = AssetBundleCtrl.sInstance.getResource(m_loadingResourcePath);
                    LoadBody();
					m_loadTypeCheck = LOADTYPE.e_AC_CHARA_FIX;
				}
            }
        }
        ///AcクラスのModelがロードされなかったらLoadAc関数に入る
        else if (m_loadTypeCheck == LOADTYPE.e_AC_CHARA_FIX)
        {
            if (m_loadWait == LOADWAIT.e_INIT)
            {
                // The FixAcMember text is requested only when an accessory is set. With m_acNo 0,
                // both accessory stages are skipped and loading jumps to MOTION.
                if (0 < m_acNo)
                {
                    m_loadingResourcePath = "Character/CharacterData/" + "FixAcMember";
                    AssetBundleCtrl.sInstance.requestAsset(m_loadingResourcePath, null);
                    m_loadWait = LOADWAIT.e_WAIT;
                }
				else
				{
					m_loadWait = LOADWAIT.e_INIT;
					m_loadTypeCheck = LOADTYPE.e_MOTION;
				}
            }

            if (m_loadWait == LOADWAIT.e_WAIT) {
                if (AssetBundleCtrl.sInstance.IsLoadedResource(m_loadingResourcePath)) {
                    m_loadWait = LOADWAIT.e_INIT;
                    m_AcCharaFixAsset = (TextAsset)(AssetBundleCtrl.sInstance.getResource(m_loadingResourcePath)[0]);
                    AcCharaFixRead();
                    m_loadTypeCheck = LOADTYPE.e_AC;
				}
            }
        }
        else if (m_loadTypeCheck == LOADTYPE.e_AC)
        {
            if (m_loadWait == LOADWAIT.e_INIT)
            {
                if (0 < m_acNo)
                {
                    string[] acModel = new string[m_animationNoList.Length];
                    // The texture name always uses _00, while the bundle path uses the variant
                    // number. For m_acNo 5 and m_AcCharaFixNum 2, this requests
                    // "cacc005_00_texture" from "Character/Accessories/cacc005_02".
                    acModel[0] = "cacc" + string.Format("{0:000}", m_acNo) + "_00_texture";
                    m_loadingResourcePath = "Character/Accessories/" + "cacc" + string.Format("{0:000}", m_acNo) + "_" + m_AcCharaFixNum.ToString("D2");
                    AssetBundleCtrl.sInstance.requestAsset(m_loadingResourcePath, acModel);
                    m_loadWait = LOADWAIT.e_WAIT;
                }
                else
                {
                    m_loadWait = LOADWAIT.e_INIT;
                    m_loadTypeCheck = LOADTYPE.e_MOTION;
                }
            }

            if (m_loadWait == LOADWAIT.e_WAIT) {
                if (AssetBundleCtrl.sInstance.IsLoadedResource(m_loadingResourcePath)) {
					m_loadWait = LOADWAIT.e_INIT;
					m_myObjects = AssetBundleCtrl.sInstance.getResource(m_loadingResourcePath);
                    LoadAc();
					m_loadTypeCheck = LOADTYPE.e_MOTION;
				}
            }
        }
        ///MotionクラスのModelがロードされなかったらLoadMotion関数に入る
        else if (m_loadTypeCheck == LOADTYPE.e_MOTION)
        {
            if (m_loadWait == LOADWAIT.e_INIT)
            {
                // This stage repeats once per motion number. When every clip is loaded, it resets
                // m_motionElement to 0 so that FACE_TEXT walks the same list from the start.
                if (m_animationNoList.Length <= m_motionElement)
                {
					m_loadWait = LOADWAIT.e_INIT;
					m_loadTypeCheck = LOADTYPE.e_FACE_TEXT;
					m_motionElement = 0;
                    return;
                }

				// For motion number 20 the path is "Character/Motion/mot_othm020_00".
				m_loadingResourcePath = "Character/Motion/" + "mot_othm" + m_animationNoList[m_motionElement].ToString("D3") + "_00";
                AssetBundleCtrl.sInstance.requestAsset(m_loadingResourcePath, null);
                m_loadWait = LOADWAIT.e_WAIT;
            }

            if (m_loadWait == LOADWAIT.e_WAIT) {
                if (AssetBundleCtrl.sInstance.IsLoadedResource(m_loadingResourcePath)) {
					m_myObjects = AssetBundleCtrl.sInstance.getResource(m_loadingResourcePath);
                    LoadMotion();
                    // The increment comes after LoadMotion because LoadMotion uses m_motionElement
                    // as the slot to fill.
                    m_motionElement++;
					m_loadWait = LOADWAIT.e_INIT;
				}
            }
        }
        ///表情テキストがロードされなかったらLoadFaceText関数に入る
        else if (m_loadTypeCheck == LOADTYPE.e_FACE_TEXT)
        {
            if (m_loadWait == LOADWAIT.e_INIT)
            {
                if (m_animationNoList.Length <= m_motionElement)
                {
					m_loadWait = LOADWAIT.e_INIT;
					m_loadTypeCheck = LOADTYPE.e_SETMODEL;
                    return;
                }

				// This is the face-timing text for the same motion index. For motion 20 the path
				// is "Character/FaceTextData/Discrete/discrete_othm020_00".
				m_loadingResourcePath = "Character/FaceTextData/Discrete/" + "discrete_othm" + m_animationNoList[m_motionElement].ToString("D3") + "_00";
				AssetBundleCtrl.sInstance.requestAsset(m_loadingResourcePath, null);
				m_loadWait = LOADWAIT.e_WAIT;
            }

			if (m_loadWait == LOADWAIT.e_WAIT) {
                if (AssetBundleCtrl.sInstance.IsLoadedResource(m_loadingResourcePath)) {
					m_myObjects = AssetBundleCtrl.sInstance.getResource(m_loadingResourcePath);
                    LoadFaceText();
					m_motionElement++;
					m_loadWait = LOADWAIT.e_INIT;
				}
            }

        }
        //プレハブの作成
        else if (m_loadTypeCheck == LOADTYPE.e_SETMODEL)
        {
            // The loading icon goes away first. SetModel then replaces the old instances with new
            // ones built from the loaded prefabs.
            Destroy(m_privateModelInfo.loadingObjectInstance);
            SetModel();
            GetAnimationData();
            m_loadTypeCheck = LOADTYPE.e_ANIMATION;
        }
        //アニメーション設定
        else if (m_loadTypeCheck == LOADTYPE.e_ANIMATION)
        {
            // This stage runs every frame from now on. It keeps the state at e_END and lets
            // AnimationControl step the face timeline of any motion that SetAnimation has started.
            AnimationControl();
            m_modelInfo.type = NOWMODELTYPE.e_END;
        }

        //ゲーム内で動かすアニメーションは手動で

    }

    /// <summary>
    /// The array is stored as a reference, not copied. The next Update sizes the clip and text
    /// arrays from its length, so it must be set before the stages run.
    /// </summary>
    public void SetAnimationList(int[] a) {
        m_animationNoList = a;
    }

    ///プレハブ化した個々のモデルにAnimation
    private void GetAnimationData()
    {
        // The same clip goes to the head, body and accessory under one name, so a single Play name
        // drives all the parts in step.
        for (int i = 0; i < m_animationNoList.Length; i++) {
            //モデルの動かすモーションを仕込む
            m_privateModelInfo.modelObjectInstance.animation.AddClip(m_privateModelInfo.animationClips[i], "othm" + string.Format("{0:000}", m_animationNoList[i]));
            m_privateModelInfo.bodyObjectInstance.animation.AddClip(m_privateModelInfo.animationClips[i], "othm" + string.Format("{0:000}", m_animationNoList[i]));

            if (0 < m_acNo)
            {
                m_privateModelInfo.acObjectInstance.animation.AddClip(m_privateModelInfo.animationClips[i], "othm" + string.Format("{0:000}", m_animationNoList[i]));
            }
        }
    }

    /// <summary>
    /// This returns the motion number at m_animationNum. For a list {1, 20} with index 1, it
    /// returns 20.
    /// </summary>
    public int GetAnimationNum()
    {
        return m_animationNoList[m_animationNum];
    }

    /// <summary>
    /// This is a linear search. It returns the first matching index, or -1 when the number is not
    /// in the list.
    /// </summary>
    private int animationNum2Index(int num) {
        for (int i = 0; i < m_animationNoList.Length; i++) {
            if (m_animationNoList[i] == num) {
                return i;
            }
        }
        return -1;
    }

    ///演技の決定
    public void SetAnimation(MODELANIMATIONTYPE animationNum)
    {
        // Requests made while loading, or before any model is built, are ignored rather than
        // queued.
        if (m_modelInfo.type != NOWMODELTYPE.e_END)
        {
            return;
        }
        int otherChrModelNum = (int)animationNum;

        //setモデルよりモデルの最大数は減ってるから無いかも
        int animationIndex = animationNum2Index(otherChrModelNum);
        // Only motions that were loaded through the list can play. Any other number leaves the
        // current animation unchanged.
        if (animationIndex < 0)
        {
            return;
        }
        // Resetting m_element starts the face timeline from this motion's first event.
        m_element = 0;
        m_motionElement = 0;
        m_animationNum = animationIndex;

        // Setting time to 0 after Play restarts the clip from the beginning even when it is
        // already playing.
        m_privateModelInfo.modelObjectInstance.animation.Play("othm" + string.Format("{0:000}", otherChrModelNum));
        m_privateModelInfo.modelObjectInstance.animation["othm" + string.Format("{0:000}", otherChrModelNum)].time = 0f;

        m_privateModelInfo.bodyObjectInstance.animation.Play("othm" + string.Format("{0:000}", otherChrModelNum));
        m_privateModelInfo.bodyObjectInstance.animation["othm" + string.Format("{0:000}", otherChrModelNum)].time = 0f;

        if (0 < m_acNo)
        {
            m_privateModelInfo.acObjectInstance.animation.Play("othm" + string.Format("{0:000}", otherChrModelNum));
            m_privateModelInfo.acObjectInstance.animation["othm" + string.Format("{0:000}", otherChrModelNum)].time = 0f;
        }

        // This flag lets AnimationControl apply face events until the head's Animation stops
        // playing.
        m_modelIsPlaying = true;
    }

    ///演技が決まったら呼ばれる関数
    private void AnimationControl()
    {
        if (m_modelIsPlaying)
        {
            //アニメーションが再生中か
            if (m_privateModelInfo.modelObjectInstance.animation.isPlaying)
            {
                // After the loop, a holds m_countList[m_animationNum - 1], which is the number of
                // events in all earlier motions, or 0 for index 0. For counts {3, 5}, index 1 and
                // m_element 0, a becomes 3, the first event of the second motion.
                int a = 0;
                for (int i = 0; i < m_animationNum; i++)
                {
                    a = m_countList[i];
                }
                a = a + m_element;
                // This stops once a passes the end of the flat event list.
                if (m_faceTextureInfo.Count <= a)
                {
                    return;
                }
                // This keeps a inside the current motion's range, below its cumulative end count.
                // With counts {3, 5} and index 1, indices 3 and 4 are used.
                if (m_countList[m_animationNum] <= a)
                {
                    return;
                }
                // An event fires once the clip's playback time reaches the event time in seconds.
                // Each frame applies at most one event, so events that are close together land on
                // successive frames.
                if (m_faceTextureInfo[a].time <= m_privateModelInfo.modelObjectInstance.GetComponent<Animation>()["othm" + string.Format("{0:000}", m_animationNoList[m_animationNum])].time)
                {
                    // Face type N selects faceTextures[N-1]. For example, type 3 shows the face03
                    // texture.
                    m_privateModelInfo.modelObjectInstance.transform.FindChild("character_export:mesh").gameObject.transform.FindChild("character_export:face").gameObject.renderer.material.mainTexture = m_privateModelInfo.faceTextures[m_faceTextureInfo[a].type - 1];
                    m_element = m_element + 1;
                }
            }
            else
            {
                // When the head clip finishes, face stepping stops until SetAnimation is called
                // again.
                m_modelIsPlaying = false;
            }
        }
    }

    ///必要に応じてsetModelで引数をとるか、ダウンロードを先にする用
    private void GetFaceTextureData()
    {
    }

    ///モデルのプレハブ化　モデルよってはこの関数を呼ばない場合がある
    public void SetModel()
    {

        //SetModelの時にSetModelNumを呼ばないじょうとうぐん
        if (m_privateModelInfo.bodyObject == null)
        {
            SetModelNum(m_charaNo, m_bodyNo, m_acNo, 1f);
        }
        else if (m_privateModelInfo.acObject == null)
        {
            SetModelNum(m_charaNo, m_bodyNo, m_acNo, 1f);
        }

        //中身が変更された時に高最適化するための処理
        if (m_privateModelInfo.modelObjectInstance != null)
        {
            // The old head and body instances are destroyed before new ones are made, so repeated
            // calls do not stack copies under the parent.
            GameObject.Destroy(m_privateModelInfo.modelObjectInstance);
            m_privateModelInfo.modelObjectInstance = null;
        }
        if (m_privateModelInfo.bodyObjectInstance != null)
        {
            GameObject.Destroy(m_privateModelInfo.bodyObjectInstance);
            m_privateModelInfo.bodyObjectInstance = null;
        }
        //頭
        m_privateModelInfo.modelObjectInstance = (GameObject)GameObject.Instantiate(m_privateModelInfo.modelObject);
        //体
        m_privateModelInfo.bodyObjectInstance = (GameObject)GameObject.Instantiate(m_privateModelInfo.bodyObject);

        //モデルフォルダの中に入れる
        m_privateModelInfo.modelObjectInstance.transform.parent = m_modelInfo.modelObject.transform;
        // Both parts are children of this object with zero local position and unit scale, so they
        // share its transform and the 180 degree turn set below.
        m_privateModelInfo.bodyObjectInstance.transform.parent = m_modelInfo.modelObject.transform;

        // SkinQuality.Bone4 lets up to four bones influence each hair vertex. Transform.Find
        // returns null for an absent child, so a prefab without this path throws here.
        m_privateModelInfo.modelObjectInstance.transform.FindChild("character_export:mesh").gameObject.transform.FindChild("character_export:hair").gameObject.GetComponent<SkinnedMeshRenderer>().quality = SkinQuality.Bone4;

        //ポジション
        m_privateModelInfo.modelObjectInstance.transform.localPosition = Vector3.zero;
        m_privateModelInfo.bodyObjectInstance.transform.localPosition = Vector3.zero;

        //大きさ
        m_privateModelInfo.modelObjectInstance.transform.localScale = Vector3.one;
        m_privateModelInfo.bodyObjectInstance.transform.localScale = Vector3.one;

        //Layer合わせ
        m_privateModelInfo.modelObjectInstance.layer = m_modelInfo.modelObject.layer;
        m_privateModelInfo.bodyObjectInstance.layer = m_modelInfo.modelObject.layer;

        //影
        string path = "Models/Prefabs/Other/oobj000_01";
        // The shadow prefab and its texture come from Resources, not from the bundles. It is
        // attached under the body's env_shadow node, so it follows the body and is destroyed with
        // it.
        GameObject shadow = (GameObject)GameObject.Instantiate(Resources.Load(path));
        shadow.transform.parent = m_privateModelInfo.bodyObjectInstance.transform.FindChild("character_export:export_node").gameObject.transform.FindChild("character_export:env_shadow").gameObject.transform;
        shadow.transform.localPosition = new Vector3(0, 0, 0);
        shadow.transform.localScale = new Vector3(1, 1, 1);
        path = "Models/Textures/Other/oobj001_00_00";
        shadow.transform.FindChild("shadow").renderer.material.SetTexture("_MainTex", (Texture)Resources.Load(path));

        //レイヤー変更
        ChangeLayer(m_privateModelInfo.modelObjectInstance);
        // ChangeLayer only sets the children. The root layers were copied on the lines above.
        ChangeLayer(m_privateModelInfo.bodyObjectInstance);

        //アニメーションの色々を変更
        m_privateModelInfo.modelObjectInstance.GetComponent<Animation>().cullingType = AnimationCullingType.AlwaysAnimate;
        // AlwaysAnimate keeps the clips advancing while the model is off screen, so face timing
        // still matches the clip time.
        m_privateModelInfo.bodyObjectInstance.GetComponent<Animation>().cullingType = AnimationCullingType.AlwaysAnimate;


        /*テクスチャのセット ライトの設定 ライトの向きの調整の裏設定------------------------*/
        m_privateModelInfo.modelObjectInstance.transform.FindChild("character_export:mesh").gameObject.transform.FindChild("character_export:face").gameObject.renderer.material.shader = Shader.Find("Custom/TestShader");
        m_privateModelInfo.modelObjectInstance.transform.FindChild("character_export:mesh").gameObject.transform.FindChild("character_export:hair").gameObject.renderer.material.shader = Shader.Find("Custom/TestShader");
        m_privateModelInfo.bodyObjectInstance.transform.FindChild("character_export:mesh").transform.FindChild("character_export:body").gameObject.renderer.material.shader = Shader.Find("Custom/TestShader");

        m_privateModelInfo.modelObjectInstance.transform.FindChild("character_export:mesh").gameObject.transform.FindChild("character_export:face").gameObject.renderer.material.SetColor("_DiffuseColor", m_diffuseColor);
        m_privateModelInfo.modelObjectInstance.transform.FindChild("character_export:mesh").gameObject.transform.FindChild("character_export:hair").gameObject.renderer.material.SetColor("_DiffuseColor", m_diffuseColor);
        m_privateModelInfo.bodyObjectInstance.transform.FindChild("character_export:mesh").transform.FindChild("character_export:body").gameObject.renderer.material.SetColor("_DiffuseColor", m_diffuseColor);

        // The face starts on faceTextures[0], the face01 texture, until the first face event
        // replaces it.
        m_privateModelInfo.modelObjectInstance.transform.FindChild("character_export:mesh").gameObject.transform.FindChild("character_export:face").gameObject.renderer.material.SetTexture("_MainTex", m_privateModelInfo.faceTextures[0]);
        m_privateModelInfo.modelObjectInstance.transform.FindChild("character_export:mesh").gameObject.transform.FindChild("character_export:hair").gameObject.renderer.material.SetTexture("_MainTex", m_privateModelInfo.hairTexture);
        m_privateModelInfo.bodyObjectInstance.transform.FindChild("character_export:mesh").transform.FindChild("character_export:body").gameObject.renderer.material.SetTexture("_MainTex", m_privateModelInfo.bodyTexture);

        //ライトの向きの調整の裏設定
        m_modelInfo.modelObject.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        m_privateModelInfo.modelObjectInstance.transform.localRotation = Quaternion.Euler(0, 0, 0);
        m_privateModelInfo.bodyObjectInstance.transform.localRotation = Quaternion.Euler(0, 0, 0);
        /*テクスチャのセット ライトの設定 ライトの向きの調整の裏設定------------------------*/


        //万が一アクセサリーのセットがなければアクセサリーを付けてモデルを合成
        if (0 < m_acNo)
        {
            if (m_privateModelInfo.acObject == null)
            {
                SetModelNum(m_charaNo, m_bodyNo, m_acNo, 1f);
            }
            if (m_privateModelInfo.acObjectInstance != null)
            {
                GameObject.Destroy(m_privateModelInfo.acObjectInstance);
                m_privateModelInfo.acObjectInstance = null;
            }
            // The accessory is built the same way as the head and body, and is placed, scaled and
            // layered under the same parent.
            m_privateModelInfo.acObjectInstance = (GameObject)GameObject.Instantiate(m_privateModelInfo.acObject);

            //モデルフォルダの中に入れる
            m_privateModelInfo.acObjectInstance.transform.parent = m_modelInfo.modelObject.transform;
            //ポジション
            m_privateModelInfo.acObjectInstance.transform.localPosition = Vector3.zero;
            //大きさ
            m_privateModelInfo.acObjectInstance.transform.localScale = Vector3.one;
            //Layer合わせ
            m_privateModelInfo.acObjectInstance.layer = m_modelInfo.modelObject.layer;
            //レイヤー変更
            ChangeLayer(m_privateModelInfo.acObjectInstance);
            //アニメーションの色々を変更
            m_privateModelInfo.acObjectInstance.GetComponent<Animation>().cullingType = AnimationCullingType.AlwaysAnimate;

            /*アクセサリー用　テクスチャのセット ライトの設定 ライトの向きの調整の裏設定------------------------*/
            m_privateModelInfo.acObjectInstance.transform.FindChild("character_export:mesh").FindChild("character_export:accessory").gameObject.renderer.material.shader = Shader.Find("Custom/TestShader");
            m_privateModelInfo.acObjectInstance.transform.FindChild("character_export:mesh").FindChild("character_export:accessory").gameObject.renderer.material.SetColor("_DiffuseColor", m_diffuseColor);
            // The accessory material gets the same shader and diffuse colour as the other parts,
            // plus the texture loaded by LoadAc.
            m_privateModelInfo.acObjectInstance.transform.FindChild("character_export:mesh").FindChild("character_export:accessory").gameObject.renderer.material.SetTexture("_MainTex", m_privateModelInfo.acTexture);

            //ライトの向きの調整の裏設定
            m_privateModelInfo.acObjectInstance.transform.localRotation = Quaternion.Euler(0, 0, 0);
            /*アクセサリー用　テクスチャのセット ライトの設定 ライトの向きの調整の裏設定------------------------*/
        }

        //アニメーションの入っている階層にすべての情報が入っているのでその場所を探して
        //feceのテクスチャを変えるのと、そのタイミングん関連付けるのとをして

        //表情のタイミング() 決まっている数値から何フレームとかに
        FaceTextureDataRead();
        //ここにアニメーションを合成し振り付ける関数
        GetAnimationData();
    }

    //以下関数郡

    ///プレハブ化した個々のモデルのレイヤーを変更
    ///モデル自体のレイヤーを変更　渡されるのはm_modelInfo.modelObject
    public void ChangeLayer(GameObject obj)
    {
        // This recurses depth-first over every descendant. It always applies
        // m_modelInfo.modelObject.layer, not the layer of obj, and it leaves obj itself unchanged.
        foreach (Transform n in obj.transform)
        {
            n.gameObject.layer = m_modelInfo.modelObject.layer;
            ChangeLayer(n.gameObject);
        }
    }

    ///モデルやバドn設定を決定・ロード開始と色々モデル開始前処理
    public void SetModelNum(int modelNum, int bodyNum, int acNum, float loadingScale = 1f)
    {
        // Callers and SetAnimation see the loading state from this point on. It returns to e_END
        // only after the model is built.
        m_modelInfo.type = NOWMODELTYPE.e_LOADING;

        // The icon is created only when none exists. It is placed under this object's parent, and
        // its scale is divided by the parent's scale. For a parent scale of 2 and a loadingScale
        // of 1, the local scale is 0.5, which gives a world size of 1. This step requires that the
        // object have a parent.
        if(m_privateModelInfo.loadingObjectInstance == null){
            //中身が変更された時に高最適化するための処理
            if (m_privateModelInfo.loadingObjectInstance != null)
            {
                GameObject.Destroy(m_privateModelInfo.loadingObjectInstance);
                m_privateModelInfo.loadingObjectInstance = null;
            }

            m_privateModelInfo.loadingObjectInstance = (GameObject)GameObject.Instantiate(m_loadingIcon);

            //モデルフォルダの中に入れる
            m_privateModelInfo.loadingObjectInstance.transform.parent = m_modelInfo.modelObject.transform.parent;

            //ポジション
            m_privateModelInfo.loadingObjectInstance.transform.localPosition = Vector3.zero;

            //Layer合わせ
            m_privateModelInfo.loadingObjectInstance.layer = m_modelInfo.modelObject.layer;
            ChangeLayer(m_privateModelInfo.loadingObjectInstance);

            //大きさ
            m_privateModelInfo.loadingObjectInstance.transform.localScale = new Vector3(1f / (float)(gameObject.transform.parent.localScale.x) * loadingScale, 1f / (float)(gameObject.transform.parent.localScale.y) * loadingScale, 1f / (float)(gameObject.transform.parent.localScale.z) * loadingScale);
        }

        //中身が変更された時に高最適化するための処理
        if (m_privateModelInfo.modelObjectInstance != null)
        {
            // The old instances are destroyed as soon as a new load starts, so only the loading
            // icon shows while the stages run.
            GameObject.Destroy(m_privateModelInfo.modelObjectInstance);
            m_privateModelInfo.modelObjectInstance = null;
        }

        if (m_privateModelInfo.bodyObjectInstance != null)
        {
            GameObject.Destroy(m_privateModelInfo.bodyObjectInstance);
        }

        if (m_privateModelInfo.acObjectInstance != null)
        {
            GameObject.Destroy(m_privateModelInfo.acObjectInstance);
        }

        //読み込むキャラクター
        m_charaNo = modelNum;
        m_bodyNo = bodyNum;
        //読み込める状態かどうかのチェック.0は使わない
        if (acNum == 1)
        {
            // An argument of 1 is stored as 0, which turns off every accessory step. Other values,
            // including 0, are stored as given.
            m_acNo = 0;
        }
        else
        {
            m_acNo = acNum;
        }

        // This restarts the stage machine at face loading. Update begins the requests on its next
        // frame, provided an animation list is set.
        m_loadWait = LOADWAIT.e_INIT;
        m_loadTypeCheck = LOADTYPE.e_FACE;
    }

    //顔
    void LoadFace()
    {
        // This reads m_myObjects by position: the head prefab at 0, face textures at 1 to 11 and
        // the hair texture at 12. The as-cast stores null for a non-texture, while the hard casts
        // throw InvalidCastException.
        m_privateModelInfo.modelObject = (GameObject)m_myObjects[0];
        for (int i = 1; i <= 11; i++) {
            m_privateModelInfo.faceTextures[i - 1] = (m_myObjects[i] as Texture);
        }
        m_privateModelInfo.hairTexture = (Texture)m_myObjects[12];
    }

    //体
    void LoadBody()
    {
        // The body bundle result is read by position: the prefab at 0 and its texture at 1.
        m_privateModelInfo.bodyObject = (GameObject)m_myObjects[0];
        m_privateModelInfo.bodyTexture = (Texture)m_myObjects[1];
    }

    //着せ替え
    void LoadAc()
    {
        // The as-cast leaves acObject null if element 0 is not a GameObject, whereas the texture
        // cast throws.
        m_privateModelInfo.acObject = m_myObjects[0] as GameObject;
        m_privateModelInfo.acTexture = (Texture)m_myObjects[1];
    }

    //動き
    void LoadMotion()
    {
        // The clip is renamed to "othm" plus three digits, which is the name GetAnimationData,
        // SetAnimation and AnimationControl use. Motion 20 becomes "othm020".
        m_privateModelInfo.animationClips[m_motionElement] = (AnimationClip)m_myObjects[0];
        m_privateModelInfo.animationClips[m_motionElement].name = "othm" + string.Format("{0:000}", m_animationNoList[m_motionElement]);
    }

    //表情読み込み
     void LoadFaceText()
    {
        // The text is stored at the current motion index and parsed later by FaceTextureDataRead
        // during SetModel.
        m_privateModelInfo.textFaceList[m_motionElement] = (TextAsset)m_myObjects[0];
    }

    //表情テキストデータの読み込み
    void FaceTextureDataRead()
    {
        // Each line reads "frame type", with a space between the fields, lines split by \n and \r
        // ignored. The frame is divided by 30 to give seconds, so "45 3" becomes an event at 1.5 s
        // showing type 3. A pair is stored only when its second token ends with a space or
        // newline. Two separators in a row leave numString null, and the parse then throws.
        TextAsset textasset;
        string textstring;
        
        string numString = null;

        FaceTextureData face = new FaceTextureData();

        int typeNum = 0;
        //表情の数のカウント
        int faceConstantNum = 0;
        m_countList = new int[m_animationNoList.Length];
        m_faceTextureInfo = new List<FaceTextureData>();
        for (int i = 0; i < m_animationNoList.Length; i++)
        {
            textasset = m_privateModelInfo.textFaceList[i];
            textstring = textasset.text;
            for (int k = 0; k < textstring.Length; k++)
            {
                char value = textstring[k];

                if (value == '\r')
                {
                    continue;
                }
                if (value == ' ' || value == '\n')
                {
                    if (typeNum == 0)
                    {
                        face.time = float.Parse(numString, CultureInfo.InvariantCulture);
                        if (face.time != 0f)
                        {
                            face.time = face.time / 30f;
                        }
                        numString = null;
                    }
                    else if (typeNum == 1)
                    {
                        face.type = int.Parse(numString);
                        faceConstantNum++;
                        FaceTextureData newFaceList = new FaceTextureData(face.time,face.type);
                        m_faceTextureInfo.Add(newFaceList);
                        numString = null;
                    }

                    if (value == ' ')
                    {
                        typeNum = typeNum + 1;
                    }
                    else
                    {
                        typeNum = 0;
                    }
                }
                else
                {
                    numString = numString + value;
                }
            }
            // faceConstantNum is never reset between texts, so the counts are cumulative. Texts
            // with 2 and 3 events give {2, 5}, which AnimationControl uses as range ends.
            m_countList[i] = faceConstantNum;
        }
    }

    void AcCharaFixRead()
    {



        // Each line starts with a character number followed by accessory variant numbers. The Nth
        // value after the character number is the variant for accessory N. With m_charaNo 7,
        // m_acNo 3 and the line "7 0 0 2", m_AcCharaFixNum becomes 2. If no line matches, the
        // field keeps its previous value.
        TextAsset textasset = m_AcCharaFixAsset;
        string textstring = textasset.text;
        string numString = null;

        int charaNum = 0;
        bool searchworldInit = true;
        int constant = 0;

        for (int i = 0; i < textstring.Length; i++)
        {
            char value = textstring[i];

            if (value == '\r')
            {
                continue;
            }
            if (value == ' ' || value == '\n')
            {
                //一個目は単純にキャラクターナンバー
                if (searchworldInit)
                {
                    searchworldInit = false;
                    charaNum = int.Parse(numString);
                    constant = 0;
                    numString = null;
                }
                //二個目から先は先に一致したキャラクターのアクセサリーを頼りに
                else
                {
                    constant = constant + 1;
                    if (constant == m_acNo && charaNum == m_charaNo)
                    {
                        m_AcCharaFixNum = int.Parse(numString);
                        numString = null;
                        break;
                    }
                    else
                    {

                        numString = null;
                        if (value == '\n')
                        {
                            searchworldInit = true;
                        }
                    }

                }
            }
            else
            {
                numString = numString + value;
            }

        }
    }

    void HeadBodyFixRead()
    {

        // Each line holds three tokens, and only the first and third are used. When the first
        // equals m_charaNo, the third becomes m_headBodyFixNum and the method returns, so the
        // first matching line wins. For m_charaNo 7, the line "7 1 2" gives 2.
        TextAsset textasset = m_headBodyfixTextAsset;
        string textstring = textasset.text;
        string numString = null;

        int typeNum = 0;
        bool check = false;
        int fixData = 0;

        int constant = 0;
        const int charaTypeNum = 6;//キャラ男女で別れてる場合は+1
        // isFixNum is used as a column index: typeNum 2 is the third token on the line.
        const int isFixNum = 2;//1になってたら固定

        for (int i = 0; i < textstring.Length; i++)
        {
            char value = textstring[i];

            if (value == '\r')
            {
                continue;
            }
            if (value == ' ' || value == '\n')
            {
                //変更先取得
                if (typeNum == 0)
                {
                    for (int k = 0; k < charaTypeNum; k++)
                    {
                        if (m_charaNo == int.Parse(numString))
                        {
                            check = true;
                            break;
                        }
                    }
                    numString = null;
                }
                else if (typeNum == 1)
                {
                    numString = null;
                }
                else if (typeNum == isFixNum)
                {
                    if (check)
                    {
                        m_headBodyFixNum = int.Parse(numString);
                        check = false;
                        return;
                    }
                    else
                    {
                        numString = null;
                    }
                }

                if (value == ' ')
                {
                    typeNum = typeNum + 1;
                }
                else
                {
                    typeNum = 0;
                }

            }
            else
            {
                numString = numString + value;
            }
        }
    }

    /// <summary>
    /// This is true from SetModelNum until the ANIMATION stage first runs. Before any SetModelNum
    /// call the state is e_NONE, so it returns false.
    /// </summary>
    public bool IsModelLoading() {
        if (m_modelInfo.type == NOWMODELTYPE.e_LOADING)
        {
            return true;
        }
        return false;
    }

    public void SetAlpha(float alpha) {
    }
}
