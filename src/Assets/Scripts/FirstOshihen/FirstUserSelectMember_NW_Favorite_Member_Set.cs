/*
 * Registers a favorite member: SetMember stores the ID (0 until called), SetFormParam sends it
 * with the aol id and platform, and Analysis stops on an error status before taking the response
 * as the current JSON object.
 */
using UnityEngine;

public class FirstUserSelectMember_NW_Favorite_Member_Set : Network_NW_Base
{

	// Members

	private int m_memberId = 0;

	#region private functions

	protected override void InitNetwork()
	{
		SetApiName( "favorite_member_set" );
	}

	public void SetMember( int param )
	{
		m_memberId = param;
	}

	//送信するパラメータ
	protected override void SetFormParam()
	{
		AddField( "api_ver", GameDefine.sc_iAPIVersion + "");
		AddField( "page", "favorite" );
		AddField( "func", "favorite_member_set" );
		AddField( "aol_id", GameStateManager.GetAolId() );
		AddField( "member_id", m_memberId );
		AddField( "platform", GameDefine.GetPlatForm() );
	}

	// 受信パラメータ解析
	protected override void Analysis(stReceivedApiData stData)
	{
		if ( IsApiStatusError( stData.iApiStatus ) ) { return; }

		SetMainJsonObj( stData.jsonApiData );
	}

	#endregion
}
