/*
 * Reports a conversion, keeps this object across scene loads, and starts InAppPurchase on wake,
 * stopping purchases when destroyed.
 */
using UnityEngine;

[RequireComponent(typeof(InAppPurchase))]
public class GoldShopEventListenner : MonoBehaviour
{
	private void Awake()
	{
		FoxPlugin.sendConversion("akb48game://");
		Object.DontDestroyOnLoad(base.gameObject);
		base.GetComponent<InAppPurchase>().init();
	}

	private void OnDestroy()
	{
		base.GetComponent<InAppPurchase>().stopPurchase();
	}
}
