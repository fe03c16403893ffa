/*
 * Drives the score ranking screen as a per-frame state machine held in m_step. Start creates 100
 * pooled row objects. Update then requests the song list and, once it arrives, the ranking for the
 * first stage of the first song. Button handlers reached by message only set flags, and the enWait
 * state consumes them one per frame to open a sort window, switch the ranking mode, request a
 * profile or leave the scene. Each wait state polls IsAccessEnd, a popup or an animation before
 * moving on, and InitInput clears the flags once a step ends.
 */
using UnityEngine;
using TextType = SystemGlobalText.TextType;	// 曲名・難易度名のシートもテキストの種類で引く

public class ScoreRankingManager : BaseManager {

	/// <summary>
	/// Which list the sort window shows; enNone means no sort request is pending.
	/// </summary>
	enum enPushSortType
	{
		enNone = 0,
		enSong,		//曲
		enStage,	//難易度
	}

	enum enScoreRankingStep
	{
		enInit = 0,
		enWaitInitAPI,
		enWait,
		enWaitGetProfAPI,
		enWaitProfile,
		enWaitOutProfile,
		enWaitSortWindow,
		enWaitGetInfoAPI,
		enWaitGetInfoMySelfAPI,
		enWaitPopUp,
		eOUT_ANIMATION_WAIT
	}

	/// <summary>
	/// Starts at enInit, the default 0, so the first Update sends the song list request.
	/// </summary>
	enScoreRankingStep	m_step;

	//選曲、難易度、MySelfのラベル
	public GameObject		m_ChoiceSongLabel;
	public GameObject		m_ChoiceStageLabel;
	public GameObject		m_ChoiceMySelfLabel;
	public GameObject		m_CommonMessageLabelObj;
	public GameObject[]		m_CommonactiveOff;

	//ランキングUIのルート
	public GameObject		m_rankingUIRoot;
	//ランキングリストパネル
	public GameObject		m_rankingPanel;
	//ランキングのグリッド
	public GameObject		m_rankingGrid;
	//ランキング情報クラスのpref
	public GameObject			m_RankingItemPref;
	//ランキングアイテムのオブジェクト配列
	public GameObject[]			m_RankingItemObjs;


	//ソート用のUIルート
	public GameObject		m_sorSongtUIRoot;
	//ソートリストパネル
	public GameObject		m_sortSongPanel;
	//ソートのグリッド
	public GameObject		m_sortSongItemGrid;
	//ソートアイテムのPref
	public GameObject		m_sortSongItemPref;
	//ソートアイテムのオブジェクト配列
	private	GameObject[]	m_sortSongItemObjs;

	//ソートボタンを押したときの情報
	private	enPushSortType	m_pushSort;
	//曲ごとのバナー
	public GameObject		m_songBunner;

	/// <summary>
	/// Selects which ranking is requested; it is flipped before the request and flipped back if the
	/// result comes back empty.
	/// </summary>
	bool m_bMyself;
	/// <summary>
	/// Set by PressMySelf and consumed in enWait.
	/// </summary>
	bool m_bChangeMyself;

	public GameObject		m_commonObj;

	public GameObject[] m_outAnimObjects;
	public string m_nextSceneName;

	public GameObject m_profWindow;
	/// <summary>
	/// Row object set by PressRanking; a non-null value in enWait starts the profile requests.
	/// </summary>
	GameObject m_pushitem;


	/// <summary>
	/// Means leave the scene in enWait, or close the profile window in enWaitProfile.
	/// </summary>
	bool m_bReturn;

	//ソートアイテム1つ分の間隔
	private float m_leftSelectSizeThreshold = 60f;
	//選択中の難易度
	private int m_choicedStage = -1;
	//選択中の曲
	private int m_choicedSong = -1;

	
	/// <summary>
	/// Clears only the pending button flags; the selected song, stage and m_bMyself are kept.
	/// </summary>
	void InitInput()
	{
		m_bChangeMyself = false;
		m_pushSort = enPushSortType.enNone;
		m_bReturn = false;
		m_pushitem = null;

	}
	void Awake()
	{	
	}
	public AnimationController m_anim;
	void Start () {
		//ランキングオブジェクトの作成
		m_RankingItemObjs = new GameObject[100];
		// Fixed pool of 100 rows; CreateRankingItems shows at most this many entries and hides the
		// rest.
		for (int loop = 0; loop < 100; loop++) {
						GameObject gb = GameObject.Instantiate (m_RankingItemPref, Vector3.zero, Quaternion.identity) as GameObject;
						gb.transform.parent = m_rankingGrid.transform;
						m_RankingItemObjs [loop] = gb;
				}
		//共通ヘッダー、画面下メッセージの設定
		GameStateManager.SetPageTitle (SystemGlobalText.Instance.GetText (TextType.TEXT_COMMON, 155));
		GameStateManager.SetBottomMessage (SystemGlobalText.Instance.GetText (TextType.TEXT_COMMON, 228));
		m_CommonMessageLabelObj.GetComponent<UILabel> ().text = SystemGlobalText.Instance.GetText (TextType.TEXT_COMMON, 56);
		// Every object in m_CommonactiveOff is hidden for this screen.
		for(int j = 0; j < m_CommonactiveOff.Length; j++){
			m_CommonactiveOff[j].SetActive(false);
		}
		//ランキングUIのルートは一旦非表示にしておく。
		m_rankingUIRoot.SetActive (false);
		
		
		//選曲、難易度、MySelfの設定
		m_ChoiceSongLabel.GetComponent<UILabel> ().text = string.Empty;
		m_ChoiceStageLabel.GetComponent<UILabel> ().text = string.Empty;
		m_ChoiceMySelfLabel.GetComponent<UILabel> ().text = SystemGlobalText.Instance.GetText (TextType.TEXT_COMMON, 279);

		m_commonObj.GetComponent<Common> ().SetManagerObject (gameObject);

		m_songBunner.SetActive (false);
	
	}
	void Update () {

		switch(m_step)
		{
		case enScoreRankingStep.enInit:
			//比較する項目情報取得
			m_step = enScoreRankingStep.enWaitInitAPI;
			Ranking_NW_Manager.GetInst().GetScoreRankingSongListAPI();
			break;
		case enScoreRankingStep.enWaitInitAPI:
			//比較する項目情報取得End
			if(Ranking_NW_Manager.GetInst().IsAccessEnd())
			{
				
				// The initial selection is the first song and its first stage.
				m_choicedSong = 0;
				m_choicedStage = 0;

				RankingSongInfo[] list = Ranking_NW_Manager.GetInst().GetRankingScoreSongList();
				Ranking_NW_Manager.GetInst().GetScoreRankingAPI(
					list[m_choicedSong].m_stageData[m_choicedStage].m_rhythmGameID,
					m_bMyself);
				m_step = enScoreRankingStep.enWaitGetInfoAPI;
				m_ChoiceSongLabel.GetComponent<UILabel>().text
					= SystemGlobalText.Instance.GetText(TextType.TEXT_MUSIC_TITLE,list[m_choicedSong].m_songID);
				
				m_ChoiceStageLabel.GetComponent<UILabel>().text
					= SystemGlobalText.Instance.GetText(TextType.TEXT_DIFF_NAME,list[m_choicedSong].m_stageData[m_choicedStage].m_diffcultID);
				
				m_songBunner.SetActive(true);
				// Loads the selected song's banner through an asset bundle component added to this
				// manager.
				gameObject.AddComponent<AttachAssetBundleTexture> ().SetInfo (m_songBunner.GetComponent<UITexture> (), DataBase.GetMusicTitleBanner (list [m_choicedSong].m_songID),true);
			}
			break;
		case enScoreRankingStep.enWait:

			// Pending inputs are taken in priority order: sort, mode switch, row press, return. A
			// lower-priority flag stays set until the state returns to enWait.
			if(m_pushSort != enPushSortType.enNone)
			{
				CreateSortItems();
				m_step = enScoreRankingStep.enWaitSortWindow;
			}
			else if(m_bChangeMyself)
			{
				// Flipped now so the request uses the new mode; enWaitGetInfoMySelfAPI flips it
				// back if nothing is returned.
				m_bMyself = !m_bMyself;

				RankingSongInfo[] list = Ranking_NW_Manager.GetInst().GetRankingScoreSongList();
				Ranking_NW_Manager.GetInst().GetScoreRankingAPI(
					list[m_choicedSong].m_stageData[m_choicedStage].m_rhythmGameID,
					m_bMyself);

				m_step = enScoreRankingStep.enWaitGetInfoMySelfAPI;	
			}
			else if(m_pushitem != null)
			{
				// Both requests use the same ID and run side by side; enWaitGetProfAPI waits until
				// both managers report completion.
				Ranking_NW_Manager.GetInst().GetRankinProfAPI(m_pushitem.GetComponent<ScoreRankingItem>().GetInfo().m_aolid);

				MyPage_NW_Manager.GetInst().GetProfileCommentAPI( m_pushitem.GetComponent<ScoreRankingItem>().GetInfo().m_aolid );

				m_step = enScoreRankingStep.enWaitGetProfAPI;
			}
			else if(m_bReturn)
			{
				// Only starts the out animations and moves to eOUT_ANIMATION_WAIT, since m_step is
				// enWait here.
				ChangeScene ("other_menu");
			}
			break;
		case enScoreRankingStep.enWaitGetProfAPI:
			if(Ranking_NW_Manager.GetInst().IsAccessEnd() && MyPage_NW_Manager.GetInst().IsAccessEnd())
			{
				m_profWindow.SetActive(true);
				m_profWindow.GetComponent<ProfileWindowVer2>().CreateFriendProfile( 
					Ranking_NW_Manager.GetInst().GetRankinProf(),
					MyPage_NW_Manager.GetInst().GetProfileComment(),
					null,
					false);
				m_profWindow.GetComponent<ProfileWindowVer2>().Open();
				m_step = enScoreRankingStep.enWaitProfile;
			}
			break;
		case enScoreRankingStep.enWaitProfile:
			// A return press while the profile window is open closes the window instead of leaving
			// the scene.
			if(m_bReturn)
			{
				m_profWindow.GetComponent<ProfileWindowVer2>().Close();
				m_step = enScoreRankingStep.enWaitOutProfile;
			}
			break;
		case enScoreRankingStep.enWaitOutProfile:
			if(m_profWindow.GetComponent<ProfileWindowVer2>().IsAnimationEnd())
			{
				m_profWindow.SetActive(false);
				// Clearing m_bReturn here stops the same press from also triggering the scene
				// change once enWait resumes.
				InitInput();
				m_rankingUIRoot.SetActive(true);
				m_step = enScoreRankingStep.enWait;
			}
			break;
		case enScoreRankingStep.enWaitSortWindow:
			//ソートのアニメーションがすべて完了したかどうか
			if(m_sorSongtUIRoot.activeSelf == false)
			{
				//クリックされたアイテム情報を再作成する
				//ソートのwindow内のY座標の位置を取得する
				float y = m_sortSongPanel.transform.localPosition.y;
				//m_leftSelectSizeThresholdの単位で間をまとめる
				float amari = y%m_leftSelectSizeThreshold;//割り切れなかった余り
				//追加する情報の元
				int pushItemNum = -1;
				if(m_sortSongItemObjs != null)
				{
					y = y/m_leftSelectSizeThreshold;
					// The selected index comes from the panel offset rounded to the nearest
					// 60-unit step. y = 130: remainder 10 and quotient 2.17, so index 2; y = 160:
					// remainder 40, which is more than 30, so index 3. For negative y the
					// remainder keeps its sign and the cast truncates toward zero: y = -20 gives
					// index 0. Indices outside the list leave pushItemNum at -1.
					if(amari > m_leftSelectSizeThreshold/2)
					{
						if((int)y+1 < m_sortSongItemObjs.Length &&
						   (int)y+1 >= 0)
						{
							pushItemNum = (int)y+1;
						}
					}
					else
					{
						if((int)y < m_sortSongItemObjs.Length &&
						   (int)y >= 0)
						{
							pushItemNum = (int)y;
						}
					}
				}

				// When no valid index is found, the selection stays the same, but the ranking is
				// still requested again below.
				if(pushItemNum >= 0)
				{
					//クリックしたヤッをセットする
					RankingSongInfo[] songList = Ranking_NW_Manager.GetInst().GetRankingScoreSongList();
					if(m_pushSort == enPushSortType.enSong)
					{
						// After a song change the code keeps the same stage if the new song has
						// one with a matching m_stageID. Example: if stage index 2 of the old song
						// has ID 5 and the new song has ID 5 at index 1, m_choicedStage becomes 1.
						int beforeChoiceSong = m_choicedSong;
						m_choicedSong = pushItemNum;
						m_ChoiceSongLabel.GetComponent<UILabel>().text
							= SystemGlobalText.Instance.GetText(TextType.TEXT_MUSIC_TITLE,songList[m_choicedSong].m_songID);
						
						bool bSearch = false;
						for(int i = 0; i < songList[m_choicedSong].m_stageData.Length; i++)
						{
							// This still reads m_choicedStage as an index into the previous song,
							// since it is only reassigned on a match.
							if(songList[m_choicedSong].m_stageData[i].m_stageID == songList[beforeChoiceSong].m_stageData[m_choicedStage].m_stageID)
							{
								//前の曲と同じステージがあったら
								bSearch = true;
								m_choicedStage = i;
								break;
							}
						}

						if(bSearch)
						{		//見つかってたら何もしない。ステージNo保持してあるし。
							
						}
						else
						{
							//見つからなかったら
							
							m_choicedStage = 0;
							// Only on this fallback to the first stage is the stage label
							// rewritten; when a match is found the label is left as it was.
							m_ChoiceStageLabel.GetComponent<UILabel>().text
								= SystemGlobalText.Instance.GetText(TextType.TEXT_DIFF_NAME,songList[m_choicedSong].m_stageData[m_choicedStage].m_diffcultID);
						}
					}
					else
					{
						// The stage window lists the current song's stages, so the index points
						// straight into its m_stageData.
						m_choicedStage = pushItemNum;
						m_ChoiceStageLabel.GetComponent<UILabel>().text
							= SystemGlobalText.Instance.GetText(TextType.TEXT_DIFF_NAME,songList[m_choicedSong].m_stageData[m_choicedStage].m_diffcultID);
					}
				}

				//念のため情報が更新されていたら同期をとる必要がある。
				if(m_choicedStage >= 0 && m_choicedSong >= 0)
				{
					//情報取得
					RankingSongInfo[] list = Ranking_NW_Manager.GetInst().GetRankingScoreSongList();
					Ranking_NW_Manager.GetInst().GetScoreRankingAPI(
						list[m_choicedSong].m_stageData[m_choicedStage].m_rhythmGameID,
						m_bMyself);


					
					//choiceSongの設定
					gameObject.AddComponent<AttachAssetBundleTexture> ().SetInfo (m_songBunner.GetComponent<UITexture> (), DataBase.GetMusicTitleBanner (list [m_choicedSong].m_songID),true);
					m_step = enScoreRankingStep.enWaitGetInfoAPI;
					m_pushSort = enPushSortType.enNone;
				}
				else
				{
					//情報取得しない
					m_step = enScoreRankingStep.enWait;
					InitInput();
				}
			}
			break;
		case enScoreRankingStep.enWaitGetInfoAPI:
			//ランキング情報取得API
			if(Ranking_NW_Manager.GetInst().IsAccessEnd())
			{
				// Rows are rebuilt even for an empty result, which hides all of them.
				CreateRankingItems();
				InitInput();
				
				if(Ranking_NW_Manager.GetInst().GetScoreRanking() == null ||
					Ranking_NW_Manager.GetInst().GetScoreRanking().Length  <= 0)
				{
					// The popup text depends on whether the ranking state is eBuild; either way
					// the screen waits in enWaitPopUp.
					if(Ranking_NW_Manager.GetInst().GetScoreRankingState() == ERankingState.eBuild)
					{
						PopUpManager.Instance.Create( 0, -1, false);
						PopUpManager.Instance.ChangeLabel( SystemGlobalText.Instance.GetText( TextType.TEXT_COMMON, 455));
						PopUpManager.Instance.ChangeButtonType( 2);
					}
					else
					{
						PopUpManager.Instance.Create( 0, -1, false);
						PopUpManager.Instance.ChangeLabel( SystemGlobalText.Instance.GetText( TextType.TEXT_COMMON, 456));
						PopUpManager.Instance.ChangeButtonType( 2);
					}
					m_step = enScoreRankingStep.enWaitPopUp;
				}
				else
				{
					m_step = enScoreRankingStep.enWait;
				}
			}
			break;
		case enScoreRankingStep.enWaitGetInfoMySelfAPI:
			//ランキング情報取得API
			if(Ranking_NW_Manager.GetInst().IsAccessEnd())
			{
				stScoreRankingInfo[] list = Ranking_NW_Manager.GetInst().GetScoreRanking();
				// With no entries the mode flag is reverted and the rows are not rebuilt, so the
				// list that was shown before stays on screen.
				if(list == null || list.Length == 0)
				{
					//MySelfが求める情報がなかったら、戻る
					m_bMyself = !m_bMyself;

					if(Ranking_NW_Manager.GetInst().GetScoreRankingState() == ERankingState.eBuild)
					{
						PopUpManager.Instance.Create( 0, -1, false);
						PopUpManager.Instance.ChangeLabel( SystemGlobalText.Instance.GetText( TextType.TEXT_COMMON, 455));
						PopUpManager.Instance.ChangeButtonType( 2);
					}
					else
					{
						PopUpManager.Instance.Create( 0, -1, false);
						PopUpManager.Instance.ChangeLabel( SystemGlobalText.Instance.GetText( TextType.TEXT_COMMON, 375));
						PopUpManager.Instance.ChangeButtonType( 2);
					}

					m_step = enScoreRankingStep.enWaitPopUp;
				}
				else
				{
					// The mode label is updated only after a non-empty result confirms the new
					// mode.
					if(m_bMyself)
					{
						m_ChoiceMySelfLabel.GetComponent<UILabel>().text
							= SystemGlobalText.Instance.GetText(TextType.TEXT_COMMON,280);
					}
					else
					{
						m_ChoiceMySelfLabel.GetComponent<UILabel>().text
							= SystemGlobalText.Instance.GetText(TextType.TEXT_COMMON,279);
					}

					CreateRankingItems();

					m_step = enScoreRankingStep.enWait;
				}
				// Flags are cleared on both outcomes, so the mode-switch press is consumed.
				InitInput();
				
			}
			break;
		case enScoreRankingStep.enWaitPopUp:
			// -1 means the popup has not been answered yet; any other value returns to enWait.
			if(PopUpManager.Instance.IsPopUpData() != -1)
			{
				m_step = enScoreRankingStep.enWait;
			}
			break;
		case enScoreRankingStep.eOUT_ANIMATION_WAIT:
		{
			bool bAnimationEnd = true;
			// Inactive objects are skipped; the scene loads only once every active one reports its
			// animation ended.
			foreach (GameObject outAnimObj in m_outAnimObjects)
			{
				if(outAnimObj.activeInHierarchy)
				{
					if(outAnimObj.GetComponent<AnimationController>().IsAnimationEnd() == false)
					{
						bAnimationEnd = false;
						break;
					}
				}
			}
			if(bAnimationEnd)
			{
				GameStateManager.LoadLevel(m_nextSceneName, false);
			}

			break;
		}
		
		}
	}

	//ランキングの表示
	void CreateRankingItems()
	{
		//一部UI初期化
		m_rankingUIRoot.SetActive (true);
		// The list root is shown again and its in animation is replayed on every rebuild.
		m_anim.PlayInAnimation ();
		
		//ランキングの情報ゲット
		stScoreRankingInfo[] info = Ranking_NW_Manager.GetInst().GetScoreRanking();
		//パネル
		UIDraggablePanel dragpanael = m_rankingPanel.GetComponent<UIDraggablePanel>();
		
		Vector3 firstPos = Vector3.zero;
		
		// Entry i goes to pooled row i at y = -165 × i, so row 3 sits at -495. ScoreRankingItem
		// uses the same coordinates to decide visibility.
		for(int loop = 0; loop < m_RankingItemObjs.Length; loop++)
		{
			if(info != null && 
			   info.Length > loop)
			{
				m_RankingItemObjs[loop].SetActive(true);
				m_RankingItemObjs[loop].transform.parent = m_rankingGrid.transform;
				m_RankingItemObjs[loop].transform.localScale = Vector3.one;

					firstPos.y = -165 * loop;

				m_RankingItemObjs[loop].transform.localPosition = firstPos;
				// Each row gets this manager as the target for its click message, plus the panel
				// used for visibility.
				m_RankingItemObjs[loop].GetComponent<ScoreRankingItem>().CreateScoreRankItem(gameObject,info[loop],dragpanael);
				
			}
			else
			{
				m_RankingItemObjs[loop].SetActive(false);
			}
			
		}
		
		// The scroll is reset after positioning, so the list starts at the top.
		m_rankingPanel.GetComponent<ScrollReseter>().ResetScroll();
	}
	
	void CreateSortItems()
	{
		// The window opens before the items are built; if no song is selected, the method returns
		// with the window open.
		m_sorSongtUIRoot.GetComponent<SingleSortWindow>().Open();
		
		//リセット
		if(m_sortSongItemObjs != null)
		{
			// Items from the previous sort window are destroyed before new ones are made.
			for(int i = 0; i < m_sortSongItemObjs.Length; i++)
			{
				if(m_sortSongItemObjs[i] != null)
				{
					Destroy(m_sortSongItemObjs[i]);
					m_sortSongItemObjs[i] = null;
				}
			}
		}
		
		//曲情報取得
		RankingSongInfo[] songList = Ranking_NW_Manager.GetInst().GetRankingScoreSongList();
		// The song window lists every song; the stage window lists only the stages of the selected
		// song.
		if(m_pushSort  == enPushSortType.enSong)
		{
			m_sortSongItemObjs = new GameObject[songList.Length];
		}
		else if(m_choicedSong >= 0)
		{
			m_sortSongItemObjs = new GameObject[songList[m_choicedSong].m_stageData.Length];
		}
		else
		{
			//情報がない
			return;
		}
		
		//設定
		for(int i = 0; i < m_sortSongItemObjs.Length; i++)
		{
			GameObject gb = GameObject.Instantiate(m_sortSongItemPref,Vector3.zero, Quaternion.identity) as GameObject;
			
			//親子設定
			gb.transform.parent = m_sortSongItemGrid.transform;
			//住に合わせる
			gb.transform.localScale = Vector3.one;
			//位置デフォルトで
			gb.transform.localPosition = Vector3.zero;
			//間隔を空けて縦に並べる
			gb.transform.localPosition = new Vector3(0,-1.0f * m_leftSelectSizeThreshold * i,0);
			

			if(m_pushSort == enPushSortType.enSong)
			{
				gb.GetComponent<PopUpSortItem>().SetText(
					SystemGlobalText.Instance.GetText(TextType.TEXT_MUSIC_TITLE,songList[i].m_songID)
						);
			}
			else
			{
				gb.GetComponent<PopUpSortItem>().SetText(
					SystemGlobalText.Instance.GetText(TextType.TEXT_DIFF_NAME,songList[m_choicedSong].m_stageData[i].m_diffcultID)
					);
				
			}
			
			m_sortSongItemObjs[i] = gb;
		}
		
		//ScrollReset
		m_sortSongPanel.GetComponent<ScrollReseter>().ResetScroll();
		// Recenter runs after all items exist, so the centering sees the full list.
		m_sortSongItemGrid.GetComponent<UICenterOnChild>().Recenter();

	}
	//ソートの決定
	void PushSortDecide()
	{
		// Only plays a sound; the choice is read in enWaitSortWindow once the sort root is
		// inactive.
		SoundManager.Instance.PlaySE (0);
	}
	//ソート(難易度)
	void PushSortUnder()
	{
		// Ignored while a sort request is already pending.
		if(m_pushSort == enPushSortType.enNone)
		{
			m_pushSort =  enPushSortType.enStage;

			SoundManager.Instance.PlaySE (0);
		}
	}
	//ソート(曲名)
	void PushSortUpper()
	{
		if(m_pushSort == enPushSortType.enNone)
		{
			m_pushSort =  enPushSortType.enSong;

			SoundManager.Instance.PlaySE (0);

		}
	}

	//もどるボタンを押したら
	void PressReturn()
	{
		ProfileWindowVer2 prof = m_profWindow.GetComponent<ProfileWindowVer2>();
		// If a comment sub-window of the profile is open, return closes it and does not set
		// m_bReturn; the sound plays in either case.
		if (prof.m_inputcommentObj.activeSelf || prof.m_commentListObj.activeSelf)
		{
			prof.m_inputcommentObj.SetActive(false);
			prof.m_commentListObj.SetActive(false);
		}else
		{
			m_bReturn = true;
		}

		SoundManager.Instance.PlaySE (2);
	}

	//MySelfを押したら
	void PressMySelf()
	{
		// Consumed in enWait, which sends the request for the other ranking mode.
		m_bChangeMyself = true;
		
		SoundManager.Instance.PlaySE (0);
	}

	//ランキングのアイテムを押したら
	void PressRanking(GameObject obj)
	{
		// Stores the row whose info enWait uses for the profile requests.
		m_pushitem = obj;

		SoundManager.Instance.PlaySE (0);
	}
	
	
	// 指定したシーンに遷移
	public override void ChangeScene(string sceneName)
	{
		//情報が出てきていたら遷移OK
		if(m_step == enScoreRankingStep.enWait ||
		   m_step == enScoreRankingStep.enWaitProfile ||
		   m_step == enScoreRankingStep.enWaitProfile)
		{
			// The transition runs only in enWait or enWaitProfile; in any other state the call is
			// ignored.
			m_nextSceneName = sceneName;
			foreach (GameObject outAnimObj in m_outAnimObjects)
			{
				if(outAnimObj.activeInHierarchy)
				{
					// Out animations that are already playing are not restarted.
					if(!outAnimObj.GetComponent<AnimationController>().IsPlayOutAnimation())
					{
						outAnimObj.GetComponent<AnimationController>().PlayOutAnimation();
					}
				}
			}
			m_step = enScoreRankingStep.eOUT_ANIMATION_WAIT;
		}
	}
}
