/// <summary>
/// Posts a comment from the logged-in player onto the profile set by SetSendID through the
/// user_profilecomment_set API, with SetSendComment supplying the text. Analysis turns the RESULT
/// field into the error flag that IsError reports.
/// </summary>
public class MyPage_NW_SendComment : Network_NW_Base {

    //------------------------------------------------

	int m_sendID; 
    string m_comment;
    bool m_isError;
    
    //------------------------------------------------

    public MyPage_NW_SendComment() {
    }

    //initialize network parameters

    protected override void InitNetwork()
     {
		SetApiName("user_profilecomment_set ");
	}

    //コメント送信用ID設定
	public void SetSendID(int id)
	{
		m_sendID = id;
	}

    //コメント設定
    public void SetSendComment(string comment) {
        m_comment = comment;
    }

    //エラーかどうか
    public bool IsError() {
        return m_isError;
    }

    //set back parameters
    protected override void SetFormParam() {
        AddField("api_ver",     "" + GameDefine.sc_iAPIVersion);
        AddField("page",        "user");
        AddField("func",        "user_profilecomment_set");
        AddField("aol_id",      GameStateManager.GetAolId());
		AddField("input_aol_id",m_sendID);
        AddField("comment",     m_comment,true);
        AddField("platform",    GameDefine.GetPlatForm());
    }

    //analysis api data
    protected override void Analysis(stReceivedApiData stData)
     {
        if ( IsApiStatusError(stData.iApiStatus) ) {
			return ;
		}

        SetMainJsonObj(stData.jsonApiData);

        // Only a RESULT of 1 clears the flag, and any other value sets it. On a status error this
        // line is not reached, so the flag keeps its earlier value.
        m_isError = ( GetInt("RESULT") == 1 ) ? false : true ;
    }
};
