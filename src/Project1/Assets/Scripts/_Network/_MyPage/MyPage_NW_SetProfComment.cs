/// <summary>
/// Saves the logged-in player's profile comment, stored beforehand by SetProfComment, through the
/// user_set_profcomment API. Analysis reads RESULT: only 1 means the comment was accepted, and any
/// other value sets the flag that IsError reports. On a status error the flag is left as it was.
/// </summary>
public class MyPage_NW_SetProfComment : Network_NW_Base {


    //------------------------------------------------

    string m_profComment;
    bool m_isError ;

    //------------------------------------------------

    public MyPage_NW_SetProfComment() {
    }

    //initialize network parameters
    protected override void InitNetwork() {
        SetApiName("user_set_profcomment");
    }

    //プロフィールコメント設定
    public void SetProfComment(string comment) {
        m_profComment = comment;
    }

    //エラーかどうか
    public bool IsError() {
        return m_isError;
    }

    //set back parameters
    protected override void SetFormParam() {
        AddField("api_ver",     "" + GameDefine.sc_iAPIVersion);
        AddField("page",        "user");
        AddField("func",        "user_set_profcomment");
        AddField("aol_id",      GameStateManager.GetAolId());
        AddField("prof_comment",m_profComment,true);
        AddField("platform",    GameDefine.GetPlatForm());
    }

    //analysis api data
    protected override void Analysis(stReceivedApiData stData) {
        if (IsApiStatusError(stData.iApiStatus)) {
            return;
        }

        SetMainJsonObj(stData.jsonApiData);

        m_isError = ( GetInt("RESULT") == 1 ) ? false : true ;
    }
};
