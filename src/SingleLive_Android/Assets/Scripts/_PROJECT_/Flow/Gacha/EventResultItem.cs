/*
 * Fills up to three UILabels with the display text of one EventReward, using SystemGlobalText
 * lookups keyed by the reward's item IDs. Card rewards write all three labels; every other reward
 * writes only texts[0] and leaves texts[1] and texts[2] holding whatever they showed before.
 */
using UnityEngine;

public class EventRewardItem : MonoBehaviour
{
	//ラベルの配列位置
	// [2]<[1]><[0]>
	public UILabel[] texts;
	
	void Start() 
	{
	}

    void Update()
    {
    }

	public void SetText(EventReward reward) 
	{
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
			
			
			texts[0].text = SystemGlobalText.Instance.GetText(4, itemID1);
			texts[1].text = SystemGlobalText.Instance.GetText(9, itemID2);
			string cardattrib = SystemGlobalText.Instance.GetText(10, itemID3);
			texts[2].text = cardattrib;

			// With itemcount 3 and an attribute text of A, texts[2] becomes "A × 3"; a count of 0
			// or 1 leaves just the attribute text.
			if(itemcount > 1) {

				if (string.IsNullOrEmpty(cardattrib)) {
					cardattrib = string.Empty;
				}

				texts[2].text = cardattrib+" × "+itemcount.ToString();
			}

			
		}//アイテムキャラ以外
		else if(reward.itemtype == (int)EItemType.ETC) { 
			
			int itemcount = reward.itemcount;
			
			if(reward.itemID1 == (int)EConsumeType.GOLD || reward.itemID1 == (int)EConsumeType.AP_FREE_GOLD) {
				texts[0].text = SystemGlobalText.Instance.GetText(0, 177);// "ゴールド";
				// Zero or negative counts show the bare name with no number.
				if(itemcount>0) {
					texts[0].text += itemcount.ToString()+"個";
				}
				
			}//フレパ
			else if(reward.itemID1 == (int)EConsumeType.FRIENDSHIP) {
				texts[0].text = SystemGlobalText.Instance.GetText(0, 179);// "フレパ";
				
				if(itemcount>0) {
					texts[0].text += itemcount.ToString()+"個";
				}
			}//SP
			else if(reward.itemID1 == (int)EConsumeType.SP) {
				texts[0].text = SystemGlobalText.Instance.GetText(0, 178);// "SP";
				
				if(itemcount>0) {
					texts[0].text += itemcount.ToString()+"枚";
				}
				
			}//それ以外は未実装のためハズレ
			else { 
				texts[0].text = SystemGlobalText.Instance.GetText(0, 176);// "ハズレ";
			}
			
		}//それ以外は未実装のためハズレ
		else { 
			texts[0].text = SystemGlobalText.Instance.GetText(0, 176);// "ハズレ";
		}


	}
}
