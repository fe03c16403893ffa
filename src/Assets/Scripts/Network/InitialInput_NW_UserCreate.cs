/*
 * Creates a user on the server from a GUID and a selected group. It then stores the new AOL_ID and
 * writes the session id and session count from the reply into the global network info. SetParams
 * has to be called first so that the form carries the GUID and group.
 */
using UnityEngine;

/// <summary>
/// ユーザー作成処理
/// </summary>
public class InitialInput_NW_UserCreate : Network_NW_Base
{
	private string		m_SendGUID;
	private int			m_SendGroupID;

	private int			m_CreateAolId = -1;
	
	/// <summary>
	/// 作成したAOLIDを返す
	/// </summary>
	public int GetCreatedAolID()
	{
		return m_CreateAolId;
	}

	/// <summary>
	/// 引数のリクエストパラメータ
	/// </summary>
	public void SetParams( string guid, SELECTED_GROUP GroupID )
	{
		m_SendGUID = guid;
		// The SELECTED_GROUP value is stored as its integer and sent as group_id.
		m_SendGroupID = (int)GroupID;
	}
	
	/// <summary>
	/// ネットワークの初期情報
	/// </summary>
	protected override void InitNetwork()
	{
		SetApiName("user_create");
	}
	
	/// <summary>
	/// RequestParamの追加
	/// </summary>
	protected override void SetFormParam()
	{

		DebugPrint_Normal("InitialInput_NW_UserCreate : START");
		AddField("api_ver", "" + GameDefine.sc_iAPIVersion, false);
		AddField("page", "user", false);
		AddField("func", "user_create", false);
		AddField("guid", m_SendGUID, false);
		AddField("platform", GameDefine.GetPlatForm() );
		AddField("group_id", m_SendGroupID);

	}
	
	/// <summary>
	/// レスポンスを解析する
	/// </summary>
	protected override void Analysis(stReceivedApiData stData)
	{
		// On a status error neither the id nor the global session info is updated.
		if (IsApiStatusError(stData.iApiStatus))
		{
			return;
		}

		SetMainJsonObj(stData.jsonApiData);

		m_CreateAolId = GetInt( "AOL_ID" );

		// SID and SCNT replace the global session values here, so those values change only when a
		// reply is parsed successfully.
		System_GlobalValue.GetNetworkInfo().iSessionID = GetString( "SID" );
		System_GlobalValue.GetNetworkInfo().iSessionCount = GetInt( "SCNT" );

	}
}
