/*
 * Shows one gacha's single and 10-draw prices on a list plate and starts a purchase run on the
 * scene's GachaTestManager. The prices come from cost entries whose primary currency id is 1 or
 * 60, and the last such entry wins.
 */
using UnityEngine;

public class GachaTestPlate : MonoBehaviour 
{
	public UILabel m_sOneText;

	public UILabel m_s10Text;

	private int m_iOnePrice;

	private int m_i10Price;

	private stGachaPageInfo m_sInfo;

	public void Init( stGachaPageInfo info )
	{
		m_sInfo = info;

		for( int i = 0; i < 2; ++i )
		{
			foreach( stSelnezaCostData data in info.m_selnezaCost )
			{
				stSelnezaCostData tmp = data;
				if( tmp.m_primaryCurrencyId == 1 
				   || tmp.m_primaryCurrencyId == 60 )
				{
					m_sOneText.text = "1回（" + tmp.m_useStone + "）";
					m_iOnePrice = tmp.m_useStone;
					m_s10Text.text = "10回（" + tmp.m_continueUseStone + "）";
					m_i10Price = tmp.m_continueUseStone;
				}
			}
		}
	}

	/// <summary>
	/// Before starting the run, g_isJuren is set to false for single draws; On10Lottery sets it to
	/// true and passes the 10-draw price instead.
	/// </summary>
	public void OnOneLottery()
	{
		GameStateManager.g_isJuren = false;
		GachaTestManager manager = FindObjectOfType<GachaTestManager>(); 
		manager.PurchaseStart( m_sInfo.m_selnezaId, EGachaType.eNORMAL, m_iOnePrice );
	}

	public void On10Lottery()
	{
		GameStateManager.g_isJuren = true;
		GachaTestManager manager = FindObjectOfType<GachaTestManager>(); 
		manager.PurchaseStart( m_sInfo.m_selnezaId, EGachaType.e10TIMES, m_i10Price );
	}
}
