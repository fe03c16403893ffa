/*
 * Holds one rock-paper-scissors entry, always attaches its banner texture, and its button starts a
 * run using the entry's type as the ID and its stone cost as the price.
 */
using UnityEngine;

public class JankenTestPlate : MonoBehaviour 
{
	private stJankenPageInfo m_sInfo;

	public void Init( stJankenPageInfo info )
	{
		m_sInfo = info;

		UITexture tx = gameObject.GetComponentInChildren<UITexture>();

		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo( tx, info.m_bannerURL, true );
	}

	public void OnExecButton()
	{
		JankenTestManager manager = FindObjectOfType<JankenTestManager>(); 
		manager.PurchaseStart( m_sInfo.m_jankenType, m_sInfo.m_useStone );
	}
}
