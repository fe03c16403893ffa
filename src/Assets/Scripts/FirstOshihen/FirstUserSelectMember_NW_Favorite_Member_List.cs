/*
 * Fetches the favorite member list for the current aol id and turns it into UnitParameter entries,
 * which GetMemberList returns.
 */
using UnityEngine;

public class FirstUserSelectMember_NW_Favorite_Member_List : Network_NW_Base
{

	// members

	private UnitParameter[]		m_list;

	#region public functions

	public UnitParameter[] GetMemberList()
	{
		return m_list;
	}

	#endregion

	#region private functions

	protected override void InitNetwork()
	{
		SetApiName( "favorite_member_list" );
	}

	//送信するパラメータ
	protected override void SetFormParam()
	{
		AddField( "api_ver", GameDefine.sc_iAPIVersion + "");
		AddField( "aol_id", GameStateManager.GetAolId() );
		AddField( "page", "favorite" );
		AddField( "func", "favorite_member_list" );
	}
	// 受信パラメータ解析
	protected override void Analysis(stReceivedApiData stData)
	{
		SetMainJsonObj( stData.jsonApiData );

		// Without LIST the method returns and m_list keeps its earlier value, which is null before
		// the first successful parse.
		JSONObject jsonMemberlist =  stData.jsonApiData.GetField("LIST");
		if ( jsonMemberlist == null )
		{
			return;
		}

		// COUNT is read while the whole response is the current object, before the loop switches
		// the current object to each LIST entry.
		int count = GetInt("COUNT");

		JSONObject jsonCharaMap = stData.jsonApiData.GetField("CHARACTER");

		m_list = new UnitParameter[count];
		for( int i=0; i<count; ++i )
		{
			m_list[i] = new UnitParameter();

			SetMainJsonObj( jsonMemberlist[i] );

			m_list[i].id = GetInt("MEMBER_ID");
			m_list[i].attr  = GetInt("ATTRIBUTE");
			m_list[i].perf  = GetInt("PERFORMANCE");
			m_list[i].ment  = GetInt("MENTAL");
			m_list[i].rarity = GetInt("RARITY");
			m_list[i].uniqSkilID = GetInt("SKILL_NAME");
			m_list[i].skillEffect = GetInt("SKILL_EFFECT");
			m_list[i].skillTrigger = GetInt("SKILL_TRIGGER");
			m_list[i].attr = GetInt("ATTRIBUTE");
			m_list[i].evoNum = GetInt("EVOL_COUNT");

			// Appearance fields and group flags come from the single CHARACTER object, so every
			// entry gets the same values, and its RARITY overwrites the one read from the LIST
			// entry.
			SetMainJsonObj( jsonCharaMap );
			
			m_list[i].kind = GetInt("VARIATION_ID");
			m_list[i].accessory = GetInt("ACCESSORY_ID");
			m_list[i].rarity = GetInt("RARITY");
			// Each flag is true only for exactly 1; any other number gives false.
			m_list[i].akbFlag = ( GetInt("AKB_FLG") != 1 ? false : true );
			m_list[i].skeFlag = ( GetInt("SKE_FLG") != 1 ? false : true );
			m_list[i].nmbFlag = ( GetInt("NMB_FLG") != 1 ? false : true );
			m_list[i].hktFlag = ( GetInt("HKT_FLG") != 1 ? false : true );
		}
	}

	#endregion
}
