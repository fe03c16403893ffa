/*
 * Single access point for the two box gacha requests. Awake stores the instance and sets the step
 * to eInit. Each Request method hands the matching request object to SetAccessDelegate through
 * StartAccess. The request objects live in m_scrNetworkList, indexed by the eAccessKind value, so
 * the enum values must stay equal to the array positions. The Get methods read their results from
 * the material-list request object, so they return whatever that object parsed last.
 */
using UnityEngine;

/// <summary>
/// BoxDass情報のサーバーを窓口
/// </summary>
public class BoxSelneza_NW_Manager : Network_NW_ManagerBase
{
	/// <summary>
	/// アクセス内容列挙型
	/// </summary>
	public enum eAccessKind
	{
		eBoxSelnezaMaterialList = 0,		// 排出対象キャラクター一覧
		eBoxSelnezaLineupSet	 = 1,		// ラインナップ設定
	};

	private static BoxSelneza_NW_Manager
		g_srcInst = null;
	private eAccessKind
		m_eAccessKind_Now;

	/// <summary>
	/// Order matters here: index 0 is the material list and index 1 is the lineup set, matching
	/// eAccessKind. Reordering this array breaks the casts in the Request and Get methods.
	/// </summary>
	private	Network_NW_Base[]	m_scrNetworkList = new Network_NW_Base[]
	{
		new BoxSelneza_NW_MaterialList(),
		new BoxSelneza_NW_LineupSet()
	};

	/// <summary>
	/// 起動時の初期化
	/// </summary>
	public void Awake()
	{
		// GetInst returns whichever instance woke last. Before any Awake has run, it returns null.
		g_srcInst = this;
		InitAccess();
	}

	/// <summary>
	/// インスタンス取得
	/// </summary>
	/// <returns></returns>
	public static BoxSelneza_NW_Manager GetInst()
	{
		return g_srcInst;
	}
	
	/// <summary>
	/// 初期化
	/// </summary>
	private void InitAccess()
	{
		m_eAccessStep = eAccessStep.eInit;
	}

	/// <summary>
	/// 通信開始
	/// </summary>
	public void StartAccess( eAccessKind eKind )
	{
		m_eAccessStep = eAccessStep.eAccess;
		m_eAccessKind_Now = eKind;
		// Both known kinds pick the request object at the enum's index. Any other value ends the
		// step as eEnd_Error without setting a delegate.
		switch(m_eAccessKind_Now)
		{
			// 排出対象キャラクター一覧
		case eAccessKind.eBoxSelnezaMaterialList:
			SetAccessDelegate(m_scrNetworkList[(int)m_eAccessKind_Now]);
			break;
		case eAccessKind.eBoxSelnezaLineupSet:
			SetAccessDelegate(m_scrNetworkList[(int)m_eAccessKind_Now]);
			break;
		default:
			m_eAccessStep = eAccessStep.eEnd_Error;
			break;
		}
	}

	/// <summary>
	/// BOXダス対象キャラクター一覧情報リクエスト
	/// </summary>
	public void RequestBoxSelnezaMaterialList()
	{
		StartAccess(eAccessKind.eBoxSelnezaMaterialList);
	}

	/// <summary>
	/// キャラクター並び替え情報リクエスト
	/// </summary>
	public void RequestBoxSelnezaLineupSet( int[] member, BoxSelnezaVariationData[] variation )
	{
		// The member and variation selection is stored on the lineup request object before
		// StartAccess. It must be in place before the access starts.
		BoxSelneza_NW_LineupSet lineupSet = (BoxSelneza_NW_LineupSet)m_scrNetworkList[(int)eAccessKind.eBoxSelnezaLineupSet];
		lineupSet.m_selectMember = member;
		lineupSet.m_selectVariation = variation;
		StartAccess(eAccessKind.eBoxSelnezaLineupSet);
	}

	/// <summary>
	/// ボックスダスリスト取得
	/// </summary>
	public BoxSelnezaMemberData[] GetBoxSelnezaMemberList()
	{
		BoxSelneza_NW_MaterialList materialList = (BoxSelneza_NW_MaterialList)m_scrNetworkList[(int)eAccessKind.eBoxSelnezaMaterialList];
		return materialList.m_memberList;
	}

	/// <summary>
	/// 選択キャラ数を取得
	/// </summary>
	public int GetBoxSelnezaMemberNum()
	{
		BoxSelneza_NW_MaterialList materialList = (BoxSelneza_NW_MaterialList)m_scrNetworkList[(int)eAccessKind.eBoxSelnezaMaterialList];
		return materialList.m_memberSelectNum;
	}

	/// <summary>
	/// ボックスダスのバリエーションリストを取得
	/// </summary>
	/// <returns></returns>
	public BoxSelnezaVariationInfo[] GetBoxSelnezaSelectVariationList()
	{
		BoxSelneza_NW_MaterialList materialList = (BoxSelneza_NW_MaterialList)m_scrNetworkList[(int)eAccessKind.eBoxSelnezaMaterialList];
		return materialList.m_variationInfo;
	}

	/// <summary>
	/// ボックスダスの初期バリエーションを取得
	/// </summary>
	/// <returns></returns>
	public InitVariationInfo GetInitVariation()
	{
		BoxSelneza_NW_MaterialList materialList = (BoxSelneza_NW_MaterialList)m_scrNetworkList[(int)eAccessKind.eBoxSelnezaMaterialList];
		return materialList.m_initVariationInfo;
	}
} // public class BoxSelneza_NW_Manager
