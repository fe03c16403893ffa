/// <summary>
/// Sends the avatar id stored by SetAvatarID to the user_avatar_set API for the logged-in player.
/// Analysis only checks the status, and nothing from the response body is kept.
/// </summary>
public class MyPage_NW_SetAvatar : Network_NW_Base {


    //------------------------------------------------

    int m_avatarID;

    //------------------------------------------------

    public MyPage_NW_SetAvatar() {
    }

    //initialize network parameters
    protected override void InitNetwork() {
        SetApiName("user_avatar_set");
    }

   //アバターID設定
    public void SetAvatarID(int id) {
        m_avatarID = id;
    }

    //set back parameters
    protected override void SetFormParam() {
        AddField("api_ver",     "" + GameDefine.sc_iAPIVersion);
        AddField("page",        "user");
        AddField("func",        "user_avatar_set");
        AddField("aol_id",      GameStateManager.GetAolId());
        AddField("avatar_id",   m_avatarID);
        AddField("platform",    GameDefine.GetPlatForm());
    }

    //analysis api data
    protected override void Analysis(stReceivedApiData stData) {
        if (IsApiStatusError(stData.iApiStatus)) {
            return;
        }
    }
};
