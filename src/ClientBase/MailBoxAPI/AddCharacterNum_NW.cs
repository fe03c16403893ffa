/// <summary>
/// Sends the user page's add_character_max_suu request with the API version and aol id, and keeps
/// three counters from the reply. Analysis sets the reply as the object GetInt reads and passes
/// IS_ERROR to MailBox_NW_Manager. It then replaces the counters, which start at 10, 5 and 7, with
/// EXTEND_COUNT_1, EXTEND_COUNT_2 and EXTEND_AFTER_COUNT, read back through the three getters.
/// </summary>
public class AddCharacterNum_NW : Network_NW_Base
{
	private int				m_ext_1						= 10;	// 上限拡張回数 1000name
	private int 			m_ext_2						= 5;	// 上限拡張回数 Ameba
	private int 			m_member_num				= 7;	// メンバー数（拡張後）

	public int GetExt1()
	{
		return m_ext_1;
	}
	public int GetExt2()
	{
		return m_ext_2;
	}
	public int GetMemberNum()
	{
		return m_member_num;
	}

	protected override void InitNetwork() {}

	protected override void SetFormParam()
	{
		DebugPrint_Normal( "AddCharacterNum_NW : START" );
		base.AddField( "api_ver", "" + GameDefine.sc_iAPIVersion );
		base.AddField( "page", "user" );
		base.AddField( "func", "add_character_max_suu" );
		base.AddField( "aol_id", GameStateManager.GetAolId() );
	}

	protected override void Analysis( stReceivedApiData stData )
	{
		// 親のjsonObjectをセット
		SetMainJsonObj( stData.jsonApiData );
		int iISERROR			= 0;	// エラー番号
		iISERROR				= GetInt( "IS_ERROR" );
		m_ext_1					= GetInt( "EXTEND_COUNT_1" );
		m_ext_2					= GetInt( "EXTEND_COUNT_2" );
		m_member_num			= GetInt( "EXTEND_AFTER_COUNT" );
		// データ登録
		MailBox_NW_Manager.GetInst().SetErrorNum( iISERROR );
	}
		
}
