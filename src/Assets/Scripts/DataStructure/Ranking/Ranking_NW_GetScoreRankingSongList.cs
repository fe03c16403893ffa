/*
 * Fetches the list of songs that have score rankings, with the stages of each song, and keeps it
 * as RankingSongInfo entries for Ranking_NW_Manager. Analysis walks two levels of the reply:
 * MUSIC_LIST for the songs and each song's STAGE_LIST for its stages.
 */
using UnityEngine;


public class Ranking_NW_GetScoreRankingSongList : Network_NW_Base 
{
    private RankingSongInfo[] m_songInfoList;

	//--初期
	protected override void InitNetwork()
	{
		SetApiName("rhythm_game_ranking_list");
	}

    public RankingSongInfo[] GetScoreRankingSongList()
    {
        return m_songInfoList;

    }

	//--api追加フィールドをセット
	protected override void SetFormParam()
	{
        AddField("api_ver", "" + GameDefine.sc_iAPIVersion);
        AddField("page", "ranking");
        AddField("func", "rhythm_game_ranking_list");
        AddField("aol_id", GameStateManager.GetAolId());
        AddField("platform", GameDefine.GetPlatForm());
	}


    //--受信後処理
    protected override void Analysis(stReceivedApiData stData)
    {
        SetMainJsonObj(stData.jsonApiData);
        JSONObject subobj = stData.jsonApiData.GetField("MUSIC_LIST");
        if (subobj == null)
        {
            return;
        }

        int listNum = GetInt("MUSIC_COUNT");
        m_songInfoList = new RankingSongInfo[listNum];

        for(int i = 0; i < listNum; i++)
        {
            RankingSongInfo info = new RankingSongInfo();
            SetMainJsonObj(subobj[i]);
            info.m_songID = GetInt("MUSIC_ID");

            // The stage count comes from STAGE_COUNT on the song entry. STAGE_LIST is taken
            // straight from subobj[i], so the inner loop can point the reader at each stage
            // without losing the song. A song with three stages gives three entries, each holding
            // its stage, difficulty and rhythm-game ids.
            info.m_stageData = new stRankinStageData[GetInt("STAGE_COUNT")];

            JSONObject sublist = subobj[i].GetField("STAGE_LIST");

            for (int s = 0; s < info.m_stageData.Length; s++)
            {
                SetMainJsonObj(sublist[s]);
                info.m_stageData[s].m_stageID = GetInt("STAGE_ID");
                info.m_stageData[s].m_diffcultID = GetInt("DIFFICULT_RANK");
                info.m_stageData[s].m_rhythmGameID = GetInt("RHYTHM_GAME_ID");
            }

            m_songInfoList[i] = info;
        }
    }
}
