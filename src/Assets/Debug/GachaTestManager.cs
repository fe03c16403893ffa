/*
 * Runs a debug gacha draw test that keeps buying draws from the server until the stone count falls
 * below the price, then writes a CSV tally of what came out. Update drives a state machine: text
 * loading, then a login started by OnLogin, then fetching the gacha list and building one plate
 * per entry, then a wait state. A plate calls PurchaseStart, which is accepted only in the wait
 * state. Every state shares m_iSubStep, so each one resets it to 0 before handing over to the
 * next.
 */
using UnityEngine;
using System.Text;
using System;
using System.Collections.Generic;

public class GachaTestManager : MonoBehaviour 
{

	public GameObject m_goAOLPrefab;

	public GameObject m_goListPrefab;

	public GameObject m_goShopPrefab;

	public UILabel m_sAOLIDText;

	public UILabel m_sMoneyText;

	public UIGrid m_goGrid;

	public GameObject m_goPlateTemplate;

	/// <summary>
	/// Update handles only the text, login, list and purchase steps, so eWAIT and eNONE do nothing
	/// per frame until a button changes the step.
	/// </summary>
	enum EStep
	{
		eTEXT,
		eLOGIN,

		eGETLIST,

		eWAIT,

		ePURCHASE,

		eNONE
	}

	/// <summary>
	/// One row of the report: a distinct unit and how many times it was drawn.
	/// </summary>
	struct DrawInfo
	{
		public UnitParameter sUnit;
		public int iCount;
	};

	/// <summary>
	/// Accumulates draws across every repeat of one purchase run and is cleared only when the
	/// report is written.
	/// </summary>
	private List<DrawInfo> m_vDrawList = new List<DrawInfo>();				// 出力用

	private EStep m_eStep = EStep.eTEXT;
	private int m_iSubStep;

	private EGachaType m_eGachaType;

	private int m_iGachaID;

	private int m_iStone;

	private int m_iCount;

	private float m_fWait;

	/// <summary>
	/// Shows the saved aolId from PlayerPrefs, if there is one, before any login happens.
	/// </summary>
	void Start () 
	{
		if( PlayerPrefs.HasKey( "aolId" ) )
		{
			m_sAOLIDText.text = PlayerPrefs.GetInt( "aolId" ).ToString();
		}
	}

	public void OnLogin()
	{
		m_eStep = EStep.eLOGIN;
	}

	public void OnShopButton()
	{
		Instantiate( m_goShopPrefab );
	}

	void Update () 
	{
		switch( m_eStep )
		{
		case EStep.eTEXT:
			LoadText();
			break;

		case EStep.eLOGIN:
			Login();
			break;

		case EStep.eGETLIST:
			GetList();
			break;

		case EStep.ePURCHASE:
			Purchase();
			break;
		}
	}

	/// <summary>
	/// Requests the start text, then polls until it has loaded and shows the AOL prefab, leaving
	/// the step at eNONE until OnLogin is pressed.
	/// </summary>
	void LoadText()
	{
		switch( m_iSubStep )
		{
		case 0:
			SystemGlobalText.Instance.SetStartText();
			m_iSubStep++;
			break;

		case 1:
			if( SystemGlobalText.Instance.IsEnd() )
			{
				m_iSubStep = 0;
				m_eStep = EStep.eNONE;
				m_goAOLPrefab.SetActive( true );
			}
			break;
		}
	}

	/// <summary>
	/// Requests the gacha list, waits for the access to end, and only then builds the plates, so
	/// the list data is in place before CreateList reads it.
	/// </summary>
	void GetList()
	{
		switch( m_iSubStep )
		{
		case 0:
			GachaMenu_NW_Manager.GetInst().RequestGachaListAPI( 0 );
			m_iSubStep++;
			break;

		case 1:
			if( GachaMenu_NW_Manager.GetInst().IsAccessEnd() )
			{
				m_iSubStep = 0;
				m_eStep = EStep.eWAIT;
				m_goListPrefab.SetActive( true );
				CreateList();
			}
			break;
		}
	}

	private void CreateList()
	{

// With an empty list, no plates are created and the grid is not repositioned.
if( GachaMenu_NW_Manager.GetInst().GetSelnezaPageInfoList().Count <= 0 )
{
	return;
}
List<stGachaPageInfo> info = GachaMenu_NW_Manager.GetInst().GetSelnezaPageInfoList();
for ( int iCnt = 0; iCnt < GachaMenu_NW_Manager.GetInst().GetSelnezaPageInfoList().Count; ++iCnt )
		{
			GameObject instance = Instantiate( m_goPlateTemplate ) as GameObject;

			instance.transform.parent = this.m_goGrid.transform;
			instance.transform.localScale = Vector3.one;
			instance.SetActive( true );
			GachaTestPlate plate = instance.GetComponent<GachaTestPlate>();
plate.Init( info[ iCnt ] );

AttachAssetBundleTexture attachAssetBundleTexture;
UITexture uiTexture;

stGachaPageInfo m_sInfo = info[ iCnt ];
// A banner texture is attached only when the entry has a banner URL, so plates without one keep
// their default texture.
if( !string.IsNullOrEmpty( m_sInfo.m_bannerURL ) )
{
	attachAssetBundleTexture = instance.AddComponent<AttachAssetBundleTexture>();
	uiTexture = instance.GetComponentInChildren<UITexture>();
	attachAssetBundleTexture.SetInfo( uiTexture, info[ iCnt ].m_bannerURL, true );

}
		}
		// Reposition runs after every plate has been parented, so the grid lays them all out in
		// one pass.
		m_goGrid.Reposition();
	}

	/// <summary>
	/// After the login access ends, the stone count from GameStateManager is shown and the flow
	/// moves on to fetching the list.
	/// </summary>
	void Login()
	{
		switch( m_iSubStep )
		{
		case 0:
			Title_NW_Manager.GetInst().RequestLogin();
			m_iSubStep++;
			break;

		case 1:
			if( Title_NW_Manager.GetInst().IsAccessEnd() )
			{
				m_sMoneyText.text = GameStateManager.g_stoneNum.ToString();
				m_iSubStep = 0;
				m_eStep = EStep.eGETLIST;
			}
			break;
		}
	}

	/// <summary>
	/// Sub-steps loop: 0 sends a draw, 1 waits and tallies the result, 2 checks the stones, and 3
	/// waits half a second before looping back to 0.
	/// </summary>
	void Purchase()
	{
		switch( m_iSubStep )
		{
		case 0:
			// 送信
			Selneza_NW_Manager.GetInst().SelnezaAPI( m_eGachaType );
			m_iSubStep++;
			break;

		case 1:
			if( Selneza_NW_Manager.GetInst().IsAccessEnd() )
			{
				// 受け取った情報から出力
				UnitParameter[] list = Selneza_NW_Manager.GetInst().GetSelnezaCharacterList();
				for( int i = 0; i < list.Length; ++i )
				{
					bool bFound = false;
					for( int j = 0; j < m_vDrawList.Count; ++j )
					{
						// Units count as the same only when id, kind, accessory and rarity all
						// match, so the same id with a different costume gets its own row.
						if( m_vDrawList[ j ].sUnit.id == list[ i ].id && m_vDrawList[ j ].sUnit.kind == list[ i ].kind && m_vDrawList[ j ].sUnit.accessory == list[ i ].accessory && m_vDrawList[ j ].sUnit.rarity == list[ i ].rarity )
						{
							// DrawInfo is a struct, so the list element is copied, incremented and
							// written back; incrementing the copy alone would leave the list
							// unchanged.
							DrawInfo sInfo = m_vDrawList[ j ];
							sInfo.iCount++;
							m_vDrawList[ j ] = sInfo;
							bFound = true;
							break;
						}
					}

					if( !bFound )
					{
						DrawInfo info;
						info.sUnit = list[ i ];
						info.iCount = 1;
						m_vDrawList.Add( info );
					} 
				}
				
				// m_iCount counts purchases rather than units, so a 10-draw purchase adds 1 here
				// but up to 10 to the tallies.
				m_iCount++;
				m_sMoneyText.text = GameStateManager.g_stoneNum.ToString();
				m_iSubStep++;
			}
			break;
		
		case 2:
			// m_iStone is the price of one purchase; for example, with 1000 stones and a price of
			// 300, draws leave 700, 400 and then 100, and the run ends after 3 purchases.
			if( GameStateManager.g_stoneNum < m_iStone )
			{
				// 所持数が減ったら終了
				OutputReport();
				m_iSubStep = 0;
				m_eStep = EStep.eWAIT;
			}
			else
			{
				// 減っていなかったらもう一度
				m_fWait = 0.5f;
				m_iSubStep++;
			}
			break;

		// Time.deltaTime counts down the 0.5 second set in sub-step 2, then sub-step 0 sends the
		// next draw.
		case 3:
			m_fWait -= Time.deltaTime;
			if( m_fWait <= 0 )
			{
				m_iSubStep = 0;
			}
			break;
		}
	}

	/// <summary>
	/// Writes a CSV beside the data folder with the gacha ID, type and purchase count, a row of
	/// rarity percentages and one row per distinct unit.
	/// </summary>
	private void OutputReport()
	{
		string str = string.Empty;

		string strPath = Application.dataPath + "/../ガチャ排出ログ_ID" + m_iGachaID + "_" + ( m_eGachaType == EGachaType.e10TIMES ? "10連" : "通常" ) + System.DateTime.Now.ToString( "yyyyMMddHHmmss" ) + ".csv";

		str += "ガチャID," + m_iGachaID;
		str += "\r\n";
		str += "種類," + ( m_eGachaType == EGachaType.e10TIMES ? "10連" : "通常" );
		str += "\r\n";
		str += "引いた回数," + m_iCount;
		str += "\r\n";
		str += "\r\n";

		string strOut = string.Empty;
		strOut += "キャラID,";
		strOut += "名前,";
		strOut += "衣装種類,";
		strOut += "アクセサリ,";
		strOut += "レアリティ,";
		strOut += "取得数\r\n";

		// Rarity r is tallied at index r-1, so this assumes rarities 1 to 10; for example, 3
		// rarity-4 units out of 12 drawn prints 25% under ☆4.
		int[] s_iRareRate = new int[ 10 ];
		int iTotal = 0;
		for(int i = 0; i < m_vDrawList.Count; ++i )
		{
			DrawInfo sInfo = m_vDrawList[ i ];
			strOut += sInfo.sUnit.id + ",";
			strOut += sInfo.sUnit.name + ",";
			strOut += SystemGlobalText.Instance.GetText( 9, sInfo.sUnit.kind ) + ",";
			strOut += SystemGlobalText.Instance.GetText( 10, sInfo.sUnit.accessory ) + ",";
			strOut += sInfo.sUnit.rarity + ",";
			strOut += sInfo.iCount + "\r\n";

			s_iRareRate[ sInfo.sUnit.rarity - 1 ] += sInfo.iCount;
			iTotal += sInfo.iCount;
		}

		for( int i = 0; i < s_iRareRate.Length; ++i )
		{
			str += "☆" + ( i + 1 ) + ",";
		}
		str += "\r\n";
		for( int i = 0; i < s_iRareRate.Length; ++i )
		{
			str += ( ( (float) s_iRareRate[ i ] / (float)iTotal ) * 100 ) + "%,";
		}
		str += "\r\n";
		str += "\r\n";
		str += strOut;

		// The file is written as UTF-8 with CRLF line endings, which the string already carries.
		System.IO.File.WriteAllText( strPath, str, System.Text.Encoding.UTF8 );

		// Clearing the tallies and the count here means the next PurchaseStart begins a fresh
		// report.
		m_vDrawList.Clear();

		m_iCount = 0;

		PopUpManager.Instance.Create( PopupConst.PopType.NonButton, -1, false );
		PopUpManager.Instance.ChangeLabel( strPath + "\r\nに出力しました" );
		PopUpManager.Instance.ChangeButtonType( 2 );
	}

	/// <summary>
	/// Called from a plate, this records the gacha ID, type and per-purchase price, and sets
	/// GameStateManager.g_sendSelnezaId for the draw request.
	/// </summary>
	public void PurchaseStart( int id, EGachaType gachaType, int stone )
	{
		if( m_eStep != EStep.eWAIT ) return;

		m_iCount = 0;
		m_iStone = stone;
		m_iGachaID = id;
		m_eGachaType = gachaType;
		GameStateManager.g_sendSelnezaId = id;
		m_iSubStep = 0;
		m_eStep = EStep.ePURCHASE;
	}
}
