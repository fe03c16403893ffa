/*
 * Shop detail icon that shows an item's thumbnail through an AttachAssetBundleTexture component
 * and hands the item back to its callback when pressed. SetData must run before PushIcon, since
 * the callback is set only there.
 */
using UnityEngine;
using System;
public class ShopDetailIcon : MonoBehaviour
{
    stShopItemDetailData m_info;

    GameObject m_screen;
    public UITexture m_icon;
    public GameObject m_waku;

    Action<stShopItemDetailData> m_didTapIcon;


    public void SetData(stShopItemDetailData t_info,Action<stShopItemDetailData>didTapIcon)
    {
        m_didTapIcon = didTapIcon;
        m_info = t_info;
        gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_icon, m_info.m_thumbnailImage, true);
    }

    void PushIcon()
    {
        m_didTapIcon(m_info);
    }
}
