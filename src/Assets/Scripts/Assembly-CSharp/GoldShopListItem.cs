/*
 * Fills one gold-shop list entry's labels and sprites from an stGoldShopInfo, and passes the buy
 * button press back to the owning GoldShopMenu. Init must run before the button is pressed,
 * because the press handler uses the info and menu that Init stores.
 */
using UnityEngine;

public class GoldShopListItem : MonoBehaviour
{
	public UILabel m_sItemTypeText;

	public UILabel m_sNameText;

	public UILabel m_sPriceText;

	public UILabel m_sSaleNumText;

	public UISprite m_sprite;

	public GameObject m_newIcon;

	public UISprite m_sFrame;

	public UILabel m_sItemNumText;

	private stGoldShopInfo m_sInfo;

	private GoldShopMenu m_menu;

	public void Init(stGoldShopInfo info, GoldShopMenu menu)
	{
		m_sInfo = info;
		m_menu = menu;
		m_sNameText.text = info.sName;
		m_sPriceText.text = info.sPrice;
		// Currency id 1 uses the item icon set. Ids of 100 or more use the ticket icon set, with
		// the sprite id padded to two digits, so 7 gives shop_icon_ticket_07. Ids 2 to 99 leave
		// the sprite as it is.
		if (info.sCurrencyId == 1)
		{
			m_sprite.spriteName = "shop_item_icon_" + info.iSpriteID;
		}
		else if (info.sCurrencyId >= 100)
		{
			m_sprite.spriteName = "shop_icon_ticket_" + string.Format("{0:00}", info.iSpriteID);
			if (m_sItemTypeText != null)
			{
				m_sItemTypeText.text = SystemGlobalText.Instance.GetText(0, 614);
			}
		}
		if (m_sSaleNumText != null)
		{
			m_sSaleNumText.text = info.sSaleNum.ToString();
			if (info.sCurrencyId == 1 && m_sItemTypeText != null)
			{
				m_sItemTypeText.text = SystemGlobalText.Instance.GetText(0, 615);
			}
		}
		// Only a sale item whose sale count is zero gets the alternate frame. Every other item
		// keeps the frame it already has.
		if (m_sInfo.sSaleFlg == 1 && m_sInfo.sSaleNum == 0 && m_sFrame != null)
		{
			m_sFrame.spriteName = "shop_window2";
		}
		if (m_sItemNumText != null)
		{
			string text = string.Empty;
			// A quantity of 0 or below shows an empty label, and a quantity of 3 shows ×3.
			if (m_sInfo.sQuantity > 0)
			{
				text = "×" + m_sInfo.sQuantity;
			}
			m_sItemNumText.text = text;
		}
		m_newIcon.SetActive(m_sInfo.sNewStockFlg == 1);
	}

	private void OnPressBuyBtn()
	{
		m_menu.Buy(m_sInfo);
	}
}
