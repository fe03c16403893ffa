/*
 * Requests one page of profile comments for the user set by SetAOLID and stores the page info and
 * comments in m_commentList.
 */
using UnityEngine;

public class MyPage_NW_GetCommentList : Network_NW_Base {

	private CommentList m_commentList;
	private int m_getProfID;
	private int m_getPageNo;

	protected override void InitNetwork( ) {
		SetApiName("user_profilecomment_list");
	}
	
	public CommentList GetCommentList(){
		return m_commentList;
	}

	/// <summary>
	/// The id given here is sent as friend_id, while aol_id always carries the value
	/// GameStateManager.GetAolId returns.
	/// </summary>
	public void SetAOLID(int id){
		m_getProfID = id;
	}

	public void SetPageNo(int no){
		m_getPageNo = no;
	}

	protected override void SetFormParam( )	{
		AddField( "api_ver", string.Empty + GameDefine.sc_iAPIVersion );
		AddField( "page", "user" );
		AddField( "func", "user_profilecomment_list" );
		AddField( "aol_id", GameStateManager.GetAolId() );
		AddField( "friend_id", m_getProfID );
		AddField( "page_no", m_getPageNo );
		AddField ("platform", GameDefine.GetPlatForm ());
	}
	
	protected override void Analysis( stReceivedApiData stData )
	{
		if (IsApiStatusError (stData.iApiStatus)) {
						// エラーが発生した場合は、解析しない
			return;
				}

		SetMainJsonObj(stData.jsonApiData);

		m_commentList.m_index = GetInt("PAGE");
		m_commentList.m_totalIndex =  GetInt("PAGE_MAX");

		int count = GetInt("COUNT");
		m_commentList.m_count = count;
		// COUNT sets how many LIST entries are read; the main JSON object is re-pointed to each
		// entry so the four fields come from it, and a COUNT of 0 leaves the previous array in
		// place.
		if (count > 0)
		{
			m_commentList.m_comment = new CommentItem[count];
			JSONObject tmpJson = stData.jsonApiData.GetField("LIST");
			for(int i = 0 ; i < count ; ++i)
			{
				SetMainJsonObj(tmpJson[i]);
				m_commentList.m_comment[i].m_aolId = GetInt("AOL_ID");
				m_commentList.m_comment[i].m_name = GetString("HANDLE_NAME");
				m_commentList.m_comment[i].m_avatarId = GetInt ("AVATAR_ID");
				m_commentList.m_comment[i].m_comment = GetString("COMMENT");
			}
		}
	}
}
