/*
 * Drives one row of a scrolling song or stage select list. SetSongData or SetStageData fills the
 * labels, sprites and asset-bundle textures, and decides whether the row is active, darkened or
 * rank-locked. Each frame, Update scales and shifts the inner "pivot" child by the row's distance
 * from the list centre. For right-side rows, Update also turns a long enough press into a reward
 * popup. OnPress and OnDrag track taps, and a short release calls PressButton, which scrolls the
 * left list, hands the row to the SongSelectManager, or shows a popup. SetParentObject and
 * SetManagerObj supply the objects Update and the presses use.
 */
using System;
using UnityEngine;

public class SelectGridItem : MonoBehaviour {
	
	public GameObject  m_parentObj;
	public int m_placeId;
	public bool isLeft;
	public float gridSize;
	
	Transform m_childPanel;
	
	SONG_DATA m_songData;
	STAGE_DATA m_stageData;
	
	GameObject m_managerObj;
	
	public GameObject m_songBgObj;
	public GameObject m_rankObj;
	
	public GameObject[] m_rewardNotGetObj;
	public GameObject[] m_rewardGetObj;
	public GameObject[] m_rewardRankObj;
	
	public GameObject m_lpLabelObj;
	public GameObject m_heartLabelObj;
	public GameObject m_bgObj;
	
	public GameObject m_buttonObj;
	public GameObject m_blackObj;
	public GameObject m_stageNameObj;
	public GameObject m_lvObj;
	public GameObject m_attrObj;
	
	int m_openRank;		// 解放ランク
	
	bool m_active = true;
	
	public GameObject m_newObj;
	public GameObject m_guerrillaObj;
	
	bool m_tapFlag;
	
	// クリックした時に起動するまでにかかる時間
	float m_longTapDuration = 1.0f;
	float m_lastTap;
	public GameObject m_notClearObj;
	public GameObject m_clearObj;
	public GameObject m_fullComboObj;
	
	public GameObject m_commonObj;			// 共通曲
	public UISprite m_arrow;
	public GameObject m_musicLock;
	
	public GameObject m_numberSet;
	
	void Start ()
	{
		m_childPanel = transform.Find("pivot");
		m_longTapDuration = GameStateManager.g_longTapSec;
	}

	void Update ()
	{
		// データが入っていない場合は表示がおかしくなるので処理を返す
        if (m_songData.id != 0)
        {
            float positionDelta;
            float positionRed;
            float _offsetX;
            // The row's y plus the parent's scroll offset is its distance from the list centre,
            // and dividing by gridSize gives that distance in rows. For example, parent y 50, row
            // y -150 and gridSize 200 give -0.5, so pos is 0.5, the scale is 0.85 and the x offset
            // is 15.
            positionDelta = m_parentObj.transform.localPosition.y+transform.localPosition.y;
            positionRed = positionDelta / gridSize;

            float pos = Mathf.Abs(0 - positionRed);
            float a = (1.0f - 0.3f * Mathf.Min(1, pos));
            // Beyond one row the scale stays at 0.7, but the x offset below keeps growing by 30
            // per row.
            if(pos<=1)
            {
                m_childPanel.transform.localScale = new Vector3(a, a, 1);
            }
            else
            {
                m_childPanel.transform.localScale = new Vector3(0.7f, 0.7f, 1);
            }

            _offsetX = 30.0f;
            if(isLeft )
            {
                _offsetX *= 1.0f;
            }

            m_childPanel.transform.localPosition = new Vector3(_offsetX * pos, 0, 0);
        }
			 
		// Only right-side rows take long taps. Clearing m_tapFlag makes the popup fire once and
		// stops the later release from also counting as a tap.
		if(!isLeft) {
			if(m_tapFlag) {
				if(Time.realtimeSinceStartup - m_lastTap > m_longTapDuration) {
					m_tapFlag = false;
					CreateRewardPopup();
				}
			}
		}
	}

	public void SetParentObject(GameObject obj)
	{
		m_parentObj = obj;
	}

	/// <summary>
	/// The lock state is read from the first stage only, so stageDataList must have at least one
	/// entry. Rank-locked rows show the lock digits and hide the new and dark marks. Rows flagged
	/// next are darkened and inactive, and all others are active.
	/// </summary>
	public void SetSongData(SONG_DATA data)
	{
		m_songData = data;
	
		// 歌詞の背景を設定する
		if(null != m_songBgObj) {
			// アニメなのでハンドリングを実装しない
			if(0 < m_songData.memberId ) {
				gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_songBgObj.GetComponent<UITexture>(), DataBase.GetMusicTitleBanner(m_songData.grouping_id, m_songData.memberId));
			}
			else {
				gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_songBgObj.GetComponent<UITexture>(), DataBase.GetMusicTitleBanner(m_songData.grouping_id));
			}
		}
		
		// Bgの設定
		if(null != m_bgObj) {
			// Type values 0 to 3 choose the background sprite, and any other value leaves the
			// sprite unchanged.
			switch(m_songData.type) {
				case 0:
					m_bgObj.GetComponent<UISprite>().spriteName = "music_select_song_BG_01";
					break;
				case 1:
					m_bgObj.GetComponent<UISprite>().spriteName = "music_select_song_BG_birthday";
					break;
				case 2:
					m_bgObj.GetComponent<UISprite>().spriteName = "music_select_song_BG_day";
					break;
				case 3:
					m_bgObj.GetComponent<UISprite>().spriteName = "music_select_song_BG_event";
					break;
			}
		}
		
		
		if(null != m_newObj) {
			m_newObj.SetActive((0 < data.isNew));
		}
		
		if(null != m_guerrillaObj) {
			m_guerrillaObj.SetActive((0 < data.isGuerrilla));
		}
		
		if(0 < data.stageDataList[0].isRank) {
			SetUnlockRank(data.stageDataList[0].unlockRank);
			if(null != m_newObj) {
				m_newObj.SetActive(false);
			}
			
			if(null != m_blackObj) {
				m_blackObj.SetActive(false);
			}
			
			// 未解放の場合はここでアクティブフラグを書き換える
			m_active = false;
		}
		else if(0 < data.stageDataList[0].isNext) {
			m_active = false;
			if(null != m_blackObj) {
				m_blackObj.SetActive(true);
			}
		}
		else {
			m_active = true;
			if(null != m_blackObj) {
				m_blackObj.SetActive(false);
			}
		}
		
		if(null != m_commonObj) {
			m_commonObj.SetActive(false);
		}
	}

	public SONG_DATA GetSongData()
	{
		return m_songData;
	}

	public void SetStageData(STAGE_DATA data)
	{
		m_stageData = data;
	
		m_openRank = data.unlockRank;
	
		if(null != m_arrow && 1 == data.isSkipAble) {
			m_arrow.spriteName = "music_select_stage_arrow_skip";
		}
		else if(null != m_arrow) {
			m_arrow.spriteName = "music_select_stage_arrow";
		}

		if(null != m_rankObj) {
			m_rankObj.GetComponent<UISprite>().spriteName = "music_stage_mode_easy";
			
			m_rankObj.GetComponent<UISprite>().color = DataBase.GetRankFileColor(m_stageData.rank);
			
			GameObject setObj = null;
			
			foreach(Transform child in m_rankObj.transform) {
				if(child.name == "class_Label") {
					setObj = child.gameObject;
				}
			}
			
			if(null != setObj) {
				// Ranks below 8 choose their own text entry, and rank 8 and above show the same
				// text as rank 1.
				if(data.rank < 8) {
					setObj.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(19,data.rank);
				}
				else {
					setObj.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(19,1);
				}
			}
		}
		
		if(null != m_lpLabelObj) {
			m_lpLabelObj.GetComponent<UILabel>().text = m_stageData.livePoint.ToString();
		}
		
		if(null != m_heartLabelObj) {
			m_heartLabelObj.GetComponent<UILabel>().text = m_stageData.heart.ToString();
		}
		
		// bg画像をあてる
		if(null != m_bgObj) {
			gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_bgObj.GetComponent<UITexture>(), DataBase.GetStageBgAdress(data.bgId));
		}
		
		if(null != m_lvObj) {
			m_lvObj.GetComponent<UILabel>().text = m_stageData.lv.ToString();		
		}
		
		if(null != m_attrObj) {
			m_attrObj.GetComponent<UISprite>().spriteName = "material_BG_"+DataBase.GetAttrLongFileName(m_stageData.attr);		
		}
		
		// 一旦リワードを全部隠した状態にする
		for(int l=0; l<5; ++l) {
			if(null != m_rewardGetObj[l]) {
				m_rewardGetObj[l].SetActive(false);
			}
			
			if(null != m_rewardNotGetObj[l]) {
				m_rewardNotGetObj[l].SetActive(true);
			}
		}
		
		// リワード部分
		for(int k=0; k<m_stageData.rewardCount; ++k) {
			if(null != m_rewardGetObj[k] && null != m_rewardNotGetObj[k] && m_stageData.rewardDataList[k].isGet) {
				m_rewardGetObj[k].SetActive(true);
				m_rewardNotGetObj[k].SetActive(false);
			}
		}
		
		// ステージ名のバナーをあてる
		if(null != m_stageNameObj) {
			gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_stageNameObj.GetComponent<UITexture>(), DataBase.GetStageBgTextAdress(data.bgId));
		}
		
		// m_blackObj is used here without a null check, so any row with a button must also have a
		// dark cover. m_rankLock is set only on this path.
		if(null != m_buttonObj) {
			if(0 < data.isNext || 0 < data.isRank) {
				if(0 < data.isRank) {
					m_rankLock = true;
				}
				else {
					m_rankLock = false;
				}
				m_active = false;
				m_blackObj.SetActive(true);
			}
			else {
				m_active = true;
				m_blackObj.SetActive(false);
			}	
		}
		
		// These three objects are used without null checks and must be assigned. clearState 0, 1
		// and 2 show not-cleared, cleared and full combo; other values leave all three hidden.
		m_clearObj.SetActive(false);
		m_notClearObj.SetActive(false);
		m_fullComboObj.SetActive(false);
		
		switch(m_stageData.clearState) {
		case(0):
			m_notClearObj.SetActive(true);		
			break;
		case(1):
			m_clearObj.SetActive(true);
			break;
		case(2):
			m_fullComboObj.SetActive(true);
			break;
		}
	}

	public STAGE_DATA GetStageData()
	{
		return m_stageData;
	}

	public void SetManagerObj(GameObject obj)
	{
		m_managerObj = obj;
	}
	
	/// <summary>
	/// Disables the button collider and shows the dark cover. DeFreezeObj reverses both without
	/// checking m_active.
	/// </summary>
	public void FreezeObj() 
	{
		if(null != m_buttonObj) {
			m_buttonObj.GetComponent<BoxCollider>().enabled = false;
		}
		
		if(null != m_blackObj) {
			m_blackObj.SetActive(true);
		}
	}
	
	public void DeFreezeObj()
	{
		if(null != m_buttonObj) {
			m_buttonObj.GetComponent<BoxCollider>().enabled = true;
		}
		
		if(null != m_blackObj) {
			m_blackObj.SetActive(false);
		}
	}
	
	bool m_rankLock;
	
	public void PressButton()
	
	{
		// A left row scrolls the left list by the negative of its own y, bringing that row to the
		// centre.
		if(isLeft) {
			if(null != m_managerObj) {
				m_managerObj.GetComponent<SongSelectManager>().ScrollLeftScrollView(-gameObject.transform.localPosition.y);
			}
		}
		else {
			
			if(m_active) {
			
				// Live availability is answered by the song-data access handler, not by a separate
				// request.
				if(!Select_NW_Manager.GetInst().IsLiveEnable()) {
					PopUpManager.Instance.Create(0, -1);
					PopUpManager.Instance.ChangeLabel("現在ライブをすることが出来ません\n暫く時間を置いてから再度選択してください");
					PopUpManager.Instance.ChangeButtonType(2);
					return;
				}
				
				// Passes when the stage's live points are at most either the maximum or the
				// current life points.
				if(m_stageData.livePoint <= GameStateManager.g_lifePointMaxNum || m_stageData.livePoint <= GameStateManager.g_lifePointNum) {
					m_managerObj.GetComponent<SongSelectManager>().OutStageList(gameObject);
				}
				else {
					PopUpManager.Instance.Create(0, -1);
					PopUpManager.Instance.ChangeLabel(string.Format(SystemGlobalText.Instance.GetText(0, 335), m_openRank));
					PopUpManager.Instance.ChangeButtonType(2);
				}
				
			} 
			
			// ランクで解放されるコンテンツ
			else if(m_rankLock) {
				PopUpManager.Instance.Create(0, -1);
				PopUpManager.Instance.ChangeLabel(string.Format(SystemGlobalText.Instance.GetText(0, 343), m_openRank));
				PopUpManager.Instance.ChangeButtonType(2);
			}
		}
	}
	
	/// <summary>
	/// Press down records the time and arms the tap. A release while still armed counts as a tap. A
	/// long tap or a drag disarms it first, so the release then does nothing.
	/// </summary>
	public void OnPress(bool isDown)
	{
		// Tap Down
		if(isDown) {
			m_tapFlag = true;
			m_lastTap = Time.realtimeSinceStartup;
		}
		else {
			// Tap Up
			if(m_tapFlag) {
				// Tapting
				PressButton();
				m_tapFlag = false;
			}
		}
	}
	
	public void OnDrag(Vector2 delta)
	{
		if(m_tapFlag) {
			// The squared length of a single drag delta is compared directly, so the setting acts
			// as a squared distance. For example, 100 cancels when one drag event moves more than
			// 10 units.
			if (delta.sqrMagnitude > GameStateManager.g_longTapCancelDistance) {
				m_lastTap = Time.realtimeSinceStartup;
				m_tapFlag = false;
			}
		}
	}

	public void CreateRewardPopup()
	{
		SoundManager.Instance.PlaySE(1);
		m_managerObj.GetComponent<SongSelectManager>().CreateRewardPopUp(m_stageData);
	}

	/// <summary>
	/// Children of m_numberSet named "&lt;N&gt;_digit" are digit groups, and only the group with N
	/// ≤ rank &lt; 10N is shown. Inside it, "sprite_&lt;k&gt;" shows the k-th digit from the right.
	/// For rank 25, "10_digit" is shown, sprite_1 gets "music_lock_num_5" and sprite_2 gets
	/// "music_lock_num_2". The text around these tags must parse as an integer.
	/// </summary>
	public void SetUnlockRank(int rank)
	{
		// 共通部分の設定
		m_musicLock.SetActive(true);
		
		GameObject[] objs = GameObjectEx.GetChildren(m_numberSet);
		
		foreach(GameObject obj in objs) {
			
			// 位置可変用のコンポーネントのオブジェクトであればその対象を操作
			if(obj.name.IndexOf("_digit") != -1) {
				
				string argName = obj.name;
				int digit_num = int.Parse(argName.Replace("_digit", string.Empty));
				
				if(rank >= digit_num && rank < digit_num*10) {
					obj.SetActive(true);
				
					string lockLevel= rank.ToString();
					
					GameObject[] numObjs = GameObjectEx.GetChildren(obj);
					
					foreach(GameObject numObj in numObjs) {
						if(numObj.name.IndexOf("sprite_") != -1) {
							int level = int.Parse(numObj.name.Replace("sprite_", string.Empty));
							
							string fileName = "music_lock_num_"+lockLevel[lockLevel.Length-level].ToString();
							
							numObj.GetComponent<UISprite>().spriteName = fileName;
						}
					}
				}
				else {
					obj.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Only the label changes; m_stageData keeps its base value. For example, livePoint 10 with
	/// value 3 shows "30".
	/// </summary>
	public void LPMagnificationUpdete(int value)
	{
		if(null != m_lpLabelObj) {
			m_lpLabelObj.GetComponent<UILabel>().text = (m_stageData.livePoint * value).ToString();
		}
	}
}
