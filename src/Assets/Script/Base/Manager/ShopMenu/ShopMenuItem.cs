/*
 * Drives one button in the shop menu list. SetShopData copies the entry at a given index of a
 * ShopItemData into the icon, title, NEW and SALE markers and background. PushShopMenu later reads
 * the same entry's next-scene string to decide what a tap does. Four exact window keys are handed
 * to ShopSController. Strings containing http open either the external browser or a web view.
 * Every other string is mapped to a scene name plus GameStateManager settings before
 * GameStateManager.LoadLevel is called. The data and index stored by SetShopData are the state
 * every tap handler reads, so a tap before that call does nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopMenuItem : MonoBehaviour
{
	//	変数
	private int m_menuIndex;
	private ShopItemData m_data;

	public UITexture m_iconTexture;
	public UILabel m_shopNameLabel;
	public GameObject m_newIcon;
	public GameObject m_saleIcon;
	/// <summary>
	/// Shared across taps: it may be assigned in the scene, or it is created on the first URL tap.
	/// WebviewCloseCheak destroys it once it is deactivated, after which it reads as null and the
	/// next URL tap creates a new one.
	/// </summary>
	public GameObject m_webViewObject = null;	//	WebView

	public UISprite m_background;

	#region ショップデータ登録
	public void SetShopData(ShopItemData data, int index)
	{
		m_data = data;
		m_menuIndex = index;

		//	アイコン設定
		AttachAssetBundleTexture scr = this.gameObject.AddComponent<AttachAssetBundleTexture>();
		// Loads the image named by the entry into m_iconTexture through a component added to this
		// object.
		scr.SetInfo(m_iconTexture, m_data.GetImageName(m_menuIndex), true);

		//	ショップ名設定
		m_shopNameLabel.text = m_data.GetTitle(m_menuIndex);

		//	NEWアイコン
		m_newIcon.SetActive(m_data.IsNew(m_menuIndex));

		//	SALEアイコン
		m_saleIcon.SetActive(m_data.IsSale(m_menuIndex));

		// Entries whose next scene is window:confirm get a distinct background sprite; the same
		// key sends a tap to DidTapOtoisiConfirm.
		if (m_data.GetNextSceneName(m_menuIndex) == "window:confirm")
		{
			m_background.spriteName = "shop_btn_content_confirmation";
		}

	}
	#endregion

	#region ボタン設定
	private void PushShopMenu()
	{
		// m_data is null until SetShopData has run, so taps on an unfilled button are ignored.
		if (m_data == null)
		{
			return;
		}
		
		//	ボタン処理
		string nextSceneName = m_data.GetNextSceneName(m_menuIndex);
		// An entry with a null or empty next-scene string has no action.
		if (string.IsNullOrEmpty(nextSceneName))
		{
			return;
		}

		// Only these four exact keys go to ShopSController; any other non-empty value, including
		// other window: strings, falls through to DidTapOther.
		switch (nextSceneName)
		{
		case "window:purchase":		//	苦しの種
			DidTapOtoishiShop();
			return;

		case "window:preview":		//	着替え
			DidTapCustomizeShop();
			return;

		case "window:confirm":		//	苦しの種！
			DidTapOtoisiConfirm();
			return;

		case "window:memorial":		//	記念品
			DidTapMemorialShop();
			return;
		}
		
		DidTapOther();
	}

	private void DidTapOtoishiShop()
	{
		// The callback returns on failure and does nothing further on success, so any follow-up is
		// left to ShopSController.
		ShopSController.GoToOtoishiShop(
			bSuccess =>
		{
			if (bSuccess == false)
			{
				return;
			}
		}
		);
	}

	private void DidTapCustomizeShop()
	{
		// The entry's category ID is forwarded with the request.
		int categoryID = m_data.GetCategoryID(m_menuIndex);

		ShopSController.GoToCustomizeShop(
			bSuccess =>
		{
			//	成功ハンドル
			if (bSuccess == false)
			{
				return;
			}
		},
			categoryID);
	}

	private void DidTapOtoisiConfirm()
	{
		ShopSController.GoToOtoishiConfirm(
			bSuccess =>
		{
			if (bSuccess == false)
			{
				return;
			}
		}
		);
	}

	private void DidTapMemorialShop()
	{
		int categoryId = m_data.GetCategoryID(m_menuIndex);

		ShopSController.GoToMemorialShopMemberSelect(
			bSuccess =>
		{
			if (bSuccess == false)
			{
				return;
			}
		},
			categoryId
		);
	}

	private void DidTapOther()
	{
		//	ボタン処理
		string nextSceneName = m_data.GetNextSceneName(m_menuIndex);
		
		// Any string containing http is treated as a URL. Example: a value made of the [browser]
		// tag followed by a URL has the tag stripped and the rest is opened with
		// Application.OpenURL outside the app.
		if (nextSceneName.Contains("http"))//	URLの時
		{
			if (nextSceneName.Contains("[browser]"))//	ブラウザで開く場合
			{
				nextSceneName = nextSceneName.Replace("[browser]", string.Empty);
				Application.OpenURL(nextSceneName);
			}
			else if (m_webViewObject != null && m_webViewObject.activeSelf == false)
			{
				// An existing but hidden web view is reused by reactivating it and setting its
				// URL; no close-check coroutine is started for it here. If the view is already
				// active, no branch matches and the tap does nothing.
				m_webViewObject.SetActive(true);
				m_webViewObject.GetComponent<Webview>().m_Url = nextSceneName;

			}
			else if (m_webViewObject == null)
			{
				//	WebView表示
				m_webViewObject = ObjectGenerator.SharedInstance.InstantiatePrefab(null,"UI Root (2D)_event");
				// A new web view is created through ObjectGenerator, shown and given the URL; the
				// coroutine then watches it until it is closed.
				m_webViewObject.SetActive(true);
				m_webViewObject.GetComponent<Webview>().m_Url = nextSceneName;
				
				StartCoroutine(WebviewCloseCheak());
			}
		}
		else
		{
			// Non-URL values are mapped to a real scene name plus GameStateManager settings; a
			// value matching no branch is loaded unchanged as the scene name.
			if (nextSceneName.Equals("MyPage_Event"))
			{
				nextSceneName = "MyPage";
				GameStateManager.m_myPageEventStart = true;
			}
			else if (nextSceneName.IndexOf("gacha_selneza") != -1)
			{
				// IndexOf matches gacha_selneza anywhere in the string, so prefixed and suffixed
				// forms all land here.
				string pageNumString = nextSceneName;
				
				nextSceneName = "gacha";
				GameStateManager.g_gachaPagenum = 0;
				GameStateManager.g_gachaFirstState = EGACHA_FIRST_STATE.e_SELNEZA;
				
				if (pageNumString.Equals("gacha_selneza"))
				{
				}
				else
				{
					pageNumString = pageNumString.Replace("gacha_selneza_", string.Empty);
					// Example: gacha_selneza_3 leaves suffix 3, giving page index 2.
					// gacha_selneza_0 gives -1, which is clamped to 0, and plain gacha_selneza
					// keeps page 0. int.Parse throws if the suffix is not an integer.
					GameStateManager.g_gachaPagenum = int.Parse(pageNumString) - 1;
					if (GameStateManager.g_gachaPagenum < 0)
					{
						GameStateManager.g_gachaPagenum = 0;
					}
				}
			}
			else if (nextSceneName.Equals("gacha_ticket"))
			{
				nextSceneName = "gacha";
				GameStateManager.g_gachaFirstState = EGACHA_FIRST_STATE.e_TICKET;
			}
			else if (nextSceneName.Equals("group_event"))
			{
				// When g_oshimenId equals 999 the tap goes to the GotoOshihen scene instead of
				// group_event.
				if (GameStateManager.g_oshimenId != 999)
				{
					nextSceneName = "group_event";
				}
				else
				{
					nextSceneName = "GotoOshihen";
				}
			}
			else if (nextSceneName.IndexOf("gacha_specialticket") != -1)
			{
				// Same page parsing as the selneza case: gacha_specialticket_2 selects page index
				// 1.
				GameStateManager.g_gachaPagenum = 0;
				string pageNumString = nextSceneName;
				
				nextSceneName = "gacha";
				GameStateManager.g_gachaFirstState = EGACHA_FIRST_STATE.e_SPECIAL_TICKET;
				
				if (pageNumString.Equals("gacha_specialticket"))
				{
				}
				else
				{
					pageNumString = pageNumString.Replace("gacha_specialticket_", string.Empty);
					
					GameStateManager.g_gachaPagenum = int.Parse(pageNumString) - 1;
					
					if (GameStateManager.g_gachaPagenum < 0)
					{
						GameStateManager.g_gachaPagenum = 0;
					}
				}
			}
			else if (nextSceneName.Equals("gacha_janken"))
			{
				nextSceneName = "gacha";
				GameStateManager.g_gachaFirstState = EGACHA_FIRST_STATE.e_JANKEN;
			}
			else if (nextSceneName.Equals("MovieScene"))
			{
				// Loads the Dummy scene. It leaves in GameStateManager the event movie type, the
				// non-skip flag turned off, MovieScene as the dummy target and HomeMenu as the
				// following scene.
				GameStateManager.g_movieType = CriMovie.EMovieType.eMOVIE_EVENT;
				
				GameStateManager.g_movieNotSkipFlag = false;
				GameStateManager.g_nextSceneName = "HomeMenu";
				GameStateManager.g_dummyNextSceneName = "MovieScene";
				nextSceneName = "Dummy";
			}
			
			GameStateManager.LoadLevel(nextSceneName, false);
		}
	}
	#endregion

	#region コルーチン
	/// <summary>
	/// Runs once per frame while the reference is non-null. When the view has been deactivated it
	/// is destroyed, and after Unity destroys it the reference compares equal to null and the loop
	/// ends.
	/// </summary>
	private IEnumerator WebviewCloseCheak()
	{
		while (m_webViewObject != null)
		{
			//WebViewが閉じられたか
			if (m_webViewObject.activeSelf == false)
			{
				Destroy(m_webViewObject);
			}
			yield return null;
		}
	}
	#endregion
}
