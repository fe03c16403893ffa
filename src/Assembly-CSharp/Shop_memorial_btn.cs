/*
 * Button that shows a name and, when tapped, plays sound effect 0 and passes the id stored by Init
 * to the tap callback; Init must run before a tap.
 */
using System;
using UnityEngine;

public class Shop_memorial_btn : MonoBehaviour
{
    public UILabel m_text;
    public UISprite m_onSprite;

    private Action<int> m_didTap;
    private int m_id;

    public void Init(int id, string name, Action<int> didtap)
    {
        m_id = id;
        m_text.text = name;
        m_didTap = didtap;
    }

    public void DidTapThis()
    {
        SoundManager.Instance.PlaySE(0);
        m_didTap(m_id);
    }
}
