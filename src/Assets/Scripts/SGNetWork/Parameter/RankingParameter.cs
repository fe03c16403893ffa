/// <summary>
/// Defines ranking data types: ERankingType selects global (1) or friend (2, implicit) rankings,
/// and the structs carry per-song stage data and single-user rows.
/// </summary>
public enum ERankingType
{
	eGlobal = 1,
	eFriend
};

public struct RankingSongInfo
{
	public int m_songID;			//!<	楽曲ID
	public stRankinStageData[] m_stageData;      //!< ステージ別のデータ
};

public struct HIGH_POINT_RANKING_DATA
{
	public int aolId;
	public string name;
	public int ranking;
	public int score;
};

//!	@brief	イベントランキングのユーザーデータ
public struct EventRankingUserData
{
	public int iRank;			//!<	順位
	public int iMemberID;		//!<	メンバーID
	public int iTheaterID;		//!<	劇場ID
	public int iAudience;		//!<	客入れ数
	public int iTeamID;			//!<	チームID
	public int iGroupID;		//!<	グループID
};
