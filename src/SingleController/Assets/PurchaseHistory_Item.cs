/*
 * Fills one purchase history row from a PurchaseHistoryInfo with its date, product name, price
 * with a yen suffix, and an icon chosen by currency.
 */
using UnityEngine;

public class PurchaseHistoryItem : MonoBehaviour {
	public GameObject m_DateLabel;
	public GameObject m_ItemNameLabel;
	public GameObject m_moneyLabel;
	public UISprite m_sprite;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetParam(PurchaseHistoryInfo info)
	{
		// Keeps the first 10 characters of the date and replaces '-' with '/', so a yyyy-mm-dd
		// prefix shows as yyyy/mm/dd.
		m_DateLabel.GetComponent<UILabel>().text = info.m_date.Substring(0,10).Replace("-", "/");
		m_ItemNameLabel.GetComponent<UILabel>().text = info.m_itemName;
		m_moneyLabel.GetComponent<UILabel>().text = info.m_money.ToString("#,0") + " 円";
		// Currency 3, or any id above 100, uses the ticket icon with a two-digit id (7 becomes
		// shop_icon_ticket_07); every other currency uses the item icon with the plain id.
		if (info.m_currencyID == 3
		    || info.m_currencyID > 100){
			m_sprite.spriteName = "shop_icon_ticket_" + info.m_spriteID.ToString("D2");
		}else {
			m_sprite.spriteName = "shop_item_icon_" + info.m_spriteID;
		}
	}
}
