/*
 * Builds a horizontal row of banners from announcement data, auto-scrolls it, and routes banner
 * taps. CreateBanner instantiates one cell per entry, spaced by the grid cell width and wired back
 * to this manager. Every 2.5 seconds AutoSwipeBanner springs the row one banner left, or back to
 * the first banner from the last. Drags on a cell and changes of the centred banner both restart
 * that wait. BannerPush and the static GetNextSceneName turn a link string into a login bonus
 * popup, shop, web page or scene change, setting GameStateManager globals along the way.
 */
using UnityEngine;


public class BannerManager : MonoBehaviour
{
	/// <summary>
	/// Seconds of idle time before each automatic swipe.
	/// </summary>
	const float swipWait = 2.5f;

	public GameObject m_swipeObj;
	private float swaipWaitTimer;

	public GameObject[] m_HomeBanners;
	public GameObject m_bannerPrefab;
	public GameObject m_bannerPanel;
	public GameObject m_homeManager;
	public GameObject m_SelectManager;
	public GameObject m_webViewObject;
	
	public GameObject m_bannerBackPanel;

	private int bannernumbernow;
	private int autobanners;
	private Vector3 m_swipepos;
	
	/// <summary>
	/// Scroll offset per banner, negative because moving to later banners shifts the row left. The
	/// select screen replaces it with -352 in Start.
	/// </summary>
	private float SwaipBannerSize = -346f;
	private float SelectSwaipBannerSize = -352f;
	
	public GameObject				m_shopObject;				///< ショップ
	private GameObject				m_shopObjectInstance;		///< ショップ
	
	public PromotionLoginBonusPopup	m_loginBonus;

	void Start ()
	{
		// Start position of the scroll object; every offset in AutoSwipeBanner is measured from
		// it.
		m_swipepos = m_swipeObj.transform.localPosition;
		if (m_SelectManager != null)
		{
			SwaipBannerSize = SelectSwaipBannerSize;
		}
		
		if (m_bannerBackPanel != null)
		{
			m_bannerBackPanel.SetActive(false);
		}

	}


	void Update (){
		
		// autobanners follows the centred banner's number. When it changes, the timer restarts and
		// that frame skips the auto-swipe.
		if( bannernumbernow != autobanners ){
			swaipWaitTimer = 0;
			bannernumbernow = autobanners;
		}else{
			AutoSwipeBanner();
		}
	}

	void AutoSwipeBanner(){
		
		swaipWaitTimer += Time.deltaTime;
		// posX is 0 at the first banner and drops by about 346 for each banner scrolled.
		float posX = m_swipeObj.transform.localPosition.x - m_swipepos.x;

		if( swaipWaitTimer > swipWait ){

			// 左にスワイプするバナーがあるか
			if( (int)posX > SwaipBannerSize * ( m_HomeBanners.Length - 1.5f ) ){

				// Negative divided by negative gives a nonnegative index, truncated: -500 / -346
				// gives 1.
				int bannernum = (int)(posX/SwaipBannerSize);
				if( 0 <= bannernum && bannernum+1 < m_HomeBanners.Length){
					if( m_homeManager != null ){
						// The home screen targets the negated banner position alone, while the
						// select screen adds the start offset back.
						SpringPanel.Begin(m_swipeObj.gameObject, -m_HomeBanners[bannernum+1].transform.localPosition, 13.0f);
					}
					else{
						SpringPanel.Begin(m_swipeObj.gameObject, -m_HomeBanners[bannernum+1].transform.localPosition + m_swipepos, 13.0f);
					}
					// Records the centred banner's number so that Update can detect the change and
					// restart the timer.
					if( m_bannerPanel.GetComponent<UICenterOnChild>().centeredObject != null ){
						GameObject CenterObj = m_bannerPanel.GetComponent<UICenterOnChild>().centeredObject;
						int bannerPushNumber = CenterObj.GetComponent<BannerItem>().BannerNumber;
						bannernums(bannerPushNumber);
					}
					
				}
			}
			// 左にスワイプするバナーがないので、最初にスワイプする時
			else if( (int)posX == SwaipBannerSize * ( m_HomeBanners.Length - 1 ) ){
				int lastNum = m_HomeBanners.Length - 1;
				float spDistanceNow = Vector3.Distance( m_HomeBanners[lastNum].transform.position, m_HomeBanners[0].transform.position );
				SpringPanel.Begin(m_swipeObj.gameObject, new Vector3( -spDistanceNow, 0, 0 ) + m_swipepos, 13.0f);
			}
			// The timer restarts after every elapsed wait, whether or not a swipe began.
			swaipWaitTimer = 0;
		}
	}

	#region バナーを選択画面に配置する関数
	//===================================================
	/// <summary>バナーを選択画面に配置する関数</summary>
	/// <param name='data'>バナーのデータの配列</param>
	public void CreateBanner( SAnnounceInfo[] data )
	{
		//該当するアイテムデータの削除
		foreach( GameObject obj in m_HomeBanners )
		{
			// Old cells are destroyed before the array is replaced, so rebuilding does not stack
			// banners.
			Destroy( obj );
		}
		
		m_HomeBanners = new GameObject[data.Length];
		for( int i = 0; i < data.Length; ++i )
		{
			GameObject obj = Instantiate( m_bannerPrefab ) as GameObject;
			obj.transform.parent = m_bannerPanel.transform;
			Vector3 vec = Vector3.zero;
			// Example: with cellWidth 346, cells sit at x = 0, 346, 692.
			vec.x = m_bannerPanel.GetComponent<UIGrid>().cellWidth * i;
			obj.transform.localPosition = vec;
			obj.transform.localScale = Vector3.one;
		
			BannerItem itemObj = obj.GetComponent<BannerItem>();
			itemObj.ChangeBanner(data[i]);
			itemObj.SetBannerPass( data[i] );
			itemObj.SetBannerNumber(i);
			itemObj.SetManager(gameObject);
			// Points the cell's UIButtonMessage at this manager, so presses on the cell are sent
			// here.
			obj.GetComponent<UIButtonMessage>().target = gameObject;
			m_HomeBanners[i] = obj;
		}
		
		// The back panel is shown only when at least one banner exists.
		if(data.Length == 0 || data == null)
		{
			if(m_bannerBackPanel != null)
			{
				m_bannerBackPanel.SetActive(false);
			}
		}
		else
		{
			if(m_bannerBackPanel != null)
			{
				m_bannerBackPanel.SetActive(true);
			}
		}
	}
	#endregion

	#region バナーを押されて遷移する関数
	public void BannerPush(GameObject obj)
	{
		// Taps are ignored unless the home menu is in its MAIN step or song select is in
		// SongSelect. Each check applies only when its manager is set.
		if( m_homeManager != null && m_homeManager.GetComponent<HomeMenuManager>().m_step != (int)HomeMenuManager.eMAIN_STEP.MAIN )
		{
			return;
		}
		
		if( m_SelectManager != null && m_SelectManager.GetComponent<SongSelectManager>().m_selectStep != SELECT_STEP.SongSelect )
		{
			return;
		}
		
		
		BannerItem itemObj = obj.GetComponent<BannerItem>();
		if( itemObj != null && !string.IsNullOrEmpty(itemObj.BannerPath) )
		{
			// ログインボーナスバナー
			string bannerPath = itemObj.BannerPath;
			// "LoginBonus" shows view type 0, and "LoginBonus_3" shows view type 3. A non-numeric
			// suffix makes int.Parse throw.
			if( bannerPath.IndexOf( "LoginBonus" ) != -1 && m_loginBonus != null )
			{
				m_loginBonus.m_viewType = 0;
				if (bannerPath.Equals("LoginBonus") == false)
				{
					int idx = int.Parse( bannerPath.Replace( "LoginBonus_", string.Empty ) );
					m_loginBonus.m_viewType = idx;
				}

				m_loginBonus.gameObject.SetActive(true);
				m_loginBonus.NextViewSet();
			}
			//ショップ
			else if (bannerPath.Equals("Shop"))
			{
				// The shop prefab comes from the Common component under "UI Root (2D)_common".
				m_shopObjectInstance = Instantiate(GameObject.Find("UI Root (2D)_common").GetComponentInChildren<Common>().m_shopObject) as GameObject;
			}
			else
			{
				string nextSceneName = GetNextSceneName( bannerPath, m_webViewObject, m_homeManager, m_SelectManager );
				// null means the link was already handled, as with a web page. The home manager
				// takes precedence over the select manager.
				if( m_homeManager != null && nextSceneName != null )
				{
					m_homeManager.GetComponent<HomeMenuManager>().ChangeScene(nextSceneName);
				}
				else if( m_SelectManager != null && nextSceneName != null )
				{
					m_SelectManager.GetComponent<SongSelectManager>().ChangeScene( nextSceneName );
				}
			}

			// The select sound plays for any non-empty link, even when no scene change follows.
			SoundManager.Instance.PlaySE((int)EnSE.Select);
		}
	}
	#endregion
	
	
	public static string GetNextSceneName(string nextScene, GameObject webViewObject = null, GameObject homeManager = null, GameObject selectManager = null)
	{
		// Any link containing "http" is handled here and returns null. With "[browser]" it opens
		// externally; otherwise it opens in the in-app web view if that is inactive, which needs a
		// non-null webViewObject.
		if (nextScene.Contains("http")) 
		{
			//ブラウザかどうか？
			if (nextScene.Contains("[browser]")) 
			{
				nextScene = nextScene.Replace ("[browser]", string.Empty);
				Application.OpenURL (nextScene);
			}
			else if (webViewObject.activeSelf == false) 
			{
				webViewObject.SetActive (true);
				webViewObject.GetComponent<Webview> ().m_Url = nextScene;
			}
			return null;
		}

		// マイページへ遷移
		if( nextScene.Equals("MyPage_Event") )
		{
			nextScene = "MyPage";
			GameStateManager.m_myPageEventStart = true;
		}
		//ガシャ画面一番最初にシートを出すかどうか gacha_selneza_○○の○○はシートを出す際に最初に表示する画面番号
		else if( nextScene.IndexOf("gacha_selneza") != -1 )
		{
			string str = nextScene;
			nextScene = "gacha";
			GameStateManager.g_gachaPagenum = 0;
			GameStateManager.g_gachaFirstState = EGACHA_FIRST_STATE.e_SELNEZA;
			if( str.Equals("gacha_selneza") )
			{
			}
			else
			{
				str = str.Replace( "gacha_selneza_", string.Empty );
				GameStateManager.g_gachaPagenum = int.Parse(str)-1;	//＋１のため、ー１。
				if( GameStateManager.g_gachaPagenum < 0 )
				{
					GameStateManager.g_gachaPagenum = 0;
				}
			}
		}
		else if( nextScene.Equals("gacha_ticket") )
		{
			nextScene = "gacha";
			GameStateManager.g_gachaFirstState = EGACHA_FIRST_STATE.e_TICKET;
		}
		//	グループイベントへ
		//	セレクトが来たら直接、それ以外は現在のアイドル
		else if( nextScene.Equals("group_event") )
		{
			// A select or home manager handles group events directly and returns null. Without
			// either, g_oshimenId 999 leads to "GotoOshihen" instead of "group_event".
			if( selectManager != null )
			{
				selectManager.GetComponent<SongSelectManager>().OnGroupEvent();
				return null;
			}

			if( homeManager != null )
			{
				homeManager.GetComponent<HomeMenuManager>().GroupEventButton();
				return null;
			}

			if(GameStateManager.g_oshimenId != 999){
				nextScene = "group_event";
			} else {
				nextScene = "GotoOshihen";
			}
		}
		//	新ショップへ
		else if( nextScene.IndexOf("NewShop_") != -1 )
		{
			GameStateManager.g_newShopType = 0;
			GameStateManager.g_newShopCategoryId = 0;
			string str = nextScene.Replace( "NewShop_", string.Empty );
			nextScene = "NewShop";
			if( str.IndexOf("Customize") != -1 )
			{
				GameStateManager.g_newShopType = 1;
				str = str.Replace( "Customize_", string.Empty );
				GameStateManager.g_newShopCategoryId = int.Parse(str);
			}
			else if( str.IndexOf("Memorial") != -1 )
			{
				GameStateManager.g_newShopType = 2;
				str = str.Replace( "Memorial_", string.Empty );
				GameStateManager.g_newShopCategoryId = int.Parse(str);
			}
			
		}
		//スペシャルチケットバナー
		else if( nextScene.IndexOf("gacha_specialticket") != -1 )
		{
			GameStateManager.g_gachaPagenum = 0;
			string str = nextScene;
			nextScene = "gacha";
			GameStateManager.g_gachaFirstState = EGACHA_FIRST_STATE.e_SPECIAL_TICKET;
			// The suffix is parsed the same 1-based way as the selneza page.
			if( str.Equals("gacha_specialticket") )
			{
			}
			else
			{
				str = str.Replace( "gacha_specialticket_", string.Empty );
				GameStateManager.g_gachaPagenum = int.Parse(str)-1;	//＋１のため、ー１。
				if( GameStateManager.g_gachaPagenum < 0 )
				{
					GameStateManager.g_gachaPagenum = 0;
				}
			}
		}
		//ジャンケンバナー
		else if( nextScene.Equals("gacha_janken") )
		{
			nextScene = "gacha";
			GameStateManager.g_gachaFirstState = EGACHA_FIRST_STATE.e_JANKEN;
		}
		//ポイント交換バナー
		else if( nextScene.Equals("gacha_pointExchange") )
		{
			nextScene = "gacha";
			GameStateManager.g_gachaFirstState = EGACHA_FIRST_STATE.e_POINT_EXCHANGE;
		}
		else if (nextScene.Equals("MovieScene")) 
		{
			// Movies go through the "Dummy" scene. The globals carry the real target and the
			// return scene: Select when a select manager is given, otherwise HomeMenu.
			GameStateManager.g_movieType = CriMovie.EMovieType.eMOVIE_EVENT;
			GameStateManager.g_movieNotSkipFlag = false;
			GameStateManager.g_nextSceneName = "HomeMenu";
			if(selectManager != null)
			{
				GameStateManager.g_nextSceneName = "Select";
			}
			GameStateManager.g_dummyNextSceneName = "MovieScene";
			nextScene = "Dummy";
		}
		// Strings that match no rule are returned unchanged and used as the scene name.
		return nextScene;
	}

	private int bannernums( int bannernum )
	{
		// Storing a new number here makes the next Update restart the swipe timer.
		autobanners = bannernum;
		return autobanners;
	}

	public void ResetTimer()
	{
		// Called by BannerItem drags, so the 2.5 second wait starts over after the user moves the
		// row.
		swaipWaitTimer = 0;
	}
}
