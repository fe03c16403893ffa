using UnityEngine;

/// <summary>
/// プロフィールウィンドウ(Ver2)
/// 自分・フレンドのプロフィールと、もらったコメント(最新2件)を表示する
/// コメントから別の人のプロフィールを開くと m_next_profile / m_before_profile で前後が繋がる
/// </summary>
public class ProfileWindowVer2 : MonoBehaviour {
#region variable
	public UILabel				m_userNameLabel;		// ユーザー名
	public UILabel				m_supporterTitleLabel;	// 称号
	public UILabel				m_oneWordLabel;			// 一言
	public UILabel				m_profileCommentLabel;	// プロフィールコメント
	public UITexture			m_avatarTexture;		// アバター
	public UILabel				m_lastLoginLabel;		// 最終ログイン
	public UISprite				m_rank_100_sprite;		// ランク100
	public UISprite				m_rank_10_sprite;		// ランク10
	public UISprite				m_rank_1_sprite;		// ランク1
	public UILabel				m_perfLabel;			// チーム総合パフォーマンス
	public UILabel				m_mentalLabel;			// チーム総合メンタル
	public GameObject[]			m_unitObjects;			// ユニットの顔アイコン(CharacterFaceSelectIcon)
	public UILabel				m_missionLabel;			// ミッション達成数
	public UILabel				m_memberLabel;			// メンバーコンプ率
	public UILabel				m_photLabel;			// フォトコンプ率
	public UILabel				m_voiceLabel;			// ボイスコンプ率
	public UILabel				m_motionLabel;			// モーションコンプ率
	public BadgeLeft			m_badgeLeftManager;		// バッジ
	public GameObject			m_friendCodeObj;		// フレンドコード(自分のみ)
	public UILabel				m_friendCodeLabel;		// フレンドコード
	public GameObject[]			m_myProfileObjs;		// 自分のプロフィールだけに出すもの(名前・一言変更など)
	public GameObject[]			m_friendBtnObjs;		// フレンドのプロフィールに出すボタン
	public GameObject			m_commentButtonObj;		// コメントを書くボタン
	public GameObject			m_commentGrid;			// コメントの親
	public GameObject			m_commentItemPrefab;	// コメント1件(ProfileCommentItem)
	public GameObject			m_noCommentObj;			// コメントなし表示
	public AnimationController	m_AnimationController;

	public int					m_aol_id;				// 表示中のユーザーのAOL_ID
	[System.NonSerialized]
	public GameObject			m_next_profile;			// このプロフィールから開いたプロフィール
	[System.NonSerialized]
	public GameObject			m_before_profile;		// このプロフィールを開いたプロフィール
	public GameObject			m_commentListObj;		// コメント一覧
	public GameObject			m_inputcommentObj;		// コメント入力
	public bool					m_reloadprof = false;	// コメントを書いたのでプロフィールコメントを取り直す
	public bool					m_NoBtnFlag = false;	// フレンド用のボタンを出さない

	private GameObject			m_managerObj;			// 顔アイコンの通知先
	private bool				m_isMyProfile = false;
	private GameObject[]		m_commentObj = new GameObject[0];
#endregion

	public AnimationController GetAnimationController(){
		return m_AnimationController;
	}

	void Update () {
		// m_NoBtnFlag は作成後に設定されることがあるので毎フレーム反映する
		if(!m_isMyProfile){
			SetActiveObjects(m_friendBtnObjs, !m_NoBtnFlag);
		}

		// コメント送信後、プロフィールコメントの取得が終わったら作り直す
		if(m_reloadprof && MyPage_NW_Manager.GetInst() != null && MyPage_NW_Manager.GetInst().IsAccessEnd()){
			m_reloadprof = false;
			CreateProfileComment(MyPage_NW_Manager.GetInst().GetProfileComment());
		}
	}

#region public
	// 自分のプロフィール
	public void CreateMyProfile(MyPageInfo info, ProfileComment comment, GameObject manager){
		m_isMyProfile = true;
		m_managerObj = manager;
		SetProfile(info);
		SetActiveObjects(m_myProfileObjs, true);
		SetActiveObjects(m_friendBtnObjs, false);
		if(m_friendCodeObj != null){
			m_friendCodeObj.SetActive(true);
		}
		if(m_friendCodeLabel != null){
			m_friendCodeLabel.text = GameStateManager.g_friendCode;
		}
		if(m_lastLoginLabel != null){
			m_lastLoginLabel.gameObject.SetActive(false);
		}
		CreateProfileComment(comment);
	}

	// フレンド(他人)のプロフィール
	//  isSearch : ID検索から開いた(まだフレンドでないのでコメントは書けない)
	public void CreateFriendProfile(MyPageInfo info, ProfileComment comment, GameObject manager = null, bool isSearch = false){
		m_isMyProfile = false;
		m_aol_id = GameStateManager.g_profAolID;	// the user whose comments GetProfileCommentAPI asked for (a caller that holds the id sets it after)
		m_managerObj = manager;
		SetProfile(info);
		SetActiveObjects(m_myProfileObjs, false);
		SetActiveObjects(m_friendBtnObjs, !m_NoBtnFlag);
		if(m_friendCodeObj != null){
			m_friendCodeObj.SetActive(false);
		}
		if(m_commentButtonObj != null){
			m_commentButtonObj.SetActive(!isSearch);
		}
		if(m_lastLoginLabel != null){
			m_lastLoginLabel.gameObject.SetActive(true);
			m_lastLoginLabel.text = GetLastLoginText(info.lastUpdate);
		}
		CreateProfileComment(comment);
	}

	// 表示中のコメントを削除
	public void DestroyProfileComment(){
		if(m_commentObj == null){
			return;
		}
		for(int i = 0; i < m_commentObj.Length; i++){
			if(m_commentObj[i] != null){
				Destroy(m_commentObj[i]);
			}
		}
		m_commentObj = new GameObject[0];
	}

	public void Open(){
		if(m_AnimationController != null){
			m_AnimationController.PlayInAnimation();
		}
	}

	public void Close(){
		if(m_AnimationController != null){
			m_AnimationController.PlayOutAnimation();
		}
	}

	public bool IsAnimationEnd(){
		return (m_AnimationController != null)? m_AnimationController.IsAnimationEnd() : true;
	}
#endregion

#region button
	// コメントを書く
	public void PushCommentButton(){
		if(m_inputcommentObj == null){
			return;
		}
		SoundManager.Instance.PlaySE(0);
		GameStateManager.g_profCommentMode = m_isMyProfile ? 0 : 1;
		GameStateManager.g_profAolID = m_aol_id;
		m_inputcommentObj.SetActive(true);
		ProfileCommentManager input = m_inputcommentObj.GetComponent<ProfileCommentManager>();
		if(input != null){
			input.m_mypage = gameObject;
			input.m_aolid = m_aol_id;
			input.Restart();
		}
	}

	// コメント一覧を見る
	public void MoreCommentButton(){
		if(m_commentListObj == null || MyPage_NW_Manager.GetInst() == null){
			return;
		}
		SoundManager.Instance.PlaySE(0);
		GameStateManager.g_profAolID = m_aol_id;
		ProfileCommentList list = m_commentListObj.GetComponent<ProfileCommentList>();
		if(list != null){
			list.m_profile = this;
			list.m_pageNo = 1;
			list.m_isCreate = true;
		}
		MyPage_NW_Manager.GetInst().GetCommentListAPI(m_aol_id, 1);
		m_commentListObj.SetActive(true);
	}

	// ユニットの顔アイコンが押された(CharacterFaceSelectIconから)
	private void PressCharacterFaceSelectIcon(GameObject obj){
		if(m_managerObj != null){
			m_managerObj.SendMessage("PressCharacterFaceSelectIconProfile", obj, SendMessageOptions.DontRequireReceiver);
		}
	}
#endregion

#region private
	private void SetProfile(MyPageInfo info){
		if(m_userNameLabel != null){
			m_userNameLabel.text = info.m_userName;
		}
		if(m_supporterTitleLabel != null){
			m_supporterTitleLabel.text = info.m_supporterTitle;
		}
		if(m_oneWordLabel != null){
			m_oneWordLabel.text = info.m_oneWord;
		}
		if(m_perfLabel != null){
			m_perfLabel.text = info.m_totalPperformance.ToString("#,0");
		}
		if(m_mentalLabel != null){
			m_mentalLabel.text = info.m_totaltotalMemtal.ToString("#,0");
		}
		if(m_missionLabel != null){
			m_missionLabel.text = info.m_clearChallengeNum.ToString();
		}
		if(m_memberLabel != null){
			m_memberLabel.text = info.m_oshimenCompleteNum.ToString() + "%";
		}
		if(m_photLabel != null){
			m_photLabel.text = info.m_photoCompleteNum.ToString() + "%";
		}
		if(m_voiceLabel != null){
			m_voiceLabel.text = info.m_voiceCompleteNum.ToString() + "%";
		}
		if(m_motionLabel != null){
			m_motionLabel.text = info.m_motionCompleteNum.ToString() + "%";
		}

		// ランク
		if(m_rank_100_sprite != null){
			m_rank_100_sprite.spriteName = "MyPage_rank_n0" + ((info.m_rank / 100) % 10);
		}
		if(m_rank_10_sprite != null){
			m_rank_10_sprite.spriteName = "MyPage_rank_n0" + ((info.m_rank / 10) % 10);
		}
		if(m_rank_1_sprite != null){
			m_rank_1_sprite.spriteName = "MyPage_rank_n0" + (info.m_rank % 10);
		}

		// ユニット
		if(m_unitObjects != null){
			int unitNum = (info.m_unitData != null)? info.m_unitData.Length : 0;
			for(int i = 0; i < m_unitObjects.Length; i++){
				if(m_unitObjects[i] == null){
					continue;
				}
				if(i < unitNum && info.m_unitData[i].id > 0){
					m_unitObjects[i].SetActive(true);
					m_unitObjects[i].GetComponent<CharacterFaceSelectIcon>().SetParam(gameObject, info.m_unitData[i]);
				}else{
					m_unitObjects[i].SetActive(false);
				}
			}
		}

		// バッジ( ランキングから開いたプロフィールのようにバッジを持たないものは出さない )
		if(m_badgeLeftManager != null && info.m_badgeInfo.badgeList != null){
			m_badgeLeftManager.SetManagerObj(m_managerObj);
			m_badgeLeftManager.SetBadgeInfo(info.m_badgeInfo);
		}
	}

	// プロフィールコメントとコメント(最新2件)の表示
	private void CreateProfileComment(ProfileComment comment){
		DestroyProfileComment();

		if(m_profileCommentLabel != null){
			m_profileCommentLabel.text = comment.m_profileComment;
		}
		if(m_avatarTexture != null){
			gameObject.AddComponent<AttachAssetBundleTexture>().SetInfo(m_avatarTexture, DataBase.GetProfileIcon(comment.m_avatarId), true);
		}

		int num = (comment.m_comment != null)? comment.m_comment.Length : 0;
		if(m_noCommentObj != null){
			m_noCommentObj.SetActive(num == 0);
		}
		if(m_commentItemPrefab == null || m_commentGrid == null){
			return;
		}
		m_commentObj = new GameObject[num];
		for(int i = 0; i < num; i++){
			CommentItem item = comment.m_comment[i];
			m_commentObj[i] = Instantiate(m_commentItemPrefab) as GameObject;
			m_commentObj[i].transform.parent = m_commentGrid.transform;
			m_commentObj[i].transform.localScale = Vector3.one;
			m_commentObj[i].transform.localPosition = new Vector3(0.0f, -100.0f * i, 0.0f);
			m_commentObj[i].SetActive(true);
			m_commentObj[i].GetComponent<ProfileCommentItem>().SetData(item.m_aolId, item.m_avatarId, item.m_name, item.m_comment, gameObject);
		}
	}

	// 最終ログインからの経過時間(秒)を表示用の文字列にする
	private string GetLastLoginText(int updataTimeSec){
		if(updataTimeSec / 60.0f <= 1.0f){
			return "0" + SystemGlobalText.Instance.GetText(0, 302);
		} else if(updataTimeSec / 60.0f / 60.0f <= 1.0f){
			return ((int)(updataTimeSec / 60.0f)).ToString() + SystemGlobalText.Instance.GetText(0, 302);
		} else if(updataTimeSec / 60.0f / 60.0f / 24.0f <= 1.0f){
			return ((int)(updataTimeSec / 60.0f / 60.0f)).ToString() + SystemGlobalText.Instance.GetText(0, 303);
		}
		return ((int)(updataTimeSec / 60.0f / 60.0f / 24.0f)).ToString() + SystemGlobalText.Instance.GetText(0, 304);
	}

	private void SetActiveObjects(GameObject[] objs, bool active){
		if(objs == null){
			return;
		}
		foreach(GameObject obj in objs){
			if(obj != null){
				obj.SetActive(active);
			}
		}
	}
#endregion
}
