/*
 * Runs a debug rock-paper-scissors gacha test that plays rounds against the server until the stone
 * count falls below a threshold, then writes a CSV tally of the units obtained. Update drives the
 * same text, login, list and wait states as the gacha test, with m_iSubStep shared across them.
 * Purchase always throws rock, resolves each attack or defense battle, and stops after a loss or
 * after m_iPlayCount wins in a row. The inspector buttons set the win count and whether the final
 * round is played to win or to lose.
 */
using UnityEngine;
using System.Text;
using System;

public class JankenTestManager : MonoBehaviour 
{

	public GameObject m_goAOLPrefab;

	public GameObject m_goListPrefab;

	public GameObject m_goShopPrefab;

	public GameObject m_goListItemPrefab;

	public UIGrid m_sGrid;

	public UILabel m_sAOLIDText;

	public UILabel m_sMoneyText;
	public UILabel m_sPlayCountText;
	public UILabel m_sWinLoseText;

	struct DrawInfo
	{
		public UnitParameter sUnit;
		public int iCount;
	};

	private System.Collections.Generic.List<DrawInfo> m_vDrawList = new System.Collections.Generic.List<DrawInfo>();				// 出力用

	enum EStep
	{
		eTEXT,
		eLOGIN,

		eGETLIST,

		eWAIT,

		ePURCHASE,

		eNONE
	}

	private EStep m_eStep = EStep.eTEXT;
	private int m_iSubStep;

	private EGachaType m_eGachaType;

	private int m_iGachaID;

	private int m_iStone;

	private int m_iCount;

	private float m_fWait;

	/// <summary>
	/// m_iNowPlayCount counts rounds started in the current streak, and m_iPlayCount is the target
	/// streak, kept within 1 to 5.
	/// </summary>
	private int m_iNowPlayCount;
	private int m_iPlayCount;
	private bool m_bWinEnd;

	/// <summary>
	/// m_sResult is passed by ref to the judge, battle and stop calls and is overwritten with each
	/// result.
	/// </summary>
	private StJankenInfo m_sResult = new StJankenInfo();

	private KoubouJadge m_eJadge;

	private KoubouType m_eKoubouType;

	private bool m_bInput;

	void Start () 
	{
		if( PlayerPrefs.HasKey( "aolId" ) )
		{
			m_sAOLIDText.text = PlayerPrefs.GetInt( "aolId" ).ToString();
		}

		// m_iPlayCount starts at 0, so clamping 0 - 1 gives 1; the default is a streak of 1 that
		// ends on a win.
		OnDecPlayCount();
		OnWinEnd();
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
	/// Fetches the score first, then the rock-paper-scissors list, and each request waits for the
	/// previous access to end.
	/// </summary>
	void GetList()
	{
		switch( m_iSubStep )
		{
		case 0:
			JankenGacha_NW_Manager.GetInst().JankenScore();
			m_iSubStep++;
			break;
			
		case 1:
			if( JankenGacha_NW_Manager.GetInst().IsAccessEnd() )
			{
				// 一覧取得
				GachaMenu_NW_Manager.GetInst().RequestJankenListAPI( 0 );
				m_iSubStep++;
			}
			break;
			
		case 2:
			if( GachaMenu_NW_Manager.GetInst().IsAccessEnd() )
			{
				m_goListPrefab.SetActive( true );
				CreateList();
				m_iSubStep = 0;
				m_eStep = EStep.eWAIT;
			}
			break;
		}
	}

	private void CreateList()
	{

		for( int iCnt = 0; iCnt < GachaMenu_NW_Manager.GetInst().GetJankenPageInfo().Length; ++iCnt )
		{
			GameObject instance = Instantiate( m_goListItemPrefab ) as GameObject;
			instance.transform.parent = this.m_sGrid.transform;
			instance.transform.localScale = Vector3.one;
			instance.SetActive( true );
			JankenTestPlate plate = instance.GetComponent<JankenTestPlate>();
			plate.Init( GachaMenu_NW_Manager.GetInst().GetJankenPageInfo()[ iCnt ] );
		}
		m_sGrid.Reposition();
	}

	/// <summary>
	/// Sub-steps: 0 and 1 fetch the score, 2 starts a round, 3 throws, 4 resolves draws and sends
	/// the battle, 5 scores it, 6 and 7 stop and tally, and then the loop either repeats or
	/// reports.
	/// </summary>
	void Purchase()
	{
		switch( m_iSubStep )
		{
		// This sub-step only advances, so the IsAccessEnd check in sub-step 1 runs on the next
		// frame.
		case 0:
			m_iSubStep++;
			break;

		case 1:
			// 状態を取得する
			if( JankenGacha_NW_Manager.GetInst().IsAccessEnd() )
			{
				JankenGacha_NW_Manager.GetInst().JankenScore();
				m_iSubStep++;
			}
			break;
		// Each new round raises m_iNowPlayCount, which the final-round check in sub-step 4 and the
		// streak check in sub-step 5 compare against m_iPlayCount.
		case 2:
			// スタート
			if( JankenGacha_NW_Manager.GetInst().IsAccessEnd() )
			{
				JankenGacha_NW_Manager.GetInst().JankenStart();
				++m_iNowPlayCount;
				m_iSubStep++;
			}
			break;

		case 3:
			// 対決
			if( JankenGacha_NW_Manager.GetInst().IsAccessEnd() )
			{
				// The hand is always rock, so results depend only on the server.
				JankenHand hand = JankenHand.Guu;
				JankenGacha_NW_Manager.GetInst().JankenJadge( hand, ref m_sResult );
				m_iSubStep++;
			}
			break;

		case 4:
			if( JankenGacha_NW_Manager.GetInst().IsAccessEnd() )
			{
				m_sResult = JankenGacha_NW_Manager.GetInst().GetJankenJadgeResult();

				// A drawn throw goes back to sub-step 3 and throws again without starting a new
				// round.
				if( m_sResult.m_jadge == JankenJadge.Draw )
				{
					m_iSubStep = 3;
				}
				else
				{
					// Winning the throw means attacking and losing it means defending.
					m_eKoubouType = KoubouType.None;
	
					switch( m_sResult.m_jadge )
					{
					case JankenJadge.Win:
						m_eKoubouType = KoubouType.Attack;
						break;
					case JankenJadge.Lose:
						m_eKoubouType = KoubouType.Defense;
						break;
					}
	
					m_bInput = true;
					KoubouInput input = KoubouInput.Success;
					// On the last round of the streak, when the run is set to end on a loss, the
					// input is sent as failed, so that round cannot score a win.
					if( m_iPlayCount == m_iNowPlayCount && !m_bWinEnd )
					{
						m_bInput = false;
						input = KoubouInput.Failed;
					}
					JankenGacha_NW_Manager.GetInst().JankenBattle( input, ref m_sResult );
					m_iSubStep++;
				}
			}
			break;

		case 5:
			if( JankenGacha_NW_Manager.GetInst().IsAccessEnd() )
			{
				m_sResult = JankenGacha_NW_Manager.GetInst().GetJankenBattleResult();
				m_sMoneyText.text = GameStateManager.g_stoneNum.ToString();
				m_eJadge = KoubouJadge.None;
				// Without input, a win counts as Draw_Attack and a loss as Lose; with input,
				// attacking gives Win or Lose, and defending gives Draw_Miss or Draw_Defense.
				switch( m_sResult.m_jadge )
				{
				case JankenJadge.Win:
					if( !m_bInput )
					{
						m_eJadge = KoubouJadge.Draw_Attack;
					}
					else
					{
						if( m_eKoubouType == KoubouType.Attack )
						{
							// A win with 5 or more in m_winNum is graded Win_Perfect, which the
							// streak check below treats the same as Win.
							if( 5 <= m_sResult.m_winNum )
								m_eJadge = KoubouJadge.Win_Perfect;
							else
								m_eJadge = KoubouJadge.Win;
						}
						else
						{
							// はずれ
							m_eJadge = KoubouJadge.Draw_Miss;
						}
					}
					break;
				case JankenJadge.Lose:
					if( !m_bInput )
					{
						m_eJadge = KoubouJadge.Lose;
					}
					else
					{
						if( m_eKoubouType == KoubouType.Attack )
						{
							m_eJadge = KoubouJadge.Lose;
						}
						else
						{
							// 防衛成功
							m_eJadge = KoubouJadge.Draw_Defense;
						}
					}
					break;
				}

				switch( m_eJadge )
				{
					case KoubouJadge.Win:
					case KoubouJadge.Win_Perfect:
						// With a target of 3, wins in rounds 1 and 2 go back to sub-step 2 for a
						// new round, and a win in round 3 resets the counter and stops.
						if( m_iPlayCount <= m_iNowPlayCount )
						{
							// 当たり終了
							m_iNowPlayCount = 0;
							m_iSubStep++;
						}
						else
						{
							// もう一度対決
							m_iSubStep = 2;
						}
						break;
					
					case KoubouJadge.Lose:
						// 戻す
						m_iNowPlayCount = 0;
						m_iSubStep++;
						break;
					
					// Both draw results fall here and throw again in the same round.
					default:
						// 継続
						m_iSubStep = 3;
						break;
				}
			}
			break;

		// JankenStop is sent without waiting for an access to end, as sub-step 5 has already
		// waited.
		case 6:
			JankenGacha_NW_Manager.GetInst().JankenStop( ref m_sResult );
			m_iSubStep++;
			break;

		case 7:
			if( JankenGacha_NW_Manager.GetInst().IsAccessEnd() )
			{
				UnitParameter list = JankenGacha_NW_Manager.GetInst().GetJankenStopResult().unitParam;
				bool bFound = false;
				for( int j = 0; j < m_vDrawList.Count; ++j )
				{
					// Matching on id, kind, accessory and rarity follows the gacha test tally;
					// DrawInfo is a struct, so the copy is written back after incrementing.
					if( m_vDrawList[ j ].sUnit.id == list.id && m_vDrawList[ j ].sUnit.kind == list.kind && m_vDrawList[ j ].sUnit.accessory == list.accessory && m_vDrawList[ j ].sUnit.rarity == list.rarity )
					{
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
					info.sUnit = list;
					info.iCount = 1;
					m_vDrawList.Add( info );
				} 
				
				m_sMoneyText.text = GameStateManager.g_stoneNum.ToString();

				// A run continues while the stones are at least the price plus the target streak
				// minus one; for example, with a price of 100 and a streak of 3, it needs 102.
				if( GameStateManager.g_stoneNum >= ( m_iStone + ( m_iPlayCount - 1 ) ) )
				{
					// もう一度
					m_iSubStep = 2;
					m_iCount++;

				}
				else
				{
					// 所持数が減ったら終了
					OutputReport();
					m_eStep = EStep.eWAIT;
					m_iSubStep = 0;
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// The report records the rock-paper-scissors ID, target streak, end mode and run count; unit
	/// names come from text table 4 rather than the unit's own name field.
	/// </summary>
	private void OutputReport()
	{
		string str = string.Empty;
		
		string strPath = Application.dataPath + "/../じゃんけん排出ログ_ID" + GameStateManager.g_sendJankenId + "_" + System.DateTime.Now.ToString( "yyyyMMddHHmmss" ) + ".csv";
		
		str += "じゃんけんID," + GameStateManager.g_sendJankenId;
		str += "\r\n";
		str += "連勝数," + m_iPlayCount;
		str += "\r\n";
		str += "終了タイミング," + ( !m_bWinEnd ? "負けて終了" : "勝って終了" );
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
		
		// Rarity r is tallied at index r-1, and each percentage is that rarity's count over all
		// units tallied.
		int[] s_iRareRate = new int[ 10 ];
		int iTotal = 0;
		for(int i = 0; i < m_vDrawList.Count; ++i )
		{
			DrawInfo sInfo = m_vDrawList[ i ];
			strOut += sInfo.sUnit.id + ",";
			strOut += SystemGlobalText.Instance.GetText( 4, sInfo.sUnit.id ) + ",";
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
		
		System.IO.File.WriteAllText( strPath, str, System.Text.Encoding.UTF8 );
		
		m_vDrawList.Clear();
		
		m_iCount = 0;
		
		PopUpManager.Instance.Create( PopupConst.PopType.NonButton, -1, false );
		PopUpManager.Instance.ChangeLabel( strPath + "\r\nに出力しました" );
		PopUpManager.Instance.ChangeButtonType( 2 );
	}

	/// <summary>
	/// m_iCount starts at 1 and rises only on repeats, so it equals the number of stops; three
	/// stops give 1, 2 and then 3 at the report.
	/// </summary>
	public void PurchaseStart( int id, int stone )
	{
		if( m_eStep != EStep.eWAIT ) return;

		GameStateManager.g_sendJankenId = id;
		m_iStone = stone;
		m_iCount = 1;
		m_iSubStep = 0;
		m_eStep = EStep.ePURCHASE;
	}

	public void OnDecPlayCount()
	{
		// Both the decrement and the increment clamp the streak to 1 to 5 and refresh the label.
		m_iPlayCount = Mathf.Clamp( m_iPlayCount - 1, 1, 5 );

		m_sPlayCountText.text = m_iPlayCount.ToString() + "回";
	}

	public void OnAddPlayCount()
	{
		m_iPlayCount = Mathf.Clamp( m_iPlayCount + 1, 1, 5 );

		m_sPlayCountText.text = m_iPlayCount.ToString() + "回";
	}

	public void OnLoseEnd()
	{
		m_sWinLoseText.text = "負けて終わる";
		m_bWinEnd = false;
	}
		
	public void OnWinEnd()
	{
		m_sWinLoseText.text = "勝って終わる";
		m_bWinEnd = true;
	}

}
