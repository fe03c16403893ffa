/*
 * Fills a detail popup for one reward unit from the UnitParameter passed to Init: the face icon, a
 * mask shown while the reward has not been received, a rank sprite and a rank caption. CloseDetail
 * hides the popup and reactivates m_returnObj.
 */
using UnityEngine;

///<summary>
///アイコンの詳細popUpクラス
///</summary>
///<remarks>
///アイコンの詳細ポップアップです。
///</remarks>

public class DetailPopUp : MonoBehaviour
{

    public GameObject m_returnObj;

    ///<summary>リワードアイコン用object</summary>
    public GameObject m_rewardData;
    ///<summary>リワード獲得顔マスク用object</summary>
    public GameObject m_rewardMaskData;
    
    ///<summary>リワードランク表記object</summary>
    public GameObject m_rankData;

    ///<summary>リワードランクテキスト用object</summary>
    public GameObject m_rewardText;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    ///<summary>詳細ポップアップを初期化します</summary>
    public void Init(UnitParameter param)
    {
        m_rewardData.GetComponent<CharacterFaceSelectIcon>().SetParam(this.gameObject, param);
        m_rewardData.GetComponent<CharacterFaceSelectIcon>().SetSelectParameter(param, true);
        m_rewardData.GetComponent<CharacterFaceSelectIcon>().SetKindParam(param);

        //受け取った報酬があるか
        if (param.isGet)
        {
            // The mask is shown exactly when param.isGet is false.
            m_rewardMaskData.SetActive(false);
        }
        else
        {
            m_rewardMaskData.SetActive(true);
        }

        //報酬ランクを決めます
        string rewardString = "C";

        // Ranks 1 to 5 map to system texts 400 to 404, and any other rank, such as 0 or 6, falls
        // back to text 400. The chosen text is used both inside the sprite name
        // music_stage_rank_<text>_01 and as the argument to format text 405, so each text must
        // match an existing sprite name. The initial "C" is always overwritten.
        switch (param.rewardRank)
        {
            case 1:
                {
                    rewardString = SystemGlobalText.Instance.GetText((int)SystemGlobalText.enSheetType.system, 400);
                }
                break;

            case 2:
                {
                    rewardString = SystemGlobalText.Instance.GetText((int)SystemGlobalText.enSheetType.system, 401);
                }
                break;

            case 3:
                {
                    rewardString = SystemGlobalText.Instance.GetText((int)SystemGlobalText.enSheetType.system, 402);
                }
                break;

            case 4:
                {
                    rewardString = SystemGlobalText.Instance.GetText((int)SystemGlobalText.enSheetType.system, 403);
                }
                break;

            case 5:
                {
                    rewardString = SystemGlobalText.Instance.GetText((int)SystemGlobalText.enSheetType.system, 404);
                }
                break;

            default:
                {
                    rewardString = SystemGlobalText.Instance.GetText((int)SystemGlobalText.enSheetType.system, 400);
                }
                break;
        }

        //報酬ランクを更新
        m_rankData.GetComponent<UISprite>().spriteName = "music_stage_rank_" + rewardString + "_01";

        //報酬テキストを更新
        m_rewardText.GetComponent<UILabel>().text = string.Format(SystemGlobalText.Instance.GetText((int)SystemGlobalText.enSheetType.system, 405), rewardString);

    }

    ///<summary>リワードアイコンを押下した際に呼ばれます</summary>
    private void PressCharacterFaceSelectIcon()
    {

    }

    ///<summary>詳細ポップアップを閉じます</summary>
    private void CloseDetail()
    {
        
        // The return object is shown before this popup is hidden, so the two swap visibility.
        m_returnObj.SetActive(true);
        this.transform.gameObject.SetActive(false);
        
       
    }

}
