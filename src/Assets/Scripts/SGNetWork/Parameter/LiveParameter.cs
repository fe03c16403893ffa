/*
 * Defines the data exchanged around a rhythm game play. The inputs are the chosen song, stage and
 * helper in LiveData, tuning values in RhythmDefaultSetting, and loaded Unity objects in
 * LiveModelData. The outputs are OutputResultData with per-member PotInfo, song, unlock and
 * character records. Enums number stages, songs, flick directions and the song-selection steps.
 * LiveToResult is the only shared state: its static fields are visible process-wide and keep their
 * values until overwritten. Several record structs carry four group flags plus four properties
 * under older names that read and write those same fields.
 */
using System;
using UnityEngine;

//----------------------------------------------------------------------------
//!	@brief	リズムゲーム
//----------------------------------------------------------------------------
public struct LiveData
{
	public int SongNo;
	public int StageNo;
	public int Difficulty;
	public int StageLv;
	public int GameId;
	public int MemberId;
	/// <summary>
	/// HelperData is a full MyPageInfo held by value, so each LiveData copy duplicates it, while
	/// the arrays inside it stay shared.
	/// </summary>
	public MyPageInfo HelperData;
	public int HelperAOLId;
	public bool isFriend;
	public int UnitNo;
	public int motionType;		//!<	モーションタイプ
	public float motionSpeed;		//!<	モーションスピード
	public bool g_isBoost;		//!<	ブースト適用フラグ
	public SURPRISE_INFO[] surpriseInfo;          //!< サプライズ情報
}

/// <summary>
/// Copying this struct copies every float and int, but the three arrays (oneRotateTime,
/// oneRotateChangeTime and feverKindList) stay shared. Writing an element through a copy therefore
/// changes the original's array too.
/// </summary>
public struct RhythmDefaultSetting
{
	/// <summary>
	/// As a const, it belongs to the type and is read as RhythmDefaultSetting.BAIRITHU, not per
	/// instance. Being an int, dividing an int percentage by it truncates (150 / BAIRITHU is 1), so
	/// a float operand is needed to get 1.5.
	/// </summary>
	public const int BAIRITHU = 100;          //!< 倍率%
	public float speed;  //!< スピード
	public float temp;					//!< 曲テンポ(BPM)
	public float tapBadOut;			//!< タップ外のBAD補正値
	public float tapGoodOut;			//!< タップ外のGOOD補正値
	public float tapGreatOut;			//!< タップ外のGREAT補正値
	public float tapExcellentOut;	//!< タップ外のEXCELLENT補正値
	public float tapPerfectOut;		//!< タップ外のPERFECT補正値
	public float tapUltimateOut;		//!< タップ外のULTIMATE補正値
	public float tapBadIn;					//!< タップ内のBAD補正値
	public float tapGoodIn;				//!< タップ内のGOOD補正値
	public float tapGreatIn;				//!< タップ内のGREAT補正値
	public float tapExcellentIn;		//!< タップ内のEXCELLENT補正値
	public float tapPerfectIn;			//!< タップ内のPERFECT補正値
	public float tapUltimateIn;			//!< タップ内のULTIMATE補正値
	public float tapSeidHoseiUltimate; //!< ULTIMATE時タップ成功下駄履き
	public float tapSeidHoseiPerfect;	//!< PERFECT時タップ成功下駄履き
	public float tapSeidHoseiExcellent;//!< EXCELLENT時タップ成功下駄履き
	public float tapSeidHoseiGreat;		//!< GREAT時タップ成功下駄履き
	public float tapSeidHoseiGood;		//!< GOOD時タップ成功下駄履き
	public float tapSeidHoseiBad;		//!< BAD時タップ成功下駄履き
	public float iconTypeHseiTap;		//!< 一本の補正値
	public float iconTypeHseiLongTap;	//!< 長押しの補正値
	public float iconTypeHseiFlic;		//!< フリックの補正値
	public float comboHosei_0_49;		//!< コンボボーナス補正
	public float comboHosei_50_99;		//!< コンボボーナス補正
	public float comboHosei_100_199;	//!< コンボボーナス補正
	public float comboHosei_200;		//!< コンボボーナス補正
	public float prefHosei;			//!< パフォーマンス加算

	public int songDamage;			//!< 曲ダメージ

	public float chapKeisu;			//!<	チカチカ時間用乗算係数

	/// <summary>
	/// The two arrays are separate references with no length check here, and nothing in the struct
	/// ties their lengths to oneRotateElement.
	/// </summary>
	public float[] oneRotateTime;	//!< 角度変化にかかる時間
	public float[] oneRotateChangeTime;//!< 角度変化時間のポイント差分
	public int oneRotateElement;		//!< 角度変化の組み合わせ数

	public float hoseiNum;                     //!< 精度補正

	// ここから更新する時以外はいじらない

	public int eventIconPoint;		//!< 現在のイベントアイコンポイント
	/// <summary>
	/// Six numbered Fever icon points, 01 to 06, sit beside the unsuffixed one, and six numbered
	/// score coefficients sit beside feverScoreKeisu in the same way. They are separate fields
	/// rather than arrays, so they cannot be indexed by number.
	/// </summary>
	public int eventFeverIconPoint;    //!< 現在のFeverイベントアイコンポイント
	public int eventFeverIconPoint01;	//!< 現在のFeverイベントアイコンポイント
	public int eventFeverIconPoint02;	//!< 現在のFeverイベントアイコンポイント
	public int eventFeverIconPoint03;	//!< 現在のFeverイベントアイコンポイント
	public int eventFeverIconPoint04;	//!< 現在のFeverイベントアイコンポイント
	public int eventFeverIconPoint05;	//!< 現在のFeverイベントアイコンポイント
	public int eventFeverIconPoint06;	//!< 現在のFeverイベントアイコンポイント
	public int eventIconNum;						//!< 現在の表示切り替え時間
	public int eventAfetrFeverIconNum;    //!< 現在のFeverイベントアイコン切り替え時間
	public int eventTotalPoint;					//!< 現在のイベントポイント
	public string eventTotalPointStr;			//!< 現在のイベントポイント文字列
	public bool eventCheck;							//!< イベント中フラグ
	public int[] feverKindList;			//!<	Feverの順番
	public int eventIconTotalNum;		//!< Feverの順番Loop時の表示切替時間
	public int eventFeverIconTotalNum; //!< Feverの順番Loop時のアイコン切替時間
	public bool feverCheck; //!< Fever中フラグ
	public float feverScoreKeisu;  //!< Fever時のスコア係数
	public float feverScoreKeisu01; //!< Fever時のスコア係数
	public float feverScoreKeisu02; //!< Fever時のスコア係数
	public float feverScoreKeisu03; //!< Fever時のスコア係数
	public float feverScoreKeisu04; //!< Fever時のスコア係数
	public float feverScoreKeisu05; //!< Fever時のスコア係数
	public float feverScoreKeisu06; //!< Fever時のスコア係数
	/// <summary>
	/// Seven attribute damage values, suffixed 00 to 06, are again separate fields rather than an
	/// array.
	/// </summary>
	public float colorDamage_00; //!< 属性ダメージ
	public float colorDamage_01; //!< 属性ダメージ
	public float colorDamage_02; //!< 属性ダメージ
	public float colorDamage_03; //!< 属性ダメージ
	public float colorDamage_04; //!< 属性ダメージ
	public float colorDamage_05; //!< 属性ダメージ
	public float colorDamage_06; //!< 属性ダメージ
	public int vocalColor; //!< ボーカルの属性
	public int baseColor; //!< 基本の属性
	public int ainoteColor; //!< 間奏の属性
};

public struct OptionData
{
	public float rhythmTimingLata;					//!<	リズムゲームタイミング調整		
};

//! ライブアセット情報
public struct LiveAssetInfo
{
	public int iSeqID;					//!< シーケンスＩＤ
	public int iSkinColor;				//!< 肌の色
	public int iAccessoryPos;			//!< アクセの位置
	public float fTx;					//!< 表示位置X
	public float fTy;					//!< 表示位置Y
	public float fTz;					//!< 表示位置Z
	public float fRx;					//!< 表示角度X
	public float fRy;					//!< 表示角度Y
	public float fRz;					//!< 表示角度Z
	public string stMModel;					//!< モックモデル
	public int iMType;					//!< モックタイプ
	public int iEnabled;					//!<有効フラグ
};

//! ライブで使用するモデル・アセット
public struct LiveModelData
{
	/// <summary>
	/// Holds references to loaded Unity objects. Copying the struct copies the references, not the
	/// assets, so every copy points at the same GameObjects, textures and clips.
	/// </summary>
	public GameObject[] charcterGameObjects;
	public GameObject[] bodyGameObjects;
	public GameObject[] acGameObjects;
	/// <summary>
	/// This is a rectangular two-dimensional array read as [i, j]. Its sizes come from GetLength(0)
	/// and GetLength(1), since Length gives the total element count.
	/// </summary>
	public Texture[,] charcterTextureList;
	public Texture[] characterHearTexturelist;
	public Texture[] bodyTextures;
	public Texture[] acTextures;
	public AnimationClip[] charaAnimationClip;
	public GameObject stageObject;
	public GameObject stageLightObject;
	public TextAsset rhythmData;
	public TextAsset defaultData;
	public TextAsset kashiData;			//!< 歌詞データ
	public TextAsset cameraData;
	public TextAsset[] faceTextDataList;
	public TextAsset ambientData;
	/// <summary>
	/// Vector3 is a struct, so reading an element into a local gives a copy, and changing that
	/// local leaves the stored position unchanged.
	/// </summary>
	public Vector3[] charaStartPos;
	public Vector3[] charaStartRot;
	public int mikeType;
	public GameObject mikeObject;
	public GameObject kage0bject;
	public Texture eventIconBase;
	public Texture eventIconOutline;
	public Texture[] charaIconTexture;
	public Texture resultTexture;
	public GameObject feverAtlasObject;
	public AnimationClip feverAnim01;
	public AnimationClip feverAnim02;
	public AnimationClip feverAnim03;
	public AnimationClip feverAnimIn;
	public AnimationClip feverAnimOut;
	public GameObject feverParticle;
};

//! リズムゲーム入力結果
public struct InputResultData
{
	public int endOp;
	public int complete;
	public int fullExFlag;
	public int skipTime;
};

//! 判定結果
public struct JudgeResult
{
	public RhythmDefine.eJUDGETYPE Type;
	public bool FlickTouchDone;
};

//! フリック方向
public enum FLICK_DIR
{
	/// <summary>
	/// eDIR_NONE is 0 and the default; the other members are numbered 1 to 9, matching their
	/// suffixes.
	/// </summary>
	eDIR_NONE,
	eDIR_1,
	eDIR_2,
	eDIR_3,
	eDIR_4,
	eDIR_5,
	eDIR_6,
	eDIR_7,
	eDIR_8,
	eDIR_9,
};

public enum ESONG_LIST
{
	/// <summary>
	/// Values are explicit and not consecutive (1 and 4), so stepping by one from SONG_NO_01 does
	/// not reach SONG_NO_02. The stage list below is laid out the same way.
	/// </summary>
	SONG_NO_01 = 1,
	SONG_NO_02 = 4,
};

public enum ESTAGE_LIST
{
	STAGE_NO_01 = 1,
	STAGE_NO_02 = 4,
};

//! ステージ
public enum EStageID
{
	/// <summary>
	/// eStageNum shares the value 4 with eStageDome. Ids run 1 to 4, so eStageNum is both the count
	/// and the last id, and a loop runs from 1 to eStageNum inclusive. Because the two names share
	/// a value, one switch cannot have both as cases.
	/// </summary>
	eStageGekijo = 1,		//!< 劇場
	eStageYagai = 2,		//!< 野外
	eStageStudio = 3,		//!< スタジオ
	eStageDome = 4,		//!< ドーム
	eStageNum = 4,
};

//----------------------------------------------------------------------------
//!	@brief	楽曲選択の進行
//----------------------------------------------------------------------------
public enum SELECT_STEP
{
	/// <summary>
	/// Steps are numbered by position from 0, with GROUPCHANGE as the default, so inserting a step
	/// renumbers every step after it.
	/// </summary>
	GROUPCHANGE,
	WAIT_GROUPCHANGE,
	Load,
	LoadWait,
	StageTutolialInit,
	StageTutolialWait,
	BonusTutolialInit,
	BonusTutolialWait,
	SongSelect,
	SelectWait,
	StageLoad,
	StageWait,
	StageOut,
	UnitLoad,
	UnitWait,
	BonusLoad,
	BonusWait,
	UnitSelect,
	FriendLoad,
	FriendWait,
	FriendSelect,
	FriendApiWait,
	FriendView,
	FriendDetailView,
	FriendDetailView2,
	ReturnHome,
	ShinmituTutorialInit,
	ShinmituTutorialWait,
	SongStartLoad,
	SongStartWait,
	LiveBgWait,
	LiveStartWait,
	DownloadConfirm,
	Recovery,
	IsStone,
	RecoveryWait,
	RecoveryReturnMessage,
	GroupSelect,
	GroupWipeOut,
	Banner_NW_Wait,
	Error,
	ReleaseMusicList,
};

//! リクエストアワー
public enum EReqhourType
{
	/// <summary>
	/// eNone is 0, the value of an unassigned field. EReqhourVoteResult below also opens with its 0
	/// case.
	/// </summary>
	eNone,
	eMusic,
	eMember,
};

public enum EReqhourVoteResult
{
	eNONE,
	eOK,
	eHEART,
};

//----------------------------------------------------------------------------
//!	@brief	リズムゲーム結果
//----------------------------------------------------------------------------
public struct OutputResultData
{
	public int heartAdd;                       //!< 結果のハート加算
	public int score;						   //!< リザルトのスコア
	public int rank;						   //!< リザルトのランク
	public int highScore;                      //!< ハイスコア
	public int maxCombo;                       //!< リザルトのゲーム中最大コンボ数
	public int gameMaxCombo;					//!< ゲーム中最大コンボ数
	/// <summary>
	/// The array fields are null in a default OutputResultData and are shared, not duplicated, when
	/// the struct is copied.
	/// </summary>
	public PotInfo[] potData;					//!< パフォーマンスデータ
	public ResultSongData[] songData;					//!< レベルアップ楽曲データ	
	public ResultNextSongData[] nextSongData;//!< 新規解禁	
	public ResultCharacterData[] charaData;	//!< メンバー情報
	public EventReward[] m_eventReward;                 //!< イベント報酬
	public EventReward[] m_nextEventReward;             //!< イベント報酬
	public int returnData;                     //!< リザルト画面の戻り場所判別用
	public int getExp;                         //!< 獲得経験値
	/// <summary>
	/// Per-judgement hit counts, one int each, from ultimate down to miss.
	/// </summary>
	public int UltimateCount;//ultimate成功回数
	public int perfectCount;//perfect成功回数
	public int exCount;//ex成功回数
	public int greateCount;//great成功回数
	public int goodCount;//good成功回数
	public int badCount;//bad成功回数
	public int missCount;//miss回数
	public int lastEventPoint;//!< イベントの最終ポイント
	public int nowEventPoint;//!< イベントの現在ポイント
	public int fullComboBonus;//!< Fullcomboボーナス
	public int BasicEventPoint;//!< 基礎点
	public string isyouBouns;    //!< 衣装ボーナス
	public string rankBouns;     //!<ランク上位ボーナス
	public string rewardURL;



	public int rewardType;            //!< 報酬タイプ
	public int unlockSkip;          //!< 解禁曲スキップ用
	public ThemeItemData[] dialogList;
	public string endMessage;
};

//! 出力データ
public struct OutputData
{
	public string str;
	/// <summary>
	/// With both System and UnityEngine imported, a bare Object would be ambiguous between
	/// System.Object and UnityEngine.Object and would not compile, so the type is written out in
	/// full.
	/// </summary>
	public UnityEngine.Object data;
};

/// @brief パフォーマンス情報
public struct PotInfo
{
	public int memberId;
	public int variationId;
	public int accessoryId;
	public bool isJointMail;
	public int characterSeq;
	public int performance;
	public int performanceMax;
	public int mental;
	public int mentalMax;
	public int rank;
	public bool newFlag;
	public int rarity;
	public int skillTrigger;
	public int skillName;
	public int skillEffect;
	public int evolCount;
	public int attribute;
	public int growth_average;			//!<	成長平均化の値
	public NewCharacterInfo m_newInfo;			//!<	新登場！に関わる情報
	public bool pridelorFlag;
	public bool albetorFlag;
	public bool telrevioFlag;
	public bool telnoraFlag;
	// 旧グループ名での所属フラグ( 中身は上のグループ所属フラグと同じ )
	public bool akbFlag	{ get { return pridelorFlag; }	set { pridelorFlag = value; } }
	/// <summary>
	/// These are properties, so they cannot be passed by ref or out. Setting one changes only that
	/// struct instance: on a local copy taken from a collection, the stored value is unchanged, and
	/// through a List indexer the assignment does not compile.
	/// </summary>
	public bool skeFlag	{ get { return albetorFlag; }	set { albetorFlag = value; } }
	public bool nmbFlag	{ get { return telrevioFlag; }	set { telrevioFlag = value; } }
	public bool hktFlag	{ get { return telnoraFlag; }	set { telnoraFlag = value; } }
};

public struct NewCharacterInfo
{
	/// <summary>
	/// This is a single array reference, so copies of the enclosing PotInfo or ResultCharacterData
	/// share the same m_newVoice array.
	/// </summary>
	public int[] m_newVoice;			//!<	新登場！ボイス
};

/// @brief 楽曲情報
public struct ResultSongData
{
	public int rhythmGameId;
	public int musicId;
	public int stageId;
	public bool newSongFlag;
	public bool pridelorFlag;                //楽曲の出身グループ
	public bool albetorFlag;
	public bool telrevioFlag;
	public bool telnoraFlag;
	// 旧グループ名での所属フラグ( 中身は上のグループ所属フラグと同じ )
	public bool akbFlag	{ get { return pridelorFlag; }	set { pridelorFlag = value; } }
	/// <summary>
	/// These are the same pass-through properties as in PotInfo. Each old name reads and writes the
	/// field beside it, so both names always agree.
	/// </summary>
	public bool skeFlag	{ get { return albetorFlag; }	set { albetorFlag = value; } }
	public bool nmbFlag	{ get { return telrevioFlag; }	set { telrevioFlag = value; } }
	public bool hktFlag	{ get { return telnoraFlag; }	set { telnoraFlag = value; } }
};

public struct ResultNextSongData
{
	public int rhythmGameId;
	public int musicId;
	public int stageId;
	/// <summary>
	/// Differs from ResultSongData only by carrying unlockRank where that struct has newSongFlag.
	/// </summary>
	public int unlockRank;
	public bool pridelorFlag;                //楽曲の出身グループ
	public bool albetorFlag;
	public bool telrevioFlag;
	public bool telnoraFlag;
	// 旧グループ名での所属フラグ( 中身は上のグループ所属フラグと同じ )
	public bool akbFlag	{ get { return pridelorFlag; }	set { pridelorFlag = value; } }
	public bool skeFlag	{ get { return albetorFlag; }	set { albetorFlag = value; } }
	public bool nmbFlag	{ get { return telrevioFlag; }	set { telrevioFlag = value; } }
	public bool hktFlag	{ get { return telnoraFlag; }	set { telnoraFlag = value; } }
};

public struct ResultCharacterData
{
	/// <summary>
	/// Has field for field the same layout as PotInfo but is a separate type, so values move
	/// between the two only by copying each field.
	/// </summary>
	public int memberId;
	public int variationId;
	public int accessoryId;
	public bool isJointMail;
	public int characterSeq;
	public int performance;
	public int performanceMax;
	public int mental;
	public int mentalMax;
	public int rank;
	public bool newFlag;
	public int rarity;
	public int skillTrigger;
	public int skillName;
	public int skillEffect;
	public int evolCount;
	public int attribute;
	public int growth_average;			//!<	成長平均化の値
	public NewCharacterInfo m_newInfo;			//!<	新登場！に関わる情報
	public bool pridelorFlag;
	public bool albetorFlag;
	public bool telrevioFlag;
	public bool telnoraFlag;
	// 旧グループ名での所属フラグ( 中身は上のグループ所属フラグと同じ )
	public bool akbFlag	{ get { return pridelorFlag; }	set { pridelorFlag = value; } }
	public bool skeFlag	{ get { return albetorFlag; }	set { albetorFlag = value; } }
	public bool nmbFlag	{ get { return telrevioFlag; }	set { telrevioFlag = value; } }
	public bool hktFlag	{ get { return telnoraFlag; }	set { telnoraFlag = value; } }
};

//!	@brief	成長進化
public struct EvolveItem
{
	public int m_itemId;
	public string m_itemName;
	public int m_itemCount;
	public int m_consumeItemCount;
};

//!	@brief	バフボーナス
public struct LiveBonusData
{
	public int variationId;
	public int accessoryId;
	public int memberNum;
	public float keisu;
	public float time;
};

public struct LiveEventData
{
	public int[] m_EventMusic;                 //!< イベント楽曲リスト
	public LiveBonusData[] m_BonusData;
};

//!	@brief	強化プレイ
public struct LiveBonusInfo
{
	public int rhythmGameId;
	public LiveBonusData[] liveBonusData;
};

//!	@brief	リズムゲーム作業用ワーク
public struct InitVariationInfo
{
	public int variation;
	public int accessory;
	public int rarity;
}

//!	@brief	結果用ワーク
public static class LiveToResult
{
	/// <summary>
	/// These static fields start at 0, with m_potList at null, and keep whatever was last written
	/// until they are reassigned. A reader sees the values of the latest write, whichever play made
	/// it.
	/// </summary>
	public static int m_score;	//!<	スコア
	public static int m_rank;	//!<	ランク
	public static int m_maxCombo;	//!<	最大コンボ数
	public static int[] m_potList;	//!<	経験値
};

//!	@brief	サーバ問い合わせ用
public struct MOTION_ID_DEFAULT
{
	/// <summary>
	/// The five MOTION_ID_ structs share MOTION_ID, LINES_ID, LINES, VOICE_ID and ACTION_TYPE;
	/// MOTION_ID_SCREEN adds WEBVIEW_URL and MOTION_ID_TAP adds ACTION_ID. As distinct types, one
	/// cannot be assigned to another even where the fields match, so converting means copying field
	/// by field.
	/// </summary>
	public int MOTION_ID;					//!< モーションID
	public int LINES_ID;					//!< セリフID
	public string LINES;					//!< セリフ
	public int VOICE_ID;					//!< ボイスID
	public int ACTION_TYPE;         //!< 時刻の種類 0:無い   1:朝   2:昼   3:夜   4:新レベル解禁
};
public struct MOTION_ID_WAIT
{
	public int MOTION_ID;					//!< モーションID
	public int LINES_ID;					//!< セリフID
	public string LINES;					//!< セリフ
	public int VOICE_ID;					//!< ボイスID
	public int ACTION_TYPE;         //!< 時刻の種類 0:無い   1:朝   2:昼   3:夜   4:新レベル解禁
};
public struct MOTION_ID_SCREEN
{
	public int MOTION_ID;					//!< モーションID
	public int LINES_ID;					//!< セリフID
	public string LINES;					//!< セリフ
	public string WEBVIEW_URL;				//!< WEBVIEW用URL
	public int VOICE_ID;					//!< ボイスID
	public int ACTION_TYPE;         //!< 時刻の種類 0:無い   1:朝   2:昼   3:夜   4:新レベル解禁
};
public struct MOTION_ID_TAP
{
	public int MOTION_ID;					//!< モーションID
	public int ACTION_ID;					//!< アクションID
	public int LINES_ID;					//!< セリフID
	public string LINES;					//!< セリフ
	public int VOICE_ID;					//!< ボイスID
	public int ACTION_TYPE;         //!< 時刻の種類 0:無い   1:朝   2:昼   3:夜   4:新レベル解禁
};
public struct MOTION_ID_TIME
{
	public int MOTION_ID;					//!< モーションID
	public int LINES_ID;					//!< セリフID
	public string LINES;					//!< セリフ
	public int VOICE_ID;					//!< ボイスID
	public int ACTION_TYPE;         //!< 時刻の種類 0:無い   1:朝   2:昼   3:夜   4:新レベル解禁
};

//!	@brief	サプライズ情報
public struct SURPRISE_INFO
{
	public int Count;    //!< サプライズ報酬に紐づくアイテムの数
};

//!	@brief	プロモーションログインボーナス情報
public struct PromotionLoginBonusInfo
{
	public string m_imagePath;			//!<	画像パス
	public int m_LoginCount;				//!<	累計ログイン日数
	public int m_maxLogin;				//!<	最大累計ログイン日数
	public int m_type;					//!<	ログインタイプ 0:なし 1:ノーマル 2:最大累計日数
	public bool m_viewFlg;				//!<	アイコン表示フラグ
};

//----------------------------------------------------------------------------
//------------------		@brief	楽曲解禁分岐
//----------------------------------------------------------------------------
public struct ReleaseMusicData {
  public int grouping_id;  // 配置ID
  public bool isRelease;    // 解禁
  public int unlockRank; // ランク
  public int type; // 分岐の種類
};
