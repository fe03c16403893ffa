/*
 * Shows the reward boxes opened at the end of an event. CreateWindow starts the entry animation
 * and hides every box; once that animation ends, Update fills up to REWARD_MAX boxes from
 * g_outputResultData.m_eventReward and plays the reward animation. The window then waits for
 * PressDecide, plays both out animations, shows m_button again and deactivates itself when the
 * main animation ends, which IsEnd reports.
 */
using UnityEngine;

public class EventRewardWindow : MonoBehaviour
{


	enum enOpenStep
	{
		enInit,
		enPlay,
		enEventAnimation,		//イベント報酬のアニメーション再生用
		enWait,
		enOut,
		enEnd,
	}


    /// <summary> プレゼントBOXの最大数 </summary>
    private const int REWARD_MAX = 4;

    public GameObject m_Prefab;

    public GameObject m_Prefab3line;

    public GameObject m_Grid;


	//キャラ演出落ちてくる演出
    public AnimationController m_animCon;

	//ボタン押す判定
	public GameObject m_button;


	/// <summary>
	/// Cleared in CreateWindow, so a reused window waits for a fresh press.
	/// </summary>
	private bool m_pushButton;


    /// <summary> [開封箱] プレゼント場所 </summary>
    public GameObject[] m_prezentObjects;

    /// <summary> [開封箱] 報酬名 </summary>
    public GameObject[] m_rewardObjects;

    /// <summary> [開封箱] 文字以外の絵 </summary>
    public GameObject[] m_etcTexObjects;

	/// <summary> 報酬アイテム表示アニメーション </summary>
	public GameObject m_rewardAnimationObjct;

	/// <summary>
	/// Starts at enInit, where Update does nothing until CreateWindow sets enPlay.
	/// </summary>
	enOpenStep m_step;
    
    void Start ()
    {

    }



    void Update()
    {
		switch(m_step) {
		case enOpenStep.enInit:
			break;
		case enOpenStep.enPlay:
			if(m_animCon.IsAnimationEnd()) {
                // Boxes are filled only after the entry animation, so their content appears
                // together with the reward animation that starts next.
                DrawRewardItem();
				m_step = enOpenStep.enEventAnimation;
				m_rewardAnimationObjct.GetComponent<AnimationController>().PlayInAnimation();
			}
			break;
		case enOpenStep.enEventAnimation:
			// GetComponent runs every frame here, so m_rewardAnimationObjct must carry an
			// AnimationController.
			if(m_rewardAnimationObjct.GetComponent<AnimationController>().IsAnimationEnd()) {
				m_step = enOpenStep.enWait;
			}
			break;

		case enOpenStep.enWait:
			if(m_pushButton) {
				m_step = enOpenStep.enOut;
				
				//演出を終了する
				m_rewardAnimationObjct.GetComponent<AnimationController>().PlayOutAnimation();
				m_animCon.PlayOutAnimation();

				//完了ボタン再度表示
				m_button.SetActive(true);
			}
			break;

		case enOpenStep.enOut:
			// Only the main animation is waited on before the window deactivates.
			if(m_animCon.IsAnimationEnd()) {
				m_step = enOpenStep.enEnd;
				
				gameObject.SetActive(false);
			}
			break;
			
		case enOpenStep.enEnd:
			break;

		}
    }

    /// <summary>
    /// 報酬ウィンドウの表示開始
    /// </summary>
    public void CreateWindow()
    {
		// Starts the window; box contents are drawn later by DrawRewardItem, not here.
		gameObject.SetActive(true);
		m_animCon.PlayInAnimation();
		
		m_step = enOpenStep.enPlay;
		m_pushButton = false;
		
        //イベントリストの初期化
        for (int i = 0; i < m_prezentObjects.Length; i++)
        {
            m_prezentObjects[i].SetActive(false);
        }

        for (int i = 0; i < m_rewardObjects.Length; i++)
        {
            m_rewardObjects[i].SetActive(false);
        }
    }
	
	//開いた箱の中に報酬を表示
	private void DrawRewardItem() {
		//イベントカウント数取得
		int eventCount = GameStateManager.g_outputResultData.m_eventReward.Length;

		//デフォルト 4つ
        if (REWARD_MAX < eventCount)
        {
            // 内容数が 4 個を超える場合、 4 個に丸める
            eventCount = REWARD_MAX;
        }

		// Needs m_eventReward to be non-null, and m_rewardObjects, m_prezentObjects and
		// m_etcTexObjects to hold at least eventCount entries; with six rewards only the first
		// four are drawn.
		for (int i = 0; i < eventCount; ++i)
		{
			EventReward reward = GameStateManager.g_outputResultData.m_eventReward[i];

            // 文字を表示する為の取得(コンポーネント)
            UILabel nowRewardProps = m_rewardObjects[i].GetComponent<CharacterFaceSelectIcon>().m_nameObj.GetComponent<UILabel>();

            // 文字の内容をクリア
            nowRewardProps.text = string.Empty;

			if (eventCount >= m_prezentObjects.Length)
			{
				m_prezentObjects[i].SetActive(true);
			}

            //プレゼント登場
            m_prezentObjects[i].SetActive(true);

            // イベントリストの表示
            m_rewardObjects[i].SetActive(true);

			//アイテムキャラの時
			if(reward.itemtype == (int)EItemType.CARD)
			{
				//グループ名
				int itemID1 = reward.itemID1;
				
				//メンバー名
				int itemID2 = reward.itemID2;
				
				//カード分類
				int itemID3 = reward.itemID3;
				
				int itemcount = reward.itemcount;

                // Card boxes show the text for itemID1, plus " × n" when the count exceeds 1, such
                // as " × 2"; the icon itself comes from SetParam, with itemID1 to itemID3 mapped
                // to id, kind and accessory.
                nowRewardProps.text +=  SystemGlobalText.Instance.GetText(4, itemID1);

                string cardattrib = SystemGlobalText.Instance.GetText(10, itemID3);

				if (itemcount > 1) {
                    if (string.IsNullOrEmpty(cardattrib))
                    {
                        cardattrib = string.Empty;
                    }
					nowRewardProps.text = nowRewardProps.text + " × "+itemcount.ToString();
				}

				UnitParameter unitParam;
				unitParam = new UnitParameter();
				
				unitParam.id = reward.itemID1; 
				unitParam.kind = reward.itemID2;
				unitParam.accessory = reward.itemID3;
				unitParam.attr = reward.itemAttribute;
				unitParam.rarity = reward.itemRarity;

				//キャラアイコンの設定
				m_rewardObjects[i].GetComponent<CharacterFaceSelectIcon>().SetParam(gameObject , unitParam);

				// Card boxes hide the non-text picture that an earlier item box may have turned
				// on.
				if(m_etcTexObjects[i].activeSelf) {
					m_etcTexObjects[i].SetActive(false);
				}

            }//アイテムキャラ以外
			else if(reward.itemtype == (int)EItemType.ETC) { 
				
				int itemcount = reward.itemcount;
				// Hides every child of the box except the one named unit_chara_name, so only the
				// name label stays beside the picture in m_etcTexObjects.
				foreach (Transform child in m_rewardObjects[i].transform)
				{
				if(child.name != "unit_chara_name") {
						if(child.gameObject.activeSelf) {
							child.gameObject.SetActive(false);
						}
					}
				}

				if(!m_etcTexObjects[i].activeSelf) 
				{
					m_etcTexObjects[i].SetActive(true);
				}
				if(reward.itemID1 == (int)EConsumeType.GOLD || reward.itemID1 == (int)EConsumeType.AP_FREE_GOLD) {
					// GOLD and AP_FREE_GOLD share the gold text, and each currency branch adds a
					// new AttachAssetBundleTexture to this window's own GameObject to load the
					// icon from DataBase.GetEventRewardIcon into the box's UITexture.
					nowRewardProps.text += SystemGlobalText.Instance.GetText(0, 177);// "ゴールド";
                    if(itemcount>0) {
						nowRewardProps.text += itemcount.ToString()+"個";
                    }
					
                    (base.gameObject.AddComponent<AttachAssetBundleTexture>()).SetInfo(m_etcTexObjects[i].GetComponent<UITexture>(), DataBase.GetEventRewardIcon((EConsumeType)reward.itemID1), true);
				
                }//フレパ
				else if(reward.itemID1 == (int)EConsumeType.FRIENDSHIP) {
					nowRewardProps.text += SystemGlobalText.Instance.GetText(0, 179);// "フレパ";
					
					if(itemcount>0) {
						nowRewardProps.text += itemcount.ToString()+"個";
					}
					base.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_etcTexObjects[i].GetComponent<UITexture>(), DataBase.GetEventRewardIcon((EConsumeType)reward.itemID1), true);



				}//SP
				else if(reward.itemID1 == (int)EConsumeType.SP) {
					nowRewardProps.text += SystemGlobalText.Instance.GetText(0, 178);// "SP";
					
					if(itemcount>0) {
						nowRewardProps.text += itemcount.ToString()+"枚";
					}
					base.gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_etcTexObjects[i].GetComponent<UITexture>(), DataBase.GetEventRewardIcon((EConsumeType)reward.itemID1), true);

				}//それ以外は未実装のためハズレ
				else { 
					// Unknown ETC IDs get only the fallback text; the picture slot was turned on
					// above but no texture is loaded into it.
					nowRewardProps.text += SystemGlobalText.Instance.GetText(0, 176);// "ハズレ";
				}
				
			}//それ以外は未実装のためハズレ
			else { 
				nowRewardProps.text += SystemGlobalText.Instance.GetText(0, 176);// "ハズレ";
			}
			
		}
		
	}
	public bool IsEnd()
	{
		return m_step == enOpenStep.enEnd;
	}

	public void PressDecide()
	{
		m_pushButton = true;
	}
}
