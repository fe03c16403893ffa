/*
 * Gives the ranking screens one entry point for six ranking APIs. Each kind in eAccessKind owns
 * one request object in m_scrNetworkList; these objects are created once and reused, so a parsed
 * result stays readable after its access ends. A caller first stores any parameters on the request
 * object. StartAccess then hands that object to the base class and sets the step to eAccess. The
 * caller polls IsAccessEnd and afterwards reads the result through the typed getters, which cast
 * the list entry for that kind. Only one access kind is current at a time.
 */
using UnityEngine;

public class Ranking_NW_Manager : Network_NW_ManagerBase
{
	//-------------------------------------------------------------------
	//! 定数
	//-------------------------------------------------------------------
	public enum eAccessKind
	{
		/// <summary>
		/// These values double as indexes into m_scrNetworkList, so a new kind must be added at the
		/// same position in both.
		/// </summary>
		eGetScoreRanking = 0,
        eGetScoreRankingSongList,
        eGetRequestSongRanking,
        eUseHeartRequestSong,
        eGetEventRanking,
        eGetRankinProf,
        
	}

	
	//-------------------------------------------------------------------
	//! メンバー変数
	//-------------------------------------------------------------------
	private static Ranking_NW_Manager	g_srcInst;

	/// <summary>
	/// The kind of the access started last; StartAccess uses it to pick the request object.
	/// </summary>
	private eAccessKind			m_eAccessKind_Now;

	/// <summary>
	/// The order matches eAccessKind. The element at (int)kind must be of the type the getters cast
	/// it to, or the cast throws InvalidCastException.
	/// </summary>
	private Network_NW_Base[]	m_scrNetworkList =	new Network_NW_Base[]
	{
		new Ranking_NW_GetScoreRanking(),
        new Ranking_NW_GetScoreRankingSongList(),
        new Ranking_NW_GetRequestSongRanking(),
		new Ranking_NW_UseHeartRequestSong(),
        new Ranking_NW_GetEventRanking(),
        new Ranking_NW_GetRankinProf()  
	};

	//-------------------------------------------------------------------
	//! public メンバ関数
	//-------------------------------------------------------------------
	public void Awake()
	{
		// The static instance is set in Awake, so GetInst returns null until this component has
		// woken.
		g_srcInst = this;

		InitAccess();
	}

	public static Ranking_NW_Manager GetInst()
	{
		return g_srcInst;
	}



	/// <summary>
	/// 譜面ランキングデータ取得
	/// </summary>
	/// <returns>The song ranking.</returns>
    public RankingSongInfo[] GetRankingScoreSongList()
	{
        // Returns whatever the last song-list access stored. Before any reply that has MUSIC_LIST,
        // this is null.
        Ranking_NW_GetScoreRankingSongList scr_getOne = (Ranking_NW_GetScoreRankingSongList)m_scrNetworkList[(int)eAccessKind.eGetScoreRankingSongList];
        return scr_getOne.GetScoreRankingSongList();
	}

	/// <summary>
	/// スコアランキングデータ取得
	/// </summary>
	/// <returns></returns>
	public stScoreRankingInfo[] GetScoreRanking()
	{
		Ranking_NW_GetScoreRanking scr_prof = (Ranking_NW_GetScoreRanking)m_scrNetworkList[(int)eAccessKind.eGetScoreRanking];
		return scr_prof.GetScoreRankingList();
	}

    public stRequestSongRankingInfo[] GetRequestSongRanking()
    {
        Ranking_NW_GetRequestSongRanking scr = (Ranking_NW_GetRequestSongRanking)m_scrNetworkList[(int)eAccessKind.eGetRequestSongRanking];
        return scr.GetRequestSongRanking();
    }
    //リクエストランキングのデータ取得
    public stRequestSongRankingData GetRequestSongRankingInfo()
    {
        // Reads the same request object as GetRequestSongRanking, so the list, the time window and
        // the vote flag all come from one reply.
        Ranking_NW_GetRequestSongRanking scr = (Ranking_NW_GetRequestSongRanking)m_scrNetworkList[(int)eAccessKind.eGetRequestSongRanking];
        return scr.GetSongRankingData();
    }
    //リクエストランキング投票可能化の取得
    public bool IsRequestSongRankingVote()
    {
        Ranking_NW_GetRequestSongRanking scr = (Ranking_NW_GetRequestSongRanking)m_scrNetworkList[(int)eAccessKind.eGetRequestSongRanking];
        return scr.IsCanVote();
    }

    public stScoreRankingInfo[] GetEventScoreRankingList()
    {
        Ranking_NW_GetEventRanking scr = (Ranking_NW_GetEventRanking)m_scrNetworkList[(int)eAccessKind.eGetEventRanking];
        return scr.GetEventScoreRankingList();
    }
    //リクエスト曲ハート投票でエラーをの取得
    public bool IsUseHeartError()
    {
        Ranking_NW_UseHeartRequestSong request = (Ranking_NW_UseHeartRequestSong)m_scrNetworkList[(int)eAccessKind.eUseHeartRequestSong];
        return request.IsUseHeartError();
    }

    public MyPageInfo GetRankinProf()
    {
        Ranking_NW_GetRankinProf scr = (Ranking_NW_GetRankinProf)m_scrNetworkList[(int)eAccessKind.eGetRankinProf];
        return scr.GetProf();
    }

    //スコアランキングの状態を取得
    public ERankingState GetScoreRankingState()
    {
        Ranking_NW_GetScoreRanking getRanking = (Ranking_NW_GetScoreRanking)m_scrNetworkList[(int)eAccessKind.eGetScoreRanking];
        return getRanking.GetState();
    }  

    //イベントランキングの状態を取得
    public ERankingState GetEventRankingState()
    {
        Ranking_NW_GetEventRanking eventGetRanking = (Ranking_NW_GetEventRanking)m_scrNetworkList[(int)eAccessKind.eGetEventRanking];
        return eventGetRanking.GetState();
    }
    //リクエスト曲ランキングの状態を取得
    public ERankingState GetSongRankingState()
    {
        Ranking_NW_GetRequestSongRanking scr_getOne = (Ranking_NW_GetRequestSongRanking)m_scrNetworkList[(int)eAccessKind.eGetRequestSongRanking];
        return scr_getOne.GetState();
    }


    private void InitAccess()
	{
		// Resets the base-class step to eInit before any StartAccess.
		m_eAccessStep = eAccessStep.eInit;
	}

	//管理クラスのアクセスを開始
	public void StartAccess(eAccessKind eKind)
	{
		m_eAccessStep		= eAccessStep.eAccess;
		m_eAccessKind_Now	= eKind;
		

		// Every defined kind takes the same path. A value cast from an integer outside the enum
		// falls to default and ends with eEnd_Error, without handing over a request object.
		switch(m_eAccessKind_Now)
		{
		case eAccessKind.eGetScoreRanking:
		case eAccessKind.eGetScoreRankingSongList:
        case eAccessKind.eGetRequestSongRanking:
		case eAccessKind.eUseHeartRequestSong:
        case eAccessKind.eGetEventRanking:
        case eAccessKind.eGetRankinProf:
			SetAccessDelegate(m_scrNetworkList[(int)m_eAccessKind_Now]);
			break;
		default:
			m_eAccessStep = eAccessStep.eEnd_Error;
			break;
		}
	}

	public void GetScoreRankingAPI(int rhythm_game_id, bool bmyself)
	{
		Ranking_NW_GetScoreRanking scr_RankingScore = (Ranking_NW_GetScoreRanking)m_scrNetworkList[(int)eAccessKind.eGetScoreRanking];
		// The parameters go onto the request object before StartAccess so they are in place when
		// the form is built.
		scr_RankingScore.SetParam(rhythm_game_id, bmyself);
		StartAccess(eAccessKind.eGetScoreRanking);
	}

	public void GetScoreRankingSongListAPI()
	{
		StartAccess(eAccessKind.eGetScoreRankingSongList);
	}

    public void GetRequestSongRankingAPI()
    {
        StartAccess(eAccessKind.eGetRequestSongRanking);
    }

    public void UseHeartRequestSongAPI(int id, int heart)
    {
        Ranking_NW_UseHeartRequestSong scr = (Ranking_NW_UseHeartRequestSong)m_scrNetworkList[(int)eAccessKind.eUseHeartRequestSong];
        // The song id and heart count are sent as music_id and heart by
        // Ranking_NW_UseHeartRequestSong.
        scr.SetParam(id, heart);
        StartAccess(eAccessKind.eUseHeartRequestSong);
    }

    public void GetEventRankingAPI(bool bmyself)
    {
        Ranking_NW_GetEventRanking scr = (Ranking_NW_GetEventRanking)m_scrNetworkList[(int)eAccessKind.eGetEventRanking];
        scr.SetParam(bmyself);
        StartAccess(eAccessKind.eGetEventRanking);
    }

    public void GetRankinProfAPI(int id)
    {
        Ranking_NW_GetRankinProf scr = (Ranking_NW_GetRankinProf)m_scrNetworkList[(int)eAccessKind.eGetRankinProf];
        scr.SetParam(id);
        StartAccess(eAccessKind.eGetRankinProf);
    }
}
