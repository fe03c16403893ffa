using UnityEngine;

public class BadgeItem : MonoBehaviour
{
	public BadgeInfo				m_data;
	public UILabel				m_title;//正規バッジタイトル
	public UILabel				m_means;//正規バッジ取得条件
	public UISprite				m_type;//正規バッジ帯
	public UISprite				m_typeBg;//バッジ背景
	public UILabel				m_progress;//正規バッジ進行情報
	public UITexture			m_layer1Texture;//正規バッジデザインレイヤー１	//下位レイヤー
	public UITexture			m_layer2Texture;//正規バッジデザインレイヤー２	//上位レイヤー
	public UISprite				m_layerBg;//正規バッジデザイン背景				//レイヤー背景
	public GameObject			m_onFrame;//現在選択中フレーム					//現在選択中(枠)
	public UILabel				m_chMeans;//チャージ用条件
	public UILabel				m_chProgress;//チャージ用進行度
	public UITexture			m_chLayer1Texture;//チャージバッジデザインレイヤー１
	public UITexture			m_chLayer2Texture;//チャージバッジデザインレイヤー２
	public UISprite				m_chLayerBg;//チャージバッジデザイン背景
	public GameObject			m_managerObj;
	public GameObject			m_badgePopObj;

	public void SetBadgeItemData(BadgeInfo badgeItemDate)
	{
		m_data = badgeItemDate;
	
		m_title.text = badgeItemDate.name;
		m_means.text = badgeItemDate.howtoget;
		switch (badgeItemDate.type)
		{
			case 1:
			{
				m_type.spriteName = "badge_upg_ribbon";
				m_typeBg.spriteName = "badge_upg_header_bg";
		
				break;
			}
			case 2:
			{
				m_type.spriteName = "badge_lim_ribbon";
				m_typeBg.spriteName = "badge_lim_header_bg";
		
				break;
			}
		}

		string str = string.Empty;
		if(badgeItemDate.progressMax == 0)
		{
		// --表記
			m_progress.text = "--";
		}
		else
		{
			if (badgeItemDate.progress == badgeItemDate.progressMax)
			{
				str = string.Format("[FFFFFF]{0}", badgeItemDate.progress.ToString ());
			}
			else
			{
				str = string.Format("[7FFFEE]{0}", badgeItemDate.progress.ToString ());
			}
			m_progress.text = str + string.Format("[FFFFFF]{0}", "/" + badgeItemDate.progressMax.ToString());
		}
	
		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_layer1Texture.GetComponent<UITexture>(), DataBase.GetBadgeIcon1(badgeItemDate.type, badgeItemDate.category01, badgeItemDate.category02, badgeItemDate.category03), true);
		gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_layer2Texture.GetComponent<UITexture>(), DataBase.GetBadgeIcon2(badgeItemDate.type, badgeItemDate.category01, badgeItemDate.category02, badgeItemDate.category03), true);

		switch(badgeItemDate.status)
		{
			// 未取得状態
			case 2:
				// バッジアイコンをグレーアウトする
				m_layer1Texture.color	= DataBase.GRAY_OUT_COLOR;
				m_layer2Texture.color	= DataBase.GRAY_OUT_COLOR;
				m_layerBg.color			= DataBase.GRAY_OUT_COLOR;
				break;
			default:
				m_layer1Texture.color	= Color.white;
				m_layer2Texture.color	= Color.white;
				m_layerBg.color			= Color.white;
				break;
		}
	
		BadgeData data = Badge_NW_Manager.GetInst().GetMyInfo().m_badgeInfo;
		//一度全ての選択枠を非表示にしておく
		m_onFrame.SetActive(false);
		
			for(int i = 0; i < 3; i++)
			{
				if(data.badgeList[i].id == badgeItemDate.id)
				{
					m_onFrame.SetActive(true);
				}
			}
		
			if( badgeItemDate.idCh != "0" && !string.IsNullOrEmpty(badgeItemDate.idCh) )
			{
				m_chMeans.text = badgeItemDate.howtogetCh;
				str = string.Empty;
				if(badgeItemDate.progressMaxCh == 0)
				{
				// --表記
					m_chProgress.text = "--";
				}
				else
				{
					if (badgeItemDate.progressCh == badgeItemDate.progressMaxCh)
					{
						str = string.Format("[FFFFFF]{0}", badgeItemDate.progressCh.ToString ());
					}
					else
					{
						str = string.Format("[7FFFEE]{0}", badgeItemDate.progressCh.ToString ());
					}
					m_chProgress.text = str + string.Format("[FFFFFF]{0}", "/" + badgeItemDate.progressMaxCh.ToString());
				}
	
				gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_chLayer1Texture.GetComponent<UITexture>(), DataBase.GetBadgeIcon1(badgeItemDate.typeCh, badgeItemDate.category01Ch, badgeItemDate.category02Ch, badgeItemDate.category03Ch), true);
				gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_chLayer2Texture.GetComponent<UITexture>(), DataBase.GetBadgeIcon2(badgeItemDate.typeCh, badgeItemDate.category01Ch, badgeItemDate.category02Ch, badgeItemDate.category03Ch), true);

				switch(badgeItemDate.statusCh)
				{
		// 未取得状態
					case 2:
						// バッジアイコンをグレーアウトする
						m_chLayer1Texture.color			= DataBase.GRAY_OUT_COLOR;
						m_chLayer2Texture.color			= DataBase.GRAY_OUT_COLOR;
						m_chLayerBg.color				= DataBase.GRAY_OUT_COLOR;
						break;
					default:
						m_chLayer1Texture.color			= Color.white;
						m_chLayer2Texture.color			= Color.white;
						m_chLayerBg.color				= Color.white;
						break;
				}
			}
	}

	public void SetManagerObj(GameObject obj)
	{
		m_managerObj = obj;
	}
	
	public void SetBadgePopObj(GameObject obj)
	{
		m_badgePopObj = obj;
	}

	public void OpenPop()
	{
		// 反応チェック
		if(m_managerObj.GetComponent<BadgeListManager>().IsCanOpen())
		{
			// ＳＥ
			SoundManager.Instance.PlaySE(0);
			
			GameObject obj = Instantiate(m_badgePopObj) as GameObject;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.GetComponent<BadgePopupItem>().SetBadgeItemData(m_data);
			obj.GetComponent<BadgePopupItem>().SetManagerObj(m_managerObj);
			
			BadgeData data = Badge_NW_Manager.GetInst().GetMyInfo().m_badgeInfo;

			obj.transform.FindChild ("Camera/A_badge_on_L").gameObject.GetComponent<BadgeLeft> ().SetBadgeInfo (data);
			
			obj.SetActive(true);
			
			obj.GetComponent<BadgePopupItem>().SetManagerObj(m_managerObj);
			m_managerObj.GetComponent<BadgeListManager>().SetBGObjectEnable(true);
		}
	}
}
