/*
 * Read-only view over the shop menu info held by the network manager. The constructor copies that
 * info once, and only when the manager exists and its access has finished; otherwise the field
 * keeps its default value. The index accessors read the items array with no bounds check, so valid
 * indexes run from 0 to MenuLength - 1.
 */
using UnityEngine;

public class ShopItemData
{
    stShopMenuInfo m_shopItemInfo;
    
    public ShopItemData()
    {
        if (Shop_NW_Manager.GetInst() == null)
        {
            return;
        }

        if (!Shop_NW_Manager.GetInst().IsAccessEnd())
        {
            return;
        }
        
        m_shopItemInfo = Shop_NW_Manager.GetInst().GetShopMenuInfo();
    }

    public int MenuLength
    {
        get { return m_shopItemInfo.m_Items.Length; }
    }

    public string Notes
    {
        get { return m_shopItemInfo.m_Notes; }
    }
    
    public int GetMenuID(int index)
    {
        return m_shopItemInfo.m_Items[index].m_menuId;
    }

    public string GetTitle(int index)
    {
        return m_shopItemInfo.m_Items[index].m_menuTitle;
    }
    
    public int GetCategoryID(int index)
    {
        return m_shopItemInfo.m_Items[index].m_categoryId;
    }

    public string GetImageName(int index)
    {
        return m_shopItemInfo.m_Items[index].m_menuImage;
    }

    public string GetNextSceneName(int index)
    {
        return m_shopItemInfo.m_Items[index].m_nextScene;
    }

    public bool IsNew(int index)
    {
        // Only exactly 1 counts as set; 0, 2 or any other value gives false, and IsSale follows
        // the same rule.
        return m_shopItemInfo.m_Items[index].m_newStockFlg == 1;
    }

    public bool IsSale(int index)
    {
        return m_shopItemInfo.m_Items[index].m_saleFlg == 1;
    }
}
