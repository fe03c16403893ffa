/*
 * Lists the members offered in a memorial shop category. Init hides the animated root, starts a
 * coroutine that requests the member list, and tints the window by selected group. A list result
 * other than 1 shows an error popup and returns to the home menu. Otherwise DispStart builds one
 * Shop_memorial_member per entry and plays the in animation. Tapping a member or back first plays
 * the out animation through CloseScreen, then opens the variation select or the shop top.
 */
using System;
using System.Collections;
using UnityEngine;

public class Screen_Shop_memorial_select : ScreenBase
{
    public GameObject m_memberPrefab;
    public UIGrid m_grid;
    public UISprite m_windowObj;
    public Animation m_anim;

    private int m_categoryId;

    public override void Dispose()
    {
        // Every sprite under the window's parent is made transparent black before the base
        // disposal runs.
        UISprite[] componentsInChildren = m_windowObj.transform.parent.GetComponentsInChildren<UISprite>();
        foreach (UISprite uisprite in componentsInChildren)
        {
            uisprite.color = new Color(0f, 0f, 0f, 0f);
        }
        base.Dispose();
    }

    public void Init(Action<bool> didConnectEnd, int categoryId)
    {
        m_anim.gameObject.SetActive(false);
        m_categoryId = categoryId;
        base.StartCoroutine(InitInteranlProc(didConnectEnd));
        // The tint is applied at once while the request is still running; other groups keep the
        // prefab color.
        switch (GameStateManager.g_selectedGroup)
        {
            case SELECTED_GROUP.SELECTED_GROUP_PRIDELOR:
                m_windowObj.color = new Color(0.93333334f, 0.53333336f, 0.73333335f);
                break;
            case SELECTED_GROUP.SELECTED_GROUP_ALBETOR:
                m_windowObj.color = new Color(1f, 0.73333335f, 0f);
                break;
            case SELECTED_GROUP.SELECTED_GROUP_TELREVIO:
                m_windowObj.color = new Color(0.64705884f, 0.06666667f, 0.16078432f);
                break;
            case SELECTED_GROUP.SELECTED_GROUP_TELNORA:
                m_windowObj.color = new Color(0f, 0f, 0f);
                break;
        }
    }

    private IEnumerator InitInteranlProc(Action<bool> didConnectEnd)
    {
        Shop_NW_Manager.GetInst().RequestMemorialMemberList(m_categoryId);
        while (!Shop_NW_Manager.GetInst().IsAccessEnd())
        {
            yield return null;
        }
        int num = Shop_NW_Manager.GetInst().GetMemorialMemberListResult();
        // Only a result of 1 counts as success.
        if (num != 1)
        {
            string text = SystemGlobalText.Instance.GetText(0, 655);
            PopUpManager.Instance.Create(0, -1, false);
            PopUpManager.Instance.ChangeLabel(text);
            PopUpManager.Instance.ChangeButtonType(2);
            // Waits until the popup records a button result, meaning m_returnData is no longer
            // negative, before reporting failure and leaving.
            while (PopUpManager.Instance.m_returnData < 0)
            {
                yield return null;
            }
            didConnectEnd(false);
            ShopSController.SharedInstance.GoToNextScene("HomeMenu");
            yield break;
        }
        if (didConnectEnd != null)
        {
            didConnectEnd(true);
        }
        // One frame passes between reporting success and building the list.
        yield return null;
        DispStart();
        yield break;
    }

    private void DispStart()
    {
        m_anim.gameObject.SetActive(true);
        CreateListItem();
        m_anim.Play("shop_memorial_member_in");
    }

    private void CreateListItem()
    {
        MemorialMemberData[] memorialMemberList = Shop_NW_Manager.GetInst().GetMemorialMemberList();
        // A null or empty list leaves the grid empty, but DispStart still plays the in animation.
        if (memorialMemberList == null || memorialMemberList.Length == 0)
        {
            return;
        }

        for (int i = 0; i < memorialMemberList.Length; i++)
        {
            GameObject gameObject = UnityEngine.Object.Instantiate(m_memberPrefab) as GameObject;
            // Each entry is parented to the grid with zero local position and unit scale;
            // repositionNow then lets the grid lay them out.
            gameObject.transform.parent = m_grid.transform;
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localScale = Vector3.one;
            Shop_memorial_member component = gameObject.GetComponent<Shop_memorial_member>();
            // Each entry sends its category id, member id and rarity list back to
            // GotoVariationList.
            component.Init(memorialMemberList[i], m_categoryId, new Action<int, int, int[]>(GotoVariationList));
        }
        m_grid.repositionNow = true;
    }

    private void GotoVariationList(int categoryId, int memberId, int[] rarityList)
    {
        base.StartCoroutine(CloseScreen(delegate ()
        {
            ShopSController.GoToMemorialShopVariationSelect(delegate (bool bSuccess)
            {
                if (!bSuccess)
                {
                    return;
                }
            }, categoryId, memberId, rarityList);
        }));
    }

    private void DidTapBack()
    {
        base.StartCoroutine(CloseScreen(delegate ()
        {
            ShopSController.GoToShopTop(delegate (bool bSuccess)
            {
                if (!bSuccess)
                {
                    return;
                }
            });
        }));
    }

    private IEnumerator CloseScreen(Action didClose)
    {
        m_anim.Play("shop_memorial_member_out");
        // Waits one frame after Play before checking isPlaying, then waits until the clip stops;
        // it clears the page title before running the continuation.
        yield return null;
        while (m_anim.isPlaying)
        {
            yield return null;
        }
        GameStateManager.SetPageTitle(string.Empty);
        didClose();
        yield break;
    }
}
