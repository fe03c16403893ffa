/*
 * Holds home-screen data as plain value types. MyPageInfo gathers a user's profile, counters and
 * nested badge, friendship and unit data. MyPageEventInfo holds event progress, and HELPER_DATA
 * wraps a whole MyPageInfo with friend fields. None of the types has methods; they only carry
 * values. Copying one copies its int and bool fields and its string references, while array fields
 * such as m_unitData, m_NextReward and badgeList stay shared between the copies.
 */
using UnityEngine;

//----------------------------------------------------------------------------
//  各画面データ
//----------------------------------------------------------------------------

public struct MyPageEventInfo
{
	public bool m_bEvent;
	public int m_eventID;
	public int m_TotalEventPoint;
	public int m_NextRewardPoint;
	public string[] m_NextReward;  // 加算後報酬
	public int   m_YesterDayranking;
	public EItemType rewarditemtype;			//イベント報酬のタイプ
	public int rewardData1;
	public int rewardData2;
	public int rewardData3;
	public int rarity;
	public int attr;
	public int rewardnum;
	public eRankingMoveIconType eventRankMoveType;        //状態のタイプ
	public bool m_bDispVoteButton;			//!<	投票ボタン表示切替トリガー
};
public struct MyPageInfo
{
	public int m_aolId;
	public string m_userName;
	public string m_supporterTitle;
	public int     m_exp;
	public int     m_expMax;
	public int m_life;
	public int m_lifeMax;
	public int m_heart;
	public int m_heartMax;
	public int m_clearChallengeNum;
	public int m_Group_ClearChallengeNum;
	public int m_oshimenCompleteNum;
	public int m_Group_OshimenCompleteNum;
	public int m_photoCompleteNum;
	public int m_Group_PhotoCompleteNum;
	public int m_voiceCompleteNum;
	public int m_Group_voiceCompleteNum;
	public int m_motionCompleteNum;
	public int m_Group_MotionCompleteNum;
	public int Group_badgenum;
	public int Group_badgeMax;
	public UnitParameter m_centerMemberParam;		//!< センターメンバーパラメータ
	public int m_oshimenID;
	public int m_oshimenPhotoID;
	public int m_rank;
	public string m_oneWord;
	public int m_totalPperformance;	//!< チーム総合パフォーマンス
	public int m_totaltotalMemtal;	//!< チーム総合メンタル
	public bool    m_friendShipTabCheck;				//!< 相互お気に入りありのフラグ
	public UnitParameter[] m_unitData;	//!< ユニットデータ
	/// <summary>
	/// m_badgeInfo and m_friendShipInfo are nested by value, so a default MyPageInfo already holds
	/// default copies of both, with zeros, false and nulls inside.
	/// </summary>
	public BadgeData m_badgeInfo;		//!< バッジ情報
	public FriendShipInfo m_friendShipInfo;				//!< 相互お気に入りデータ
	public int m_groupID;
	public int m_photoID;
	public int lastUpdate;
	public bool m_active;
};

public struct FriendShipInfo
{
	public int memberId01;
	public int memberId02;
	public int memberId03;
	public int       friendShip;								//!< 相互お気に入りポイント
	public int       nextRewardPoint;									//!< 次の報酬に必要な相互お気に入りポイント
	public string    nextReward;								//!< 次の報酬のアイテムタイプ
	public int       getClothesCount;							//!< 取得済み衣装数
	public int       albumClothesCount;						//!< 二つ上の報酬までに取得できる衣装枚数
	public int       friendshipMaxClothesCount;				//!< 相互お気に入りデータ内の衣装枚数
	public int progress;								//!< プログレス
	public string    webviewUrl;							//!< 立ち絵URL
};

public struct BadgeData
{
	public int m_id;			//!<	id
	public int m_badgeType;	//!<	バッジタイプ 0:育成進捗 1:達成
	public int m_category;//!<	カテゴリーID
	public int m_badgeId;	//!<	バッジマスタID
	public bool m_newFlag;	//!<	新着フラグ 0:以前の状態のまま 1:「！」が付く
	public ITEM_DATA m_badgeData; //!< バッジターゲットなど
	public int m_increaseNumber; //!< 対象カウントが上がったか
	public int num;				//!< バッジ一覧:件数
	public int max;				//!< バッジ一覧:最大件数
	public int page;			//!< バッジ一覧:ページ
	public int pageMax;			//!< バッジ一覧:最大ページ
	public BadgeInfo[] badgeList;	//!< バッジ一覧:1ページ分
};

public enum E_BADGETYPE
{
	/// <summary>
	/// e_NONE is 0, the default, so an unassigned badge type reads as the parameter-error case.
	/// </summary>
	e_NONE,     //!< パラメーターエラー 
	e_GROW_RELEASE,     //!< 解放
	e_GROW_UPGREADE,    //!< カウント
	e_LIMIT_GET,        //!< 獲得
};

//----------------------------------------------------------------------------
// ヘルパー
//
//----------------------------------------------------------------------------
public struct HELPER_DATA
{
	/// <summary>
	/// info is a whole MyPageInfo held by value, so each copy of HELPER_DATA carries its own copy
	/// of every value field inside it.
	/// </summary>
	public MyPageInfo info;
	public bool isFriend;
	public int aolId;
	public int friendType;
}

public enum E_HOME_GROUPEVENT_TYPE
{
	/// <summary>
	/// e_NONE is 0 and is the value of any unassigned field of this type.
	/// </summary>
	e_NONE,			//!< エラー防止
	e_SET_OSHIMEN,	//!< 推しメンバー選択	
	e_NOTSET_OSHIMEN,	//!< 推しメンまだ選択しない
};
