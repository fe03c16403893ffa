/*
 * Singleton front end for the four board API calls. One request object per kind lives in
 * m_scrNetworkList for the life of the manager. Each public method sets parameters on the matching
 * object and calls StartAccess, which hands that object to the base class through
 * SetAccessDelegate. Callers poll IsAccessEnd and then read the result from the same object
 * through GetInfo, GetCommentAfterInfo, GetDeleteAfterInfo or the report getters.
 */
using UnityEngine;

public class GroupEventBBS_NW_Manager : Network_NW_ManagerBase 
{
    // 接続先リクエスト種別
    public enum eAccessKind
    {
		eGetComment,
        eSendComment,
        eCommentDelete,
        eReport,
    }

    // シングルトン
    private static GroupEventBBS_NW_Manager g_srcInst;
// アクセス先リクエスト種別
    eAccessKind m_eAccessKind_Now;

    // Wwwアクセスクラスリスト
    Network_NW_Base[] m_scrNetworkList = new Network_NW_Base[] 
	{
		new GroupEventBBS_NW_GetComment(),
        new GroupEventBBS_NW_SendComment(),
        new GroupEventBBS_NW_CommentDelete(),
        new GrouPEventBBS_NW_Report(),
    };

    public void Awake()
    {
        // The most recent Awake wins; GetInst returns null until an instance has woken.
        g_srcInst = this;
        InitAccess();
    }
    
    /**
     * シングルトン実体取得
     */ 
    public static GroupEventBBS_NW_Manager GetInst()
    {
        return g_srcInst;
    }
    
    private void InitAccess()
    {
        m_eAccessStep = eAccessStep.eInit;
    }

    /// <summary>
    /// Indexes m_scrNetworkList by the enum value, so the list order must match eAccessKind:
    /// GetComment 0, SendComment 1, CommentDelete 2, Report 3. The default branch is reached only
    /// by a value outside the enum, and it ends the access as an error.
    /// </summary>
    public void StartAccess( eAccessKind eKind )
    {
        m_eAccessStep = eAccessStep.eAccess;
        m_eAccessKind_Now = eKind;

        switch( m_eAccessKind_Now ) 
        {
			case eAccessKind.eGetComment:
            case eAccessKind.eSendComment:
            case eAccessKind.eCommentDelete:
            case eAccessKind.eReport:
				SetAccessDelegate( m_scrNetworkList[(int)m_eAccessKind_Now] );
				break;
		    
            default:
				m_eAccessStep = eAccessStep.eEnd_Error;
				break;
		}
    }

    /// <summary>
    /// The same request object is reused for every fetch, so each call overwrites the page and
    /// board of the previous one before the access starts.
    /// </summary>
    public void RequestGetData(int t_page,int bbs_id)
    {
        GroupEventBBS_NW_GetComment request = (GroupEventBBS_NW_GetComment)m_scrNetworkList[(int)eAccessKind.eGetComment];
        request.SetPage(t_page);
        request.SetBBSID(bbs_id);
        StartAccess(eAccessKind.eGetComment);
    }

    /// <summary>
    /// Returns whatever the last fetch parsed; it is only current once IsAccessEnd reports
    /// completion.
    /// </summary>
    public GroupEventBBSInfo GetInfo()
    {
        GroupEventBBS_NW_GetComment request = (GroupEventBBS_NW_GetComment)m_scrNetworkList[(int)eAccessKind.eGetComment];
        return request.GetInfo();
    }

    public void SendComment(string t_comment,int bbs_id)
    {
        GroupEventBBS_NW_SendComment request = (GroupEventBBS_NW_SendComment)m_scrNetworkList[(int)eAccessKind.eSendComment];
        request.SetComment(t_comment);
        request.SetBBSID(bbs_id);
        StartAccess(eAccessKind.eSendComment);
    }

    public bool GetCanWard()
    {
        GroupEventBBS_NW_SendComment request = (GroupEventBBS_NW_SendComment)m_scrNetworkList[(int)eAccessKind.eSendComment];
        return request.GetCanWard();
    }

    public void DeleteComment(string t_hash, int bbs_id)
    {
        GroupEventBBS_NW_CommentDelete request = (GroupEventBBS_NW_CommentDelete)m_scrNetworkList[(int)eAccessKind.eCommentDelete];
        request.SetHash(t_hash);
        request.SetBBSID(bbs_id);
        StartAccess(eAccessKind.eCommentDelete);
    }

    public void BBSReport(string hash,int bbs_id)
    {
        GrouPEventBBS_NW_Report request = (GrouPEventBBS_NW_Report)m_scrNetworkList[(int)eAccessKind.eReport];
        request.SetHash(hash);
        request.SetBBSID(bbs_id);
        StartAccess(eAccessKind.eReport);
    }

    /// <summary>
    /// The post reply includes the refreshed list, which the board manager redraws without a new
    /// fetch.
    /// </summary>
    public GroupEventBBSInfo GetCommentAfterInfo()
    {
        GroupEventBBS_NW_SendComment request = (GroupEventBBS_NW_SendComment)m_scrNetworkList[(int)eAccessKind.eSendComment];
        return request.GetInfo();
    }

    public GroupEventBBSInfo GetDeleteAfterInfo()
    {
        GroupEventBBS_NW_CommentDelete request = (GroupEventBBS_NW_CommentDelete)m_scrNetworkList[(int)eAccessKind.eCommentDelete];
        return request.GetInfo();
    }

    /// <summary>
    /// The report request is read only through its error code, message and resume, never through a
    /// page of posts.
    /// </summary>
    public int GetReportError()
    {
        GrouPEventBBS_NW_Report request = (GrouPEventBBS_NW_Report)m_scrNetworkList[(int)eAccessKind.eReport];
        return request.GetError();
    }

    public string GetReportErrorMessage()
    {
        GrouPEventBBS_NW_Report request = (GrouPEventBBS_NW_Report)m_scrNetworkList[(int)eAccessKind.eReport];
        return request.GetErrorMessage();
    }

    public string GetReportErrorResume()
    {
        GrouPEventBBS_NW_Report request = (GrouPEventBBS_NW_Report)m_scrNetworkList[(int)eAccessKind.eReport];
        return request.GetErrorResume();
    }
}
