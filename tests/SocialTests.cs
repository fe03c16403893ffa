// The social screens: score, request-song and event rankings, group events and the oshimen change, driven by their buttons' messages.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SocialTests
{
	/// <summary>The player's start (Title's own load: log-in, texts), the tutorial texts set as Title's tap sets them, then the scene.</summary>
	private static void Open(Game game, string scene, System.Action state = null)
	{
		game.Boot();
		TutorialManager.Instance.Init();
		state?.Invoke();
		Game.Load(scene);
	}

	/// <summary>Taps a pop-up's first button through its pages until it closes.</summary>
	private static void PageThrough()
	{
		Game.RunUntil(() => Object.FindObjectOfType<PopUpScript>() != null);
		for (int tap = 0; tap < 20 && Object.FindObjectOfType<PopUpScript>() != null; tap++) Game.Send("ButtonFunction1", null, 5);
		Assert.Null(Object.FindObjectOfType<PopUpScript>());
	}

	/// <summary>Waits for a pop-up to open (its buttons answer from the frame after it starts) and gives its text.</summary>
	private static string PopUpText()
	{
		Game.RunUntil(() => Object.FindObjectOfType<PopUpScript>() != null);
		Engine.Frame();
		Engine.Frame();
		return Text(Object.FindObjectOfType<PopUpScript>().m_labelObject);
	}

	private static string Text(GameObject label) { return label.GetComponent<UILabel>().text; }

	/// <summary>The common bar's page title and bottom message, as the scene's Common shows them.</summary>
	private static string[] Bar() { Common common = Object.FindObjectOfType<Common>(); return new[] { Text(common.m_pageTitleObject), Text(common.m_botLabelObj) }; }

	/// <summary>A ranking row's shown name and score.</summary>
	private static string Row(GameObject item) { ScoreRankingItemInner row = item.GetComponentInChildren<ScoreRankingItemInner>(); return Text(row.m_UserNameLabel) + " " + Text(row.m_scoreNumLabel); }

	//------------------------------------------------------------------
	// Rankings
	//------------------------------------------------------------------

	[Fact]
	public void ScoreRankingShowsASongsRankingAndChangesSongDifficultyAndOnlyMe()
	{
		using (Game game = new Game())
		{
			Open(game, "ScoreRanking");
			ScoreRankingManager manager = Object.FindObjectOfType<ScoreRankingManager>();
			Game.RunUntil(() => game.Posted("rhythm_game_ranking_data") && Ranking_NW_Manager.GetInst().IsAccessEnd());
			Game.RunUntil(() => manager.m_RankingItemObjs[0].GetComponent<ScoreRankingItem>().GetInfo().m_userName == "みなみ");
			Assert.True(game.Posted("rhythm_game_ranking_list"));
			Assert.True(game.Posted("rhythm_game_ranking_data", "rhythm_game_id", "101"));
			Assert.Equal(3, manager.m_RankingItemObjs.Count(o => o.activeSelf));
			Assert.Equal(new[] { "スコアランキング", "曲と難易度ごとのスコアランキングです" }, Bar());
			Assert.Equal("ランキングは定期的に更新されます", Text(manager.m_CommonMessageLabelObj));

			// The second song from the sort window (the list dragged one item down): its stage of the same id.
			Game.Send("PushSortUpper");
			Assert.True(manager.m_sorSongtUIRoot.activeSelf);
			Game.Drag("m_sortSongItemGrid/m_sortSongItemPref(Clone)", new Vector2(0f, 70f));	// the wheel turned one song down
			Game.Send("PushSortDecide");
			Assert.False(manager.m_sortSongPanel.activeInHierarchy);	// the wheel gone with its window
			Game.RunUntil(() => game.Posted("rhythm_game_ranking_data", "rhythm_game_id", "201"));
			Assert.Equal("フライングゲット", Text(manager.m_ChoiceSongLabel));

			// Its second difficulty.
			Game.Send("PushSortUnder");
			Game.Drag("m_sortSongItemGrid/m_sortSongItemPref(Clone)", new Vector2(0f, 50f));
			Game.Send("PushSortDecide");
			Game.RunUntil(() => game.Posted("rhythm_game_ranking_data", "rhythm_game_id", "203"));
			Assert.Equal("HARD", Text(manager.m_ChoiceStageLabel));

			Game.Send("PressMySelf");
			Game.RunUntil(() => Row(manager.m_RankingItemObjs[0]) == "プレイヤー 512000");	// the row on screen redrawn
			Assert.True(game.Posted("rhythm_game_ranking_data_myself", "rhythm_game_id", "203"));
			Assert.Equal("自分", Text(manager.m_ChoiceMySelfLabel));

			// A player's profile, closed by return; then return leaves for the other menu.
			Game.Tap(manager.m_RankingItemObjs[0].GetComponentInChildren<ScoreRankingItemInner>().name);
			Game.RunUntil(() => game.Posted("friend_profile", "friend_id", "1") && game.Posted("user_myprofile", "friend_id", "1") && Object.FindObjectOfType<ProfileWindowVer2>() != null && Object.FindObjectOfType<ProfileWindowVer2>().m_userNameLabel.text == "Aoi");
			Assert.Equal("新人サポーター", Object.FindObjectOfType<ProfileWindowVer2>().m_supporterTitleLabel.text);	// its TITLE_ID 1
			Assert.False(Object.FindObjectOfType<ProfileWindowVer2>().m_friendCodeLabel.gameObject.activeInHierarchy);	// a friend code is one's own
			Game.Send("PressReturn");
			Assert.False(manager.m_profWindow.activeSelf);
			Game.Send("PressReturn");
			Game.RunUntil(() => Application.loadedLevelName == "other_menu");
		}
	}

	[Theory]
	[InlineData(0, "ランキングはまだありません")]
	[InlineData(1, "ランキングは集計中です")]
	public void AnEmptyScoreRankingShowsWhyInAPopup(int state, string message)
	{
		using (Game game = new Game(Game.DataWith(("ranking/rhythm_game_ranking_data.json", "{\"STATUS\":1,\"DATA\":{\"STATE\":" + state + ",\"COUNT\":0,\"LIST\":[]}}"))))
		{
			Open(game, "ScoreRanking");
			Game.RunUntil(() => Object.FindObjectOfType<PopUpScript>() != null);
			Assert.Equal(message, Text(Object.FindObjectOfType<PopUpScript>().m_labelObject));
		}
	}

	[Fact]
	public void RequestSongRankingTutorialThenAHeartVoteReloadsTheRanking()
	{
		using (Game game = new Game())
		{
			Open(game, "RequestSongRanking");
			RequestSongRankingManager manager = Object.FindObjectOfType<RequestSongRankingManager>();
			// The first visit's tutorial, closed by its button; the ranking with the hearts and the period.
			Game.RunUntil(() => Object.FindObjectOfType<PopUpScript>() != null);
			Assert.False(game.Posted("reqhour_music_rank"));
			PageThrough();
			Game.RunUntil(() => manager.m_RankingItemObjs[0].GetComponent<RquestSongRankingItem>().GetInfo().m_songid == 3);
			Assert.Equal("12", Text(manager.m_heartNumLabel));
			Assert.Equal("受付期間 2015/10/01 12:00～2015/10/31 23:59", manager.m_openText.text);
			Assert.True(PlayerPrefs.HasKey("SONG_RANKING_TUTORIAL"));
			Assert.Equal(new[] { "リクエスト曲ランキング", "ハートを使って聴きたい曲に投票しよう" }, Bar());
			Assert.Equal("累計投票数", manager.m_ruikeiText.text);

			// Three hearts for the second song, by its heart button: count, confirm, vote, and the list reloads.
			Assert.False(manager.m_VoteNumPop.gameObject.activeSelf);
			Game.Tap("m_heartButton", 2);
			Game.RunUntil(() => manager.m_VoteNumPop.gameObject.activeSelf && manager.m_VoteNumPop.m_voteInput.value == "1");
			Assert.Equal(new[] { "この曲に投票するハートの数", "所持しているハートの数まで投票できます" }, new[] { manager.m_VoteNumPop.m_text1.text, manager.m_VoteNumPop.m_text2.text });
			manager.m_VoteNumPop.m_voteInput.value = "3";
			Game.Send("PressDecide");
			Assert.Equal("ハートを3個投票しますか？", Text(Object.FindObjectOfType<PopUpScript>().m_labelObject));
			Game.Send("ButtonFunction1");
			Game.RunUntil(() => game.Server.Posts.Count(p => p["func"] == "reqhour_music_rank") == 2);
			Assert.True(game.Posted("reqhour_music_vote", "music_id", "1"));
			Assert.True(game.Posted("reqhour_music_vote", "heart", "3"));
			Assert.Equal(247, GameStateManager.g_heartNum);	// the vote's reply: 250 less 3
			Assert.False(manager.m_VoteNumPop.gameObject.activeSelf);

			// A song's detail page (its URL from the start load's table), then return to the home menu.
			DataBase.g_urlTable = new string[(int)eTEXT_INFO.eSELNEZA_URL_2 + 1];
			DataBase.g_urlTable[(int)eTEXT_INFO.eSELNEZA_URL_2] = "https://info.example/music/{0}.html";
			Game.Tap("syousai_button");
			Assert.True(manager.m_webViewObject.activeSelf);
			Assert.Equal("https://info.example/music/0003.html", manager.m_webViewObject.GetComponent<Webview>().m_Url);
			Game.RunUntil(() => GameObject.Find("WebViewObject") != null);
			Assert.True(WebViewNP.GetInst() != null);	// the scene's own web view shows it (started straight from Title)
			Assert.Equal("https://info.example/music/0003.html", WebViewNP.GetInst().m_Url);
			Game.Send("PressReturn");
			Game.RunUntil(() => Application.loadedLevelName == "HomeMenu");
		}
	}

	[Theory]
	[InlineData("300", "{\"STATUS\":1,\"DATA\":{\"RESULT\":1}}", "ハートが足りません")]	// more than the log-in's 250
	[InlineData("3", "{\"STATUS\":1,\"DATA\":{\"RESULT\":0}}", "これ以上ハートを使えません")]
	public void AHeartVoteBeyondTheHeartsIsRefused(string hearts, string reply, string message)
	{
		using (Game game = new Game(Game.DataWith(("reqhour/reqhour_music_vote.json", reply))))
		{
			PlayerPrefs.SetInt("SONG_RANKING_TUTORIAL", 1);
			Open(game, "RequestSongRanking");
			RequestSongRankingManager manager = Object.FindObjectOfType<RequestSongRankingManager>();
			Game.RunUntil(() => manager.m_RankingItemObjs[0].GetComponent<RquestSongRankingItem>().GetInfo().m_songid == 3);
			manager.m_RankingItemObjs[0].GetComponent<RquestSongRankingItem>().PushUseHeart();
			Game.RunUntil(() => manager.m_VoteNumPop.gameObject.activeSelf && manager.m_VoteNumPop.m_voteInput.value == "1");
			manager.m_VoteNumPop.m_voteInput.value = hearts;
			Game.Send("PressDecide");
			if (int.Parse(hearts) <= GameStateManager.g_heartNum) Game.Send("ButtonFunction1");	// yes to the confirmation: the server refuses
			Game.RunUntil(() => Object.FindObjectOfType<PopUpScript>() != null && Text(Object.FindObjectOfType<PopUpScript>().m_labelObject) == message);
			Assert.Equal(1, game.Server.Posts.Count(p => p["func"] == "reqhour_music_rank"));
		}
	}

	[Fact]
	public void EventRankingShowsOnlyMeAndAProfileThenReturnsToMyPage()
	{
		using (Game game = new Game())
		{
			Open(game, "EventRanking");
			EventRankingManager manager = Object.FindObjectOfType<EventRankingManager>();
			Game.RunUntil(() => manager.m_RankingItemObjs[0].GetComponent<ScoreRankingItem>().GetInfo().m_userName == "みなみ");
			Assert.Equal(2, manager.m_RankingItemObjs.Count(o => o.activeSelf));
			Assert.Equal("イベントランキング", Bar()[0]);

			Game.Send("PressMySelf");
			Game.RunUntil(() => Row(manager.m_RankingItemObjs[0]) == "プレイヤー 420000");	// the row on screen redrawn
			Assert.True(game.Posted("event_ranking_by_myself"));
			Assert.Equal("自分", Text(manager.m_ChoiceMySelfLabel));

			Game.Tap(manager.m_RankingItemObjs[0].GetComponentInChildren<ScoreRankingItemInner>().name);
			Game.RunUntil(() => game.Posted("friend_profile", "friend_id", "1") && manager.m_profWindow.GetComponent<ProfileWindowVer2>().m_userNameLabel.text == "Aoi");
			Game.Send("PressReturn");
			Assert.False(manager.m_profWindow.activeSelf);
			Assert.True(manager.m_rankingUIRoot.activeSelf);
			Game.Send("PressReturn");
			Game.RunUntil(() => Application.loadedLevelName == "MyPage");
			// My page opens on its event tab (it takes the flag in its Start).
			Assert.True(GameStateManager.m_myPageEventStart || Object.FindObjectOfType<MyPageManager>().m_friendShipTab.value);
		}
	}

	[Fact]
	public void AnEventRankingProfileTakesACommentListsItsCommentsAndReturnsToTheRows()
	{
		using (Game game = new Game())
		{
			Open(game, "EventRanking");
			EventRankingManager manager = Object.FindObjectOfType<EventRankingManager>();
			Game.RunUntil(() => manager.m_RankingItemObjs[0].GetComponent<ScoreRankingItem>().GetInfo().m_userName == "みなみ");
			string id = manager.m_RankingItemObjs[0].GetComponent<ScoreRankingItem>().GetInfo().m_aolid.ToString();	// the ranked user's
			Game.Tap(manager.m_RankingItemObjs[0].GetComponentInChildren<ScoreRankingItemInner>().name);
			Game.RunUntil(() => manager.m_profWindow.GetComponent<ProfileWindowVer2>().m_userNameLabel.text == "Aoi");
			Assert.False(manager.m_profWindow.GetComponent<ProfileWindowVer2>().m_friendCodeLabel.gameObject.activeInHierarchy);	// a friend code is one's own
			Assert.False(manager.m_rankingGrid.activeInHierarchy);	// the rows gone behind it

			// A comment typed, confirmed and posted; the input closes on the posted message.
			Game.Send("PushCommentButton");
			Game.Tap("m_TextInput1");
			Game.Send("OnInput", "がんばって");
			Game.Send("PressDecide");
			Assert.Equal("がんばって を書き込みますか？", PopUpText());
			Game.Send("ButtonFunction1");
			Assert.Equal("コメントを書き込みました", PopUpText());
			Assert.True(game.Posted("user_profilecomment_set", "comment", WWW.EscapeURL("がんばって")));
			Assert.True(game.Posted("user_profilecomment_set", "input_aol_id", id));
			Game.Send("ButtonFunction1");
			Assert.False(manager.m_comment_input_obj.activeSelf);
			Assert.Equal("イベントランキング", Bar()[0]);

			// The list of the profile's comments, over the profile.
			Game.Send("MoreCommentButton");
			Game.RunUntil(() => manager.m_comment_list_obj.GetComponentsInChildren<ProfileCommentItem>().Length == 2);
			lock (game.Server.Posts) Assert.Equal(id, game.Server.Posts.Last(p => p["func"] == "user_profilecomment_list")["friend_id"]);
			Assert.True(manager.m_comment_list_obj.activeInHierarchy);
			Assert.Equal(new[] { "またライブしよう", "いいね！" }, manager.m_comment_list_obj.GetComponentsInChildren<ProfileCommentItem>().Select(i => i.m_comment.text));
			Assert.Equal("01/02", manager.m_comment_list_obj.GetComponent<ProfileCommentList>().m_pageLabel.text);

			// Return: the profile again, then the rows, where a second row's tap opens its profile.
			Game.Send("PressReturn");
			Assert.True(manager.m_profWindow.activeSelf);
			Assert.False(manager.m_comment_list_obj.activeSelf);
			Game.Send("PressReturn");
			Assert.False(manager.m_profWindow.activeSelf);
			Game.Tap(manager.m_RankingItemObjs[1].GetComponentInChildren<ScoreRankingItemInner>().name, 2);
			string second = manager.m_RankingItemObjs[1].GetComponent<ScoreRankingItem>().GetInfo().m_aolid.ToString();
			Game.RunUntil(() => game.Posted("friend_profile", "friend_id", second) && manager.m_profWindow.activeSelf);
			Assert.Equal("EventRanking", Application.loadedLevelName);

			// A commenter's profile, from the list, takes a comment too (its input's bar is the scene's).
			Game.Send("MoreCommentButton");
			Game.RunUntil(() => manager.m_comment_list_obj.GetComponentsInChildren<ProfileCommentItem>().Length == 2);
			Game.Tap("m_commentItemPrefab(Clone)");
			Game.RunUntil(() => game.Posted("user_myprofile", "friend_id", "2002") && !manager.m_comment_list_obj.activeSelf);
			Game.Send("PushCommentButton");
			Game.Tap("m_TextInput1");
			Game.Send("OnInput", "またね");
			Game.Send("PressDecide");
			Yes();
			Assert.Equal("コメントを書き込みました", PopUpText());
			Assert.True(game.Posted("user_profilecomment_set", "input_aol_id", "2002"));
			Assert.Equal("イベントランキング", Bar()[0]);

			// The commenter's own comment list, its labels filled.
			Game.Send("ButtonFunction1");
			Game.Send("MoreCommentButton");
			ProfileCommentList list = Object.FindObjectsOfType<ProfileCommentList>().Single();
			Assert.NotSame(manager.m_comment_list_obj, list.gameObject);
			Assert.Equal(new[] { "Mio", "またライブしよう", "Rin", "いいね！", "01/02" }, list.GetComponentsInChildren<UILabel>().Select(l => l.text));

			// The bar is still the scene's: its menu's live button leaves for the live.
			Game.Tap("m_menuButtonOBject");
			Game.Tap("menu/btn_live");
			Game.RunUntil(() => Application.loadedLevelName == "GotoOshihen");
		}
	}

	[Fact]
	public void AScoreRankingProfileTakesACommentPagesItsCommentsAndOpensAWritersProfile()
	{
		using (Game game = new Game())
		{
			Open(game, "ScoreRanking");
			ScoreRankingManager manager = Object.FindObjectOfType<ScoreRankingManager>();
			ProfileWindowVer2 profile = manager.m_profWindow.GetComponent<ProfileWindowVer2>();
			Game.RunUntil(() => manager.m_RankingItemObjs[0].GetComponent<ScoreRankingItem>().GetInfo().m_userName == "みなみ");
			string id = manager.m_RankingItemObjs[0].GetComponent<ScoreRankingItem>().GetInfo().m_aolid.ToString();	// the ranked user's
			Game.Tap(manager.m_RankingItemObjs[0].GetComponentInChildren<ScoreRankingItemInner>().name);
			Game.RunUntil(() => profile.m_userNameLabel.text == "Aoi");

			// A comment posted to that user; the bar keeps its title.
			Game.Send("PushCommentButton");
			Game.Tap("m_TextInput1");
			Game.Send("OnInput", "がんばって");
			Game.Send("PressDecide");
			Yes();
			Assert.Equal("コメントを書き込みました", PopUpText());
			Assert.True(game.Posted("user_profilecomment_set", "input_aol_id", id));
			Game.Send("ButtonFunction1");
			Assert.False(profile.m_inputcommentObj.activeSelf);
			Assert.Equal("スコアランキング", Bar()[0]);

			// More comments, their second page, and Return to the profile.
			Game.Send("MoreCommentButton");
			ProfileCommentList list = profile.m_commentListObj.GetComponent<ProfileCommentList>();
			Game.RunUntil(() => list.m_pageLabel.text == "01/02");
			Assert.True(manager.m_profWindow.activeSelf);	// the list shows over its profile
			Game.Send("PushCommentPageNext");
			Game.RunUntil(() => list.m_pageLabel.text == "02/02");
			Assert.Equal(new[] { "次のイベントもがんばろう" }, list.GetComponentsInChildren<ProfileCommentItem>().Select(i => i.m_comment.text));
			Game.Send("PressReturn");
			Assert.True(manager.m_profWindow.activeSelf);
			Assert.False(list.gameObject.activeSelf);

			// A comment tapped opens its writer's profile in place of this one.
			Game.Tap("m_commentItemPrefab(Clone)");
			Game.RunUntil(() => game.Posted("user_myprofile", "friend_id", "2002") && !manager.m_profWindow.activeSelf);
			Assert.NotSame(profile, Object.FindObjectsOfType<ProfileWindowVer2>().Single());

			// The bar is still the scene's: its menu's Home goes home.
			Game.HomeByTheBar();
		}
	}

	//------------------------------------------------------------------
	// Group events
	//------------------------------------------------------------------

	/// <summary>The group event from the shipped data: the home's reply tells of the running event, then the scene.</summary>
	private static GroupEventManager OpenGroupEvent(Game game)
	{
		GameStateManager.g_theaterStatus = 0;	// as a fresh start holds them (they are static: another test's stay)
		GameStateManager.g_searchID = -1;
		Open(game, "HomeMenu");
		Game.RunUntil(() => GameStateManager.g_theaterStatus == (int)E_THEATER_STATUS.e_ENABLE);
		Game.Load("group_event");
		return Object.FindObjectOfType<GroupEventManager>();
	}

	/// <summary>Into the first theater's room.</summary>
	private static GroupEventManager EnterRoom(Game game)
	{
		GroupEventManager manager = OpenGroupEvent(game);
		Game.RunUntil(() => Step(manager) == "e_THEATERE");
		Game.Tap("m_theaterPrefab(Clone)");
		Game.RunUntil(() => Step(manager) == "e_ROOM");
		return manager;
	}

	/// <summary>A button's message to its own target, then frames.</summary>
	private static void Press(Component target, string method)
	{
		target.SendMessage(method);
		for (int i = 0; i < 60; i++) Engine.Frame();
	}

	/// <summary>Yes / OK on the open pop-up.</summary>
	private static void Yes()
	{
		PopUpText();
		Game.Send("ButtonFunction1");
	}

	private static string Step(GroupEventManager manager) { return typeof(GroupEventManager).GetField("m_step", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(manager).ToString(); }

	[Fact]
	public void TheatersListEnterShowsTheRoomAndLeaveReturnsToTheList()
	{
		using (Game game = new Game())
		{
			GroupEventManager manager = OpenGroupEvent(game);
			Game.RunUntil(() => Step(manager) == "e_THEATERE");
			Assert.True(game.Posted("theater_list", "type", ((int)E_GROUPEVENT_TYPE.e_RECOMMEND).ToString()));
			GroupEventItem[] items = manager.m_theaterParentObject.GetComponentsInChildren<GroupEventItem>();
			Assert.Equal(3, items.Length);
			Assert.Equal("5/8", Text(items[0].m_sankaLabelObject));
			Assert.Equal(new[] { "劇場No.101", "劇場No.102", "劇場No.103" }, items.Select(i => i.m_titleLabel.text));	// system 549, the theater's name

			// The other lists from their toggles.
			foreach (var (button, type) in new[] { ("Top20Button", E_GROUPEVENT_TYPE.e_TOP_20), ("OpenSpeaceButton", E_GROUPEVENT_TYPE.e_OPEN), ("RandomButton", E_GROUPEVENT_TYPE.e_RANDOM) })
			{
				Game.Send(button);
				Game.RunUntil(() => Step(manager) == "e_THEATERE");
				Assert.True(game.Posted("theater_list", "type", ((int)type).ToString()));
			}

			// Enter the third theater by its button (the second is full): its room with the members; the leader may kick.
			Game.Tap("m_theaterPrefab(Clone)", 3);
			Game.RunUntil(() => Step(manager) == "e_ROOM");
			Assert.True(game.Posted("theater_enter", "theater_id", "103"));
			Assert.True(game.Posted("theater_detail"));
			Assert.True(manager.m_roomRootParentObject.activeSelf);
			Assert.False(manager.m_theaterRootParentObject.activeSelf);
			Assert.True(manager.m_kickButton.activeSelf);
			Assert.Equal(new[] { "みなみ", "Guest", "ゆきりん" }, manager.m_roomParentObject.GetComponentsInChildren<GroupEventDetailItem>().Select(i => i.m_handleName.text));
			Assert.Equal("劇場No.101", manager.m_roomMyTheaterItemObject.GetComponent<GroupEventItem>().m_titleLabel.text);	// the room's own theater
			Assert.False(manager.m_theaterParentObject.activeInHierarchy);	// the list's labels are not in the room

			// Leave it by its own theater's button: back to the recommended list, the room's labels gone.
			Game.Tap("m_roomMyTheaterItemObject/m_nyujouButtonObject");
			Game.RunUntil(() => Step(manager) == "e_THEATERE" && game.Posted("theater_leave", "theater_id", "101"));
			Assert.True(manager.m_theaterRootParentObject.activeSelf);
			Assert.False(manager.m_roomMyDetailItemObject.activeInHierarchy);
		}
	}

	[Theory]
	[InlineData(0, 1, "グループイベントは開催していません")]
	[InlineData((int)E_THEATER_STATUS.e_ENABLE, 999, "推しメンを設定してから参加してください")]
	public void WithNoEventOrNoOshimenAPopupLeadsBackHome(int status, int oshimen, string message)
	{
		using (Game game = new Game(Game.DataWith(Game.UserWith("user/user_login.json", ("FAVORITE_MEMBER", oshimen)))))
		{
			GameStateManager.g_theaterStatus = status;
			Open(game, "group_event");
			Assert.Equal(message, PopUpText());
			Assert.False(game.Posted("theater_list"));
			Game.Send("ButtonFunction1");
			Game.RunUntil(() => Application.loadedLevelName == "HomeMenu");
		}
	}

	// The entry's refusals (theater_enter's RESULT, E_GROUPEVENT_IN_RESULT), each with its text.
	[Theory]
	[InlineData(2, "推しメンの設定が確認できないため操作できません")]
	[InlineData(3, "既に劇場に参加しています")]
	[InlineData(4, "劇場の情報が更新されました。もう一度お試しください")]
	[InlineData(5, "この劇場は満員です")]	// 5/8 on the list, full by the entry
	[InlineData(6, "参加の手続き中に劇場が満員になりました")]
	[InlineData(7, "条件を満たしていないため操作できません")]
	public void ARefusedEntryShowsWhyAndLeadsBackHome(int result, string message)
	{
		using (Game game = new Game(Game.DataWith(("theater/theater_enter.json", "{\"STATUS\":1,\"DATA\":{},\"PLUGIN\":{\"GROUPEVENT\":{\"STATUS\":1,\"RESULT\":" + result + "}}}"))))
		{
			GroupEventManager manager = OpenGroupEvent(game);
			Game.RunUntil(() => Step(manager) == "e_THEATERE");
			Game.Tap("m_theaterPrefab(Clone)");
			Assert.Equal(message, PopUpText());
			Game.Send("ButtonFunction1");
			Game.RunUntil(() => Application.loadedLevelName == "HomeMenu");
		}
	}

	[Fact]
	public void ASearchedTheaterNumberListsThatTheater()
	{
		using (Game game = new Game())
		{
			GroupEventManager manager = OpenGroupEvent(game);
			Game.RunUntil(() => Step(manager) == "e_THEATERE");
			Game.Send("SearchButton");
			Game.RunUntil(() => Application.loadedLevelName == "group_event_search");
			Game.Tap("m_TextInput");
			Game.Send("OnInput", "102");
			Game.Send("PressSearch");
			Game.RunUntil(() => game.Posted("theater_list", "theater_id", "102"));
			Assert.Equal("group_event", Application.loadedLevelName);
			Assert.True(game.Posted("theater_list", "type", ((int)E_GROUPEVENT_TYPE.e_SEARCH).ToString()));
		}
	}

	[Fact]
	public void BbsPagesPostsDeletesReportsAndShowsAWritersProfile()
	{
		using (Game game = new Game())
		{
			GroupEventManager manager = EnterRoom(game);
			GroupEventBBSManager bbs = manager.m_bbsManager;
			Press(manager, "BBSButton");
			Game.RunUntil(() => bbs.m_step == GroupEventBBSManager.BBS_Step.eMain);
			Assert.True(game.Posted("bbs_list", "bbs_page", "1"));
			Assert.Equal(new[] { "今日もよろしく！", "がんばろう" }, bbs.m_bbs_item.Take(2).Select(i => i.m_comment_text.text));
			Assert.Equal("01/02", bbs.m_pageLabel.text);
			Press(bbs, "NextPage");
			Game.RunUntil(() => bbs.m_step == GroupEventBBSManager.BBS_Step.eMain && game.Posted("bbs_list", "bbs_page", "2"));

			// The second writer's row (after one's own): its report, then its profile, closed by one tap of return.
			Game.Tap("m_BBSItemPrefab(Clone)/tuhou_button", 2);
			Yes();
			Assert.Equal("通報しました", PopUpText());
			Assert.True(game.Posted("bbs_report", "hash", "h1"));
			Game.Send("ButtonFunction1");
			Game.RunUntil(() => bbs.m_step == GroupEventBBSManager.BBS_Step.eMain);
			Game.Tap("m_BBSItemPrefab(Clone)/m_MyIcon", 2);
			Game.RunUntil(() => bbs.m_step == GroupEventBBSManager.BBS_Step.eProfile);
			Assert.True(game.Posted("friend_profile", "friend_id", "1002"));
			Assert.Equal("Aoi", bbs.m_Profile.m_userNameLabel.text);
			Game.Tap("btn_return");
			Assert.Equal(GroupEventBBSManager.BBS_Step.eMain, bbs.m_step);

			// The writer's comment list, its labels filled; return shows the profile again, then the rows.
			Game.Tap("m_BBSItemPrefab(Clone)/m_MyIcon", 2);
			Game.RunUntil(() => bbs.m_step == GroupEventBBSManager.BBS_Step.eProfile);
			Game.Send("MoreCommentButton");
			Game.RunUntil(() => bbs.m_comment_list_obj.GetComponentsInChildren<ProfileCommentItem>().Length == 2);
			Assert.Equal(new[] { "Mio", "またライブしよう", "Rin", "いいね！", "01/02" }, bbs.m_comment_list_obj.GetComponentsInChildren<UILabel>().Select(l => l.text));
			Game.Tap("btn_return");
			Assert.True(bbs.m_Profile.gameObject.activeSelf);
			Game.Tap("btn_return");
			Assert.Equal(GroupEventBBSManager.BBS_Step.eMain, bbs.m_step);

			// One's own comment deleted by its button (the only row that has one).
			Game.Tap("delete_button");
			Assert.Equal("このコメントを削除しますか？", PopUpText());
			Yes();
			Assert.Equal("削除しました", PopUpText());
			Assert.True(game.Posted("bbs_delete", "hash", "h2"));
			Game.Send("ButtonFunction1");
			Game.RunUntil(() => bbs.m_step == GroupEventBBSManager.BBS_Step.eMain && bbs.m_bbs_item.Length == 2);

			// An empty comment is refused; a written one is confirmed and posted.
			Press(bbs, "OnComment");
			Press(bbs, "SendComment");
			Assert.Equal("コメントを入力してください", PopUpText());
			Game.Send("ButtonFunction1");
			bbs.m_set_comment.value = "いくぞ";
			Press(bbs, "SendComment");
			Assert.Equal("いくぞ を書き込みますか？", PopUpText());
			Game.Send("ButtonFunction1");
			Assert.Equal("書き込みました", PopUpText());
			Assert.True(game.Posted("bbs_post", "post", WWW.EscapeURL("いくぞ")));	// posted escaped, as the API sends it
			Assert.Equal(1, game.Server.Posts.Count(p => p["func"] == "bbs_post"));
			Game.Send("ButtonFunction1");
			Game.RunUntil(() => bbs.m_step == GroupEventBBSManager.BBS_Step.eMain && bbs.m_bbs_item[0].m_comment_text.text == "いくぞ");

			// Return leaves the BBS for the room, its rows' labels with it.
			Game.Tap("btn_return");
			Game.RunUntil(() => Step(manager) == "e_ROOM");
			Assert.True(manager.m_roomRootParentObject.activeSelf);
			Assert.False(bbs.m_BBSGrid.activeInHierarchy);
		}
	}

	[Fact]
	public void KickMarkedMembersConfirmedShowsTheCompletion()
	{
		using (Game game = new Game())
		{
			GroupEventManager room = EnterRoom(game);
			room.SendMessage("KickButton");
			Game.RunUntil(() => Application.loadedLevelName == "group_event_kick");
			GroupEventKickManager kick = Object.FindObjectOfType<GroupEventKickManager>();
			Game.RunUntil(() => kick.m_step == GroupEventKickManager.KickStep.eMain);
			Assert.Equal(2, kick.m_kick_num);	// the members but oneself
			Game.Send("PressDecide");	// nothing picked: refused
			Assert.Equal(GroupEventKickManager.KickStep.eMain, kick.m_step);

			Game.Tap(kick.m_kick_item[1].name, 2);
			Game.Send("PressDecide");
			Assert.Equal(GroupEventKickManager.KickStep.eCheak, kick.m_step);
			Assert.Equal("ゆきりん", kick.m_kick_member_name.text);
			Game.Send("PressDecide");
			Game.RunUntil(() => kick.m_step == GroupEventKickManager.KickStep.eEnd);
			Assert.True(game.Posted("theater_member_leave", "leave_aol_id1", "1002"));
			Assert.True(game.Posted("theater_member_leave", "leave_aol_id2", "-1"));
			Assert.True(kick.m_completionObj.activeSelf);
			Game.Send("PressDecide");
			Game.RunUntil(() => Application.loadedLevelName == "group_event");
		}
	}

	[Fact]
	public void GotoOshihenTutorialOnceThenTheWindowLeadsToTheEventOrOshihenOrBack()
	{
		using (Game game = new Game())
		{
			Open(game, "HomeMenu", () => GameStateManager.g_nextGroupEventScene = E_HOME_GROUPEVENT_TYPE.e_SET_OSHIMEN);
			Game.Load("GotoOshihen");	// the home menu's change to it
			GotoOshihenManager manager = Object.FindObjectOfType<GotoOshihenManager>();
			Game.RunUntil(() => Object.FindObjectOfType<PopUpScript>() != null);
			Assert.False(manager.m_windowObject.activeSelf);	// the first visit's tutorial comes first
			Assert.Equal("グループイベントへようこそ！", PopUpText());
			PageThrough();
			Game.RunUntil(() => manager.m_windowObject.activeSelf);
			HomeGroupEventWindow window = manager.m_windowObject.GetComponent<HomeGroupEventWindow>();
			Assert.True(window.m_challengeButtonObject.activeSelf && window.m_oshihenButtonObject.activeSelf);
			Game.Send("CloseButton");
			Game.RunUntil(() => Application.loadedLevelName == "HomeMenu");

			// Again: no tutorial, the window at once.
			Game.Load("GotoOshihen");
			Game.RunUntil(() => Object.FindObjectOfType<GotoOshihenManager>().m_windowObject.activeSelf);
			Assert.Null(Object.FindObjectOfType<PopUpScript>());
			for (int i = 0; i < 3; i++) Engine.Frame();	// its opening animation
			Game.Send("OshihenButton");
			Game.RunUntil(() => Application.loadedLevelName == "Oshihen");
			Game.Load("GotoOshihen");
			Game.RunUntil(() => Object.FindObjectOfType<GotoOshihenManager>().m_windowObject.activeSelf);
			for (int i = 0; i < 3; i++) Engine.Frame();
			Game.Send("ChallengeButton");
			Game.RunUntil(() => Application.loadedLevelName == "group_event");
		}
	}

	[Fact]
	public void OshihenListsFiltersAndAPickSetsTheOshimenAndGoesToMyPage()
	{
		using (Game game = new Game())
		{
			Open(game, "Oshihen");
			Game.RunUntil(() => Object.FindObjectsOfType<OshimenItem>().Length == 3);
			Assert.True(game.Posted("favorite_member_list"));
			Assert.Equal(new[] { "写真変更", "推しメンの写真を選んでください" }, Bar());	// the first commit's texts 151 and 224, as Fhotohen's
			OshimenItem[] items = Object.FindObjectsOfType<OshimenItem>();
			Assert.Equal(new[] { "春野さくら", "夏川ひまり", "秋山まゆ" }, items.Select(i => i.GetName()));
			Assert.All(items, i => Assert.True(i.gameObject.activeSelf));

			// The は row of the name filter (by the names' readings).
			Game.Tap("m_filterButtons6");
			Assert.Equal(new[] { "春野さくら" }, items.Where(i => i.gameObject.activeSelf).Select(i => i.GetName()));

			Game.Tap(items[0].name);
			Game.RunUntil(() => Application.loadedLevelName == "MyPage");
			Assert.True(game.Posted("favorite_member_set", "member_id", "1"));
		}
	}

	[Fact]
	public void TheInterimRankingWindowPagesAndCloses()
	{
		using (Game game = new Game())
		{
			GroupEventManager manager = EnterRoom(game);	// the room's reply tells of an interim report
			Game.Send("InterimButton");
			Assert.Equal("e_INTERIM", Step(manager));
			GroupEventRanking window = Object.FindObjectOfType<GroupEventRanking>();
			Game.RunUntil(() => window.m_sPageText.text == "01/02");
			Assert.True(game.Posted("interim_report", "page_no", "1"));
			Assert.Equal("中間ランキング", window.m_sTitleText.text);
			Assert.Equal(2, window.m_sGrid.GetComponentsInChildren<GroupEventRanking_ListItem>().Length);
			Assert.False(window.m_sPrevButton.isEnabled);
			Assert.True(window.m_sNextButton.isEnabled);

			Press(window, "OnNextButton");
			Assert.True(game.Posted("interim_report", "page_no", "2"));
			Press(window, "OnClose");
			Game.RunUntil(() => Step(manager) == "e_ROOM");
			Assert.Null(Object.FindObjectOfType<GroupEventRanking>());
		}
	}
}
