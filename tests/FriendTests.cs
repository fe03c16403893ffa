// Friends, the mail box and its presents, invite codes: the scenes Friend, MailBox and InviteCode driven by their buttons.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FriendTests
{
	// The scene, behind Title's load (Boot): the log-in and the texts.
	private static void Open(string scene)
	{
		Game.Load(scene);
	}

	// The friend list behind Title's load, once it has loaded.
	private static FriendManager OpenFriends(Game game)
	{
		game.Boot();
		Open("Friend");
		FriendManager friend = Object.FindObjectOfType<FriendManager>();
		Game.RunUntil(() => friend.m_step == FriendManager.MAIN_STEP.MAIN);
		return friend;
	}

	// The mail box, loaded to its list.
	private static MailBoxManager OpenMailBox()
	{
		Open("MailBox");
		MailBoxManager mail = Object.FindObjectOfType<MailBoxManager>();
		Game.RunUntil(() => mail.IsCanOpen());
		return mail;
	}

	private static MailItem[] Mails(MailBoxManager mail)
	{
		return Object.FindObjectsOfType<MailItem>().Where(i => i.GetType() == typeof(MailItem) && i.transform.parent == mail.m_mailPanel.transform).ToArray();
	}

	private static string Text(SystemGlobalText.GLOBALTEXT_LABEL key)
	{
		return SystemGlobalText.Instance.GetText(key);
	}

	[Fact]
	public void TheFriendListShowsItsCountAndPages()
	{
		using (Game game = new Game())
		{
			FriendManager friend = OpenFriends(game);

			Assert.Equal(new[] { "group/change_group_check", "friend/friend_list" }, game.Posted());
			Assert.Equal("007/030", friend.m_friendCount.GetComponent<UILabel>().text);
			Assert.Equal("01/02", friend.m_pageLabel.text);
			Assert.True(friend.m_pageLabel.gameObject.activeInHierarchy);	// the list's own page number, shown
			Assert.Equal(2, Object.FindObjectsOfType<FriendItem>().Count(item => item.m_deleteManager == friend.gameObject));
			Assert.False(friend.m_myPageObj.activeSelf);	// no profile window over the list
			Common common = Object.FindObjectOfType<Common>();
			Assert.Equal(new[] { "フレンド", "フレンドの一覧や申請を確認できます" }, new[] { common.m_pageTitleObject.GetComponent<UILabel>().text, common.m_botLabelObj.GetComponent<UILabel>().text });

			Game.Send("PressNextPage");
			Assert.Equal("2", game.Server.Posts.Last()["page_id"]);
			Assert.Equal("02/02", friend.m_pageLabel.text);

			// The common bar's menu, then its その他.
			Game.Tap("m_menuButtonOBject");
			Game.Tap("menu/btn_etc");
			Game.RunUntil(() => Application.loadedLevelName == "other_menu");
		}
	}

	[Fact]
	public void AFriendsProfileOpensAndTheFriendIsRemoved()
	{
		using (Game game = new Game())
		{
			FriendManager friend = OpenFriends(game);

			Game.Tap("m_friendParentPanel/m_friendPrefab(Clone)", 2);
			Game.RunUntil(() => friend.m_step == FriendManager.MAIN_STEP.MAIN);
			Assert.Equal(new[] { "user/user_myprofile", "friend/friend_profile" }, game.Posted().Skip(2));
			Assert.Equal("Aoi", friend.m_myPageObj.GetComponent<ProfileWindowVer2>().m_userNameLabel.text);
			Assert.False(friend.m_myPageObj.GetComponent<ProfileWindowVer2>().m_friendCodeLabel.gameObject.activeInHierarchy);	// a friend code is one's own
			Assert.False(friend.m_pageLabel.gameObject.activeInHierarchy);	// the list is gone behind the profile
			Game.Send("PushCommentButton");		// a comment input opened and closed unposted
			Game.Send("PressReturn");
			Assert.False(friend.m_comment_input_obj.activeSelf);

			// The friend's comments listed over the profile; Return closes the list and the profile shows again.
			Game.Send("MoreCommentButton");
			ProfileCommentList list = friend.m_comment_list_obj.GetComponent<ProfileCommentList>();
			Game.RunUntil(() => list.m_commentObj.Length == 2);
			Assert.Equal("user/user_profilecomment_list", game.Posted().Last());
			Assert.Equal(new[] { "Mio", "Rin" }, list.m_commentObj.Select(c => c.GetComponent<ProfileCommentItem>().m_name.text));
			Assert.True(list.m_commentObj[0].activeInHierarchy);
			Game.Send("PressReturn");
			Assert.False(list.gameObject.activeSelf);
			Assert.True(friend.m_myPageObj.activeInHierarchy);

			Game.Send("PressDelete");
			Game.Send("ButtonFunction1");
			Assert.Equal("friend/friend_remove", game.Posted().Last());
			Assert.Equal("2002", game.Server.Posts.Last()["target_id"]);
			Assert.Equal(SystemGlobalText.Instance.GetText(0, 198), Game.PopUpText());
			Game.Send("ButtonFunction1");
			Assert.Equal("friend/friend_list", game.Posted().Last());

			// The bar is still the scene's: its menu's Home goes home.
			Game.HomeByTheBar();
		}
	}

	[Fact]
	public void ARequestIsAcceptedOrRefusedFromTheRequesterProfile()
	{
		using (Game game = new Game())
		{
			FriendManager friend = OpenFriends(game);
			Game.Tap("m_applyTab");
			Assert.Equal("friend/friend_request_list", game.Posted().Last());
			Assert.Equal(new[] { "Rin" }, Rows());	// the requests' rows alone

			foreach ((string press, string func, int text) in new[] { ("PressApply", "friend/friend_accept", 193), ("PressReject", "friend/friend_refuse", 1602) })
			{
				Game.Tap("m_applyParentPanel/m_friendPrefab(Clone)");
				Game.RunUntil(() => friend.m_step == FriendManager.MAIN_STEP.MAIN && friend.m_mode == FriendManager.MODE.APPLY_LIST);
				Game.Send(press);
				Game.Send("ButtonFunction1");
				Assert.Equal(func, game.Posted().Last());
				Assert.Equal("3001", game.Server.Posts.Last()["target_id"]);
				Assert.Equal(SystemGlobalText.Instance.GetText(0, text), Game.PopUpText());
				Game.Send("ButtonFunction1");
				Assert.Equal("friend/friend_request_list", game.Posted().Last());
			}
			Game.Tap("m_friendTab");
			Game.RunUntil(() => friend.m_step == FriendManager.MAIN_STEP.MAIN);
			Assert.Equal(new[] { "Aoi", "Mio" }, Rows());
		}
	}

	// The names of the friend rows shown.
	private static string[] Rows()
	{
		return Object.FindObjectsOfType<FriendItem>().Where(i => i.gameObject.activeInHierarchy).Select(i => i.m_nameObj.GetComponent<UILabel>().text).ToArray();
	}

	[Fact]
	public void AFriendCodeIsSearchedAndAskedForFriendship()
	{
		using (Game game = new Game())
		{
			FriendManager friend = OpenFriends(game);
			Game.Send("PressIDSearch");
			Assert.Equal("123456789", friend.m_friendCodeObj.GetComponent<UILabel>().text);

			Game.Tap("id_input");
			Game.Send("OnInput", "987654321");
			Game.Send("SearchFriend");
			Assert.Equal("987654321", game.Server.Posts.Single(p => p["func"] == "friend_search")["friend_code"]);
			Assert.Equal(FriendManager.MODE.VIEW, friend.m_mode);
			Assert.Equal("Sora", friend.m_myPageObj.GetComponent<ProfileWindowVer2>().m_userNameLabel.text);

			Game.Send("PressRequest");
			Game.Send("ButtonFunction1");
			Assert.Equal("friend/friend_request", game.Posted().Last());
			Assert.Equal("4001", game.Server.Posts.Last()["request_id"]);
			Assert.Equal(SystemGlobalText.Instance.GetText(0, (int)TextGlobal.eID.FRIEND_REQUEST_REPLY), Game.PopUpText());
		}
	}

	[Fact]
	public void AnUnknownFriendCodeShowsItsErrorPopUp()
	{
		using (Game game = new Game())	// the server finds no user of the code 000000000
		{
			FriendManager friend = OpenFriends(game);
			Game.Send("PressIDSearch");
			Game.Tap("id_input");
			Game.Send("OnInput", "000000000");
			Game.Send("SearchFriend");

			Assert.Equal("該当するユーザーが見つかりませんでした", Game.PopUpText());
			Assert.Equal(FriendManager.MODE.DISP_ID, friend.m_mode);
			Assert.DoesNotContain("friend/friend_request", game.Posted());
		}
	}

	[Fact]
	public void ACharactersDetailOpensFromTheProfileAndReturnLeadsBackToOtherMenu()
	{
		using (Game game = new Game())
		{
			FriendManager friend = OpenFriends(game);
			Game.Tap("m_friendParentPanel/m_friendPrefab(Clone)");
			Game.RunUntil(() => friend.m_step == FriendManager.MAIN_STEP.MAIN && friend.m_myPageObj.activeSelf);

			Game.Tap("m_myPageObj/m_unitObjects0");
			Game.RunUntil(() => friend.m_mode == FriendManager.MODE.CHARA_PAGE);
			CharacterDeteilWindow detail = friend.m_detailObj.GetComponent<CharacterDeteilWindow>();
			Assert.Equal("1200", detail.m_performanceLabel.GetComponent<UILabel>().text);

			Game.Send("PressReturn");
			Assert.Equal(FriendManager.MODE.FRIEND_LIST, friend.m_mode);
			Assert.True(friend.m_myPageObj.activeSelf);
			Game.Send("PressReturn");
			Game.Send("PressReturn");
			Assert.Equal("other_menu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void TheMailBoxListsItsMailsByPage()
	{
		using (Game game = new Game())
		{
			game.Boot();
			MailBoxManager mail = OpenMailBox();

			Assert.Equal(new[] { "group/change_group_check", "mail/mail_admin_receive" }, game.Posted());
			Assert.Equal("01/02", mail.m_PageLabel.GetComponent<UILabel>().text);
			Assert.Equal(new[] { "ログインボーナス", "お知らせ" }, Mails(mail).Select(i => i.m_titleObj.GetComponent<UILabel>().text));

			Game.Send("PressNext");
			Assert.Equal("2", game.Server.Posts.Last()["page_id"]);
			Assert.Equal("02/02", mail.m_PageLabel.GetComponent<UILabel>().text);
		}
	}

	[Fact]
	public void ReadingAMailClearsItsNewMarkAndItsPresentsAreTaken()
	{
		using (Game game = new Game())
		{
			game.Boot();
			MailBoxManager mail = OpenMailBox();
			MailItem first = Mails(mail)[0];
			Assert.True(first.m_newObj.activeSelf);

			Game.Tap("m_baseMailObj(Clone)");
			Game.RunUntil(() => MailBox_NW_Manager.GetInst().IsAccessEnd());
			Assert.Equal("mail/mail_admin_new_off", game.Posted().Last());
			Assert.Equal("501", game.Server.Posts.Last()["mail_id"]);
			Assert.False(first.m_newObj.activeSelf);
			MailPop pop = Object.FindObjectOfType<MailPop>();
			Assert.Equal("いつもありがとう\nプレゼントです", pop.m_textObj.GetComponent<UILabel>().text);

			Game.Tap("m_GetPresentButton");
			Game.RunUntil(() => mail.IsCanOpen());
			Assert.Equal(new[] { "mail/mail_admin_present", "mail/mail_admin_receive" }, game.Posted().TakeLast(2));
			Assert.Equal(Text(SystemGlobalText.GLOBALTEXT_LABEL.RESULT_PRESENT_NEW), Game.PopUpText());
			Game.Send("ButtonFunction1");

			Game.Send("RequestGetPresentAll");
			Assert.Contains("mail/mail_admin_present_all", game.Posted());
			// 5 hearts and 100 stones taken; a member refused for the full box.
			Assert.Equal("ハート 5個\nダイヤ 100個\n"
				+ Text(SystemGlobalText.GLOBALTEXT_LABEL.RESULT_PRESENT_NEW_ALL), Game.PopUpText());
		}
	}

	[Fact]
	public void AFullBoxOffersTheExpansion()
	{
		using (Game game = new Game(Game.DataWith(("mail/mail_admin_present.json", "{\"STATUS\":1,\"DATA\":{\"ITEM_TYPE\":2,\"ITEM_COUNT\":1,\"RESULT\":3,\"EXT_1\":\"10\"}}"))))
		{
			game.Boot();
			MailBoxManager mail = OpenMailBox();
			Game.Tap("m_baseMailObj(Clone)");
			Game.RunUntil(() => MailBox_NW_Manager.GetInst().IsAccessEnd());
			Game.Tap("m_GetPresentButton");
			Game.Send("Wait");
			Assert.Equal(string.Format(Text(SystemGlobalText.GLOBALTEXT_LABEL.MAIL_GET_POINT_BONUS), "10"), Game.PopUpText());

			Game.Send("ButtonFunction1");
			Assert.Equal("user/add_character_max_suu", game.Posted().Last());
			Assert.Equal(string.Format(Text(SystemGlobalText.GLOBALTEXT_LABEL.CARD_MAX_EXPANSION_FINISH), 70, 80), Game.PopUpText());
		}
	}

	[Fact]
	public void AMailAndThenAllMailsAreDeleted()
	{
		using (Game game = new Game())
		{
			game.Boot();
			MailBoxManager mail = OpenMailBox();
			Game.Tap("m_baseMailObj(Clone)", 2);
			Game.Tap("m_DeleteButton");
			Game.RunUntil(() => mail.IsCanOpen());
			Assert.Equal("502", game.Server.Posts.Single(p => p["func"] == "mail_admin_delete")["mail_id"]);
			Assert.Equal(Text(SystemGlobalText.GLOBALTEXT_LABEL.RESULT_DELETE_MAIL), Game.PopUpText());
			Game.Send("ButtonFunction1");

			Game.Send("DeleatAllButton");
			Assert.Equal(Text(SystemGlobalText.GLOBALTEXT_LABEL.NO_DELETE_ALL_PRESENT_MAIL), Game.PopUpText());
			Game.Send("ButtonFunction1");
			Assert.Equal(new[] { "mail/mail_admin_all_delete", "mail/mail_admin_receive" }, game.Posted().TakeLast(2));
			Assert.Equal(Text(SystemGlobalText.GLOBALTEXT_LABEL.RESULT_DELETE_ALL_MAIL), Game.PopUpText());
		}
	}

	[Fact]
	public void TheSortAndFilterAreSavedAndAppliedAndReturnLeadsHome()
	{
		using (Game game = new Game())
		{
			game.Boot();
			MailBoxManager mail = OpenMailBox();
			Assert.False(mail.m_sortUIRoot.activeSelf);		// the sort window waits for its button
			Game.Send("PushSortButton");
			float cell = mail.m_sortUIRoot.GetComponent<DoubleMailSortWindow>().m_Grid[0].GetComponent<UIGrid>().cellHeight;
			Game.Drag("m_Grid0/m_pref(Clone)", new Vector2(0f, cell + 10f));	// each wheel turned to its second choice: 古い順, プレゼント
			Game.Drag("m_Grid1/m_pref(Clone)", new Vector2(0f, cell + 10f));
			Game.Send("PushSortOK");
			Game.RunUntil(() => mail.IsCanOpen());

			var post = game.Server.Posts.Last();
			Assert.Equal(new[] { "mail_admin_receive", "2", "2" }, new[] { post["func"], post["filter"], post["sort"] });
			Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("SORTTYPE_eMail"), PlayerPrefs.GetInt("FILTERTYPE_eMail") });

			Game.Send("PressReturn");
			Assert.Equal("HomeMenu", Application.loadedLevelName);
			mail = OpenMailBox();
			post = game.Server.Posts.Last();
			Assert.Equal(new[] { "2", "2" }, new[] { post["filter"], post["sort"] });
		}
	}

	[Fact]
	public void TheUsersInviteCodeIsShownAndCopiedAndReturnLeadsToOtherMenu()
	{
		using (Game game = new Game())
		{
			game.Boot();
			Open("InviteCode");
			InviteCodeManager invite = Object.FindObjectOfType<InviteCodeManager>();
			Game.Send("Wait");
			Assert.Equal("ABCD1234", invite.m_inviteCodeViewLabel.GetComponent<UILabel>().text);
			// The common bar's title and bottom message, the page's title and its explanation.
			Common common = Object.FindObjectOfType<Common>();
			Assert.Equal(new[] { "招待コードの登録", "招待コードの入力を行ってください", "あなたの招待コードを登録してプレゼントをもらいましょう" },
				new[] { common.m_pageTitleObject, common.m_botLabelObj, invite.m_titleLabel }.Select(o => o.GetComponent<UILabel>().text));
			Assert.StartsWith("お連れの方がまだ招待コードを入力しておりません。", invite.m_infoLabel.GetComponent<UILabel>().text);

			Game.Send("PressCopy");
			Assert.Equal("コピーしました", Game.PopUpText());
			Game.Send("ButtonFunction1");

			Game.Send("PressReturn");
			Assert.Equal("other_menu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void AnEnteredInviteCodeIsPostedAndItsAnswerShown()
	{
		using (Game game = new Game())
		{
			game.Boot();
			Open("InviteCode");
			InviteCodeManager invite = Object.FindObjectOfType<InviteCodeManager>();
			Game.Tap("m_TextInput");
			Game.Send("OnInput", "XYZ987");
			Game.Send("PressDecide");

			var post = game.Server.Posts.Single();
			Assert.Equal(new[] { "check_invite_code", "XYZ987" }, new[] { post["func"], post["invite_code"] });
			Assert.Equal(SystemGlobalText.Instance.GetText(0, 244), Game.PopUpText());
			Game.Send("ButtonFunction1");
			Assert.True(invite.m_TextInput.GetComponent<UIInput>().enabled);
		}
	}

	[Theory]
	[InlineData("WRONG000", "受け取った招待コードは使用できませんでした。")]	// the server's RESULT 0, eInvalid
	[InlineData("USED0000", "この招待コードは既に入力済みです")]	// RESULT 2, eAlreadyInput
	public void AnEmptyOrUnusableInviteCodeShowsItsPopUp(string code, string message)
	{
		using (Game game = new Game())
		{
			game.Boot();
			Open("InviteCode");
			Game.Send("PressDecide");
			Assert.Empty(game.Posted());
			Assert.Equal(SystemGlobalText.Instance.GetText(0, 242), Game.PopUpText());
			Game.Send("ButtonFunction1");

			Game.Tap("m_TextInput");
			Game.Send("OnInput", code);
			Game.Send("PressDecide");
			Assert.Equal(message, Game.PopUpText());
		}
	}

	[Fact]
	public void TheGroupChangeFromTheFriendAndMailScreensPostsTheNewGroup()
	{
		using (Game game = new Game())
		{
			foreach ((string scene, string press) in new[] { ("Friend", "OnGroupChange"), ("MailBox", "OnGroupChangeButton") })
			{
				game.Boot();	// the log-in's group, and a member chosen in SKE before
				Open(scene);
				Game.Send("Wait");
				Game.Send(press);
				Game.Send("PressSKEGroup");
				Game.Send("ButtonFunction1");

				var post = game.Server.Posts.Last(p => p["func"] == "user_change_group");
				Assert.Equal(((int)SELECTED_GROUP.SELECTED_GROUP_SKE).ToString(), post["group_id"]);
				Assert.Equal(SELECTED_GROUP.SELECTED_GROUP_SKE, GameStateManager.g_selectedGroup);
				// The change goes on to the group's download (the user's asset list is the one held: it does not ask).
				Game.RunUntil(() => Application.loadedLevelName != scene);	// (HomeMenu when the group was downloaded before)
			}
		}
	}
}
