/*
 * Fills a profile window from a MyPageInfo, for the player or for a friend, fills its event
 * section from a MyPageEventInfo, and plays its open and close animations. CreateMyProfile and
 * CreateFriendProfile set m_isMyProfiele, which Update reads each frame to keep the heart, life
 * and experience labels in step with the GameStateManager globals on the player's own profile
 * only. Each image is loaded by adding an AttachAssetBundleTexture component to this object, given
 * the target UITexture and the asset returned by DataBase.
 */
using UnityEngine;

public class ProfileWindow : MonoBehaviour {
#region variable
	public GameObject			m_userNameLabel;
	public GameObject			m_heartNumLabel;
	public GameObject			m_lifeNumLabel;
	public GameObject			m_expNumLabel;
	public GameObject			m_supporterTitleLabel;
	public GameObject			m_challengeLabel;
	public GameObject			m_LifeGauge;
	public GameObject			m_ExpGauge;
	public GameObject			m_oshimenCompleteLabel;
	public GameObject			m_photoCompleteLabel;
	public GameObject			m_voiceCompleteLabel;
	public GameObject			m_oshimenCompleteGauge;
	public GameObject			m_photoCompleteGauge;
	public GameObject			m_voiceCompleteGauge;
	public GameObject			m_partnerMiniCharaUITexture;
	public GameObject			m_partnerMiniCharaStandUITexture;
	public GameObject			m_partnerRealPhotoUITexture;
	public GameObject			m_HeartMax;
	public GameObject			m_rank_100_sprite;
	public GameObject			m_rank_10_sprite;
	public GameObject			m_rank_1_sprite;
	public GameObject			m_centerMemberName;
	public GameObject			m_ruikeiEventPoint;
	public GameObject			m_NextRewardPoint;
	public GameObject			m_rankingMark;
	public GameObject[]			m_YesterDayRanking;
	public GameObject[]			m_YesterDayRankingPoint;
	public GameObject[]			m_NextReward;
	public GameObject			m_rewardFace,m_rewardItem;
	public GameObject			m_eventBunner;
	public GameObject			m_eventKikan;
	public GameObject			m_evntrankItems;
	public GameObject			m_noSanka;
	public GameObject			m_centerPerf;
	public GameObject			m_centerMent;
	public GameObject			m_centerSkill;
	public GameObject			m_lastLogin;
	/// <summary>
	/// True only after CreateMyProfile; CreateFriendProfile clears it so Update stops writing the
	/// player's own counters over a friend's profile.
	/// </summary>
	private bool				m_isMyProfiele = false;
	public GameObject			m_firendCode;
	public GameObject			m_friendCodeTitle;
	public GameObject			m_centerMemberAttrObj;
	public AnimationController	m_AnimationController;

#endregion
	public AnimationController GetAnimationController(){
		return m_AnimationController;
	}

	void Start () {
	}
	
	void Update () {
		if(m_isMyProfiele){
			// "#,0" adds group separators: 12345 shows as "12,345" in a culture that uses commas.
			m_heartNumLabel.GetComponent<UILabel>().text = GameStateManager.g_heartNum.ToString("#,0");
			m_lifeNumLabel.GetComponent<UILabel>().text = GameStateManager.g_lifePointNum.ToString("#,0");
			m_expNumLabel.GetComponent<UILabel>().text = GameStateManager.g_expNum.ToString("#,0");
		}
	}

#region public
	public void CreateMyProfile(MyPageInfo info){
		m_isMyProfiele = true;
		m_userNameLabel.GetComponent<UILabel>().text = info.m_userName;
		m_supporterTitleLabel.GetComponent<UILabel>().text = info.m_supporterTitle;
		m_challengeLabel.GetComponent<UILabel>().text = info.m_clearChallengeNum.ToString();
		// A zero or negative maximum leaves the gauge empty instead of dividing by it; life 30 of
		// 120 fills a quarter.
		if(info.m_lifeMax > 0){
			m_LifeGauge.GetComponent<UISprite>().fillAmount = (float)info.m_life/(float)info.m_lifeMax;
		}else{
			m_LifeGauge.GetComponent<UISprite>().fillAmount = 0.0f;
		}
		if(info.m_expMax > 0){
			m_ExpGauge.GetComponent<UISprite>().fillAmount = (float)info.m_exp/(float)info.m_expMax;
		}else{
			m_ExpGauge.GetComponent<UISprite>().fillAmount = 0.0f;
		}
		m_oshimenCompleteLabel.GetComponent<UILabel>().text = info.m_oshimenCompleteNum.ToString()+"%";
		m_photoCompleteLabel.GetComponent<UILabel>().text   = info.m_photoCompleteNum.ToString()+"%";
		m_voiceCompleteLabel.GetComponent<UILabel>().text   = info.m_voiceCompleteNum.ToString()+"%";
		// Percentages map to a 0 to 1 fill: 75 gives 0.75.
		m_oshimenCompleteGauge.GetComponent<UISprite>().fillAmount = info.m_oshimenCompleteNum / 100.0f;
		m_photoCompleteGauge.GetComponent<UISprite>().fillAmount   = info.m_photoCompleteNum / 100.0f;
		m_voiceCompleteGauge.GetComponent<UISprite>().fillAmount   = info.m_voiceCompleteNum / 100.0f;
		int dig_huyakigo;
		int dig_bunki;
		// The rank is drawn as three digit sprites; rank 123 gives hundreds 1, tens 2 and ones 3,
		// naming MyPage_rank_n01, n02 and n03. Only the last three digits show, so 1234 appears as
		// 234.
		dig_huyakigo = ((info.m_rank/100)%10);
		dig_bunki = ((info.m_rank/10)%10);
		m_rank_100_sprite.GetComponent<UISprite>().spriteName = "MyPage_rank_n0" + dig_huyakigo.ToString();
		m_rank_10_sprite.GetComponent<UISprite>().spriteName = "MyPage_rank_n0" + dig_bunki.ToString();
		m_rank_1_sprite.GetComponent<UISprite>().spriteName = "MyPage_rank_n0" + (info.m_rank%10);
		// Each call adds new AttachAssetBundleTexture components to this object rather than
		// reusing earlier ones.
		AttachAssetBundleTexture texView = gameObject.AddComponent<AttachAssetBundleTexture>();
		texView.SetInfo(m_partnerMiniCharaUITexture.GetComponent<UITexture>(),DataBase.GetCharacterBody(info.m_centerMemberParam), true);
		AttachAssetBundleTexture texView2 = gameObject.AddComponent<AttachAssetBundleTexture>();
		texView2.SetInfo(m_partnerMiniCharaStandUITexture.GetComponent<UITexture>(),DataBase.GetCharacterStand(info.m_centerMemberParam.rarity), true);
		AttachAssetBundleTexture texView3 = gameObject.AddComponent<AttachAssetBundleTexture>();
		texView3.SetInfo(m_partnerRealPhotoUITexture.GetComponent<UITexture>(), DataBase.GetMemberCont(info.m_oshimenID,info.m_oshimenPhotoID), true);
		m_centerMemberAttrObj.GetComponent<UISprite>().color = DataBase.GetAttrColor3D2D (info.m_centerMemberParam.attr);
		// The center member's name is read from SystemGlobalText using the member's id.
		m_centerMemberName.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText (4,info.m_centerMemberParam.id);	
		m_HeartMax.GetComponent<UILabel>().text = "(MAX" + info.m_heartMax.ToString("#,0") + ")";
		// The player's friend code comes from GameStateManager, not from info. Nothing here
		// reactivates the code label or its title, which CreateFriendProfile hides.
		m_firendCode.GetComponent<UILabel>().text = GameStateManager.g_friendCode;
	}

	/// <summary>
	/// Leaves the heart, life, experience and challenge fields untouched, and fills the center
	/// member's perf, ment and skill labels and the last login text instead.
	/// </summary>
	public void CreateFriendProfile(MyPageInfo info){
		m_isMyProfiele = false;
		m_userNameLabel.GetComponent<UILabel>().text = info.m_userName;
		m_supporterTitleLabel.GetComponent<UILabel>().text = info.m_supporterTitle;
		m_oshimenCompleteLabel.GetComponent<UILabel>().text = info.m_oshimenCompleteNum.ToString()+"%";
		m_photoCompleteLabel.GetComponent<UILabel>().text   = info.m_photoCompleteNum.ToString()+"%";
		m_voiceCompleteLabel.GetComponent<UILabel>().text   = info.m_voiceCompleteNum.ToString()+"%";
		m_oshimenCompleteGauge.GetComponent<UISprite>().fillAmount = info.m_oshimenCompleteNum / 100.0f;
		m_photoCompleteGauge.GetComponent<UISprite>().fillAmount   = info.m_photoCompleteNum / 100.0f;
		m_voiceCompleteGauge.GetComponent<UISprite>().fillAmount   = info.m_voiceCompleteNum / 100.0f;
		m_centerPerf.GetComponent<UILabel>().text = info.m_centerMemberParam.perf.ToString();
		m_centerMent.GetComponent<UILabel>().text = info.m_centerMemberParam.ment.ToString();
		m_centerSkill.GetComponent<UILabel>().text = DataBase.GetSkillName(info.m_centerMemberParam);

		// lastUpdate is treated as seconds and shown in the largest unit that fits: 45 gives 0
		// with the 302 text, 3000 gives 50 with the 302 text, 7200 gives 2 with the 303 text,
		// 200000 gives 2 with the 304 text. Each test uses <=, so exactly 3600 shows 60 with the
		// 302 text and exactly 86400 shows 24 with the 303 text.
		string lastLogin = string.Empty;
		int updataTimeSec = info.lastUpdate;
		if(updataTimeSec/60.0f <= 1.0f){
			lastLogin += "0" + SystemGlobalText.Instance.GetText(0,302);
		} else if(updataTimeSec/60.0f/60.0f <= 1.0f){
			int min = (int)(updataTimeSec/60.0f);
			lastLogin += min.ToString() + SystemGlobalText.Instance.GetText(0,302);
		} else if(updataTimeSec/60.0f/60.0f/24.0f <= 1.0f){
			int hour = (int)(updataTimeSec/60.0f/60.0f);
			lastLogin += hour.ToString() + SystemGlobalText.Instance.GetText(0,303);
		} else {
			int day = (int)(updataTimeSec/60.0f/60.0f/24.0f);
			lastLogin += day.ToString() + SystemGlobalText.Instance.GetText(0,304);
		}
		m_lastLogin.GetComponent<UILabel>().text = lastLogin;

		int dig_huyakigo;
		int dig_bunki;
		dig_huyakigo = ((info.m_rank/100)%10);
		dig_bunki = ((info.m_rank/10)%10);
		m_rank_100_sprite.GetComponent<UISprite>().spriteName = "MyPage_rank_n0" + dig_huyakigo.ToString();
		m_rank_10_sprite.GetComponent<UISprite>().spriteName = "MyPage_rank_n0" + dig_bunki.ToString();
		m_rank_1_sprite.GetComponent<UISprite>().spriteName = "MyPage_rank_n0" + (info.m_rank%10);
		AttachAssetBundleTexture texView = gameObject.AddComponent<AttachAssetBundleTexture>();
		texView.SetInfo(m_partnerMiniCharaUITexture.GetComponent<UITexture>(),DataBase.GetCharacterBody(info.m_centerMemberParam), true);
		AttachAssetBundleTexture texView2 = gameObject.AddComponent<AttachAssetBundleTexture>();
		texView2.SetInfo(m_partnerMiniCharaStandUITexture.GetComponent<UITexture>(),DataBase.GetCharacterStand(info.m_centerMemberParam.rarity), true);
		AttachAssetBundleTexture texView3 = gameObject.AddComponent<AttachAssetBundleTexture>();
		texView3.SetInfo(m_partnerRealPhotoUITexture.GetComponent<UITexture>(), DataBase.GetMemberCont(info.m_oshimenID,info.m_oshimenPhotoID), true);
		m_centerMemberName.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText (4,info.m_centerMemberParam.id);
		m_centerMemberAttrObj.GetComponent<UISprite>().color = DataBase.GetAttrColor3D2D (info.m_centerMemberParam.attr);
		m_firendCode.SetActive(false);
		m_friendCodeTitle.SetActive(false);
	}

	/// <summary>
	/// Both not participating and having just joined hide the ranking rows and show m_noSanka, each
	/// with its own text; any other move type shows the rows.
	/// </summary>
	public void CreateEventPage(MyPageEventInfo info){
		m_ruikeiEventPoint.GetComponent<UILabel>().text = info.m_TotalEventPoint.ToString("#,0");
		m_NextRewardPoint.GetComponent<UILabel>().text = info.m_NextRewardPoint.ToString("#,0")+SystemGlobalText.Instance.GetText (0,239);	

		if(info.eventRankMoveType == eRankingMoveIconType.eNotParticipating)
		{
			m_noSanka.SetActive(true);
			m_noSanka.GetComponent<UILabel>().text =SystemGlobalText.Instance.GetText(0,238);
			m_evntrankItems.SetActive(false);
		}
		else if(info.eventRankMoveType == eRankingMoveIconType.eEventJoin)
		{
			m_noSanka.SetActive(true);
			m_noSanka.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText(0,497);
			m_evntrankItems.SetActive(false);
		}
		else
		{
			m_evntrankItems.SetActive(true);
			m_noSanka.SetActive(false);
		}
		// The mark defaults to lankmark_4; each later test overrides it for one move type, so
		// types with no test, such as not participating, keep lankmark_4.
		string sprName = "MyPage_event_lankmark_4";
		if(info.eventRankMoveType == eRankingMoveIconType.eSAME){
			sprName = "MyPage_event_lankmark_1";
		}
		if(info.eventRankMoveType == eRankingMoveIconType.eFall){
			sprName = "MyPage_event_lankmark_5";
		}
		if(info.eventRankMoveType == eRankingMoveIconType.eRise){
			sprName = "MyPage_event_lankmark_3";
		}
		if(info.eventRankMoveType == eRankingMoveIconType.eSuddenRise){
			sprName = "MyPage_event_lankmark_2";
		}
		if(info.eventRankMoveType == eRankingMoveIconType.eNoMove){
			sprName = "MyPage_event_lankmark_4";
		}
		m_rankingMark.GetComponent<UISprite>().spriteName = sprName;
		int numLength;
		// Digit slots are filled from the ones place up using the decimal length: ranking 1234 has
		// length 4, so slots 0 to 3 show 4, 3, 2, 1 and the remaining slots hide. Digits beyond
		// the number of slots are not drawn.
		numLength = info.m_YesterDayranking.ToString().Length;
		for(int i=0;i<m_YesterDayRanking.Length ; i++){
			if(numLength > i){
				m_YesterDayRanking[i].SetActive(true);
				m_YesterDayRanking[i].GetComponent<UISprite>().spriteName = "MyPage_event_number_" + ((info.m_YesterDayranking/(int)Mathf.Pow(10.0f,i))%10);
			}else{
				m_YesterDayRanking[i].SetActive(false);
			}
		}
		// Separators appear once there are more than three and more than six digits, so 1234 shows
		// only the first.
		m_YesterDayRankingPoint[0].SetActive(numLength >= 4);
		m_YesterDayRankingPoint[1].SetActive(numLength >= 7);

		// Both arrays must hold at least three entries, since indexes 0 to 2 are read directly.
		m_NextReward[0].GetComponent<UILabel>().text = info.m_NextReward[0];
		m_NextReward[1].GetComponent<UILabel>().text = info.m_NextReward[1];
		m_NextReward[2].GetComponent<UILabel>().text = info.m_NextReward[2];
		// A consumable reward shows an icon texture picked by rewardData1, a member reward builds
		// a face icon from rewardData1 to 3 plus rarity and attr, and anything else hides both. No
		// branch reactivates a hidden object, so one hidden by an earlier call stays hidden.
		if(info.rewarditemtype == EItemType.eCONSUME){
			AttachAssetBundleTexture texView = gameObject.AddComponent<AttachAssetBundleTexture>();
			texView.SetInfo(m_rewardItem.GetComponent<UITexture>(),DataBase.GetEventRewardIcon((EConsumeType)info.rewardData1), true);
			m_rewardFace.SetActive(false);
		}else if(info.rewarditemtype == EItemType.eMEMBER){
			UnitParameter param = new UnitParameter ();
			param.id        = info.rewardData1;
			param.kind      = info.rewardData2;
			param.accessory = info.rewardData3;
			param.rarity    = info.rarity;
			param.attr      = info.attr;
			m_rewardFace.GetComponent<CharacterFaceSelectIcon> ().SetParam (null, param);
			m_rewardItem.SetActive(false);
		}else{
			m_rewardFace.SetActive(false);
			m_rewardItem.SetActive(false);
		}
		AttachAssetBundleTexture texView2 = gameObject.AddComponent<AttachAssetBundleTexture>();
		texView2.SetInfo(m_eventBunner.GetComponent<UITexture>(),DataBase.GetEventAchievementsBunner(), true);
		// The period label is a fixed SystemGlobalText entry, not data from info.
		m_eventKikan.GetComponent<UILabel>().text = SystemGlobalText.Instance.GetText (0,212);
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
		// With no controller there is nothing to wait on, so the animation counts as finished and
		// Open and Close do nothing.
		return (m_AnimationController!=null)? m_AnimationController.IsAnimationEnd() : true;
	}
#endregion
}
