/*
 * Runs the box selection screen as a step machine. Update requests the selectable list from
 * BoxSelneza_NW_Manager and waits for it, then opens either the member picker or, when
 * GameStateManager.g_isBoxGachaConfirmation is set, a read-only confirmation. OnDecide, OnBack and
 * OnReselect move between the member, variation and confirmation panels, and the chosen member ids
 * and variation data are carried forward in fields. Each panel switch goes through StepChange,
 * which holds the machine in eWait until the new panel's animations stop. Confirming sends the
 * lineup request, and once that network access ends the gacha scene is loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BoxSelnezaSelectManager : BaseManager
{
    public BoxSelnezaMemberSelect m_memberSelect;

    public BoxSelnezaVariationSelect m_VariationSelect;

    public BoxSelnezaConfirmation m_confirmation;

    public BoxSelnezaOnlyConfirmation m_onlyConfirmation;

    public Common        m_common;

    /// <summary>
    /// Member ids taken from the member panel; only element 0 is used to build the variation list.
    /// </summary>
    private int[]        m_selectMember;

    /// <summary>
    /// Flattened variation picks, stored when leaving variation select and sent together with
    /// m_selectMember.
    /// </summary>
    private BoxSelnezaVariationData[] m_selectVariation;

    /// <summary>
    /// Each handler acts only on the steps it lists, so eNone and eWait ignore both input and
    /// polling.
    /// </summary>
    private BoxSelnezaStep  m_step;


    private enum BoxSelnezaStep
    {
        eNone,
        // 選択可能一覧リクエスト
        eSelectListRequest,
        // 選択可能一覧受信待ち
        eSelectListWait,
        // メンバー選択
        eMemberSelect,
        // バリエーション選択
        eVariationSelect,
        // 選択確認
        eConfirmation,
        // 決定リクエスト待ち
        eDecideWait,
        // 決定確認のみ
        eOnlyConfirmation,
        // ウェイト
        eWait,
    };

	// Use this for initialization
    void Start()
    {
        // All panels start hidden, and Update turns on the right one once the list has arrived.
        m_memberSelect.gameObject.SetActive(false);
        m_VariationSelect.gameObject.SetActive(false);
        m_confirmation.gameObject.SetActive(false);
        m_onlyConfirmation.gameObject.SetActive(false);

        // The list request is sent on the first Update.
        m_step = BoxSelnezaStep.eSelectListRequest;

        m_common.m_menuLauncherObj.SetActive(false);
        GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(SYSTEM_GLOBAL_TEXT_KIND.BOX_SELNEZA_TEXT, 632));
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Only the request and wait steps are polled here; the other steps are advanced by the
        // button handlers.
        switch (m_step)
        {
            // 選択可能一覧リクエスト
            case BoxSelnezaStep.eSelectListRequest:
                BoxSelneza_NW_Manager.GetInst().RequestBoxSelnezaMaterialList();
                // Moving on at once keeps the request from being sent again on the next frame.
                m_step = BoxSelnezaStep.eSelectListWait;
                break;
            // 選択可能一覧受信待ち
            case BoxSelnezaStep.eSelectListWait:
                if (BoxSelneza_NW_Manager.GetInst().IsAccessEnd())
                {
                    m_memberSelect.MemberItemsCreate(BoxSelneza_NW_Manager.GetInst().GetBoxSelnezaMemberList(), BoxSelneza_NW_Manager.GetInst().GetBoxSelnezaMemberNum());

                    // The flag is cleared once it has been used, so a later visit opens the member
                    // picker unless something sets it again.
                    if (GameStateManager.g_isBoxGachaConfirmation){
                        m_onlyConfirmation.gameObject.SetActive(true);
                        m_onlyConfirmation.Init();
                        m_common.m_decideButtonObj.SetActive(false);
                        GameStateManager.g_isBoxGachaConfirmation = false;
                        GameStateManager.SetBottomMessage(SystemGlobalText.Instance.GetText(SYSTEM_GLOBAL_TEXT_KIND.BOX_SELNEZA_TEXT, 633));
                        m_step = BoxSelnezaStep.eOnlyConfirmation;
                    }else{
                        m_memberSelect.gameObject.SetActive(true);
                        m_step = BoxSelnezaStep.eMemberSelect;
                    }
                }
                break;
            //決定リクエスト待ち
            case BoxSelnezaStep.eDecideWait:
                if (BoxSelneza_NW_Manager.GetInst().IsAccessEnd())
                {       
                    GameStateManager.LoadLevel("gacha", false);
                }
                break;
        }   
    }

    public void OnDecide()
    {
        // A step advances only when its panel's check passes; if the check fails, the step stays
        // where it is.
        switch (m_step)
        {
            case BoxSelnezaStep.eMemberSelect:
                if(m_memberSelect.CheakMember())
                {
                    m_selectMember = m_memberSelect.GetSelectMember();
                    m_VariationSelect.gameObject.SetActive(true);
                    // Variations are listed for the first chosen member only.
                    m_VariationSelect.CreateVariationItem(BoxSelneza_NW_Manager.GetInst().GetBoxSelnezaSelectVariationList(), m_selectMember[0]);
                    m_memberSelect.gameObject.SetActive(false);
                    StartCoroutine(StepChange(BoxSelnezaStep.eVariationSelect, m_VariationSelect.gameObject));
                }
                break;
            case BoxSelnezaStep.eVariationSelect:
                if (m_VariationSelect.CheakVariation())
                {
                    m_selectVariation = m_VariationSelect.GetSelectvariation();
                    m_VariationSelect.gameObject.SetActive(false);
                    m_confirmation.gameObject.SetActive(true);
                    m_confirmation.Init(m_selectMember, m_selectVariation);
                    // Hidden while confirming; OnBack and OnReselect show it again.
                    m_common.m_decideButtonObj.SetActive(false);
                    StartCoroutine(StepChange(BoxSelnezaStep.eConfirmation, m_confirmation.gameObject));
                }
                break;
            case BoxSelnezaStep.eConfirmation:
                BoxSelneza_NW_Manager.GetInst().RequestBoxSelnezaLineupSet(m_selectMember, m_selectVariation);
                // Neither OnDecide nor OnBack handles eDecideWait, so presses are ignored while
                // Update waits for the reply.
                m_step = BoxSelnezaStep.eDecideWait;
                break;            
        }
        // Plays on every press, including rejected checks and steps that have no case.
        SoundManager.Instance.PlaySE(0);
    }

    public void OnBack()
    {
        switch (m_step)
        {
            case BoxSelnezaStep.eMemberSelect:
                GameStateManager.LoadLevel("gacha", false);
                break;
            case BoxSelnezaStep.eVariationSelect:
                m_memberSelect.gameObject.SetActive(true);
                m_VariationSelect.gameObject.SetActive(false);
                StartCoroutine(StepChange(BoxSelnezaStep.eMemberSelect, m_memberSelect.gameObject));
                break;
            case BoxSelnezaStep.eConfirmation:
                m_VariationSelect.gameObject.SetActive(true);
                m_confirmation.gameObject.SetActive(false);
                m_common.m_decideButtonObj.SetActive(true);
                StartCoroutine(StepChange(BoxSelnezaStep.eVariationSelect, m_VariationSelect.gameObject));
                break;
            case BoxSelnezaStep.eOnlyConfirmation:
                GameStateManager.LoadLevel("gacha", false);
                break;
        }
        SoundManager.Instance.PlaySE(2);
    }

    /// <summary>
    /// Goes straight back to member select from any step and clears the member choice; the
    /// variation slots are rebuilt the next time CreateVariationItem runs.
    /// </summary>
    public void OnReselect()
    {
        m_memberSelect.gameObject.SetActive(true);
        m_memberSelect.OnClearMember();
        m_VariationSelect.gameObject.SetActive(false);
        m_confirmation.gameObject.SetActive(false);
        m_common.m_decideButtonObj.SetActive(true);
        m_step = BoxSelnezaStep.eMemberSelect;
        SoundManager.Instance.PlaySE(2);
    }

    /// <summary>
    /// Keeps m_step at eWait until every Animation under obj has stopped, then sets the target
    /// step. The first yield gives the newly activated panel a frame to start its animations;
    /// checking at once could find nothing playing and skip the wait. With no Animation children
    /// the target step is reached after two frames.
    /// </summary>
    private IEnumerator StepChange(BoxSelnezaStep step, GameObject obj)
    {
        m_step = BoxSelnezaStep.eWait;
        yield return null;
        bool isAnimEnd = false;
        while (!isAnimEnd)
        {
            isAnimEnd = true;
            foreach (var anim in obj.GetComponentsInChildren<Animation>())
            {
                if (anim.isPlaying)
                {
                    isAnimEnd = false;
                }
            }
            yield return null;
        }
        m_step = step;
    }
}
