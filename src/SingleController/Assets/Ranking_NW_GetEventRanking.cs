/*
 * Request for the event ranking, switched by SetParam between the general list and the list around
 * the player. InitNetwork and SetFormParam both read m_bMySelf, so it needs to be set before the
 * request is built. Analysis stores the ranking STATE and one stScoreRankingInfo per LIST entry,
 * which GetState and GetEventScoreRankingList return.
 */
using Network_NW;



//==================================================================================================================.
/// <summary>
///  イベントランキング情報通信
/// </summary>
public class Ranking_NW_GetEventRanking : Network_NW_Base {
	
	//------------------------------------------------------------------------------------------------------------------.
	/// <summary>
	///  通信初期化
	/// </summary>
	//==============================================================================.
	private stScoreRankingInfo[] m_rankingList;
	/// <summary>
	/// Stays eNormal until a response with LIST is parsed, and afterwards holds the last parsed
	/// state.
	/// </summary>
	ERankingState m_state = ERankingState.eNormal;

	public ERankingState GetState(){return m_state;}

	public stScoreRankingInfo[] GetEventScoreRankingList()
	{
		return m_rankingList;
	}
	
	/// <summary>
	/// Selects both the API name and the func field sent with the form.
	/// </summary>
	private bool m_bMySelf;
	public void SetParam(bool bMySelf)
	{
		m_bMySelf = bMySelf;
	}

	protected override void InitNetwork()
	{
		if ( m_bMySelf)
		{
			// API名設定.
			SetApiName( "event_ranking_by_myself" );
		}else{
			// API名設定.
			SetApiName( "event_ranking" );
		}
	}
	
	//------------------------------------------------------------------------------------------------------------------.
	/// <summary>
	///  パラメータセット.
	/// </summary>
	//==============================================================================.
	protected override void SetFormParam()
	{
		AddField( "api_ver", "" + GameDefine.sc_iAPIVersion );
		AddField( "page", "event" );
		if ( m_bMySelf)
		{
			AddField("func" , "event_ranking_by_myself");
		}else{
			AddField( "func", "event_ranking" );
		}
		AddField("aol_id", GameStateManager.GetAolId());
		AddField("rhythm_game_id", 1);
		AddField("platform", GameDefine.GetPlatForm());
		AddField("platform", 1);
	}
	
	//------------------------------------------------------------------------------------------------------------------.
	/// <summary>
	///  結果解析.
	/// </summary>
	/// <param name="stData"> 
	/// 受け取ったデータ 
	/// </param>
	//==============================================================================.
	protected override void Analysis( stReceivedApiData stData )
	{
		SetMainJsonObj (stData.jsonApiData);

		JSONObject listData = stData.jsonApiData.GetField ("LIST");
		// Without LIST, neither the list nor the state is updated, so results from an earlier
		// request remain.
		if (listData == null) return;

		// COUNT and STATE are read from the top-level object before any LIST entry becomes the
		// main object; COUNT 0 yields an empty array, not null.
		int count = GetInt("COUNT" );
		m_state = (ERankingState)GetInt("STATE");
		m_rankingList = new stScoreRankingInfo[count];
		
		for (int i = 0; i < count; ++i)
		{
			stScoreRankingInfo info = new stScoreRankingInfo();
			SetMainJsonObj(listData[i]);
			info.m_aolid = GetInt("AOL_ID");
			info.m_scoreRank = GetInt("RANK");
			info.m_highScore = GetInt("SCORE");
			info.m_userName = GetString("HANDLE_NAME");
			info.m_MemberID = GetInt("FAVORITE_MEMBER");
			info.m_photoID = GetInt("FAVORITE_PICTURE");
			info.m_userrank = GetInt("USER_RANK");

			m_rankingList[i] = info;
		}
	}
}
