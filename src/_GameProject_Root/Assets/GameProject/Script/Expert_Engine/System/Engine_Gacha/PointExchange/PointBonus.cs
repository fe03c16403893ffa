/*
 * Parses the point bonus list from a server JSON reply and answers bonus percentages for each
 * spending place, where 100 means no bonus. AnalysisPointBonus must run first to fill
 * m_pointBonus. GetPointBonus scans that array, and GetAssumptionPoint scales a stone count by the
 * percentage it finds.
 */
using UnityEngine;
using CommonCalc;

/// <summary>
/// ポイント倍率
/// </summary>
public class PointBonusClass : Network_NW_Base
{
	/// <summary>
	/// ポイント交換ID
	/// </summary>
	public enum PointBonusPlace
	{
		None = -1,
		All = 0,
		Gacha,				//0001：ガチャ消費
		LPRecovery,			//0002：LP回復薬消費
		Continue,			//0003：コンティニュー	
		Expansion,			//0004：倉庫拡張
		SkillLesson,		//0005：スキルレッスン
		MemorialShop,		//0006：メモリアルショップ
	}
	
	/// <summary>
	/// ポイント倍率
	/// </summary>
	public struct PointBonus
	{
		public int 					m_getType;					//ポイント加算条件ID
		public int 					m_pointBonus;				//割合
	}
	
	public PointBonus[] m_pointBonus { get; private set; }	//ポイント倍率

	public PointBonusClass()
	{
	}

	public void AnalysisPointBonus( JSONObject stData )
	{
		JSONObject mPointNotice = stData.GetField("POINT_BONUS_NOTICE");

		// A missing notice or LIST gives an empty array rather than null, so every lookup falls
		// back to 100.
		if (Util_JSON.IsNull(mPointNotice) == true)
		{
			m_pointBonus = new PointBonus[0];
			return;
		}

		JSONObject stListBonus = mPointNotice.GetField("LIST");

		if(Util_JSON.IsNull(stListBonus) == false)
		{
			m_pointBonus = new PointBonus[stListBonus.Count];
			for (int cnt = 0; cnt < stListBonus.Count; cnt++)
			{
				// SetMainJsonObj points the base reader at the current list element, so GetInt
				// reads that entry's fields.
				SetMainJsonObj(stListBonus[cnt]);
				m_pointBonus[cnt].m_getType		= GetInt("GET_TYPE");
				m_pointBonus[cnt].m_pointBonus	= GetInt("POINT_BONUS");
			}
		}
		else
		{
			m_pointBonus = new PointBonus[0];
		}
	}

	public int GetPointBonus( PointBonusPlace place )
	{
		return GetPointBonus((int)place);
	}

	public int GetPointBonus( int index )
	{
		if (m_pointBonus == null)
		{
			return 100;
		}
		
		// The first entry whose type equals index or is All wins, so an All entry early in the
		// array overrides a later specific one.
		foreach( PointBonus bonus in m_pointBonus )
		{
			if( bonus.m_getType == index || bonus.m_getType == (int)PointBonusPlace.All )
			{
				return bonus.m_pointBonus;
			}
		}
		
		return 100;
	}

	public int GetAssumptionPoint( PointBonusPlace place, bool isOnlyCharge, int useStoneNum  )
	{
		int num = useStoneNum;
		
		if( !isOnlyCharge )
		{
			// Only stones beyond the free ones held are counted. For example, using 50 with 20
			// free gives 30, and a bonus of 150 then yields 30*150/100 = 45, with integer division
			// truncating.
			num = useStoneNum <= GameStateManager.g_freeStoneNum ? 0 : useStoneNum - GameStateManager.g_freeStoneNum;
		}
		
		int 	point		= GetPointBonus( place );
		int 	assumption	= num * point / 100;
		
		return assumption;
	}
}
