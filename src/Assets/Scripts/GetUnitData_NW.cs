/*
 * Fetches the player's units from the unit_list API and writes them into GameStateManager's global
 * arrays. For each unit it stores the name and the main-unit index, then reads five members from
 * fields CHSEQ_1 to CHSEQ_5 into g_UnitData[unit, member]. Each read goes through SetMainJsonObj,
 * which switches the object that the following GetInt and GetString calls read from, so each
 * switch must come before the reads for that level.
 */
using UnityEngine;

public class GetUnitData_NW : Network_NW_Base
{
	protected override void InitNetwork()
	{
		SetApiName("unit_list");
	}

	protected override void SetFormParam()
	{
		DebugPrint_Normal("GetUnitData_NW : START");
        AddField("api_ver", "" + GameDefine.sc_iAPIVersion);
        AddField("page", "unit");
        AddField("func", "unit_list");

		//必要な情報
		AddField("aol_id", GameStateManager.GetAolId());

	}
	
	protected override void Analysis( stReceivedApiData stData )
	{
		SetMainJsonObj(stData.jsonApiData);

		//ユニット情報取得
        JSONObject unit_list = stData.jsonApiData.GetField("LIST");
		// With no LIST, nothing is written and the previous globals stay in place.
		if(unit_list==null){return;}

		// COUNT is read from the top-level object, so this must happen before the loop switches to
		// the unit entries.
		int iUnitCount = GetInt("COUNT");

		//ユニットをもらっています
		for (int iUnitNum = 0; iUnitNum < iUnitCount; iUnitNum++) {
			JSONObject unit = unit_list[iUnitNum];
			SetMainJsonObj(unit);

			//ユニット名
			GameStateManager.g_unitName[iUnitNum]=GetString("UNIT_NAME");
			//メインユニットかどうか
			int flag=GetInt("IS_MAIN");
			// If several units are flagged as main, the last one wins; if none is flagged,
			// g_mainUnitNum is left unchanged.
			if(flag > 0){
				GameStateManager.g_mainUnitNum=iUnitNum;
			}

			//メンバー情報。一人ずつ
			for(int iMemNum=0;iMemNum<5;iMemNum++){
				// Member objects are taken from the unit entry itself. Booleans come from ints:
				// NEW_FLAG counts as true above 0, and the group flags only when exactly 1.
				JSONObject member= unit_list[iUnitNum].GetField("CHSEQ_"+(iMemNum+1));
				SetMainJsonObj(member);

				//オリジナルID
				GameStateManager.g_UnitData[iUnitNum,iMemNum].originalId=GetInt("CHARACTER_SEQ");
				//メンバーID
				GameStateManager.g_UnitData[iUnitNum,iMemNum].id=GetInt("MEMBER_ID");
				//バリエーションID
				GameStateManager.g_UnitData[iUnitNum,iMemNum].kind=GetInt("VARIATION_ID");
				//小物
				GameStateManager.g_UnitData[iUnitNum,iMemNum].accessory=GetInt("ACCESSORY_ID");
				//パフォーマンス
				GameStateManager.g_UnitData[iUnitNum,iMemNum].perf=GetInt("PERFORMANCE");
				//パフォーマンスMAX
				GameStateManager.g_UnitData[iUnitNum,iMemNum].perfMax=GetInt("PERFORMANCE_MAX");
				//メンタル
				GameStateManager.g_UnitData[iUnitNum,iMemNum].ment=GetInt("MENTAL");
				//メンタルMAX
				GameStateManager.g_UnitData[iUnitNum,iMemNum].mentMax=GetInt("MENTAL_MAX");
				//レアリティ
				GameStateManager.g_UnitData[iUnitNum,iMemNum].rarity=GetInt("RARITY");
				//属性
				GameStateManager.g_UnitData[iUnitNum,iMemNum].attr=GetInt("ATTRIBUTE");
				//進化回数
				GameStateManager.g_UnitData[iUnitNum,iMemNum].evoNum=GetInt("EVOL_COUNT");
				//miss用new情報
				GameStateManager.g_UnitData[iUnitNum,iMemNum].isNew=(GetInt("NEW_FLAG")>0)?true:false;
				//ブースト済みパフォーマンス
				GameStateManager.g_UnitData[iUnitNum,iMemNum].perfBoost=GetInt("PERFORMANCE_BOOST");
				//ブースト済みメンタル
				GameStateManager.g_UnitData[iUnitNum,iMemNum].mentBoost=GetInt("MENTAL_BOOST");
				//推しメン経験値
				GameStateManager.g_UnitData[iUnitNum,iMemNum].friendship=GetInt("FRIENDSHIP");
				//推しメン経験値MAX
				GameStateManager.g_UnitData[iUnitNum,iMemNum].friendshipMax=GetInt("FRIENDSHIP_MAX");
				//推しメンランク
				GameStateManager.g_UnitData[iUnitNum,iMemNum].friendshipRank=GetInt("FRIENDSHIP_RANK");
				//AKBフラグ
				GameStateManager.g_UnitData[iUnitNum,iMemNum].akbFlag=(GetInt("AKB_FLG")==1)?true:false;
				//SKEフラグ
				GameStateManager.g_UnitData[iUnitNum,iMemNum].skeFlag=(GetInt("SKE_FLG")==1)?true:false;
				//NMBフラグ
				GameStateManager.g_UnitData[iUnitNum,iMemNum].nmbFlag=(GetInt("NMB_FLG")==1)?true:false;
				//HKTフラグ
				GameStateManager.g_UnitData[iUnitNum,iMemNum].hktFlag=(GetInt("HKT_FLG")==1)?true:false;

			}
		}
	}

}
