/*
 * Requests one page of the user's avatar list, with the page set by SetPageNo, and fills m_avatar
 * with page numbers, the current avatar id and the listed avatar ids.
 */
using UnityEngine;

public class MyPage_NW_GetAvatarList : Network_NW_Base {

	private AvatarInfo m_avatar;
	private int m_getPageNo;

	protected override void InitNetwork( ) {
		SetApiName("user_avatar_list");
	}
	
	public AvatarInfo GetAvatarList(){
		return m_avatar;
	}

	public void SetPageNo(int no){
		m_getPageNo = no;
	}

	protected override void SetFormParam( )	{
		AddField( "api_ver", string.Empty + GameDefine.sc_iAPIVersion );
		AddField( "page", "user" );
		AddField( "func", "user_avatar_list" );
		AddField( "aol_id", GameStateManager.GetAolId() );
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

		m_avatar.m_index = GetInt("PAGE");
		m_avatar.m_totalIndex =  GetInt("PAGE_MAX");
		m_avatar.m_myAvatarId = GetInt("AVATAR_ID");

		int count = GetInt("COUNT");
		m_avatar.m_count = count;
		// With COUNT 0 the id array is not replaced and keeps what an earlier response left; with
		// COUNT 3 a new 3-element array is filled from LIST[0] to LIST[2].
		if (count > 0)
		{
			m_avatar.m_avatarId = new int[count];
			JSONObject tmpJson = stData.jsonApiData.GetField("LIST");
			for(int i = 0 ; i < count ; ++i)
			{
				// Re-pointing the main JSON object at each LIST element makes GetInt read
				// AVATAR_ID from that element, not from the top level.
				SetMainJsonObj(tmpJson[i]);
				m_avatar.m_avatarId[i] = GetInt("AVATAR_ID");

			}
		}
	}
}
