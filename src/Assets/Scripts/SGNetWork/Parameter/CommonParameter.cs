//----------------------------------------------------------------------------
//!	@brief	通信結果
//----------------------------------------------------------------------------
public enum EResCode
{
	/// <summary>
	/// Success is 1 and every failure is negative, from -1 to -7. 0 is the default of any
	/// unassigned EResCode field, so a result that was never set reads as eNONE rather than as a
	/// success or a failure.
	/// </summary>
	eOK = 1,						//!< 成功
	eNONE = 0,
	eFAILED = -1,					//!< 失敗
	eFAILED_MAINTENANCE = -2,		//!< メンテナンス中
	eRES_FAILED_VERSION = -3,		//!< バージョン違い
	eFAILED_FUNCTION = -4,
	eFAILED_USER_LOCKED = -5,		//!< ユーザーロック
	eFAILED_SESSION_OUT = -6,		//!< セッション切れ
	eFAILED_SURPRISE = -7,
};

//----------------------------------------------------------------------------
//!	@brief	メンテナンス
//----------------------------------------------------------------------------
public enum EmaintenanceMode
{
	/// <summary>
	/// eNone is 0, so a field of this type that is never assigned reads as eNone.
	/// </summary>
	eNone,
	eNormal,
	eSurprise,
};

public struct SMaintenanceImagePass
{
	public string m_passHead;
	public string m_bgTexPass;
	public string m_fingerTexPass;
	public string m_webButtonTexPass;
	public string m_NextEventTexPass;
	public string m_DecideTexPass;
	public string m_EmergencyPass;
	public string m_PhotoPass;
	public string m_Message;
	public string m_AnimationPass;
	public string m_WebURL;
};

//----------------------------------------------------------------------------
//!	@brief	お知らせ
//----------------------------------------------------------------------------
public struct SAnnounceInfo
{
	public string m_imagePass;			//!<	画像パス
	public string m_linkPass;			//!<	リンク先
};

public struct SAnnounceWebViewInfo
{
	public string m_linkPass;			//!<	リンク先
	public int m_flg;
};

//----------------------------------------------------------------------------
//!	@brief	ショップ
//----------------------------------------------------------------------------
public enum EShopOtoisiState
{
	/// <summary>
	/// Uses the same layout as EResCode: 1 for success, 0 as the default, and a distinct negative
	/// value for each failure case.
	/// </summary>
	eNONE = 0,
	eOK = 1,
	eFAILED_COM = -1,
	eFAILED_USER_LOAD = -2,
	eFAILED_RECORD = -3,
	eFAILED_CONNECT = -4,
	eFAILED_RECIEPT = -5,
	eFAILED_DUPLICATION = -6,
	eFAILED_USER_SAVE = -7,
};

//!	@brief	購入履歴
public struct PurchaseHistoryInfo
{
	public int m_stoneNum;
	public int m_money;
	public string m_date;
	public int m_spriteID;
	public string m_itemName;
	public int m_currencyID;
};

//!	@brief	トラッキング用アクション種別
public enum ETrackActionType
{
	eTUTORIAL,
	eLIVE,
	eLESSON,
	eSELNEZA,
	e10SELNEZA,
	eJANKEN,
	eJANKEN_CONTINUE,
	eJANKEN_ONESMORE,
	eCHARGES,
};

//!	@brief	曜日
public enum EWeekID
{
	/// <summary>
	/// eNone takes 0, so eSunday is 1 through eSaturday 7. System.DayOfWeek numbers Sunday as 0, so
	/// converting a DayOfWeek value needs one added; for example, Saturday 6 becomes 7.
	/// </summary>
	eNone,
	eSunday,
	eMonday,
	eTuesday,
	eWednesday,
	eThursday,
	eFriday,
	eSaturday,
};

//!	@brief	テキストデータ種別
public enum ETEXTDATA
{
	eCOMMON,
	eEMBEDDED,
	eINFO,
	eAOL_TUTORIAL,
	eMEMBER_NAME,
	eMEMBER_HIRAGANA,
	eMEMBER_ROMAJI,
	eMIUSIC_NAME,
	eSTAGE_NAME,
	eBODY_NAME,
	eACCESSORY_NAME,
	eVOICE_TEXT,
	eSKILL_EFFECT_NAME,
	eSKILL_EFFECT_TEXT,
	eSKILL_TRIGGER_NAME,
	eSKILL_TRIGGER_TEXT,
	eMISSION_TITEL,
	eMISSION_TEXT,
	eTOKUSYU_SKILL,
	eMUSIC_DIFFICULT,
	eMIUSIC_LYRICS,
	eMIUSIC_COMPOSER,
	eMIUSIC_ARRANGE,
	eLOADING_MESSAGE,
	eNEW_TESTAMENT_TUTORIAL,
	/// <summary>
	/// Implicit numbering makes eEnumMax equal to the number of kinds above it, 25 here, so it can
	/// size an array indexed by kind. New kinds have to go above it, or the count no longer
	/// matches.
	/// </summary>
	eEnumMax,
};

//!	@brief	確率用の数値
public struct ProbabilityNum
{
	public int intNum;
	public float floatNum;
};

//!	@brief	図鑑
public enum EnZukanType
{
	enZukanPhoto,
	enZukanVoice,
	enZukanChara,
};

//!	@brief	ボイス選択元
public enum EVoiceSelectType
{
	/// <summary>
	/// Numbering starts at 1, so the default value 0 matches no member.
	/// </summary>
	eLibrary = 1,
	eHome = 2,
};

//----------------------------------------------------------------------------
//!	@brief	サウンド
//----------------------------------------------------------------------------
public enum EnBgm
{
	Menu,
	Result,
	Janken,
	Tutorial,
	Title,
	Menu_ALBETOR,
	Menu_TELREVIO,
	Menu_TELNORA,
};

public enum EnSE
{
	Tap,
	Select,
	Cancel,
	Recovery,
	Hubaboo,
	Ready,
	Go,
	Skill,
	Secret,
	Failed,
	Success,
	ResultScore,
	ResultPod,
	Hit,
	ExpUp,
	RankUp,
	Selneza,
	NormalLesson,
	NormalLessonSuccess,
	SpecialLesson,
	Janken,
	Pon,
	Aikode,
	Sho,
	Win,
	Cutin,
	Lose,
	CutinVS,
	WinStar,
	VoGre,
	VoGood,
	VoBad,
	BaEx,
	BaGre,
	BaGood,
	BaBad,
	AiEx,
	AiGre,
	AiGood,
	AiBad,
	Ripple,
	WipeMove,
	StarGet = 16,
	Aikode2,					// あいこで( 続けてあいこの時 )
	// 画面ごとの別名( 同じ音 )
	SE_BUTTON = Tap,
	/// <summary>
	/// Each alias has the same value as its target, so one switch cannot list both Push and Tap as
	/// cases. ToString on such a value may yield any of the names that share it.
	/// </summary>
	Push = Tap,
	Button1 = Tap,
	Ok = Select,
	OK = Select,
	Decide = Select,
	SE_CANCEL = Cancel,
	SE_LESSON = NormalLesson,
	SE_506 = ExpUp,
};

//!	@brief	オプション
public enum EnOption
{
	Timing,
	Hubaboo,
	Title,
	Tap,
};
