/*
 * Three request classes for the memorial shop share the Network_NW_Base flow. InitNetwork names
 * the API, SetFormParam posts the common fields plus selection values read from Shop_NW_Manager,
 * and Analysis copies the JSON reply into public fields. Exchange posts the chosen member,
 * variation and accessory and builds a UnitParameter for the received member. MemberList returns
 * the members of a category with their rarities, and VariationList returns one page of variations
 * for a member and rarity along with MAX_PAGE. The selection values are read when the form is
 * built, so they have to hold the intended choice at that moment.
 */
using UnityEngine;

public class MemorialShop_NW_Exchange : Network_NW_Base
{
	/// <summary>
	/// Built fresh by each Analysis call and holds the member granted by the exchange.
	/// </summary>
	public UnitParameter m_param = new UnitParameter();
	/// <summary>
	/// Set from RESULT only on a successful status, so an error reply leaves the value from the
	/// previous call in place.
	/// </summary>
	public int m_result;
	
	protected override void	InitNetwork()
	{
		SetApiName( "shop_member_exchange" );
	}

	protected override void	SetFormParam()
	{
		DebugPrint_Normal("MemorialShop_NW_Exchange : START");
		AddField("api_ver", string.Empty + GameDefine.sc_iAPIVersion, false);
		AddField("page", "shop", false);
		AddField("func", "shop_member_exchange", false);
		AddField("platform", GameDefine.GetPlatForm());
		AddField("aol_id", GameStateManager.GetAolId());
		AddField("category_id", Shop_NW_Manager.GetInst().GetCategoryId());
		AddField("member_id", Shop_NW_Manager.GetInst().GetMemberId());
		AddField("variation_id", Shop_NW_Manager.GetInst().GetVariationId());
		AddField("accessory_id", Shop_NW_Manager.GetInst().GetAccessoryId());
	}

	protected override	void	Analysis( stReceivedApiData stData )
	{
		// Replaced before the status check, so after an error reply m_param is a default
		// UnitParameter rather than the previous member.
		m_param = new UnitParameter();

		if( true == IsApiStatusError( stData.iApiStatus ) ){
			return;
		}
		
		// "RESULT"						: 1, 
		// "PERFORMANCE"				: 1,
		// "PERFORMANCE_MAX"			: 1,
		// "MENTAL"						: 1,
		// "MENTAL_MAX"					: 1,
		// "MEMBER_ID"					: 1,
		// "SKILL_NAME"					: 1,
		// "SKILL_EFFECT"				: 1,
		// "SKILL_TRIGGER"				: 1,
		// "EVOL_COUNT"					: 1,
		// "GROWTH_AVERAGE"				: 1
		// "AKB_FLG"					: 1,
		// "SKE_FLG"					: 1,
		// "NMB_FLG"					: 1,
		// "HKT_FLG"					: 1,
		
		//	共通データのセット.
		SetMainJsonObj( stData.jsonApiData );
		// The keys below are read from the top-level reply that was just handed to SetMainJsonObj.
		m_result				= GetInt( "RESULT" );

		//取得のメンバーParamをセット
		m_param.name				= SystemGlobalText.Instance.GetText( SystemGlobalText.TextType.MEMBER, Shop_NW_Manager.GetInst().GetMemberId() );
		m_param.perf				= GetInt( "PERFORMANCE" );
		m_param.perfMax				= GetInt( "PERFORMANCE_MAX" );
		m_param.ment				= GetInt( "MENTAL" );
		m_param.mentMax				= GetInt( "MENTAL_MAX" );
		// An exchanged member starts unlocked and outside any unit, whatever the reply holds.
		m_param.isLock				= false;
		m_param.isUnit				= false;
		m_param.uniqSkilID			= GetInt( "SKILL_NAME" );
		m_param.skillEffect			= GetInt( "SKILL_EFFECT" );
		m_param.skillTrigger		= GetInt( "SKILL_TRIGGER" );
		m_param.evoNum				= GetInt( "EVOL_COUNT" );
		m_param.growth_average		= GetInt( "GROWTH_AVERAGE" );
		// Each group flag is true only when the value is exactly 1, so 0 or any other number gives
		// false.
		m_param.akbFlag				= ( 1 == GetInt( "AKB_FLG" ) ) ? true : false;
		m_param.skeFlag				= ( 1 == GetInt( "SKE_FLG" ) ) ? true : false;
		m_param.nmbFlag				= ( 1 == GetInt( "NMB_FLG" ) ) ? true : false;
		m_param.hktFlag				= ( 1 == GetInt( "HKT_FLG" ) ) ? true : false;
	}

}

public class MemorialShop_NW_MemberList : Network_NW_Base
{
	public MemorialMemberData[]	m_memberList;
	public int					m_result;
	protected override void	InitNetwork()
	{
		SetApiName( "shop_member_list" );
	}

	protected override void	SetFormParam()
	{
		DebugPrint_Normal("MemorialShop_NW_MemberList : START");
		AddField("api_ver", string.Empty + GameDefine.sc_iAPIVersion, false);
		AddField("page", "shop", false);
		AddField("func", "shop_member_list", false);
		AddField("platform", GameDefine.GetPlatForm());
		AddField("aol_id", GameStateManager.GetAolId());
		AddField("category_id", Shop_NW_Manager.GetInst().GetCategoryId());
	}

	protected override	void	Analysis( stReceivedApiData stData )
	{
		//{
		//--	"LIST" :
		//		[
		//			{
		//				"MEMBER_ID"		  : member_id,
		//				"PHOTO_ID"		  : photo_id,
		//				"RARITY_LIST":
		//				[
		//					{ 
		//						"RARITY"				: rarity,
		//					},
		//					{ 
		//						"RARITY"				: rarity,
		//					},
		//				],
		//			},
		//			{
		//				"MEMBER_ID"		  : member_id,
		//				"PHOTO_ID"		  : photo_id,
		//				"RARITY_LIST":
		//				[
		//					{ 
		//						"RARITY"				: rarity, (同一メンバーのデータは重複しないものとする）
		//					},
		//					{ 
		//						"RARITY"				: rarity,
		//					},
		//				],
		//			},
		//		],
		//}
		if( true == IsApiStatusError( stData.iApiStatus ) ){
			return;
		}
		
		//	共通データのセット.
		SetMainJsonObj( stData.jsonApiData );
		m_result                = GetInt( "RESULT" );

		// LIST is taken straight from the reply rather than through SetMainJsonObj. When it is
		// null, m_memberList is not reassigned and keeps its earlier array.
		JSONObject memberDataList = stData.jsonApiData.GetField( "LIST" );
		if( false == Util_JSON.IsNull( memberDataList ) )
		{
			m_memberList = new MemorialMemberData[memberDataList.Count];
			for( int i = 0; i < memberDataList.Count; ++i )
			{
				// Each entry is set as the main object before its reads, so MEMBER_ID and PHOTO_ID
				// come from that entry. The inner loop then moves the main object to each rarity
				// entry in turn.
				SetMainJsonObj( memberDataList[i] );
				m_memberList[i].m_memberId = GetInt( "MEMBER_ID" );
				m_memberList[i].m_photoId  = GetInt( "PHOTO_ID" );
				JSONObject variationDataList = memberDataList[i].GetField( "RARITY_LIST" );
				// One slot per RARITY_LIST entry, in reply order, so two entries give an array of
				// length 2.
				m_memberList[i].m_rarityList = new int[variationDataList.Count];
				for( int j = 0; j < variationDataList.Count; ++j )
				{
					SetMainJsonObj( variationDataList[j] );
					m_memberList[i].m_rarityList[j] = GetInt( "RARITY" );
				}
			}
		}
		
	}

}

public class MemorialShop_NW_VariationList : Network_NW_Base
{
	public MemorialVariationData[]	m_variationList;
	/// <summary>
	/// Total page count, read from MAX_PAGE.
	/// </summary>
	public int					m_maxPage;
	public int					m_result;
	/// <summary>
	/// Filled by AnalysisResPlugin from the point bonus data that comes with the reply.
	/// </summary>
	public	PointBonusClass		m_pointBonus = new PointBonusClass();
	
	protected override void	InitNetwork()
	{
		SetApiName( "shop_member_variation_list" );
	}

	protected override void	SetFormParam()
	{
		DebugPrint_Normal("MemorialShop_NW_VariationList : START");
		AddField("api_ver", string.Empty + GameDefine.sc_iAPIVersion, false);
		AddField("page", "shop", false);
		AddField("func", "shop_member_variation_list", false);
		AddField("platform", GameDefine.GetPlatForm());
		AddField("aol_id", GameStateManager.GetAolId());
		AddField("category_id", Shop_NW_Manager.GetInst().GetCategoryId());
		AddField("member_id", Shop_NW_Manager.GetInst().GetMemberId());
		AddField("rarity", Shop_NW_Manager.GetInst().GetRarity());
		// page_id selects which slice of the variation list the reply returns.
		AddField("page_id", Shop_NW_Manager.GetInst().GetPage());
	}

	protected override	void	Analysis( stReceivedApiData stData )
	{
		if( true == IsApiStatusError( stData.iApiStatus ) ){
			return;
		}
		
		//	共通データのセット.
		SetMainJsonObj( stData.jsonApiData );
		m_maxPage				= GetInt( "MAX_PAGE" );
		m_result				= GetInt( "RESULT" );

		// As with the member list, a null LIST leaves m_variationList unchanged from the previous
		// reply.
		JSONObject variationDataList = stData.jsonApiData.GetField( "LIST" );
		if( false == Util_JSON.IsNull( variationDataList ) )
		{
			m_variationList = new MemorialVariationData[variationDataList.Count];
			for( int i=0; i<variationDataList.Count; ++i )
			{
				SetMainJsonObj( variationDataList[i] );
				m_variationList[i].m_variationId = GetInt( "VARIATION_ID" );
				m_variationList[i].m_accessoryId = GetInt( "ACCESSORY_ID" );
				m_variationList[i].m_attribute	 = GetInt( "ATTRIBUTE" );
				m_variationList[i].m_isGet		 = GetInt( "IS_GET" );
				// Primary and secondary currency id and quantity are stored side by side, so each
				// variation records two currency-and-amount pairs.
				m_variationList[i].m_currencyId	 = GetInt( "PRIMARY_CURRENCY_ID" );
				m_variationList[i].m_quantity	 = GetInt( "PRIMARY_QUANTITY" );
				m_variationList[i].m_SecondaryCurrencyId = GetInt( "SECONDARY_CURRENCY_ID" );
				m_variationList[i].m_SecondaryQuantity	 = GetInt( "SECONDARY_QUANTITY" );
			}
		}
		
	}
	
	// 通信プラグイナブル処理でResを解析する処理
	protected override void AnalysisResPlugin( JSONObject stJsonObject )
	{
		// Point bonus parsing is handed to PointBonusClass, which reads it from the JSON passed
		// in.
		m_pointBonus.AnalysisPointBonus( stJsonObject );
	}
}
