/*
 * Shows the event point result after a live: once the entry animation ends it counts the newly
 * earned points into the running total frame by frame, moves the next-reward target each time the
 * total passes a threshold, and reveals one reward item object per threshold passed. StartWindow
 * has to run first, since it sets the starting totals, the first target and rewardStatus from
 * GameStateManager.g_outputResultData. Update then walks m_step from enPlay through enCount and
 * enWait to enOut and enEnd; PressDecide releases enWait, PressReward opens the web announce
 * window, and IsEnd tells the caller the window has closed.
 */
using UnityEngine;

public class EventResultWindow:MonoBehaviour
{
	/// <summary>
	/// Update dispatches on this; StartWindow sets enPlay, and enInit and enEnd do nothing.
	/// </summary>
	enum enEventPointStep
	{
		enInit,
		enPlay,
		enCount,
		enWait,
		enOut,
		enEnd,
		enReward
	}
	//段階用
	private enEventPointStep m_step;
	//トータル
	private int m_totalPoint;
	//次のポイント
	private int m_nextpoint;
	//取得ポイント
	private int m_getpoint;
    /// <summary>
    /// Copy of the starting earned points that fixes the count speed, so the count lasts about the
    /// same time whatever the amount.
    /// </summary>
    private int m_deltaPoint;

	//獲得pt
	public UILabel m_getEventPointLabel;

    //　総獲得pt
    public UILabel m_TotalEventPointLabel;

	//次のポイント
	public UILabel m_NextPointLabel;

	//巡音pt
	public UILabel m_localPointLabel;

	//難易度
	public UILabel m_difficult;

	//最多Bounsラベル
	public UILabel m_isyouBounsLabel;

	//ランクランクBounsラベル
	public UILabel m_rankLabel;
	
	//ランクBounsラベル
	public UILabel m_rankBounsLabel;

    //報酬名ラベル
    public UILabel m_rewardNameLabel;

    //報酬ポイントラベル
    public UILabel m_rewardPointLabel;

	//取得報酬
	public GameObject m_rewardWithAnother;

    //完了するボタン
    public GameObject m_button;

    //WebView起動用ボタン
    public GameObject m_rewardBtn;

    //報酬アウトウィンドウ
    public GameObject m_announce;

	//報酬アイテムオブジェクト
	public GameObject[] m_eventItemObject;

	//ボタン押す判定
	public bool m_pushButton;

	//アニメーション制御用
	public AnimationController m_animCon;

	//スキップオブジェクト　
	public GameObject m_skipObject;

	//報酬済の数
	int rewardIndex = 0;
	
	/// <summary>
	/// enCurrent takes the target from m_eventReward[rewardIndex], enNext from
	/// m_nextEventReward[0], and enOver has no target, with m_nextpoint at 0. Only enCurrent is
	/// checked while counting, so the other two keep the target fixed.
	/// </summary>
	enum enRewardStatus
	{
		enCurrent,
		enNext,
		enOver
	}	
	
	//現在値で一番近い報酬項目の場所
	enRewardStatus rewardStatus;

	/// <summary>
	/// Number of reward item objects that should be visible; the end of Update compares it with
	/// m_prevEventIndex to activate only the newly reached ones.
	/// </summary>
	private int m_nowEventIndex;

	private int m_prevEventIndex = 0;

	
	/// <summary>
	/// Resets both counters to "0" and hides every reward item, so items appear only as thresholds
	/// are passed during the count.
	/// </summary>
	void Start()
	{
		m_TotalEventPointLabel.text = "0";
		m_NextPointLabel.text = "0";

		m_skipObject.SetActive(GameStateManager.g_isSkipUse);

		for (int i = 0; i < m_eventItemObject.Length; ++i) { 

			m_eventItemObject[i].SetActive(false);
		}
	}

    void Update()
    {

	    int diffPoint;
	    int indexNum;
	    int addPoint;

		switch(m_step){
		case enEventPointStep.enInit:

			break;
		case enEventPointStep.enPlay:
			//アニメーション終了時にポイントカウントへ
			if( m_animCon.IsAnimationEnd() ) {
				m_step = enEventPointStep.enCount;

				SoundManager.Instance.PlaySE(14);

			}
			break;
		case enEventPointStep.enCount:
                // The step scales with frame time, so the whole count lasts about 1/1.9 ≈ 0.53 s:
                // with m_deltaPoint 1000 and a 0.016 s frame, addPoint is (int)30.4 = 30. The
                // floor of 1 keeps small totals and very short frames moving.
                addPoint = (int)(Time.deltaTime*m_deltaPoint*1.9f);

                if (addPoint < 1)
                {
                    addPoint = 1;
                }

                 m_getpoint -= addPoint;
                 m_totalPoint += addPoint;

			    //獲得Ptを超えた場合
                if (m_getpoint < 0)
                {
                    m_totalPoint += m_getpoint;
					
                    m_getpoint = 0;
                    m_step = enEventPointStep.enWait;
					
					m_button.SetActive(true);
					
					SoundManager.Instance.StopSE();
					
				}
			
			switch(rewardStatus){
			
			case enRewardStatus.enCurrent:
				
				// Needs m_eventReward to be non-null whenever rewardStatus is enCurrent, which
				// StartWindow ensures. At most one threshold is passed per frame.
				if( GameStateManager.g_outputResultData.m_eventReward[rewardIndex].nextPoint <= m_totalPoint ) {
					rewardIndex++;
					//最後の報酬じゃないとき
					if( GameStateManager.g_outputResultData.m_eventReward.Length > rewardIndex ) {
						
						m_nowEventIndex++;
						
						m_nextpoint = GameStateManager.g_outputResultData.m_eventReward[rewardIndex].nextPoint;
						
						//アイテム
						if(GameStateManager.g_outputResultData.rewardType == 0) {
							
							m_rewardNameLabel.text = ItemText(GameStateManager.g_outputResultData.m_eventReward[rewardIndex]);
							
						}//ガチャ
						else if( GameStateManager.g_outputResultData.rewardType == 1 ) {
							m_rewardNameLabel.text = SystemGlobalText.Instance.GetText(0, 609);// "ガチャチケット";
							
							m_rewardPointLabel.gameObject.SetActive(true);
							m_rewardWithAnother.SetActive(true);
						}//それ以外はハズレ
						else {
							m_rewardNameLabel.text = SystemGlobalText.Instance.GetText(0, 176);// "ハズレ";
							m_rewardPointLabel.gameObject.SetActive(false);
							m_rewardWithAnother.SetActive(false);
						}
						
					}//次の報酬データが存在するか
					else if(GameStateManager.g_outputResultData.m_nextEventReward!=null){
						rewardStatus = enRewardStatus.enNext;
						m_nextpoint = GameStateManager.g_outputResultData.m_nextEventReward[0].nextPoint;
						//アイテム
						if(GameStateManager.g_outputResultData.rewardType == 0) {
							
							m_rewardNameLabel.text = ItemText(GameStateManager.g_outputResultData.m_nextEventReward[0]);
							
						}//ガチャ
						else if(GameStateManager.g_outputResultData.rewardType == 1) {
							m_rewardNameLabel.text = SystemGlobalText.Instance.GetText(0, 609);// "ガチャチケット";
							
							m_rewardPointLabel.gameObject.SetActive(true);
							m_rewardWithAnother.SetActive(true);
						}//それ以外はハズレ
						else {
							m_rewardNameLabel.text = SystemGlobalText.Instance.GetText(0, 176);// "ハズレ";
							m_rewardPointLabel.gameObject.SetActive(false);
							m_rewardWithAnother.SetActive(false);
						}
						
					}//報酬なし
					else { 
						rewardStatus = enRewardStatus.enOver;
						
						m_nextpoint = 0;
						//アイテム
						if(GameStateManager.g_outputResultData.rewardType == 0) {
							
							m_rewardNameLabel.text = SystemGlobalText.Instance.GetText(0, 176);// "ハズレ";
							m_rewardPointLabel.gameObject.SetActive(false);
							m_rewardWithAnother.SetActive(false);
							
						}//ガチャ
						else if(GameStateManager.g_outputResultData.rewardType == 1) {
							m_rewardNameLabel.text = SystemGlobalText.Instance.GetText(0, 609);// "ガチャチケット";
							m_rewardPointLabel.gameObject.SetActive(false);
							m_rewardWithAnother.SetActive(false);
						}//それ以外はハズレ
						else {
							m_rewardNameLabel.text = SystemGlobalText.Instance.GetText(0, 176);// "ハズレ";
							m_rewardPointLabel.gameObject.SetActive(false);
							m_rewardWithAnother.SetActive(false);
						}
					}//報酬なし

					// Shows the points still short of the target after all earned points are
					// counted, not the animated value: target 5000, nowEventPoint 3000 and
					// eventTotalPoint 1500 give "500". The "#,0" format adds group separators and
					// can show a negative number.
					m_rewardPointLabel.text = (m_nextpoint-(GameStateManager.g_outputResultData.nowEventPoint+GameStateManager.g_rhythmDefaultSetting.eventTotalPoint)).ToString("#,0");

				}
				break;
				
			case enRewardStatus.enNext:
				break;
				
			case enRewardStatus.enOver:
				
				break;
			}
			UpdateText();
				
			break;
		case enEventPointStep.enWait:
		
			if(m_pushButton) {
				
				m_step = enEventPointStep.enOut;
				
				m_animCon.PlayOutAnimation();
			
			}

			break;

		case enEventPointStep.enOut:
			if( m_animCon.IsAnimationEnd() ) {
				
				m_step = enEventPointStep.enEnd;
				gameObject.SetActive(false);
				
			}
			
			break;
		case enEventPointStep.enEnd:
			
			break;

		case enEventPointStep.enReward:
			if (!m_announce.activeSelf) {
				
                m_step = enEventPointStep.enWait;
			}

			break;
		}

		// Activates item objects from index m_prevEventIndex up to m_nowEventIndex - 1 and stops
		// at the end of m_eventItemObject, so an index past the array is skipped rather than
		// thrown. This runs in every step.
		if( m_prevEventIndex < m_nowEventIndex ) {

			diffPoint = m_nowEventIndex - m_prevEventIndex;
			
			for(indexNum=m_prevEventIndex; indexNum < diffPoint+m_prevEventIndex; ++indexNum) {
				if(m_eventItemObject.Length <= indexNum) {
					break;
				}

				if(!m_eventItemObject[indexNum].activeSelf) {
					m_eventItemObject[indexNum].SetActive(true);
				}
			}

			m_prevEventIndex = m_nowEventIndex;
		}
    }

    /// <summary>入場開始</summary>
    public void StartWindow()
    {
        gameObject.SetActive(true);
        m_step = enEventPointStep.enPlay;
        m_animCon.PlayInAnimation();

        // Earned points and the starting total are read here; the count in Update depends on both.
        m_getpoint = GameStateManager.g_rhythmDefaultSetting.eventTotalPoint;
        
		m_deltaPoint = m_getpoint;

        m_totalPoint = GameStateManager.g_outputResultData.nowEventPoint;

        // The web reward button shows only when rewardURL is neither null nor empty.
        m_rewardBtn.SetActive(!(GameStateManager.g_outputResultData.rewardURL == string.Empty || GameStateManager.g_outputResultData.rewardURL == null)); 
    

		SetText();
		
		//報酬項目
		//アイテムの時
		if(GameStateManager.g_outputResultData.m_eventReward != null) {
			
			m_nextpoint = GameStateManager.g_outputResultData.m_eventReward[0].nextPoint;
			
			//アイテム
			if(GameStateManager.g_outputResultData.rewardType == 0) {
				
				m_rewardNameLabel.text = ItemText(GameStateManager.g_outputResultData.m_eventReward[0]); 
				
			}//ガチャ
			else if(GameStateManager.g_outputResultData.rewardType == 1) {
				m_rewardNameLabel.text = SystemGlobalText.Instance.GetText(0, 609);// "ガチャチケット";
				
				m_rewardPointLabel.gameObject.SetActive(true);
				m_rewardWithAnother.SetActive(true);
			}//それ以外はハズレ
			else {
				m_rewardNameLabel.text = SystemGlobalText.Instance.GetText(0, 176);// "ハズレ";
				m_rewardPointLabel.gameObject.SetActive(false);
				m_rewardWithAnother.SetActive(false);
			}
			rewardStatus = enRewardStatus.enCurrent;
		}//次の報酬が存在するかどうか
		else if(GameStateManager.g_outputResultData.m_nextEventReward != null) {
			
			m_nextpoint = GameStateManager.g_outputResultData.m_nextEventReward[0].nextPoint;
			
			m_rewardPointLabel.text = (m_nextpoint-(GameStateManager.g_outputResultData.nowEventPoint+GameStateManager.g_rhythmDefaultSetting.eventTotalPoint)).ToString("#,0");
			//アイテム
			if(GameStateManager.g_outputResultData.rewardType == 0) {
				
				m_rewardNameLabel.text = ItemText(GameStateManager.g_outputResultData.m_nextEventReward[0]);
				
			}//ガチャ
			else if(GameStateManager.g_outputResultData.rewardType  == 1) {
				m_rewardNameLabel.text = SystemGlobalText.Instance.GetText(0, 609);// "ガチャチケット";
				
				m_rewardPointLabel.gameObject.SetActive(true);
				m_rewardWithAnother.SetActive(true);
			}//それ以外はハズレ
			else {
				m_rewardNameLabel.text = SystemGlobalText.Instance.GetText(0, 176);// "ハズレ";
				m_rewardPointLabel.gameObject.SetActive(false);
				m_rewardWithAnother.SetActive(false);
			}
			rewardStatus = enRewardStatus.enNext;
		}//もうない場合
		else { 
			
			m_nextpoint = 0;
			
			m_rewardPointLabel.text = (m_nextpoint-(GameStateManager.g_outputResultData.nowEventPoint+GameStateManager.g_rhythmDefaultSetting.eventTotalPoint)).ToString("#,0");
			//アイテム
			if(GameStateManager.g_outputResultData.rewardType == 0) {
				
				m_rewardNameLabel.text = SystemGlobalText.Instance.GetText(0, 176);// "ハズレ";
				m_rewardPointLabel.gameObject.SetActive(false);
				m_rewardWithAnother.SetActive(false);
				
			}//ガチャ
			else if(GameStateManager.g_outputResultData.rewardType == 1) {
				m_rewardNameLabel.text = SystemGlobalText.Instance.GetText(0, 609);// "ガチャチケット";
				
				m_rewardPointLabel.gameObject.SetActive(false);
				m_rewardWithAnother.SetActive(false);
			}//それ以外はハズレ
			else {
				m_rewardNameLabel.text = SystemGlobalText.Instance.GetText(0, 176);// "ハズレ";
				m_rewardPointLabel.gameObject.SetActive(false);
				m_rewardWithAnother.SetActive(false);
			}
			rewardStatus = enRewardStatus.enOver;
		}//もうない場合

		// Written after every branch, so it replaces any text the branches above set on this
		// label; see the worked example in Update.
		m_rewardPointLabel.text = (m_nextpoint-(GameStateManager.g_outputResultData.nowEventPoint+GameStateManager.g_rhythmDefaultSetting.eventTotalPoint)).ToString("#,0");
    }

	void UpdateText()
	{
		// Both labels use "#,0", so 12345 shows as "12,345".
		m_TotalEventPointLabel.text = m_totalPoint.ToString("#,0");

		m_NextPointLabel.text = m_nextpoint.ToString("#,0");
	}

    void SetText()
    {
        // Earned points for this play, shown as a fixed value while the total counts up.
        m_getEventPointLabel.text = GameStateManager.g_rhythmDefaultSetting.eventTotalPoint.ToString("#,0");

        //ランク名
        string rank = "C";
        // Ranks SSS to B use the text table; any other rank shows the literal "C".
        switch (GameStateManager.g_outputResultData.rank)
        {
            case RANK.SSS:
                rank = SystemGlobalText.Instance.GetText(0, 400);
                break;
            case RANK.SS:
                rank = SystemGlobalText.Instance.GetText(0, 401);
                break;
            case RANK.S:
                rank = SystemGlobalText.Instance.GetText(0, 402);
                break;
            case RANK.A:
                rank = SystemGlobalText.Instance.GetText(0, 403);
                break;
            case RANK.B:
                rank = SystemGlobalText.Instance.GetText(0, 404);
                break;
            default:
                rank = "C";
                break;
        }
        m_rankLabel.text = rank;
		m_difficult.text = SystemGlobalText.Instance.GetText(19, GameStateManager.g_LiveData.Difficulty);//難易度01=Easy,02=Normal,03=Hard,04=MASTER
		m_isyouBounsLabel.text = GameStateManager.g_outputResultData.isyouBouns;
		m_rankBounsLabel.text = GameStateManager.g_outputResultData.rankBouns;
		m_localPointLabel.text = GameStateManager.g_outputResultData.BasicEventPoint.ToString("#,0");

    }

	/// <summary>
	/// True once the out animation has finished and the window has deactivated itself.
	/// </summary>
	public bool IsEnd()
	{
		return m_step == enEventPointStep.enEnd;
	}

	public void PressDecide()
	{
		m_pushButton = true;
	}

	//报酬获得演出ボタン押したとき
    public void PressReward()
    {
		// Acts only in enWait, after counting has finished; it sets the announce window's URL
		// right after activating it.
		if(m_step == enEventPointStep.enWait) {
				m_announce.SetActive(true);
				m_announce.GetComponent<Webview>().m_Url = GameStateManager.g_outputResultData.rewardURL;
		}
    }



	//自分の画像がなかったらテキスト使う
	public string ItemText(EventReward reward)
	{
		// Turns the reward point label and m_rewardWithAnother on before anything else, so a
		// reward with its own itemName always leaves them shown; only the fallback branches below
		// hide them again. Callers get these visibility changes as a side effect of fetching the
		// name.
		m_rewardPointLabel.gameObject.SetActive(true);
		m_rewardWithAnother.SetActive(true);
		
		if (reward.itemName != null && reward.itemName != string.Empty) {
			return reward.itemName;
		}
		
		string name;


		if(reward.itemtype == (int)EItemType.CARD)
		{
			//グループ名
			int itemID1 = reward.itemID1;
			
			//メンバー名
			int itemID2 = reward.itemID2;
			
			//カード分類
			int itemID3 = reward.itemID3;
			
			int itemcount = reward.itemcount;
			
			
			// Card names join the two texts directly, then add the attribute in brackets when it
			// is non-empty and " × n" when the count exceeds 1: attribute A and count 2 give "…(A)
			// × 2".
			name = SystemGlobalText.Instance.GetText(4, itemID1);
			name += SystemGlobalText.Instance.GetText(9, itemID2);

			
			string cardattrib = SystemGlobalText.Instance.GetText(10, itemID3);
			
			if(cardattrib != string.Empty && cardattrib != null) {
				name += "(" + cardattrib + ")";
			}

			if(itemcount > 1) {
					
				name += " × "+itemcount.ToString();
			}
			
		} //アイテムキャラ以外
		else if(reward.itemtype == (int)EItemType.ETC) { 
			
			int itemcount = reward.itemcount;
			
			if(reward.itemID1 == (int)EConsumeType.GOLD ||
			   reward.itemID1 == (int)EConsumeType.AP_FREE_GOLD) {
				name = SystemGlobalText.Instance.GetText(0, 177);// "ゴールド";
				if(itemcount>0) {
					name += itemcount.ToString()+"個";
				}
				
			}//フレパ
			else if(reward.itemID1 == (int)EConsumeType.FRIENDSHIP) {
				name = SystemGlobalText.Instance.GetText(0, 179);// "フレパ";
				
				if(itemcount>0) {
					name += itemcount.ToString()+"個";
				}
			}//SP
			else if(reward.itemID1 == (int)EConsumeType.SP) {
				name = SystemGlobalText.Instance.GetText(0, 178);// "SP";
				
				if(itemcount>0) {
					name += itemcount.ToString()+"枚";
				}
				
			}
			else if(reward.itemID1 >= 100) {
				// Any other itemID1 of 100 or more uses text 506 with the 枚 counter.
				name = SystemGlobalText.Instance.GetText(0, 506);
				
				if(itemcount>0) {
					name += itemcount.ToString()+"枚";
				}
				
			}//それ以外は未実装のためハズレ
			else { 
				name = SystemGlobalText.Instance.GetText(0, 176);// "ハズレ";
				m_rewardPointLabel.gameObject.SetActive(false);
				m_rewardWithAnother.SetActive(false);
			}
			
		}//それ以外は未実装のためハズレ
		else { 
			name = SystemGlobalText.Instance.GetText(0, 176);// "ハズレ";
			m_rewardPointLabel.gameObject.SetActive(false);
			m_rewardWithAnother.SetActive(false);
		}

		return name;
	}
}
