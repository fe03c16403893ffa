/// <summary>
/// Fetches a player's profile comment, avatar and the newest comments left on that profile from the
/// user_myprofile API. friend_id picks whose profile is read;
/// MyPage_NW_Manager.GetProfileCommentAPI sets it before the access starts, while aol_id is always
/// the logged-in player.
/// </summary>
public class MyPage_NW_GetProfileComment : Network_NW_Base {

    //------------------------------------------------

    ProfileComment m_prof;
	int m_getProfID;
	/// <summary>
	/// This is public so the manager can set it directly; it is sent as friend_id.
	/// </summary>
	public int m_friendId;

    //------------------------------------------------

    public MyPage_NW_GetProfileComment() {
    }

    //initialize network parameters
    protected override void InitNetwork() {
        SetApiName("user_myprofile");
    }

    //main profile data
    public ProfileComment GetProfileComment() {
        return m_prof;
    }

	public void SetAOLID(int id)
	{
		m_getProfID = id;
	}

    //set back parameters
    protected override void SetFormParam() {
        AddField("api_ver",     "" + GameDefine.sc_iAPIVersion);
        AddField("page",        "user");
        AddField("func",        "user_myprofile");
        AddField("aol_id",      GameStateManager.GetAolId());
		AddField("friend_id",   m_friendId);		//参照する人
        AddField("platform",    GameDefine.GetPlatForm());
    }

    //analysis api data
    protected override void Analysis(stReceivedApiData stData) {

        if (IsApiStatusError(stData.iApiStatus)) {
            return;
        }

        SetMainJsonObj(stData.jsonApiData);

        m_prof.m_avatarId = GetInt("AVATAR_ID");
        m_prof.m_profileComment = GetString("PROFILE_COMMENT");

        int _commentCnt = GetInt("COMMENT_LIST_COUNT");
        // m_commentCnt keeps the server's total, while at most two entries are parsed. For
        // example, a count of 5 gives m_commentCnt 5 and a two-element m_comment.
        m_prof.m_commentCnt = _commentCnt;

        // The array is rebuilt only for a positive count.
        if( _commentCnt > 0 ) {
            _commentCnt = (_commentCnt <= 2 )? _commentCnt : 2;
            m_prof.m_comment = new CommentItem[_commentCnt];
            JSONObject temp = stData.jsonApiData.GetField("LIST");

            for( int ic = 0; ic < _commentCnt; ++ic ) {
                SetMainJsonObj(temp[ic]);
                m_prof.m_comment[ic].m_aolId = GetInt("AOL_ID");
                m_prof.m_comment[ic].m_name = GetString("HANDLE_NAME");
                m_prof.m_comment[ic].m_avatarId = GetInt("AVATAR_ID");
                m_prof.m_comment[ic].m_comment = GetString("COMMENT");
            }
        }
    }
};
