//----------------------------------------------------------------------------
//!	@brief	ユーザー
//----------------------------------------------------------------------------
public enum EUserCharacter
{
	/// <summary>
	/// These are enum members, so comparing one with an int count needs a cast, for example count
	/// &lt; (int)EUserCharacter.eInitMaxSuu.
	/// </summary>
	eInitMaxSuu = 70,		//!< 初期所持上限
	eLastMaxSuu = 300,		//!< 最大所持上限
};

public enum EUserCreateResult
{
	/// <summary>
	/// Results start at 1, so the default 0 matches no outcome. EUserSetName, EUnitSetResult and
	/// ETutorialType below also start at 1.
	/// </summary>
	eSUCCESS = 1,
	eINVALID_INVITE_CODE = 2,
	eNG_WORD = 3,
};

public enum EUserSetName
{
	eOK = 1,
	eNGWord = 2,
};

public enum EUnitSetResult
{
	eOK = 1,
	eNGWord = 2,
};

//!	@brief	プロフィールコメント
public struct ProfileComment
{
	public int m_avatarId;
	public string m_profileComment;
	public int m_commentCnt;
	public CommentItem[] m_comment;
};

//!	@brief	成長の基本値
public struct SBaseInfo
{
	public float m_baseGrowthF;
	public int m_perform_inc;
	public int m_ment_inc;
};

//----------------------------------------------------------------------------
//!	@brief	チュートリアル
//----------------------------------------------------------------------------
public enum ETutorialType
{
	eStartUp = 1,
	eSimplify = 2,
	eSkip = 3,
};

public enum ETutorialStep
{
	/// <summary>
	/// Steps are numbered 0 to 4 in list order, so they compare by progress; for example, eEndLive
	/// (2) &lt; eEndTutorial (4). The simplified steps below run 0 to 13 in the same way.
	/// </summary>
	eInit,
	eEndCreate,
	eEndLive,
	eEndInput,
	eEndTutorial,
};

public enum ETutorialSimpliyStep
{
	eInit,
	eEndModeConfire,
	eEndFirstDownload,
	eEndDescription,
	eEndFavorite,
	eEndNickname,
	eEndSecondDownload,
	eEndMain,
	eEndLiveTraining,
	eEndNormalLesson,
	eEndSpecialLesson,
	eEndUnit,
	eEndLivePerformance,
	eEndTutorial,
};

//!	@brief	初回ダウンロード対象
public enum FIRST_DOWNLOAD
{
	/// <summary>
	/// The values are bits: TUTORIAL 1, OTHER 2, the groups 4 to 32, and FIRST_TUTORIAL 2048. ALL
	/// is 2051 = 2048 | 2 | 1 and GROUP_ALL is 60 = 4 | 8 | 16 | 32, so the two share no bit. Test
	/// a target with (value &amp; flag) != 0. Without a Flags attribute, ToString prints an
	/// unlisted combination as a number.
	/// </summary>
	NONE = 0,
	TUTORIAL = 1,
	OTHER = 2,
	FIRST_TUTORIAL = 2048,
	ALL = 2051,
	PRIDELOR = 4,
	ALBETOR = 8,
	TELREVIO = 16,
	TELNORA = 32,
	GROUP_ALL = 60,
};

//----------------------------------------------------------------------------
//!	@brief	グループ
//----------------------------------------------------------------------------
public enum JOINED_GROUP
{
	/// <summary>
	/// NONE takes 0, so the four groups are 1 to 4, and JOINED_GROUP_MAX is 5, which sizes an array
	/// indexed directly by group with slot 0 left for NONE.
	/// </summary>
	JOINED_GROUP_NONE,
	JOINED_GROUP_PRIDELOR,
	JOINED_GROUP_ALBETOR,
	JOINED_GROUP_TELREVIO,
	JOINED_GROUP_TELNORA,
	JOINED_GROUP_MAX,
};

public enum SELECTED_GROUP
{
	SELECTED_GROUP_NONE,
	SELECTED_GROUP_PRIDELOR,
	SELECTED_GROUP_ALBETOR,
	SELECTED_GROUP_TELREVIO,
	SELECTED_GROUP_TELNORA,
	SELECTED_GROUP_MAX,
	SELECTED_GROUP_AKB = SELECTED_GROUP_PRIDELOR,	// 旧名( 多くの画面がこちらで読む )
	SELECTED_GROUP_SKE = SELECTED_GROUP_ALBETOR,
	SELECTED_GROUP_NMB = SELECTED_GROUP_TELREVIO,
	SELECTED_GROUP_HKT = SELECTED_GROUP_TELNORA,
};

public enum GROUP_CHANGE_STEP
{
	eLoad,
	eWAIT,
	eIN_CHANGE_TUTORIAL,
	eWAIT_SELECT,
	eWAIT_PRIDELOR_Confirm,
	eWAIT_ALBETOR_Confirm,
	eWAIT_TELREVIO_Confirm,
	eWAIT_TELNORA_Confirm,
	eACCESS_WAIT,
	eIN_ANIMATION_WAIT,
	eRES_SCENE_WAIT,
	eOUT_ANIMATION_WAIT,
	eIN_MEMBER_SELECT,
	eEXIT,
	eEND,
	eWAIT_AKB_Confirm = eWAIT_PRIDELOR_Confirm,	// 旧名
	eWAIT_SKE_Confirm = eWAIT_ALBETOR_Confirm,
	eWAIT_NMB_Confirm = eWAIT_TELREVIO_Confirm,
	eWAIT_HKT_Confirm = eWAIT_TELNORA_Confirm,
};
