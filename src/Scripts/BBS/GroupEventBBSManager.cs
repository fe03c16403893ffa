/*
 * Drives a paged group-event message board as a per-frame state machine over m_step, with
 * m_comment_step as a sub-state while a post is being written. UI buttons call PressReturn,
 * NextPage, BackPage, OnComment and SendComment, which mostly just change state or page. Update
 * then does the work: it issues requests through the GroupEventBBS_NW_Manager singleton, polls
 * IsAccessEnd, and then reads the parsed GroupEventBBSInfo. A successful reply becomes a column of
 * row objects under m_BBSGrid. A failed one raises a popup and, once that is answered, follows the
 * reply's m_resume value. Profile and character-detail windows are layered over the board and
 * unwound by PressReturn.
 */
using UnityEngine;

public class GroupEventBBSManager:MonoBehaviour 
{
    /// <summary>
    /// Current screen state. Update only acts on eLoad, eLoadWait, eCreateBBS, eSetComment and
    /// eNotCreateBBS, so every other value is an idle state that waits for a button handler.
    /// </summary>
    public BBS_Step m_step;

    public enum BBS_Step
    {
        eNone,
        eLoad,
        eLoadWait,
        eWait,
        eCreateBBS,
        eMain,
        eCreateProfile,
        eProfile,
        eSetComment,
        eNotCreateBBS,
        eCharaDetail,
    }

    /// <summary>
    /// Sub-state of eSetComment. eWrite has no case in Update: the input field stays shown and
    /// nothing happens until SendComment moves on to eCheak.
    /// </summary>
    public enum Comment_Step
    {
        eNone,
        eWrite,
        eCheak,
        eWait,
        eError,
        eEnd,
    }
    
    public GameObject m_bbsRootObj;
    public GameObject m_bbsObj;
    public Comment_Step m_comment_step;
    public GameObject m_BBSItemPrefab;
    public GameObject m_MyBBSItemPrefab;
    public GameObject m_DeleteBBSItemPrefab;
    public GameObject m_BBSGrid;
    /// <summary>
    /// Entries of the current page, taken from m_info.m_data; null when the reply carried no entry
    /// with a VALID field.
    /// </summary>
    public GroupEventBBSData[] m_itemInfo;
    public GroupEventBBSInfo m_info;
    /// <summary>
    /// Components of the instantiated rows, one per m_itemInfo entry in the same order.
    /// DestroyBBSItem destroys their GameObjects and nulls the array.
    /// </summary>
    public GroupEventBBSItem[] m_bbs_item;
    public GameObject m_ProfilePrefab;
    public ProfileWindowVer2 m_Profile;
    public GameObject m_comment_input_obj;
    public GameObject m_comment_list_obj;
    /// <summary>
    /// Page sent with the next fetch. CreateBBSItem overwrites it with the page the server reports.
    /// </summary>
    public int m_page;
    public int m_maxpage;
    public UILabel m_pageLabel;
    public GameObject m_inputObj;
    public UIInput m_set_comment;
    public UIButton m_nextbtn;
    public UIButton m_backbtn;
    public UILabel m_title;
    /// <summary>
    /// Board type sent as bbs_type with every fetch and post; the network methods take it under the
    /// name bbs_id.
    /// </summary>
    public int m_BBSType = 3;
    public UIScrollBar m_scroll;
    public GameObject m_detailPrefab;
    public GameObject m_detailObj;

    /// <summary>
    /// DestroyBBSItem resets m_scroll, so m_scroll must already be assigned when this runs. The
    /// board stays idle until BBSStart sets eLoad.
    /// </summary>
    void Start()
    {
        m_step = BBS_Step.eNone;
        DestroyBBSItem();
        m_page = 1;
    }

    void Update()
    {
        switch (m_step)
        {
            case BBS_Step.eLoad:
                m_bbsRootObj.SetActive(true);
                m_bbsObj.SetActive(true);
                // The switch to eLoadWait right after the request keeps it from being sent again
                // on the next frame.
                GroupEventBBS_NW_Manager.GetInst().RequestGetData(m_page, m_BBSType);
                m_step = BBS_Step.eLoadWait;
                break;
            case BBS_Step.eWait:
               
                break;
            case BBS_Step.eLoadWait:
                if(GroupEventBBS_NW_Manager.GetInst().IsAccessEnd())
                {
                    m_info = GroupEventBBS_NW_Manager.GetInst().GetInfo();
                    m_step = BBS_Step.eCreateBBS;
                }
                break;
            case BBS_Step.eCreateBBS:
                {
                    // Status 0 means success. Old rows are destroyed before the new page is built,
                    // and the page buttons are updated only after CreateBBSItem has copied page
                    // and max page from the reply.
                    if (m_info.m_status == 0)
                    {
                        DestroyBBSItem();
                        m_itemInfo = m_info.m_data;
                        CreateBBSItem();
                        PageButtonCheak();
                        m_step = BBS_Step.eMain;
                    }
                    else
                    {
                        // On failure the board is hidden and a popup shows the server's message;
                        // eNotCreateBBS then waits for the popup to be answered.
                        m_bbsRootObj.SetActive(false);
                        PopUpManager.Instance.Create(0);
                        PopUpManager.Instance.ChangeLabel(m_info.m_error_msg);
                        PopUpManager.Instance.ChangeButtonType(2);
                        m_step = BBS_Step.eNotCreateBBS;
                    }
                    break;
                }
            case BBS_Step.eSetComment:
                switch (m_comment_step)
                {
                    case Comment_Step.eCheak:
                        // The confirmation popup raised by SendComment returns 1 to send the text
                        // and 0 to go back to the input field; any other value keeps waiting.
                        if (PopUpManager.Instance.IsPopUpData() == 1)
                        {
                            GroupEventBBS_NW_Manager.GetInst().SendComment(m_set_comment.value,m_BBSType);
                            m_comment_step = Comment_Step.eWait;
                        }
                        else if (PopUpManager.Instance.IsPopUpData() == 0)
                        {
                            m_comment_step = Comment_Step.eWrite;
                            m_inputObj.SetActive(true);
                        }
                        break;
                    case Comment_Step.eWait:
                        if(GroupEventBBS_NW_Manager.GetInst().IsAccessEnd())
                        {
                            // The post reply carries a refreshed list, so on success eEnd can
                            // rebuild the board from it without fetching again.
                            m_info = GroupEventBBS_NW_Manager.GetInst().GetCommentAfterInfo();
                            if (m_info.m_status != 0)
                            {
                                m_comment_step = Comment_Step.eError;
                                PopUpManager.Instance.Create(0);
                                PopUpManager.Instance.ChangeLabel(m_info.m_error_msg);
                                PopUpManager.Instance.ChangeButtonType(2);
                            }
                            else
                            {
                                m_comment_step = Comment_Step.eEnd;
                                PopUpManager.Instance.Create(0);
                                PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 599));
                                PopUpManager.Instance.ChangeButtonType(2);
                            }
                        }
                        break;
                    case Comment_Step.eError:
                        // Once the error popup returns a non-negative value, m_resume decides
                        // where to go. Empty or null reopens the input. The three known names
                        // return to the board, reload the current page, or reload page 1. Any
                        // other value is loaded as a scene with Application.LoadLevel.
                        if(PopUpManager.Instance.IsPopUpData() >=0)
                        {
                            if (m_info.m_resume == string.Empty || m_info.m_resume == null)
                            {
                                m_inputObj.SetActive(true);
                                m_comment_step = Comment_Step.eWrite;
                            }
                            else if (m_info.m_resume == "GroupEventBBSMain")
                            {
                                m_bbsRootObj.SetActive(true);
                                m_bbsObj.SetActive(true);
                                m_step = BBS_Step.eMain;
                            }
                            else if (m_info.m_resume == "GroupEventBBSNow")
                            {
                                m_bbsObj.SetActive(true);
                                m_step = BBS_Step.eLoad;
                            }
                            else if (m_info.m_resume == "GroupEventBBS")
                            {
                                m_page = 1;
                                m_bbsObj.SetActive(true);
                                m_step = BBS_Step.eLoad;
                            }
                            else
                            {
                                Application.LoadLevel(m_info.m_resume);
                            }
                        }
                        break;
                    case Comment_Step.eEnd:
                        if(PopUpManager.Instance.IsPopUpData() >= 0)
                        {
                            // m_info already holds the post reply, so eCreateBBS redraws from it;
                            // m_comment_step is left at eEnd.
                            m_bbsObj.SetActive(true);
                            m_step = BBS_Step.eCreateBBS;
                        }
                        break;
                }
                break;
            case BBS_Step.eNotCreateBBS:
                // Same m_resume routing as the posting error, except that an empty value leaves
                // the manager idle in eNone with the board still hidden. The reload branches need
                // no SetActive because the eLoad step reactivates the root and board objects
                // itself.
                if(PopUpManager.Instance.IsPopUpData() >= 0)
                {
                    if (m_info.m_resume == string.Empty || m_info.m_resume == null)
                    {
                        m_step = BBS_Step.eNone;
                    }
                    else if (m_info.m_resume == "GroupEventBBSMain")
                    {
                        m_bbsRootObj.SetActive(true);
                        m_bbsObj.SetActive(true);
                        m_step = BBS_Step.eMain;
                    }
                    else if (m_info.m_resume == "GroupEventBBSNow")
                    {
                        m_step = BBS_Step.eLoad;
                    }
                    else if (m_info.m_resume == "GroupEventBBS")
                    {
                        m_page = 1;
                        m_step = BBS_Step.eLoad;
                    }
                    else
                    {
                        Application.LoadLevel(m_info.m_resume);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Back action that unwinds one layer depending on m_step; in loading and popup states it does
    /// nothing.
    /// </summary>
    public void PressReturn()
    {
        switch (m_step)
        {
            case BBS_Step.eMain:
               
                 // Leaving from the main view only hides the root. The rows stay until the next
                 // successful load replaces them.
                 m_step = BBS_Step.eNone;
                m_bbsRootObj.SetActive(false);
              
                break;
            case BBS_Step.eSetComment:
                // Cancelling a post restores the list. m_comment_step is not reset here; OnComment
                // sets it again on the next attempt.
                m_inputObj.SetActive(false);
                m_bbsObj.SetActive(true);
                m_step = BBS_Step.eMain;
                break;
            case BBS_Step.eProfile:
                ProfileBack();
                break;
            case BBS_Step.eCharaDetail:
                m_Profile.gameObject.SetActive(true);
                // The detail window is destroyed rather than hidden, because
                // PressCharacterFaceSelectIconProfile creates a new one each time.
                UnityEngine.GameObject.Destroy(m_detailObj);
                m_detailObj = null;
                m_step = BBS_Step.eProfile;
                break;
        }
    }

    /// <summary>
    /// Only acts in eMain. The page is clamped to m_maxpage and reloaded even when it did not
    /// change; for example, page 5 of 5 stays 5 and is fetched again.
    /// </summary>
    public void NextPage()
    {
        if (m_step == BBS_Step.eMain)
        {
            if (m_page + 1 <= m_maxpage)
            {
                m_page++;
            }
            else
            {
                m_page = m_maxpage;
            }
            m_step = BBS_Step.eLoad;
        }
    }
    
    /// <summary>
    /// Mirror of NextPage, clamped at 1: from page 1 it reloads page 1.
    /// </summary>
    public void BackPage()
    {
        if (m_step == BBS_Step.eMain)
        {

            if (m_page - 1 >= 1)
            {
                m_page--;
            }
            else
            {
                m_page = 1;
            }
            m_step = BBS_Step.eLoad;
        }
    }

    /// <summary>
    /// Switches from the list to an empty input field and starts the posting sub-state at eWrite.
    /// </summary>
    public void OnComment()
    {
         
        if (m_step == BBS_Step.eMain)
        {
            m_step = BBS_Step.eSetComment;
            m_comment_step = Comment_Step.eWrite;
            m_set_comment.value = string.Empty;
            m_inputObj.SetActive(true);
            m_bbsObj.SetActive(false);
        }
    }

    public void SendComment()
    {
        // An empty comment only shows the notice from SystemGlobalText entry 528 and stays in
        // eWrite with the input still visible.
        if (m_set_comment.value.Length == 0)
        {
            PopUpManager.Instance.Create(0);
            PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText(0, 528));
            PopUpManager.Instance.ChangeButtonType(2);
            m_comment_step = Comment_Step.eWrite;
        }
        else
        {
            // Otherwise the input is hidden and the comment is echoed in a popup for confirmation,
            // and eCheak reads the answer in Update. Unlike the other popups here, this one does
            // not call ChangeButtonType.
            m_inputObj.SetActive(false);
            PopUpManager.Instance.Create(0);
            PopUpManager.Instance.ChangeLabel(m_set_comment.value + " " + SystemGlobalText.Instance.GetText(0, 523));
            m_comment_step = Comment_Step.eCheak;
        }
    }

    /// <summary>
    /// Builds one row per m_itemInfo entry under m_BBSGrid, stacked downward from y 0. A deleted
    /// entry (m_valid 0) uses the delete prefab and takes 80 units. Any other entry takes 200 and
    /// uses the own-post prefab when its m_aol_id matches the player's. For example, normal,
    /// deleted, own gives y 0, -200, -280. The scroll bar is shown only when at least one row
    /// exists.
    /// </summary>
    public void CreateBBSItem()
    {
        m_title.text = m_info.m_title;
        m_page = m_info.m_page;
        m_maxpage = m_info.m_max_page;
        // Zero-padded to two digits, so page 3 of 12 shows 03/12.
        m_pageLabel.text = m_page.ToString("D2") + "/" + m_maxpage.ToString("D2");
        if (m_itemInfo != null)
        {
            m_bbs_item = new GroupEventBBSItem[m_itemInfo.Length];
            float y = 0;
            float c = 200;
            float d = 80;
            float add = 0;
            for (int i = 0; i < m_itemInfo.Length; i++)
            {
                add = c;
                GameObject obj;
                if (m_itemInfo[i].m_valid == 0)
                {
                    obj = Instantiate(m_DeleteBBSItemPrefab) as GameObject;
                    add = d;

                }
                else if (m_itemInfo[i].m_aol_id == GameStateManager.GetAolId())
                {
                    obj = Instantiate(m_MyBBSItemPrefab) as GameObject;
                }
                else
                {
                    obj = Instantiate(m_BBSItemPrefab) as GameObject;
                }
                obj.transform.parent = m_BBSGrid.transform;
                obj.transform.localPosition = new Vector3(0, y, 0);
                obj.transform.localScale = Vector3.one;
                m_bbs_item[i] = obj.GetComponent<GroupEventBBSItem>();
                m_bbs_item[i].SetData(m_itemInfo[i], GetComponent<GroupEventBBSManager>(), m_info.m_time);
                y = y - add;
            }
            m_scroll.gameObject.SetActive(m_bbs_item.Length > 0);
        }
        else
        {
            m_scroll.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// With no rows, the null check skips the loop. The scroll value is reset either way.
    /// </summary>
    public void DestroyBBSItem()
    {
        if (m_bbs_item != null)
        {
            for (int i = 0; i < m_bbs_item.Length; i++)
            {
                Destroy(m_bbs_item[i].gameObject);
            }
            m_bbs_item = null;
        }
        m_scroll.value = 0;
    }

    /// <summary>
    /// Rebuilds the board from the delete reply instead of fetching again. The result only reflects
    /// the deletion once that request has finished.
    /// </summary>
    public void DestroyCommentAfter()
    {
        m_info = GroupEventBBS_NW_Manager.GetInst().GetDeleteAfterInfo();
        m_step = BBS_Step.eCreateBBS;
    }

    /// <summary>
    /// Replaces any earlier profile window with a new one for the given player and hides the board.
    /// It also hands the shared comment input and list objects to the profile so ProfileBack can
    /// find them later. m_step is not changed here.
    /// </summary>
    public void CreateProfile(MyPageInfo info, ProfileComment prof,int prof_aolid)
    {

        m_bbsRootObj.SetActive(false);

        if (m_Profile != null)
        {
            GameObject.Destroy(m_Profile.gameObject);
        }
        GameObject obj = Instantiate(m_ProfilePrefab) as GameObject;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        m_Profile = obj.GetComponent<ProfileWindowVer2>();
        m_Profile.m_NoBtnFlag = true;
        m_Profile.m_commentListObj = m_comment_list_obj;
        m_Profile.m_inputcommentObj = m_comment_input_obj;
        m_Profile.CreateFriendProfile(info, prof, this.gameObject, false);
        m_Profile.gameObject.SetActive(true);
        m_Profile.Open();
        m_Profile.m_aol_id = prof_aolid;
        m_bbsObj.SetActive(false);
    }

    /// <summary>
    /// Profiles can open further profiles, linked through m_next_profile and m_before_profile, so
    /// the loop first moves to the newest one.
    /// </summary>
    public void ProfileBack()
    {
        while (m_Profile.m_next_profile != null)
        {
            m_Profile = m_Profile.m_next_profile.GetComponent<ProfileWindowVer2>();
        }
        m_comment_input_obj = m_Profile.m_inputcommentObj;
        m_comment_list_obj = m_Profile.m_commentListObj;

        // If the comment input or list is open, back closes only that and shows the profile again.
        if (m_comment_input_obj.activeSelf || m_comment_list_obj.activeSelf)
        {
            m_comment_input_obj.SetActive(false);
            m_comment_list_obj.SetActive(false);
            m_Profile.gameObject.SetActive(true);
        }
        else
        {
            GameObject obj = m_Profile.m_before_profile;
            // With no earlier profile, the ids are cleared and the board is shown again in eMain.
            // The profile is hidden rather than destroyed, and CreateProfile destroys it next
            // time.
            if (m_Profile.m_before_profile == null)
            {
                SoundManager.Instance.PlaySE(2);
                m_Profile.m_aol_id = 0;
                m_comment_input_obj.GetComponent<ProfileCommentManager>().m_aolid = 0;
                m_Profile.gameObject.SetActive(false);
                m_bbsRootObj.SetActive(true);
                m_bbsObj.SetActive(true);
                m_step = BBS_Step.eMain;
            }
            else
            {
                // Unity destroys the object at the end of the frame, so DestroyProfileComment can
                // still be called on it here. The previous profile then becomes current and its
                // forward link is cleared.
                Destroy(m_Profile.gameObject);
                m_Profile.DestroyProfileComment();
                m_Profile = obj.GetComponent<ProfileWindowVer2>();
                m_Profile.gameObject.SetActive(true);
                m_Profile.m_next_profile = null;
            }
        }
    }

    /// <summary>
    /// Disables back on page 1 or below and next on the last page or beyond; with a single page
    /// both are disabled.
    /// </summary>
    public void PageButtonCheak()
    {
        if (m_page <= 1)
        {
            m_backbtn.enabled = false;
        }
        else
        {
            m_backbtn.enabled = true;
        }
        if (m_page >= m_maxpage)
        {
            m_nextbtn.enabled = false;
        }
        else
        {
            m_nextbtn.enabled = true;
        }
    }

    /// <summary>
    /// Entry point that opens the board at page 1; Update does the loading on the next frame.
    /// </summary>
    public void BBSStart()
    {
        m_step = BBS_Step.eLoad;
        m_page = 1;
    }
    
    /// <summary>
    /// Only acts while m_step is eProfile. It opens a character detail window built from the tapped
    /// icon's parameters and hides the profile until PressReturn.
    /// </summary>
    public void PressCharacterFaceSelectIconProfile(GameObject obj)
    {
        if (m_step == BBS_Step.eProfile)
        {
            m_detailObj = Instantiate(m_detailPrefab) as GameObject;
            m_detailObj.transform.localPosition = Vector3.zero;
            m_detailObj.transform.localScale = Vector3.one;
            m_detailObj.SetActive(true);
            SoundManager.Instance.PlaySE(1);
            m_detailObj.GetComponent<CharacterDeteilWindow>().CreateCharaDeteil(obj.GetComponent<CharacterFaceSelectIcon>().GetParam());
            m_step = BBS_Step.eCharaDetail;
            m_Profile.gameObject.SetActive(false);
        }
    }
}
