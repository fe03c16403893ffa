// Home and my page: the home menu (its load, pop-ups, buttons, group change), my page, the other menu, options, badges,
// themes, rename, one word, icons, comments and the event page, driven by their buttons.
using System;
using Object = UnityEngine.Object;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class HomeTests
{
	// The player's start (Title's load: log-in, texts, URL table), then the scene.
	private static StringWriter Open(Game game, string scene)
	{
		StringWriter output = game.Boot();
		GameStateManager.g_tutorial = 0;	// the returning user is past the tutorial (the step is static: another test's stays)
		Game.Load(scene);
		return output;
	}

	// The home, run until its main step (the shipped data's friend request's pop-up closed).
	private static HomeMenuManager OpenHome(Game game, StringWriter[] output = null)
	{
		StringWriter scenes = Open(game, "HomeMenu");
		if (output != null) output[0] = scenes;
		return Game.HomeMain();
	}

	// Taps the pop-up's first button (once its opening has ended) while the condition holds.
	private static void Tap(Func<bool> open)
	{
		for (int tap = 0; tap < 20 && open(); tap++) Game.Send("ButtonFunction1", null, 5);
		Assert.False(open());
	}

	[Fact]
	public void HomeLoadsInOrderAndShowsTheMarqueeBannersAndOshimen()
	{
		using (Game game = new Game())
		{
			HomeMenuManager home = OpenHome(game);

			Assert.Equal((int)HomeMenuManager.eMAIN_STEP.MAIN, home.m_step);
			Assert.Equal(new[] { "event/home_all_information", "client/client_get_define", "shop/set_shopitem_check", "client/client_get_define", "group/change_group_check", "friendship/motion_line_list", "unit/unit_list", "zukan/zukan_voice_list" }, game.Posted());
			Assert.Equal("今日もレッスンがんばろう！", home.m_commonObj.GetComponent<Common>().m_botLabelObj.GetComponent<UILabel>().text);
			Assert.Equal(3, Object.FindObjectsOfType<BannerItem>().Length);
			Assert.Equal("ライブを3回クリアしよう", home.m_nextThemeTextObj.GetComponent<UILabel>().text);
			Assert.Equal(1, GameStateManager.g_3DMember);
			Assert.NotNull(home.m_cdObj.GetComponent<CDHomeMenuItem>().m_photoObj[0].GetComponent<UITexture>().mainTexture);
			// The header: the log-in's LP (50), stones (120) and rank (12), their digits right to left.
			Common common = home.m_commonObj.GetComponent<Common>();
			Assert.Equal(new[] { "common_guage_numL_0", "common_guage_numL_5" }, new[] { "L_1", "L_2" }.Select(d => common.m_drawLPObject.transform.FindChild(d).GetComponent<UISprite>().spriteName));
			Assert.Equal(new[] { "common_guage_numR_0", "common_guage_numR_2", "common_guage_numR_1" }, new[] { 1, 2, 3 }.Select(d => common.m_stoneNumObject.transform.FindChild("crystal_point_4_" + d).GetComponent<UISprite>().spriteName));
			Assert.Equal(new[] { "common_guage_rank_2", "common_guage_rank_1" }, new[] { common.m_userRankObject_1, common.m_userRankObject_10 }.Select(o => o.GetComponent<UISprite>().spriteName));
		}
	}

	[Fact]
	public void TheModelTappedSpeaksItsLineAndABannerLeadsToItsScene()
	{
		using (Game game = new Game())
		{
			OpenHome(game);
			CharaSpeakItem speak = Object.FindObjectOfType<CharaSpeakItem>();
			Game.RunUntil(() => !speak.m_modelObj.IsModelLoading(), 300);	// the oshimen's model and its motions
			Game.Tap("model");
			Game.RunUntil(() => speak.m_text.text == "どうしたの？", 900);	// the motion line list's line for a tap, after the reply's four (5 s each)
			Assert.True(speak.m_speakRoot.activeSelf);
			Game.Tap("m_bannerPrefab(Clone)", 2);	// the second banner: gacha
			Game.RunUntil(() => Application.loadedLevelName == "gacha", 300);
		}
	}

	// The home reply's counts (the unread present, the friend request, the cleared theme) mark the mail and the themes and
	// queue the bubble's lines; the present's comes first and its tap leads to MailBox.
	[Fact]
	public void TheBubbleTellsOfThePresentAndItsTapLeadsToMailBox()
	{
		using (Game game = new Game())
		{
			HomeMenuManager home = OpenHome(game);
			Assert.True(home.m_mailCheck.activeSelf && home.m_themeCheck.activeSelf);
			CharaSpeakItem speak = Object.FindObjectOfType<CharaSpeakItem>();
			Game.RunUntil(() => speak.m_speakRoot.activeSelf, 300);
			Assert.Equal("プレゼントが届いているよ！", speak.m_text.text);
			Assert.True(speak.m_TapFinger.activeSelf);
			Game.Tap("m_speakRoot");
			Game.RunUntil(() => Application.loadedLevelName == "MailBox", 300);
		}
	}

	[Fact]
	public void TheDiscTappedLeadsToThePhotoChange()
	{
		using (Game game = new Game())
		{
			OpenHome(game);
			int before = game.Posted().Length;
			Game.Tap("cd");
			Game.RunUntil(() => Application.loadedLevelName == "change_phototab");
			Assert.DoesNotContain("event/home_all_information", game.Posted().Skip(before));	// the home's own load not run again
		}
	}

	// Runs until the player has loaded the scene once more (its "scene: X" lines).
	private static void RunUntilLoaded(StringWriter output, string scene)
	{
		int before = Loads(output, scene);
		Game.RunUntil(() => Loads(output, scene) > before);
	}

	private static int Loads(StringWriter output, string scene)
	{
		return output.ToString().Split('\n').Count(l => l.Trim() == "scene: " + scene);
	}

	[Fact]
	public void HomeMenuButtonsAndTheCommonBarLeaveToTheirScenes()
	{
		foreach (var (tap, scene) in new[] { ("Change2Theme", "theme"), ("Change2Event", "Event"), ("Change2Mail", "MailBox"), ("Change2Lesson", "Lesson"), ("DidTapShop", "NewShop"), ("HomeButtonMessage", "HomeMenu"), ("LiveButtonMeesage", "GotoOshihen"), ("EtcButtonMessage", "other_menu") })
		{
			using (Game game = new Game())
			{
				StringWriter[] output = new StringWriter[1];
				OpenHome(game, output);
				int before = Loads(output[0], scene);
				if (tap.EndsWith("Message") || tap.EndsWith("Meesage")) Game.Send("MenuOpenButton");	// the common bar opens first
				Game.Send(tap, null, 1);
				for (int i = 0; i < 600 && Loads(output[0], scene) <= before; i++) Engine.Frame();
				Assert.True(Loads(output[0], scene) > before, tap + " leads to " + scene);
			}
		}
	}

	// A return home by Application.LoadLevel (NewShop's back, GotoOshihen's close) leaves the scene name as it was: the
	// bar's menu starts closed, its buttons do nothing until the bar's button opens it.
	[Theory]
	[InlineData("NewShop", "btn_janken", "gacha")]
	[InlineData("GotoOshihen", "btn_member", "member_menu")]
	public void AfterAReturnHomeTheBarsButtonOpensTheMenu(string away, string button, string scene)
	{
		using (Game game = new Game())
		{
			OpenHome(game);
			TutorialManager.Instance.Init();	// the tutorial pages, as Title's tap sets them
			if (away == "NewShop") Game.Send("DidTapShop");
			else Game.Tap("btn_live");	// a group event runs
			Game.RunUntil(() => Application.loadedLevelName == away);
			if (away == "NewShop") Game.Send("DidTapBack");
			else
			{
				Game.RunUntil(() => Object.FindObjectOfType<PopUpScript>() != null);
				Tap(() => Object.FindObjectOfType<PopUpScript>() != null);	// the first visit's tutorial
				Game.RunUntil(() => Object.FindObjectOfType<GotoOshihenManager>().m_windowObject.activeSelf);
				Game.Send("CloseButton");
			}
			Game.RunUntil(() => Application.loadedLevelName == "HomeMenu");
			Game.HomeMain();

			Game.Tap(button);
			Assert.Equal("HomeMenu", Application.loadedLevelName);
			Game.Tap("m_menuButtonOBject");
			Game.Tap(button);
			Game.RunUntil(() => Application.loadedLevelName == scene);
		}
	}

	// MyPage's bar: the stone button's shop lists from the scene's Shop_NW_Manager; an unpaid purchase's pop-up closes by
	// its OK and a second purchase goes out; the shop closes; the menu's Home goes home.
	[Fact]
	public void MyPagesBarOpensTheStoneShopAndItsMenusHomeGoesHome()
	{
		using (Game game = new Game())
		{
			Open(game, "MyPage");
			Game.Tap("btn_stone");
			Game.RunUntil(() => Object.FindObjectsOfType<GoldShopListItem>().Length == 2);
			GoldShopPopup popup = Object.FindObjectOfType<GoldShopMenu>().m_sPopup;
			Assert.False(popup.gameObject.activeSelf);
			for (int buy = 1; buy <= 2; buy++)
			{
				Game.Tap("item_01");
				Game.RunUntil(() => popup.gameObject.activeSelf && Count(game, "purchase_status") == buy);
				Assert.Equal("購入に失敗しました", popup.Text);
				Game.Tap("m_sConfirmButton");
				Game.RunUntil(() => !popup.gameObject.activeSelf);
			}
			Game.Send("Dismiss");
			Game.RunUntil(() => Object.FindObjectOfType<GoldShopMenu>() == null);

			Game.HomeByTheBar();
		}
	}

	[Fact]
	public void HomePopUpsComeUpFromTheReply()
	{
		string home = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "event", "home_all_information.json"));
		string withBonus = home.Replace("\"MAIL_COUNT\":0", "\"MAIL_COUNT\":1").Replace("\"NOTICE\":{\"IS_SHOPMENU\":0}", "\"NOTICE\":{\"IS_SHOPMENU\":0},\"DIALOG\":[{\"TYPE\":3,\"MESSAGE\":\"ミッションクリア！\"}]");
		using (Game game = new Game(Game.DataWith(("event/home_all_information.json", withBonus))))
		{
			Open(game, "HomeMenu");
			HomeMenuManager menu = Object.FindObjectOfType<HomeMenuManager>();
			// The login bonus first, then the friend request, then the server's mission message, then the home.
			Game.RunUntil(() => menu.m_step == (int)HomeMenuManager.eMAIN_STEP.LOGIN_POPUP_WAIT);
			Tap(() => menu.m_step == (int)HomeMenuManager.eMAIN_STEP.LOGIN_POPUP_WAIT);
			Game.RunUntil(() => menu.m_step == (int)HomeMenuManager.eMAIN_STEP.FRIEND_POPUP_WAIT);
			Assert.Equal("フレンド申請が届いています", Game.PopUpText());
			Tap(() => menu.m_step == (int)HomeMenuManager.eMAIN_STEP.FRIEND_POPUP_WAIT);
			Game.RunUntil(() => menu.m_step == (int)HomeMenuManager.eMAIN_STEP.MISSION_POPUP_WAIT);
			Assert.Equal("ミッションクリア！", Game.PopUpText());
			Tap(() => menu.m_step == (int)HomeMenuManager.eMAIN_STEP.MISSION_POPUP_WAIT);
			Game.RunUntil(() => menu.m_step == (int)HomeMenuManager.eMAIN_STEP.MAIN);
		}
	}

	[Fact]
	public void TheNoticesButtonShowsTheNoticeThatTheLogInHadSeen()
	{
		using (Game game = new Game())
		{
			HomeMenuManager home = OpenHome(game);
			Assert.False(home.m_announce.activeSelf);	// seen (IS_NOTICED): not shown at the log-in

			Game.Send("OshiraseButton");

			Game.RunUntil(() => home.m_announce.activeSelf);
			Assert.Equal("info/notice_01.html", home.m_announce.GetComponent<Webview>().m_Url);
			Game.Send("Dismiss");
			Game.RunUntil(() => home.m_step == (int)HomeMenuManager.eMAIN_STEP.MAIN && !home.m_announce.activeSelf);
		}
	}

	[Fact]
	public void GroupChangeFromHomeGoesToAnotherGroupAndBack()
	{
		using (Game game = new Game())
		{
			StringWriter[] output = new StringWriter[1];
			HomeMenuManager home = OpenHome(game, output);
			// To SKE: through the download's check (nothing to ask here), then its home, its oshimen in SKE's costume.
			ChangeGroup(home, "OnPressSKEGroup");
			Game.RunUntil(() => Loads(output[0], "FirstDownload") == 1);
			Assert.Equal(((int)SELECTED_GROUP.SELECTED_GROUP_SKE).ToString(), LastPost(game, "user_change_group", "group_id"));
			Game.RunUntil(() => Loads(output[0], "HomeMenu") == 2, 3000);
			Assert.Equal(SELECTED_GROUP.SELECTED_GROUP_SKE, GameStateManager.g_selectedGroup);
			// Back to AKB (through the download's check again, as the download cleared the groups' marks), its home again.
			home = Game.HomeMain();
			ChangeGroup(home, "OnPressAKBGroup");
			Game.RunUntil(() => Loads(output[0], "HomeMenu") == 3);
			Assert.Equal(((int)SELECTED_GROUP.SELECTED_GROUP_AKB).ToString(), LastPost(game, "user_change_group", "group_id"));
			Assert.Equal(SELECTED_GROUP.SELECTED_GROUP_AKB, GameStateManager.g_selectedGroup);
			Assert.Empty(game.Missing());
		}
	}

	[Fact]
	public void AChangeToAGroupNotChosenBeforeWelcomesTheUserInItsStartupAndConfirmsTheMemberPicked()
	{
		using (Game game = new Game())
		{
			StringWriter[] output = new StringWriter[1];
			ChangeGroup(OpenHome(game, output), "OnPressNMBGroup");
			Game.RunUntil(() => Application.loadedLevelName == "Startup" && Object.FindObjectsOfType<PopUpScript>().Any(), 3000);
			Game.Send("Nothing", null, 30);
			Assert.Equal("Guestさん、ようこそ！", Game.PopUpText());
			Game.Send("ButtonFunction1");
			Assert.Equal("NMBのメンバーと一緒にライブを盛り上げましょう", Game.PopUpText());
			while (Object.FindObjectsOfType<PopUpScript>().Any()) Game.TapPopUp();
			// A member picked and decided (yes): NMB's own confirm (other_text 292).
			Game.Send("PressRandom");
			Game.Send("PressDecide");
			Game.TapPopUp();
			Game.RunUntil(() => Object.FindObjectsOfType<PopUpScript>().Any());
			Game.Send("Nothing", null, 30);
			Assert.Equal("推しメンバーが決まりました！", Game.PopUpText());
		}
	}

	// The home's group change: the group's plate, then yes on "change the group?".
	private static void ChangeGroup(HomeMenuManager home, string plate)
	{
		Game.Send("OnGroupChangeButton");
		GroupChangeManager change = home.m_groupChangeManagerObj.GetComponent<GroupChangeManager>();
		Game.RunUntil(() => change.GetStep() == GROUP_CHANGE_STEP.eWAIT_SELECT);
		Game.Send(plate);
		Tap(() => change.GetStep() > GROUP_CHANGE_STEP.eWAIT_SELECT && change.GetStep() < GROUP_CHANGE_STEP.eACCESS_WAIT);	// yes
	}

	[Fact]
	public void MyPageOtherMenuThemesAndTheBadgeListChangeTheGroup()
	{
		foreach (string scene in new[] { "MyPage", "other_menu", "theme", "badgelist" })
		{
			using (Game game = new Game())
			{
				StringWriter output = Open(game, scene);
				Game.Send("Nothing", null, 120);	// the page's load and opening
				Game.Tap("m_SmallGroupChangeBtn");	// shown, as the server's change_group_check allows
				GroupChangeManager change = Object.FindObjectOfType<GroupChangeManager>();
				Game.RunUntil(() => change.GetStep() == GROUP_CHANGE_STEP.eWAIT_SELECT);
				Game.Send("PressSKEGroup");	// the group's plate
				Assert.Equal("グループを変更しますか？", Game.PopUpText());
				Tap(() => change.GetStep() == GROUP_CHANGE_STEP.eWAIT_SKE_Confirm);	// yes
				Game.RunUntil(() => Loads(output, "FirstDownload") == 1);
				Assert.Equal(((int)SELECTED_GROUP.SELECTED_GROUP_SKE).ToString(), LastPost(game, "user_change_group", "group_id"));
				Assert.Empty(game.Missing());
			}
		}
	}

	private static int Count(Game game, string func)
	{
		return game.Posted().Count(f => f.EndsWith("/" + func));
	}

	private static string LastPost(Game game, string func, string field)
	{
		lock (game.Server.Posts) return game.Server.Posts.Last(p => p["func"] == func)[field];
	}

	[Fact]
	public void MyPageShowsTheProfileAndBadgesPagesTheCommentsAndLeaves()
	{
		using (Game game = new Game())
		{
			StringWriter output = Open(game, "MyPage");
			MyPageManager page = Object.FindObjectOfType<MyPageManager>();
			Game.RunUntil(() => Count(game, "user_myprofile") == 1);
			Game.RunUntil(() => page.m_mainUI.activeSelf);
			Assert.Equal(new[] { "group/change_group_check", "user/user_profile", "user/user_myprofile" }, game.Posted());
			Assert.Equal("よろしくお願いします", page.m_profil.m_profileCommentLabel.text);
			Assert.Equal("新人サポーター", page.m_profil.m_supporterTitleLabel.text);	// the title of its TITLE_ID 1
			Assert.Equal("2", page.m_badgeLeftManager.m_badgeGetLabel.text);

			Game.Send("MoreCommentButton");
			Game.RunUntil(() => page.m_commentListObj.activeSelf);
			Assert.Equal("1", LastPost(game, "user_profilecomment_list", "page_no"));
			Game.Send("PushCommentPageNext");
			Game.RunUntil(() => LastPost(game, "user_profilecomment_list", "page_no") == "2");

			Game.Send("PressReturn");	// back to the profile
			Assert.False(page.m_commentListObj.activeSelf);
			int before = Loads(output, "Rename");
			Game.Send("PressRename");
			Game.RunUntil(() => Loads(output, "Rename") > before);
		}
	}

	[Fact]
	public void MyPagesUnitIconShowsTheMembersDetailAndReturnGoesBackToTheProfile()
	{
		using (Game game = new Game())
		{
			Open(game, "MyPage");
			MyPageManager page = Object.FindObjectOfType<MyPageManager>();
			Game.RunUntil(() => Count(game, "user_myprofile") == 1);
			Game.RunUntil(() => page.m_mainUI.activeSelf);
			Game.Tap(page.m_profil.m_unitObjects[0].name);	// the first unit member's face
			Game.RunUntil(() => page.m_detailObj != null);
			Assert.False(page.m_profil.gameObject.activeSelf);
			Game.Send("PressReturn");
			Assert.Null(page.m_detailObj);
			Assert.True(page.m_profil.gameObject.activeSelf);
		}
	}

	[Fact]
	public void MyPagesPhotoChangeListsTheOshimensPhotosAndSetsTheTappedOne()
	{
		using (Game game = new Game())
		{
			StringWriter output = Open(game, "MyPage");
			MyPageManager page = Object.FindObjectOfType<MyPageManager>();
			Game.RunUntil(() => Count(game, "user_myprofile") == 1);
			Game.RunUntil(() => page.m_mainUI.activeSelf);
			Game.Send("PressPhotohen");
			Game.RunUntil(() => Loads(output, "Fhotohen") == 1);
			Game.RunUntil(() => Object.FindObjectsOfType<OshimenItem>().Length == 3);
			Game.Send("Nothing", null, 30);
			Assert.Empty(Object.FindObjectsOfType<PopUpScript>());	// the photos came (no "download failed")
			Common common = Object.FindObjectOfType<Common>();
			Assert.Equal(new[] { "写真変更", "推しメンの写真を選んでください" }, new[] { common.m_pageTitleObject.GetComponent<UILabel>().text, common.m_botLabelObj.GetComponent<UILabel>().text });
			Game.Tap("m_MemberScrollPref(Clone)", 2);	// the second photo
			Game.RunUntil(() => Loads(output, "MyPage") == 2);
			Assert.Equal("2", LastPost(game, "favorite_picture_set", "picture_id"));
		}
	}

	[Fact]
	public void OtherMenuPlatesCallTheirEntriesAndHelpOpensItsUrl()
	{
		using (Game game = new Game())
		{
			StringWriter output = Open(game, "other_menu");
			OtherPageManager menu = Object.FindObjectOfType<OtherPageManager>();
			Engine.Frame();	// its Start makes the plates
			MenuPlate[] plates = Object.FindObjectsOfType<MenuPlate>();
			Assert.Contains(plates, p => p.GetComponent<UIButtonMessage>().functionName == "PushBadge");
			Game.RunUntil(() => menu.m_panel.enabled);	// the opening has ended

			plates.First(p => p.GetComponent<UIButtonMessage>().functionName == "PushHelp").SendMessage("OnClick");
			Assert.True(menu.m_webViewRoot.activeSelf);
			Assert.False(string.IsNullOrEmpty(DataBase.GetUrl(eTEXT_INFO.eSETTING_HELP)));	// Title's URL table (version/get_url)
			Assert.Equal(DataBase.GetUrl(eTEXT_INFO.eSETTING_HELP), menu.m_webViewRoot.GetComponent<Webview>().m_Url);

			int before = Loads(output, "Option");
			plates.First(p => p.GetComponent<UIButtonMessage>().functionName == "PushOption").SendMessage("OnClick");
			Game.RunUntil(() => Loads(output, "Option") > before);
		}
	}

	[Fact]
	public void OtherMenusShopPlateOpensTheStoneShopAndTheMenuGoesOnAfterIt()
	{
		using (Game game = new Game())
		{
			StringWriter output = Open(game, "other_menu");
			OtherPageManager menu = Object.FindObjectOfType<OtherPageManager>();
			Engine.Frame();
			Game.RunUntil(() => menu.m_panel.enabled);
			Assert.Equal("ショップ", Object.FindObjectsOfType<MenuPlate>().First(p => p.GetComponent<UIButtonMessage>().functionName == "PushShop").m_label.text);
			Game.Tap("m_animObj1/m_menuPlatePrefab(Clone)");	// the second plate
			Game.RunUntil(() => Object.FindObjectsOfType<GoldShopListItem>().Length == 2);	// the stone shop's list
			Game.Send("Dismiss");
			Game.RunUntil(() => Object.FindObjectOfType<GoldShopMenu>() == null);
			int before = Loads(output, "Option");
			Game.Send("PushOption");
			Game.RunUntil(() => Loads(output, "Option") > before);
		}
	}

	[Fact]
	public void OptionSavesOnDecideAndReturnAndItsTimingResetIsKeptForTheNextStart()
	{
		using (Game game = new Game())
		{
			StringWriter output = Open(game, "Option");
			OptionManager option = Object.FindObjectOfType<OptionManager>();
			Engine.Frame();
			float bgm = option.m_bgmObj.GetComponent<UISlider>().value;
			bool skill = GameStateManager.g_dispSkill;
			Game.Drag("m_bgmObj", new Vector2(-140f, 0f));		// half of the bar's 280 to the left
			Game.Tap("m_skillToggleObj");
			Assert.Equal((bgm - 0.5f) / 7f, SoundManager.Instance.volume.BGM, 3);
			Assert.Equal(!skill, GameStateManager.g_dispSkill);

			Game.Send("PressDecide");	// saves as Return does, and leaves
			Assert.Equal(SoundManager.Instance.volume.BGM, PlayerPrefs.GetFloat(PLAYERPREF_NAME.BGM_NAME, -1f));
			Assert.Equal(GameStateManager.g_dispSkill ? 1 : 0, PlayerPrefs.GetInt(PLAYERPREF_NAME.SKILL_TOGGLE, -1));

			Game.Load("Option");
			option = Object.FindObjectOfType<OptionManager>();
			Engine.Frame();
			GameStateManager.g_optionData.rhythmTimingLata = 0.05f;
			float bgmBefore = SoundManager.Instance.volume.BGM;
			Game.Send("ResetTimingButton");
			Assert.Equal(bgmBefore, SoundManager.Instance.volume.BGM);	// the timing alone goes back to 0
			Game.Send("PressReturn");
			Assert.Equal(SoundManager.Instance.volume.BGM, PlayerPrefs.GetFloat(PLAYERPREF_NAME.BGM_NAME));
			Assert.Equal(GameStateManager.g_dispSkill ? 1 : 0, PlayerPrefs.GetInt(PLAYERPREF_NAME.SKILL_TOGGLE, -1));
			// The next start (Splash behind its date check) reads the options that Option saved.
			float volume = SoundManager.Instance.volume.BGM;
			GameStateManager.g_optionData.rhythmTimingLata = 0.05f;
			output = game.Start();
			Assert.Equal(volume, SoundManager.Instance.volume.BGM);
			Assert.Equal(0f, GameStateManager.g_optionData.rhythmTimingLata);
			Assert.Equal(0f, PlayerPrefs.GetFloat("RhthmTiming", 1f));

			Game.Load("Option");
			int before = Loads(output, "Timing");
			Game.Send("ChangeTimingScene");
			Game.RunUntil(() => Loads(output, "Timing") > before);
		}
	}

	[Fact]
	public void BadgesListByTabAndPageAndABadgeIsEquipped()
	{
		using (Game game = new Game())
		{
			Open(game, "badgelist");
			BadgeListManager badges = Object.FindObjectOfType<BadgeListManager>();
			Game.RunUntil(() => badges.IsCanOpen());
			Assert.Equal(2, Object.FindObjectsOfType<BadgeItem>().Length);
			Assert.Equal("01/02", badges.m_pageLabel.text);
			Common common = Object.FindObjectOfType<Common>();
			Assert.Equal(new[] { "バッジ一覧", "バッジをタップすると装備できます" }, new[] { common.m_pageTitleObject.GetComponent<UILabel>().text, common.m_botLabelObj.GetComponent<UILabel>().text });

			Game.Send("PressNext");
			Game.RunUntil(() => Count(game, "badge_list") == 2 && badges.IsCanOpen());
			Assert.Equal("2", LastPost(game, "badge_list", "page_no"));
			Game.Send("PressGrowth");
			Game.RunUntil(() => Count(game, "badge_list") == 3 && badges.IsCanOpen());
			Assert.Equal(((int)EBadgeType.eGrowth).ToString(), LastPost(game, "badge_list", "type"));
			Assert.Equal("1", LastPost(game, "badge_list", "page_no"));

			// A tap on the second badge opens its pop-up, whose second slot's button equips it there.
			Game.Tap("m_BadgePrefab1dan(Clone)", 2);
			Game.Send("Press2Button");
			Game.RunUntil(() => Count(game, "badge_change") == 1 && badges.IsCanOpen());
			Assert.Equal("12", badges.m_BadgeLeftdata.badgeList[1].id);
			Assert.Empty(game.Missing());
		}
	}

	[Fact]
	public void ThemesListTheMissionsAndOpenAThemesPopUp()
	{
		using (Game game = new Game())
		{
			Open(game, "theme");
			ThemeManager theme = Object.FindObjectOfType<ThemeManager>();
			Game.RunUntil(() => Object.FindObjectsOfType<ThemeItem>().Count(i => !(i is ThemePop)) == 3);
			Assert.Contains("mission/mission_list", game.Posted());

			Game.Tap("m_baseThemeObj(Clone)", 2);	// the second theme's item
			Assert.True(theme.m_themePopObj.activeSelf);
			Assert.Equal("レッスンをしよう", theme.m_themePopObj.GetComponent<ThemePop>().m_titleObj.GetComponent<UILabel>().text);
			Assert.True(theme.m_themeBgObj.activeSelf);
			Game.Send("PressCloseButton");
			Assert.False(theme.m_themePopObj.activeSelf);
			Assert.Empty(game.Missing());
		}
	}

	[Fact]
	public void RenamePostsTheNameAndRefusesAnEmptyOne()
	{
		using (Game game = new Game())
		{
			Open(game, "Rename");
			ReNameManager rename = Object.FindObjectOfType<ReNameManager>();
			UIInput input = rename.m_TextInput.GetComponent<UIInput>();
			Engine.Frame();
			input.value = "";
			Game.Send("PressDecide");
			Assert.Equal(1, PopUpManager.Instance.m_openPopUpNum);	// refused: no post
			Assert.DoesNotContain("user/user_set_name", game.Posted());
			Tap(() => PopUpManager.Instance.m_openPopUpNum > 0);

			input.value = "ミオ";
			Game.Send("PressDecide");
			Tap(() => Count(game, "user_set_name") == 0);	// yes
			Game.RunUntil(() => GameStateManager.g_userName == "ミオ");
			Assert.Equal(WWW.EscapeURL("ミオ"), LastPost(game, "user_set_name", "name"));	// sent escaped
		}
	}

	[Fact]
	public void OneWordIsPosted()
	{
		using (Game game = new Game())
		{
			Open(game, "oneword");
			OneWordManager word = Object.FindObjectOfType<OneWordManager>();
			Engine.Frame();
			word.m_TextInput.GetComponent<UIInput>().value = "がんばります";
			Game.Send("PressDecide");
			Tap(() => Count(game, "user_set_info") == 0);
			Game.RunUntil(() => Count(game, "user_set_info") == 1);
		}
	}

	[Fact]
	public void IconsListAndThePickedOneIsSet()
	{
		using (Game game = new Game())
		{
			StringWriter output = Open(game, "Mypage_icon_list");
			Game.RunUntil(() => Object.FindObjectsOfType<IconItem>().Length == 2);
			Game.Tap("m_avatarItemPrefab(Clone)", 2);
			Assert.True(Object.FindObjectsOfType<IconItem>().Single(i => i.m_id == 2).m_cursor.activeSelf);
			int before = Loads(output, "MyPage");
			Game.Send("PressDecide");
			Game.RunUntil(() => Loads(output, "MyPage") > before);
			Assert.Equal("2", LastPost(game, "user_avatar_set", "avatar_id"));
			// MyPage shows the icon that its profile reply (after the set) names.
			UITexture icon = Object.FindObjectOfType<MyPageManager>().m_profil.m_avatarTexture;
			Game.RunUntil(() => icon.mainTexture != null && icon.mainTexture.name.Contains("/Mypage_avatar_0002."));
		}
	}

	// My page's two comment buttons: its own profile comment (box 0) and a comment to the user (box 1); only that box shows.
	[Theory]
	[InlineData("PushMyPRChangeButton", 0, "user_set_profcomment", "prof_comment")]
	[InlineData("PushCommentButton", 1, "user_profilecomment_set", "comment")]
	public void AnEmptyProfileCommentIsRefusedAndAPostedOneGoesBackToMyPage(string button, int box, string func, string field)
	{
		using (Game game = new Game())
		{
			StringWriter output = Open(game, "MyPage");
			MyPageManager page = Object.FindObjectOfType<MyPageManager>();
			Game.RunUntil(() => Count(game, "user_myprofile") == 1);
			Game.RunUntil(() => page.m_mainUI.activeSelf);
			page.SendMessage(button);	// its button's tap
			Game.RunUntil(() => Application.loadedLevelName == "Mypage_comment");
			ProfileCommentManager comment = Object.FindObjectOfType<ProfileCommentManager>();
			Engine.Frame();
			Game.Send("PressDecide");	// empty: refused, back to the input
			Tap(() => PopUpManager.Instance.m_openPopUpNum > 0);
			Assert.True(comment.gameObject.activeSelf);
			Assert.Equal(0, Count(game, func));

			Assert.False(Player.Tap("m_TextInput" + (1 - box)));
			Game.Tap("m_TextInput" + box);
			Game.Send("OnInput", "ライブが好きです");
			Game.Send("PressDecide");
			Tap(() => Count(game, func) == 0);	// yes
			Game.RunUntil(() => PopUpManager.Instance.m_openPopUpNum > 0);	// "set"
			Tap(() => PopUpManager.Instance.m_openPopUpNum > 0);
			Game.RunUntil(() => Loads(output, "MyPage") == 2);
			Assert.Equal(WWW.EscapeURL("ライブが好きです"), LastPost(game, func, field));
		}
	}

	[Fact]
	public void TheEventPageShowsItsUrlAndLeaves()
	{
		foreach (var (tap, scene) in new[] { ("PressRanking", "EventRanking"), ("PressReturn", "MyPage") })
		{
			using (Game game = new Game())
			{
				StringWriter output = Open(game, "Event");
				EventPageManager page = Object.FindObjectOfType<EventPageManager>();
				Assert.False(string.IsNullOrEmpty(DataBase.GetUrl(eTEXT_INFO.eEVENT_ANAI)));
				Assert.Equal(DataBase.GetUrl(eTEXT_INFO.eEVENT_ANAI), page.m_webView.GetComponent<Webview>().m_Url);
				int before = Loads(output, scene);
				Game.Send(tap);
				Game.RunUntil(() => Loads(output, scene) > before);
			}
		}
	}
}
