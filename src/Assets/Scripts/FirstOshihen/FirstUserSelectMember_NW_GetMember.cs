/*
 * Fetches the selectable members for the current aol id and selected group and parses two lists
 * from the response, LIST into m_list and LIST2 into m_subMemberlist. FirstOshihenManager builds
 * its scroll items from m_list, so the order of entries there becomes each item's index.
 */
using UnityEngine;

public class FirstUserSelectMember_NW_GetMember : Network_NW_Base
{
	
	// Members
	
	private UnitParameter[]		m_list;
	/// <summary>
	/// Sized by the same COUNT as m_list; LIST2 is indexed from 0 to COUNT - 1.
	/// </summary>
	private UnitParameter[]		m_subMemberlist;
	
	#region public functions
	
	public UnitParameter[] GetMemberList()
	{
		return m_list;
	}

	public UnitParameter[] GetSubMemberList()
	{
		return m_subMemberlist;
	}

	#endregion
	
	#region private functions
	
	protected override void InitNetwork()
	{
		SetApiName( "user_select_member_list" );
	}
	
	//送信するパラメータ
	protected override void SetFormParam()
	{
		AddField( "api_ver", GameDefine.sc_iAPIVersion + "");
		AddField( "aol_id", GameStateManager.GetAolId() );
		AddField( "page", "user" );
		AddField( "func", "user_select_member_list" );
		// The group chosen earlier, kept in GameStateManager.g_selectedGroup, is sent as text.
		AddField( "group_id", GameStateManager.g_selectedGroup + "" );
	}
	
	protected override void Analysis(stReceivedApiData stData)
	{
		SetMainJsonObj( stData.jsonApiData );
		
		JSONObject jsonMemberlist = stData.jsonApiData.GetField("LIST");
		// A missing LIST leaves both lists at their previous values, null before the first parse.
		if ( jsonMemberlist == null )
		{
			return;
		}
		
		// COUNT is kept in count because after the first loop the current object is the last LIST
		// entry, yet the LIST2 loop still needs it.
		int count = GetInt("COUNT");
		m_list = new UnitParameter[count];
		for( int i=0; i<count; ++i )
		{
			// Each entry is filled in a local object and stored in the array only after all its
			// fields are read.
			UnitParameter workUnitParameter = new UnitParameter();
			SetMainJsonObj( jsonMemberlist[i] );

			workUnitParameter.originalId = GetInt("CHARACTER_SEQ");
			workUnitParameter.id = GetInt("MEMBER_ID");
			workUnitParameter.kind = GetInt("VARIATION_ID");
			workUnitParameter.accessory = GetInt("ACCESSORY_ID");
			workUnitParameter.growth_average = GetInt("GROWTH_AVERAGE");
			workUnitParameter.attr  = GetInt("ATTRIBUTE");
			workUnitParameter.perf  = GetInt("PERFORMANCE");
			workUnitParameter.ment  = GetInt("MENTAL");
			// Lock and each group flag are true only when the field is exactly 1.
			workUnitParameter.isLock = ( GetInt("LOCKED") == 1 );
			workUnitParameter.rarity = GetInt("RARITY");
			workUnitParameter.uniqSkilID = GetInt("SKILL_NAME");
			workUnitParameter.skillEffect = GetInt("SKILL_EFFECT");
			workUnitParameter.skillTrigger = GetInt("SKILL_TRIGGER");
			workUnitParameter.attr = GetInt("ATTRIBUTE");
			workUnitParameter.evoNum = GetInt("EVOL_COUNT");
			workUnitParameter.akbFlag = ( GetInt("AKB_FLG") != 1 ? false : true );
			workUnitParameter.skeFlag = ( GetInt("SKE_FLG") != 1 ? false : true );
			workUnitParameter.nmbFlag = ( GetInt("NMB_FLG") != 1 ? false : true );
			workUnitParameter.hktFlag = ( GetInt("HKT_FLG") != 1 ? false : true );
			m_list[i] = workUnitParameter;
		}

		JSONObject jsonSubMemberlist = stData.jsonApiData.GetField("LIST2");
		// A missing LIST2 keeps the previous sub list even though m_list has already been
		// replaced.
		if ( jsonSubMemberlist == null )
		{
			return;
		}

		m_subMemberlist = new UnitParameter[count];
		for( int i=0; i<count; ++i )
		{
			UnitParameter workUnitParameter = new UnitParameter();
			SetMainJsonObj( jsonSubMemberlist[i] );
			
			workUnitParameter.originalId = GetInt("CHARACTER_SEQ");
			workUnitParameter.id = GetInt("MEMBER_ID");
			workUnitParameter.kind = GetInt("VARIATION_ID");
			workUnitParameter.accessory = GetInt("ACCESSORY_ID");
			workUnitParameter.growth_average = GetInt("GROWTH_AVERAGE");
			workUnitParameter.attr  = GetInt("ATTRIBUTE");
			workUnitParameter.perf  = GetInt("PERFORMANCE");
			workUnitParameter.ment  = GetInt("MENTAL");
			workUnitParameter.isLock = ( GetInt("LOCKED") == 1 );
			workUnitParameter.rarity = GetInt("RARITY");
			workUnitParameter.uniqSkilID = GetInt("SKILL_NAME");
			workUnitParameter.skillEffect = GetInt("SKILL_EFFECT");
			workUnitParameter.skillTrigger = GetInt("SKILL_TRIGGER");
			workUnitParameter.attr = GetInt("ATTRIBUTE");
			workUnitParameter.evoNum = GetInt("EVOL_COUNT");
			workUnitParameter.akbFlag = ( GetInt("AKB_FLG") != 1 ? false : true );
			workUnitParameter.skeFlag = ( GetInt("SKE_FLG") != 1 ? false : true );
			workUnitParameter.nmbFlag = ( GetInt("NMB_FLG") != 1 ? false : true );
			workUnitParameter.hktFlag = ( GetInt("HKT_FLG") != 1 ? false : true );
			m_subMemberlist[i] = workUnitParameter;
		}


	}
	
	#endregion
}
