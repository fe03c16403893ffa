/*
 * Entry in the memorial member list: Init stores the member id, rarity list and category, shows
 * the member name and loads the face texture from a bundle. PushThis plays sound effect 0 and
 * passes those three values to the tap callback.
 */
using System;
using UnityEngine;

public class Shop_memorial_member : MonoBehaviour
{
    public UITexture m_icon;
    public UILabel m_name;

    private int m_categoryId;
    private int m_memberId;
    private int[] m_rarityList;
    private Action<int, int, int[]> m_didTap;

    public void Init(MemorialMemberData memberData, int categoryId, Action<int, int, int[]> didTap)
    {
        m_memberId = memberData.m_memberId;
        m_rarityList = memberData.m_rarityList;
        m_categoryId = categoryId;
        m_didTap = didTap;
        m_name.text = SystemGlobalText.Instance.GetText(4, m_memberId);
        base.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_icon, DataBase.GetMemberFace(memberData.m_memberId, memberData.m_photoId), true);
    }

    public void PushThis()
    {
        SoundManager.Instance.PlaySE(0);
        m_didTap(m_categoryId, m_memberId, m_rarityList);
    }
}
