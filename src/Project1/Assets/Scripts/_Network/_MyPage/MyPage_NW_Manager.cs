/// <summary>
/// Scene-wide entry point for every My Page server call. Each call kind has one long-lived request
/// object, and that object's position in m_scrNetworkList must equal its eAccessKind value, because
/// every getter and API method indexes the list by the enum and casts to the concrete class. API
/// methods first store their parameters on the request object, and then StartAccess hands that
/// object to the base class to run. Once it finishes, callers read the parsed result through the
/// getters, which return whatever that request object last parsed.
/// </summary>
public class MyPage_NW_Manager : Network_NW_ManagerBase {

    /// <summary>
    /// This is set in Awake, so GetInst returns null until this component has awoken; a later
    /// instance replaces the earlier one.
    /// </summary>
    private static MyPage_NW_Manager g_srcInst = null;

    public enum eAccessKind {
        eGetInfo = 0,                           //情報１．ユーザー情報、バッジ情報、フレンドシップ情報
        eEventReview,                           //情報２．イベントレビュー情報
        eGetEventInfo,                          //情報２．イベントレビュー以外の設定情報
        eGetProfileComment,                     //プロフィールコメント取得
        eGetAvatarList,                         //アバターリスト取得
        eGetCommentList,                        //コメントリスト取得
        eSetProfComment,                        //プロフィールコメント編集完了
        eSetAvatar,                             //アバター変更完了
        eSendComment,                           //コメント送信
    };

    eAccessKind m_eAccessKind_Now;
    /// <summary>
    /// These objects live as long as the manager, so each request's parsed data persists until the
    /// same kind is run again.
    /// </summary>
    Network_NW_Base[] m_scrNetworkList = new Network_NW_Base[] {
            new MyPage_NW_GetMyInfo(),
            new MyPage_NW_EventReview(),
            new MyPage_NW_GetMyEventInfo(),
            new MyPage_NW_GetProfileComment(),
            new MyPage_NW_GetAvatarList(),
            new MyPage_NW_GetCommentList(),
            new MyPage_NW_SetProfComment(),
            new MyPage_NW_SetAvatar(),
            new MyPage_NW_SendComment(),
    };

    //------------------------------------------------

    //instance
    public void Awake() {
        g_srcInst = this;
        InitAccess();
    }

    //get instance
    public static MyPage_NW_Manager GetInst() {
        return g_srcInst;
    }

    //data
    public MyPageInfo GetMyInfo() {
        MyPage_NW_GetMyInfo network = (MyPage_NW_GetMyInfo)m_scrNetworkList[(int)eAccessKind.eGetInfo];
        return network.GetMyPageInfo();
    }

    //イベントレビュー情報
    public MyPageEventInfo GetMyEventInfo() {
        MyPage_NW_GetMyEventInfo network = (MyPage_NW_GetMyEventInfo)m_scrNetworkList[(int)eAccessKind.eGetEventInfo];
        return network.GetEventInfo();
    }

    //投票結果
    public enEventReviewResult GetVoteResult() {
        MyPage_NW_EventReview network = (MyPage_NW_EventReview)m_scrNetworkList[(int)eAccessKind.eEventReview];
        return network.GetVoteResult();
    }

    //イベントタブの表示判定
    public bool IsDispEventTab() {
        MyPage_NW_GetMyInfo network = (MyPage_NW_GetMyInfo)m_scrNetworkList[(int)eAccessKind.eGetInfo];
        return network.IsDispEventTab();
    }

    //プロフコメント情報
    public ProfileComment GetProfileComment() {
        MyPage_NW_GetProfileComment network = (MyPage_NW_GetProfileComment)m_scrNetworkList[(int)eAccessKind.eGetProfileComment];
        return network.GetProfileComment();
    }

    //コメントリスト情報
    public CommentList GetCommentList() {
        MyPage_NW_GetCommentList network = (MyPage_NW_GetCommentList)m_scrNetworkList[(int)eAccessKind.eGetCommentList];
        return network.GetCommentList();
    }

    //アバターリスト情報
    public AvatarInfo GetAvatarList() {
        MyPage_NW_GetAvatarList network = (MyPage_NW_GetAvatarList)m_scrNetworkList[(int)eAccessKind.eGetAvatarList];
        return network.GetAvatarList();
    }

    //プロフィールコメントエラーかどうか
    public bool IsProfCommentError() {
        MyPage_NW_SetProfComment network = (MyPage_NW_SetProfComment)m_scrNetworkList[(int)eAccessKind.eSetProfComment];
        return network.IsError();
    }

    //コメント送信エラーかどうか
    public bool IsSendCommentError() {
        MyPage_NW_SendComment network = (MyPage_NW_SendComment)m_scrNetworkList[(int)eAccessKind.eSendComment];
        return network.IsError();
    }

    //状態を初期化
    private void InitAccess() {
        m_eAccessStep = eAccessStep.eInit;
    }

    //access
    public void StartAccess(eAccessKind eKind) {

        // The step and current kind are overwritten on every call, so only the most recent access
        // is tracked.
        m_eAccessStep = eAccessStep.eAccess;
        m_eAccessKind_Now = eKind;

        // Every enum value is listed here, so the default error branch only catches integers cast
        // to eAccessKind that fall outside the enum.
        switch (m_eAccessKind_Now) {
        case eAccessKind.eGetInfo:
        case eAccessKind.eEventReview:
        case eAccessKind.eGetEventInfo:
        case eAccessKind.eGetProfileComment:
        case eAccessKind.eGetAvatarList:
        case eAccessKind.eGetCommentList:
        case eAccessKind.eSetProfComment:
        case eAccessKind.eSetAvatar:
        case eAccessKind.eSendComment:
            SetAccessDelegate(m_scrNetworkList[(int)m_eAccessKind_Now]);
            break;
        default:
            m_eAccessStep = eAccessStep.eEnd_Error;
            break;
        }
    }

    //access
    public void GetInfoAPI() {
        StartAccess(eAccessKind.eGetInfo);
    }

    //access
    public void GetEventInfoAPI() {
        StartAccess(eAccessKind.eGetEventInfo);
    }

    //投票情報取得
    public void EventReviewAPI(enEventReviewVotoID vote) {

        // Parameters are stored before StartAccess because the request object reads these fields
        // in its SetFormParam.
        MyPage_NW_EventReview network = (MyPage_NW_EventReview)m_scrNetworkList[(int)eAccessKind.eEventReview];
        network.SetVoteId(vote);

        StartAccess(eAccessKind.eEventReview);
    }


    //プロフィールコメント取得
    public void GetProfileCommentAPI(int id = 0 ) {

        MyPage_NW_GetProfileComment network = (MyPage_NW_GetProfileComment)m_scrNetworkList[(int)eAccessKind.eGetProfileComment];

        // Zero or a negative id means the player's own profile, so calling GetProfileCommentAPI()
        // with its default loads the logged-in player's comments.
        if (id <= 0) {
            // 自分のIDを使う
            id = GameStateManager.GetAolId();
        }

		network.SetAOLID(id);
        // The chosen id is also published in GameStateManager.g_profAolID and written to
        // m_friendId, which is the value sent as friend_id.
        GameStateManager.g_profAolID = id;
        network.m_friendId=id;

        StartAccess(eAccessKind.eGetProfileComment);
    }

    //アバターリスト取得
    public void GetAvatarListAPI(int no) {

        MyPage_NW_GetAvatarList network = (MyPage_NW_GetAvatarList)m_scrNetworkList[(int)eAccessKind.eGetAvatarList];
        network.SetPageNo(no);

        StartAccess(eAccessKind.eGetAvatarList);
    }

    //コメントリスト取得
    public void GetCommentListAPI(int id, int no) {

        // Unlike the profile comment call, no fallback to the player's own id is applied here; the
        // id is passed through as given.
        MyPage_NW_GetCommentList network = (MyPage_NW_GetCommentList)m_scrNetworkList[(int)eAccessKind.eGetCommentList];
        network.SetAOLID(id);
        network.SetPageNo(no);
        StartAccess(eAccessKind.eGetCommentList);
    }

    //プロフィールコメント設定
    public void SetProfCommentAPI(string comment) {

        MyPage_NW_SetProfComment network = (MyPage_NW_SetProfComment)m_scrNetworkList[(int)eAccessKind.eSetProfComment];
        network.SetProfComment(comment);
        StartAccess(eAccessKind.eSetProfComment);
    }

    //アバター設定
    public void SetAvatarAPI(int id) {

        MyPage_NW_SetAvatar network = (MyPage_NW_SetAvatar)m_scrNetworkList[(int)eAccessKind.eSetAvatar];
        network.SetAvatarID(id);
        StartAccess(eAccessKind.eSetAvatar);
    }

    //プロフィールコメント送信
    public void SendCommentAPI(int id, string comment) {

        // id is the profile owner the comment is posted to; the sender sent as aol_id is the
        // logged-in player.
        MyPage_NW_SendComment network = (MyPage_NW_SendComment)m_scrNetworkList[(int)eAccessKind.eSendComment];
        network.SetSendID(id);
        network.SetSendComment(comment);
        StartAccess(eAccessKind.eSendComment);
    }
}
