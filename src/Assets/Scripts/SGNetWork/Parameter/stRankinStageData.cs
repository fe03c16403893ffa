//!	@brief	ランキング対象楽曲のステージ別データ
public struct stRankinStageData
{
	public int m_stageID;			//!<	ステージID
	public int m_diffcultID;		//!<	難易度
	public int m_rhythmGameID;		//!<	リズムゲームID
};
