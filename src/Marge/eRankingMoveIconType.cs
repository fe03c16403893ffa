/// <summary>
/// ランキングの順位変動アイコンの種類
/// </summary>
public enum eRankingMoveIconType
{
	eNoMove = 0,
	eRise,
	eSuddenRise,
	eFall,
	eNew,
	eSAME,
	eNotParticipating,
	eEventJoin,
}
