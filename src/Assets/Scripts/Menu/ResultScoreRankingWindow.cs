/*
 * Drives the ranking popup shown on the result screen as a step machine that Update advances once
 * per frame, switching between a friend list and a global list. CreatePopUp fills the player
 * header, requests ranking data from Result_NW_Manager when that list has not been fetched, and
 * starts the load step. Once loading ends, CreateRankingItems builds one row per entry under a
 * draggable panel. Tapping a member requests that member's profile, hides the list and opens a
 * profile window. PushReturn walks back through the stacked profile and detail windows until the
 * list is rebuilt. The owner polls IsEnd to close the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResultScoreRankingWindow : MonoBehaviour
{

	// 処理の流れ
	private enum ESTEP
	{
		e_NONE = 0,

		// 開始
		e_LOAD,				// 通信
		e_CREATE_ITEM,			// 生成
		e_POPUP_WAIT,			// ポップアップ表示
		e_IN_SORT_ANIMATION,		// 登場アニメーション

		e_MAIN,				// メイン実行
		e_PROFILE_API,			// プロフィール通信
		e_PROFILE_LOAD,			// プロフィール生成完了待ち
		e_PROFILE_WINDOW,	// プロフィール実行
		e_DETAIL_WINDOW,	// 詳細プロフィール実行
		e_OUT_SORT_ANIMATION,		// 退場アニメーション

		// 終了
		e_END_ANIMATION,		// 退場アニメーション
		e_END,				// 終了指示待ち
	};

	/// <summary>
	/// Current step; the button handlers only act in e_MAIN or a profile step, so taps during loads
	/// and animations are ignored.
	/// </summary>
	private ESTEP m_step;

	//--- メンバー -------------------------
	public AnimationController m_rankingAnimation;
	public AnimationController m_scrolAnimation;
	/// <summary>
	/// Which list is shown; CreatePopUp sets it to friend, and the tab buttons only change it from
	/// e_MAIN.
	/// </summary>
	private ERankingType m_rankingType;

	public GameObject m_timeObject;
	public UILabel m_timeText;

	public UILabel m_userLvText;
	public UILabel m_userNameText;
	public UILabel m_musicText;
	public UILabel m_musicLvText;
	public UILabel m_myScoreText;
	public UITexture m_userTexture;

	//順位の文字制作
	public GameObject[] m_JuniObject;
	/// <summary>
	/// Each of the eight digit arrays belongs to the rank group of the same index in m_JuniObject
	/// (1 to 8 digits), with index 0 holding the ones digit.
	/// </summary>
	public GameObject[] m_1JuniNums;
	public GameObject[] m_2JuniNums;
	public GameObject[] m_3JuniNums;
	public GameObject[] m_4JuniNums;
	public GameObject[] m_5JuniNums;
	public GameObject[] m_6JuniNums;
	public GameObject[] m_7JuniNums;
	public GameObject[] m_8JuniNums;


	public GameObject m_juniIcon;

	// 生成用
	public GameObject m_itemPrentObject;
	public UIDraggablePanel m_draggablePanel;

	//--- メニュー切り替えタブ -------------
	public UILabel m_friendTagText;		// フレンドランキング
	public UISprite m_friendTagBGSprite;
	public UILabel m_globalTagText;		// グローバルランキング
	public UISprite m_globalTagBGSprite;

	//--- リストアイテム管理系 -------------
	private GameObject[] m_itemObjectList;
	/// <summary>
	/// Header row for the player's own rank; hidden when the fetched list is empty.
	/// </summary>
	public GameObject m_playerItemObject;

	//--- プロフィール生成 -----------------
	public GameObject m_friendProfilePrefab;
	/// <summary>
	/// The profile window currently on top. PushReturn re-points it to the last window in the
	/// m_next_profile chain before acting.
	/// </summary>
	public GameObject m_friendProfileObject;

	// コメント
	public GameObject m_comment_list;
	public GameObject m_comment_input;

	//--- キャラクター詳細 -----------------
	public GameObject m_detailPrefab;
	public GameObject m_detailObj;

	//--- シーン説明要素 -------------------
	public GameObject m_returnButton;

	//--- カメラ等のパーツ -----------------
	public GameObject m_cameraObj;
	public GameObject m_scrollObj;


	//--------------------------------------
	// 初期化
	void Start()
	{
	}

	/// <summary>
	/// Releases model data that the profile and detail windows may have loaded, once this window is
	/// destroyed.
	/// </summary>
	void OnDestroy()
	{
		//不要なアイテムの削除
		AssetBundleCtrl.sInstance.UnloadModelData();
	}

	//--------------------------------------
	// 更新
	void Update()
	{
		// Steps with empty cases wait for a button handler or PushReturn to move m_step.
		switch (m_step)
		{
			//----------------------------------
			// 通信
			//----------------------------------
			case ESTEP.e_LOAD:
				
				// Stays here until the ranking request started by CreatePopUp or a tab switch has
				// finished.
				if (Result_NW_Manager.GetInst().IsAccessEnd())
				{
					m_step = ESTEP.e_CREATE_ITEM;
				}
				break;

			//----------------------------------
			// 生成
			//----------------------------------
			case ESTEP.e_CREATE_ITEM:

					// The list is built before the scroll in-animation plays, so the rows slide in
					// with it.
					CreateRankingItems();
					m_scrolAnimation.PlayInAnimation();
					m_step = ESTEP.e_IN_SORT_ANIMATION;
				break;

			//----------------------------------
			// 登場アニメーション
			//----------------------------------
			case ESTEP.e_IN_SORT_ANIMATION:
				{
					if (m_scrolAnimation.IsAnimationEnd())
					{
						m_step = ESTEP.e_MAIN;
					}
				}
				break;

			//----------------------------------
			// ポップアップ
			//----------------------------------
			case ESTEP.e_POPUP_WAIT:
				if (PopUpManager.Instance.IsPopUpData() != -1)
				{
					m_step = ESTEP.e_MAIN;
				}
				break;

			//----------------------------------
			// メイン実行
			//----------------------------------
			case ESTEP.e_MAIN:
				break;

			//----------------------------------
			// プロフィール通信
			//----------------------------------
			case ESTEP.e_PROFILE_API:
				// Both the profile request and the comment request started by PushMember must
				// finish before the profile can be built.
				if(Friend_NW_Manager.GetInst().IsAccessEnd() && MyPage_NW_Manager.GetInst().IsAccessEnd())
				{
					MyPageInfo info = Friend_NW_Manager.GetInst().GetProfileData();
					
					// An id of -1 means no profile data, and the machine stays in this step.
					if(info.m_aolId != -1)
					{
						m_scrolAnimation.PlayOutAnimation();
						m_step = ESTEP.e_PROFILE_LOAD;
					}
				}
				break;

			//----------------------------------
			// プロフィール生成完了待ち&後処理
			//----------------------------------
			case ESTEP.e_PROFILE_LOAD:
				// Waits for the list to slide out before its rows are destroyed, so a later return
				// always passes through e_CREATE_ITEM to rebuild them.
				if(m_scrolAnimation.IsAnimationEnd())
				{
					// 背景を削除
					if(m_itemObjectList != null)
					{
						for (int i = 0; i < m_itemObjectList.Length; i++)
						{
							Destroy(m_itemObjectList[i].gameObject);
						}
					}
					m_itemObjectList = null;

					//　古いものを削除
					Destroy(m_friendProfileObject);

					//  プロフィールページ作成
					m_friendProfileObject = Instantiate(m_friendProfilePrefab) as GameObject;
					m_friendProfileObject.transform.localPosition = Vector3.zero;
					m_friendProfileObject.transform.localScale = Vector3.one;
					// The profile gets this object as its owner, and false as its last argument.
					// The comment objects are handed over next so the profile can show and hide
					// them.
					m_friendProfileObject.GetComponent<ProfileWindowVer2>().CreateFriendProfile(Friend_NW_Manager.GetInst().GetProfileData(),MyPage_NW_Manager.GetInst().GetProfileComment(),this.gameObject,false);
					m_friendProfileObject.SetActive(true);
					m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_commentListObj = m_comment_list;
					m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_inputcommentObj = m_comment_input;
					m_friendProfileObject.GetComponent<ProfileWindowVer2>().Open();
					m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_aol_id = Friend_NW_Manager.GetInst().GetProfileData().m_aolId;

					// The ranking camera and scroll area stay hidden while any profile or detail
					// window is open; the last PushReturn turns them back on.
					m_cameraObj.SetActive(false);
					m_scrollObj.SetActive(false);

					m_returnButton.SetActive(true);

					m_step = ESTEP.e_PROFILE_WINDOW;
				}
				break;

			//----------------------------------
			// プロフィール実行
			//----------------------------------
			case ESTEP.e_PROFILE_WINDOW:
				break;

			//----------------------------------
			// 詳細プロフィール表示
			//----------------------------------
			case ESTEP.e_DETAIL_WINDOW:
				break;

			//----------------------------------
			// 退場アニメーション
			//----------------------------------
			case ESTEP.e_OUT_SORT_ANIMATION:
				if(m_scrolAnimation.IsAnimationEnd())
				{

					//表示の更新
					if(LoadingCheck())
					{
						// The newly selected list was never fetched, so request it and wait in
						// e_LOAD.
						Result_NW_Manager.GetInst().ReqestScoreRankingAPI((int)m_rankingType);
						m_step = ESTEP.e_LOAD;
					}
					else
					{
						// The list for this type already has a state other than eNon, so its
						// cached data is rebuilt without a request.
						m_step = ESTEP.e_CREATE_ITEM;
					}

					//背景の削除
					if(m_itemObjectList != null)
					{
						for (int i = 0; i < m_itemObjectList.Length; i++)
						{
							Destroy(m_itemObjectList[i].gameObject);
						}
					}
					m_itemObjectList = null;	

					
				}
				break;

			//----------------------------------
			// 終了アニメーション
			//----------------------------------
			case ESTEP.e_END_ANIMATION:
				// Waits for the whole window's out-animation started by CloseButton; the scroll
				// animation is not checked here.
				if(m_rankingAnimation.IsAnimationEnd())
				{
					//プレイヤーランキング情報の破棄
					if(m_itemObjectList != null)
					{
						for (int i = 0; i < m_itemObjectList.Length; i++)
						{
							Destroy(m_itemObjectList[i].gameObject);
						}
					}
					m_step = ESTEP.e_END;
				}
				break;

			//----------------------------------
			// 終了
			//----------------------------------
			case ESTEP.e_END:
				break;
		}
	}

	//--------------------------------------
	// 外部からの指示
	//--------------------------------------
	// 開始
	public void CreatePopUp()
	{
		// 表示
		this.gameObject.SetActive(true);

		// Each time the popup opens, it starts on the friend list.
		m_rankingAnimation.PlayInAnimation();

		//最初はフレンドにしておく
		m_rankingType = ERankingType.eFriend;

		//タグの初期化
		SetTag(m_rankingType);

		//プレイヤー情報の初期化
		m_userLvText.text = GameStateManager.g_userRank.ToString();
		m_userNameText.text = GameStateManager.g_userName;
		m_musicText.text = SystemGlobalText.Instance.GetText(7,GameStateManager.g_LiveData.SongNo);
		m_musicLvText.text = SystemGlobalText.Instance.GetText(19,GameStateManager.g_LiveData.Difficulty);
		
		// processedText is the label text after clipping. When it is shorter, the title is cut two
		// characters earlier and three dots are added, so 15 visible characters keep 13 plus the
		// dots.
		if(m_musicText.processedText.Length < m_musicText.text.Length)
		{
			m_musicText.text = m_musicText.text.Remove(m_musicText.processedText.Length - 2);//↓ドットがついてし合う分引いてる
			m_musicText.text += "･･･";
		}

		//テクスチャ
		if(m_userTexture.mainTexture == null)
		{
			//プレイヤーアイコンは、主推しキャラのアイメージを
			AttachAssetBundleTexture scrobj = this.gameObject.AddComponent<AttachAssetBundleTexture>();
			// The player icon is loaded from an asset bundle only when no texture is set yet, so
			// reopening the popup does not add a second loader.
			scrobj.SetInfo(m_userTexture,DataBase.GetMemberFace(GameStateManager.g_oshimenId, GameStateManager.g_oshimenPictureId), true);
		}

		//通信が必要か調べる
		if(LoadingCheck())
		{
			// A request is sent only when LoadingCheck finds this list still in the eNon state.
			Result_NW_Manager.GetInst().ReqestScoreRankingAPI((int)m_rankingType);
			m_step = ESTEP.e_LOAD;
		}
		else
		{
			m_step = ESTEP.e_CREATE_ITEM;
		}

		// 開始
		m_step = ESTEP.e_LOAD;
	}

	// ランキング一覧内のアイテムを作成
	private bool CreateRankingItems()
	{
		// Starts as an empty struct, so a type other than global or friend leaves every field at
		// its default.
		stResultScorerankingInfo rankingInfo = new stResultScorerankingInfo();


		// Both lists come from Result_NW_Manager, which caches them separately, so switching tabs
		// can reuse data fetched earlier.
		if(m_rankingType == ERankingType.eGlobal)
		{
			 rankingInfo = Result_NW_Manager.GetInst().GetAllRanking();
		}
		else if(m_rankingType == ERankingType.eFriend)
		{
			rankingInfo = Result_NW_Manager.GetInst().GetFriendRanking();
		}

		//上の部分
		if(rankingInfo.m_timeInfo == null || rankingInfo.m_timeInfo == string.Empty)
		{
			//情報を破棄
			m_timeObject.SetActive(false);
		}
		else
		{
			// The time label is shown only when the server sent a non-empty time string.
			m_timeObject.SetActive(true);
			m_timeText.text = rankingInfo.m_timeInfo;
		}
		m_myScoreText.text = rankingInfo.m_myScore.ToString();

		//順位の文字配置
		Setting(rankingInfo);

		m_playerItemObject.SetActive(true);
		

		//ランキングデータが作成されてない場合
		if(rankingInfo.m_rankingDataList == null || rankingInfo.m_rankingDataList.Length <= 0)
		{
			// サーバーに登録されてないのエラーを表示
			if(rankingInfo.m_state == ERankingState.eBuild)
			{
				// The popup text depends on the case: an eBuild state first, then an empty friend
				// list, otherwise an empty global list. The item list is left untouched and false
				// is returned.
				PopUpManager.Instance.Create(0,-1,false);
				PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText((int)SystemGlobalText.EType.COMMON,455));
				PopUpManager.Instance.ChangeButtonType(2);
			}
			else if(m_rankingType == ERankingType.eFriend)
			{
				PopUpManager.Instance.Create(0,-1,false);
				PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText((int)SystemGlobalText.EType.COMMON,518));
				PopUpManager.Instance.ChangeButtonType(2);
			}
			else
			{
				PopUpManager.Instance.Create(0,-1,false);
				PopUpManager.Instance.ChangeLabel(SystemGlobalText.Instance.GetText((int)SystemGlobalText.EType.COMMON,456));
				PopUpManager.Instance.ChangeButtonType(2);
			}


			// Without entries, the player's own header row is hidden as well.
			m_playerItemObject.SetActive(false);



			return false;
		}


		//ドラック
		UIDraggablePanel panel = m_draggablePanel;
		// Scrolls the panel back to the start before the new rows are added.
		panel.SetDragAmount(0.0f, 0.0f, false);



		Vector3 pos = Vector3.zero;
		m_itemObjectList = new GameObject[rankingInfo.m_rankingDataList.Length];

		//ランキング情報を入れる
		for(int i =0; i < rankingInfo.m_rankingDataList.Length; i++)
		{
			GameObject item;
			item = (GameObject)Instantiate(m_itemPrentObject,Vector3.zero,Quaternion.identity);
			item.transform.parent = m_itemPrentObject.transform.parent;
			item.transform.localScale = Vector3.one;
			// Rows are stacked 130 units apart downward, so row 0 sits at y 0 and row 3 at y -390.
			pos.y = -130 * i;
			item.transform.localPosition = pos;
			item.SetActive(true);

			// Each row gets this object as its owner and the panel for dragging; a tap on a row
			// reaches PushMember.
			item.GetComponent<ResultScoreRankingItem>().CreateScoreRankItem(this.gameObject,rankingInfo.m_rankingDataList[i],panel);

			m_itemObjectList[i] = item;
		}

		return true;
	}

	// 終了しているか？(自動クローズ対象へ)
	public bool IsEnd()
	{
		// The owner polls this to close the popup once the end animation has finished.
		if(m_step == ESTEP.e_END)
		{
			return true;
		}

		return false;
	}


	//--- プレイヤー情報section ------------------------------
	//--- 選択関連 ---
	//閉じるボタン
	void CloseButton()
	{
		// Closing is only accepted from e_MAIN. Both the window and the list animate out, and
		// e_END_ANIMATION waits on the window animation.
		if(m_step == ESTEP.e_MAIN)
		{
			m_step = ESTEP.e_END_ANIMATION;
			m_rankingAnimation.PlayOutAnimation();
			m_scrolAnimation.PlayOutAnimation();
		}
	}



	//順位の文字制作
	private void Setting(stResultScorerankingInfo info)
	{
		// Every rank group is hidden first, so only the group chosen by the digit count below
		// stays visible.
		for (int i = 0; i < m_JuniObject.Length; i++)
		{
			m_JuniObject[i].SetActive(false);
		}

		// This is the digit count of the score, not of the rank, and it limits how many digit
		// sprites are switched on.
		int scoreLegth = info.m_myScore.ToString().Length;

		// The first bound the rank falls below picks the group, for example rank 57 fails below 10
		// and picks group 1 (two digits).
		if(info.m_myRank < 10)
		{
			m_JuniObject[0].SetActive(true);

			for(int i = 0; i < m_1JuniNums.Length; i++ )
			{
				if(scoreLegth > i)
				{
					m_1JuniNums[i].SetActive(true);
					// Digit i of the rank is rank divided by 10 to the power i, modulo 10. For
					// rank 57, i = 0 gives 7 and i = 1 gives 5.
					m_1JuniNums[i].GetComponent<UISprite>().spriteName = "event_ranking_font_big_num0" + ((info.m_myRank/(int)Mathf.Pow(10,i))%10).ToString();
				}
				else
				{
					m_1JuniNums[i].SetActive(false);
				}
			}


		}
		else
		if(info.m_myRank < 100)
		{
			m_JuniObject[1].SetActive(true);

			for(int i = 0; i < m_2JuniNums.Length; i++ )
			{
				if(scoreLegth > i)
				{
					m_2JuniNums[i].SetActive(true);
					m_2JuniNums[i].GetComponent<UISprite>().spriteName = "event_ranking_font_big_num0" + ((info.m_myRank/(int)Mathf.Pow(10,i))%10).ToString();
				}
				else
				{
					m_2JuniNums[i].SetActive(false);
				}
			}
		}
		else
		if(info.m_myRank < 1000)
		{
			m_JuniObject[2].SetActive(true);

			for(int i = 0; i < m_3JuniNums.Length; i++ )
			{
				if(scoreLegth > i)
				{
					m_3JuniNums[i].SetActive(true);
					m_3JuniNums[i].GetComponent<UISprite>().spriteName = "event_ranking_font_big_num0" + ((info.m_myRank/(int)Mathf.Pow(10,i))%10).ToString();
				}
				else
				{
					m_3JuniNums[i].SetActive(false);
				}
			}
		}
		else
		if(info.m_myRank < 10000)
		{
			m_JuniObject[3].SetActive(true);

			for(int i = 0; i < m_4JuniNums.Length; i++ )
			{
				if(scoreLegth > i)
				{
					m_4JuniNums[i].SetActive(true);
					m_4JuniNums[i].GetComponent<UISprite>().spriteName = "event_ranking_font_big_num0" + ((info.m_myRank/(int)Mathf.Pow(10,i))%10).ToString();
				}
				else
				{
					m_4JuniNums[i].SetActive(false);
				}
			}
		}
		else
		if(info.m_myRank < 100000)
		{
			m_JuniObject[4].SetActive(true);

			for(int i = 0; i < m_5JuniNums.Length; i++ )
			{
				if(scoreLegth > i)
				{
					m_5JuniNums[i].SetActive(true);
					m_5JuniNums[i].GetComponent<UISprite>().spriteName = "event_ranking_font_big_num0" + ((info.m_myRank/(int)Mathf.Pow(10,i))%10).ToString();
				}
				else
				{
					m_5JuniNums[i].SetActive(false);
				}
			}
		}
		else
		if(info.m_myRank < 1000000)
		{
			m_JuniObject[5].SetActive(true);

			for(int i = 0; i < m_6JuniNums.Length; i++ )
			{
				if(scoreLegth > i)
				{
					m_6JuniNums[i].SetActive(true);
					m_6JuniNums[i].GetComponent<UISprite>().spriteName = "event_ranking_font_big_num0" + ((info.m_myRank/(int)Mathf.Pow(10,i))%10).ToString();
				}
				else
				{
					m_6JuniNums[i].SetActive(false);
				}
			}
		}
		else
		if(info.m_myRank < 10000000)
		{
			m_JuniObject[6].SetActive(true);

			for(int i = 0; i < m_7JuniNums.Length; i++ )
			{
				if(scoreLegth > i)
				{
					m_7JuniNums[i].SetActive(true);
					m_7JuniNums[i].GetComponent<UISprite>().spriteName = "event_ranking_font_big_num0" + ((info.m_myRank/(int)Mathf.Pow(10,i))%10).ToString();
				}
				else
				{
					m_7JuniNums[i].SetActive(false);
				}
			}
		}
		else
		if(info.m_myRank < 100000000)
		{
			m_JuniObject[7].SetActive(true);

			for(int i = 0; i < m_8JuniNums.Length; i++ )
			{
				if(scoreLegth > i)
				{
					m_8JuniNums[i].SetActive(true);
					m_8JuniNums[i].GetComponent<UISprite>().spriteName = "event_ranking_font_big_num0" + ((info.m_myRank/(int)Mathf.Pow(10,i))%10).ToString();
				}
				else
				{
					m_8JuniNums[i].SetActive(false);
				}
			}
		}

		//１〜３なら王冠を表示
		if(info.m_myRank >= 1 && info.m_myRank <= 3)
		{
			// Ranks 1 to 3 get their own icon sprite, for example "ranking_2rank"; every other
			// rank, including 0, gets "ranking_0rank".
			m_juniIcon.GetComponent<UISprite>().spriteName = "ranking_" + info.m_myRank.ToString() + "rank";
		}
		else
		{
			m_juniIcon.GetComponent<UISprite>().spriteName = "ranking_0rank";
		}


	}

	//--- ランキングtypeタブ -----------------------------
	// 色変更用
	private void SetTag(ERankingType type)
	{
		// The selected tab gets white text and the bg1 sprite; the other tab gets black text and
		// bg2.
		if(type == ERankingType.eFriend)
		{
			m_friendTagText.color = Color.white;
			m_friendTagBGSprite.spriteName = "friendrank_btn_bg1";
			m_globalTagText.color = Color.black;
			m_globalTagBGSprite.spriteName = "friendrank_btn_bg2";
		}
		else if(type == ERankingType.eGlobal)
		{
			m_globalTagText.color = Color.white;
			m_globalTagBGSprite.spriteName = "friendrank_btn_bg1";
			m_friendTagText.color = Color.black;
			m_friendTagBGSprite.spriteName = "friendrank_btn_bg2";
		}
	}

	private bool LoadingCheck()
	{
		// Returns true only when the cached list for the current type has the state eNon; any
		// other state counts as loaded.
		bool isLoad = false;
		switch(m_rankingType)
		{
			case ERankingType.eGlobal:
			{
				stResultScorerankingInfo info = Result_NW_Manager.GetInst().GetAllRanking();
				
				if(info.m_state == ERankingState.eNon)
				{
					isLoad = true;
				}
			}

			break;

			case ERankingType.eFriend:
			{
				stResultScorerankingInfo info = Result_NW_Manager.GetInst().GetFriendRanking();

				if(info.m_state == ERankingState.eNon)
				{
					isLoad = true;
				}
			}
			break;
		}

		return isLoad;
	}

	// 全世界ボタン
	private void GlobalTabButton()
	{
		// Acts only from e_MAIN and only when the friend tab is active. The list slides out and
		// e_OUT_SORT_ANIMATION then fetches or rebuilds the list.
		if(m_step == ESTEP.e_MAIN && m_rankingType == ERankingType.eFriend)
		{
			m_rankingType = ERankingType.eGlobal;
			m_scrolAnimation.PlayOutAnimation();
			SetTag(ERankingType.eGlobal);
			m_step = ESTEP.e_OUT_SORT_ANIMATION;
		}
	}

	// フレンドボタン
	private void FriendTabButton()
	{
		// The mirror of GlobalTabButton: it acts only from e_MAIN while the global tab is active.
		if(m_step == ESTEP.e_MAIN && m_rankingType == ERankingType.eGlobal)
		{
			m_rankingType = ERankingType.eFriend;
			m_scrolAnimation.PlayOutAnimation();
			SetTag(ERankingType.eFriend);
			m_step = ESTEP.e_OUT_SORT_ANIMATION;
		}
	}


	//--- フレンド/世界共通プロフィール
	// メンバー無いで実行してしまった場合
	public void PushMember(int aolId)
	{
		// Starts both the comment and profile requests for the tapped member; e_PROFILE_API waits
		// for both of them.
		if(m_step == ESTEP.e_MAIN)
		{
			// プロフィールAPI通信
			MyPage_NW_Manager.GetInst().GetProfileCommentAPI(aolId);
			Friend_NW_Manager.GetInst().RequestFriendProfile(aolId);
			SoundManager.Instance.PlaySE(0);
			m_step = ESTEP.e_PROFILE_API;
		}
	}

	// 戻る
	public void PushReturn()
	{
		//最後尾に移動
		while(m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_next_profile != null)
		{
			// Windows opened from within a profile link forward through m_next_profile. Return
			// acts on the newest one.
			m_friendProfileObject = m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_next_profile;
		}

		//コメント消す
		m_comment_input = m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_inputcommentObj;
		// The comment objects are taken from that newest profile, so a first press only hides open
		// comment panels.
		m_comment_list = m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_commentListObj;
		// When the comment input or list is open, this press only closes them and leaves the
		// profile in place.
		if(m_comment_input.activeSelf || m_comment_list.activeSelf) 
		{
			m_comment_input.SetActive(false);
			m_comment_list.SetActive(false);
		}
		else
		if(m_step == ESTEP.e_PROFILE_WINDOW)
		{
			//前のやつを取っておく
			GameObject before_obj = m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_before_profile;

			//現在のプロフィールを削除
			Destroy(m_friendProfileObject);

			//一つ前のプロフィールがなかったら
			if(m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_before_profile == null)
			{
				// Destroy only takes effect at the end of the frame, so the component read in this
				// condition is still there. With no earlier profile, the list view is restored and
				// the comment target id is reset.
				SoundManager.Instance.PlaySE(2); 
				m_friendProfileObject = null;
		
				//カメラのチェックを入れる
				m_cameraObj.SetActive(true);
				m_scrollObj.SetActive(true);
				m_draggablePanel.GetComponent<ScrollReseter>().ResetScroll();

				m_returnButton.SetActive(false);

				//コメント入力アイテムも初期化
				m_comment_input.GetComponent<ProfileCommentManager>().m_aolid = 0;

				// The list rows were destroyed when the profile opened, so they are rebuilt from
				// the cached data.
				m_step = ESTEP.e_CREATE_ITEM;
			}
			// あるならそれを召喚する
			else
			{
				// The comments of the closed profile are removed before the earlier profile, saved
				// in before_obj, becomes current again.
				m_friendProfileObject.GetComponent<ProfileWindowVer2>().DestroyProfileComment();
				m_friendProfileObject =  before_obj;
				m_friendProfileObject.SetActive(true);
				m_comment_input = m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_inputcommentObj;
				m_comment_list = m_friendProfileObject.GetComponent<ProfileWindowVer2>().m_commentListObj;
			}
			SoundManager.Instance.PlaySE(2);
			// Releases the model data that the closed profile loaded.
			AssetBundleCtrl.sInstance.UnloadModelData();
		}
		else
		if(m_step == ESTEP.e_DETAIL_WINDOW)
		{
			// 詳細を削除
			Destroy(m_detailObj);
			// Cleared so a later detail press creates a fresh object.
			m_detailObj = null;
			SoundManager.Instance.PlaySE(2);

			// プロフィール页面に戻る
			m_friendProfileObject.SetActive(true);
			// The profile hidden when the detail window opened is shown again.
			m_step = ESTEP.e_PROFILE_WINDOW;
		}


	}

	// サポートキャラアイコンを押した場合
	private void PressCharacterFaceSelectIconProfile(GameObject obj)
	{
		// A detail window is only opened on top of a profile, never from the list or from another
		// detail window.
		if(m_step == ESTEP.e_PROFILE_WINDOW)
		{
			// キャラクター詳細作成
			m_detailObj = Instantiate(m_detailPrefab) as GameObject;
			m_detailObj.transform.localPosition = Vector3.zero;
			m_detailObj.transform.localScale = Vector3.one;
			m_detailObj.SetActive(true);
			SoundManager.Instance.PlaySE(1);

			// The detail window is built from the parameters stored on the tapped face icon.
			m_detailObj.GetComponent<CharacterDeteilWindow>().CreateCharaDeteil(obj.GetComponent<CharacterFaceSelectIcon>().GetParam());

			// プロフ解除
			m_friendProfileObject.SetActive(false);

			// From here PushReturn destroys the detail window and returns to e_PROFILE_WINDOW.
			m_step = ESTEP.e_DETAIL_WINDOW;
		}
	}
}
