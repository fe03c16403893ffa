/*
 * Sends a heart vote for one request song to reqhour_music_vote and records whether the server
 * rejected it. SetParam stores the song id and heart count, which SetFormParam sends; the count is
 * 1 unless it has been set. A reply whose RESULT is not 1 sets the error flag, which
 * RequestSongRankingManager checks before it fetches the ranking again.
 */
using UnityEngine;



public class Ranking_NW_UseHeartRequestSong : Network_NW_Base
{
    private int m_requestSongId;
    private bool m_bIsError = false;
    private int m_voteheart = 1;

    public void SetParam(int id, int heart)
    {
        m_requestSongId = id;
        m_voteheart = heart;
    }

    public bool IsUseHeartError()
    {
        return m_bIsError;
    }

    //--初期
    protected override void InitNetwork()
    {
        SetApiName("reqhour_music_vote");
    }

    //--api追加フィールドをセット
    protected override void SetFormParam()
    {
        AddField("api_ver", "" + GameDefine.sc_iAPIVersion);
        AddField("page", "reqhour");
        AddField("func", "reqhour_music_vote");
        AddField("aol_id", GameStateManager.GetAolId());
        AddField("music_id", m_requestSongId);
        AddField("heart", m_voteheart);
        AddField("platform", GameDefine.GetPlatForm());
    }


    //--受信後処理
    protected override void Analysis(stReceivedApiData stData)
    {
        if(IsApiStatusError(stData.iApiStatus) == true)
        {
            return;
        }

        SetMainJsonObj(stData.jsonApiData);

        m_bIsError = !(1 == GetInt("RESULT"));
    }

}
