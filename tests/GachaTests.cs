// The gacha area: the gacha page and its lists, draws, janken gacha, ticket and point exchange, box gacha, the test managers.
using System.Linq;
using UnityEngine;
using Xunit;

public class GachaTests
{
	// Behind Title's load (the log-in gives the stones), with the tutorial pages that the title's tap sets.
	private static Game Start(string data = null)
	{
		Game game = new Game(data);
		game.Boot();
		TutorialManager.Instance.Init();
		GameStateManager.g_tutorial = 0;	// a user past the tutorial (other tests' scenes change it)
		return game;
	}

	private static GachaPageManager LoadPage()
	{
		Game.Load("gacha");
		GachaPageManager page = Object.FindObjectOfType<GachaPageManager>();
		Game.RunUntil(() => page.m_step == GachaPageManager.enGachaPageStep.enWaitPushButton);
		return page;
	}

	[Fact]
	public void ThePageLoadsItsListsInOrderPagesAndReturnsHome()
	{
		using (Game game = Start())
		{
			GachaPageManager page = LoadPage();
			Game.RunUntil(() => game.Posted().Contains("event/home_all_information"));

			Assert.Equal(new[] { "group/change_group_check", "janken/janken_score", "janken/janken_list", "gacha/gacha_list", "trade/ticket_trade_list",
				"trade/special_ticket_trade_list", "trade/point_trade_class_list", "trade/point_trade_item_list", "announce/announce_list", "event/home_all_information" }, game.Posted());
			// Janken, two gacha pages (positions 0 and 1), tickets, the special ticket page, point exchange, the memorial shop's banner;
			// the first gacha page shows.
			Assert.Equal(7, page.m_pageObj.Count);
			Assert.Equal(1, page.m_pageNum);
			Assert.True(page.m_pageObj[1].activeSelf);
			Assert.Equal(SystemGlobalText.Instance.GetText(4, 5), page.m_ticketGrid.GetComponentsInChildren<TicketKoukanItem>(true)[0].m_NameLabel.GetComponent<UILabel>().text);

			Game.Send("PressRightCursol");
			Game.RunUntil(() => page.m_step == GachaPageManager.enGachaPageStep.enWaitPushButton);
			Assert.Equal(2, page.m_pageNum);
			Assert.False(page.m_pageObj[1].activeSelf);
			Game.Send("PressLeftCursol");
			Game.Send("PressLeftCursol");
			Game.RunUntil(() => page.m_step == GachaPageManager.enGachaPageStep.enWaitPushButton);
			Assert.Equal(0, page.m_pageNum);

			Game.Send("PressReturn");
			Game.RunUntil(() => Application.loadedLevelName == "HomeMenu");
		}
	}

	[Fact]
	public void ADrawPostsTheGachaAndShowsTheMemberDrawn()
	{
		using (Game game = Start())
		{
			LoadPage();

			SelnezaManager draw = Draw("PushSelneza");
			Assert.False(draw.m_getDirection.gameObject.activeSelf);	// the new member's window, off until she is revealed
			SkipToResult(draw);
			var post = game.Server.Posts.Last();
			Assert.Equal("gacha_normal", post["func"]);
			Assert.Equal("101", post["gacha_id"]);
			Assert.Equal("1", post["gacha_type"]);
		}
	}

	[Fact]
	public void ATenDrawShowsTheTenMembersDrawnTheLastInTheCentreAndAMembersDetail()
	{
		using (Game game = Start())
		{
			LoadPage();

			SelnezaManager draw = Draw("Push10RenSelneza");
			Assert.Equal("2", game.Server.Posts.Last(p => p["func"] == "gacha_normal")["gacha_type"]);
			Assert.Equal(Enumerable.Range(9001, 10), draw.m_characterPanel.Select(p => p.GetComponent<CharacterFaceSelectIcon>().GetParam().originalId));

			// Skipped, the last one's direction as a new member tapped through to the result: the first face tapped shows its
			// member's detail, and member 6's icon its own.
			SkipToResult(draw);
			Game.Tap("m_characterPanel0");
			Assert.True(draw.m_charaDeteil.activeSelf);
			Assert.Equal("春野さくら", draw.m_charaDeteil.GetComponent<CharacterDeteilWindow>().m_charaNameLabel.GetComponent<UILabel>().text);	// member 1, not the centre's
			Game.Send("PressReturn");
			Game.Tap("m_characterPanel5");
			Game.RunUntil(() => draw.m_charaDeteil.activeSelf);
			Assert.Equal(SystemGlobalText.Instance.GetText(4, 6), draw.m_charaDeteil.GetComponent<CharacterDeteilWindow>().m_charaNameLabel.GetComponent<UILabel>().text);
			Game.Send("Nothing", null, 60);		// its picture and model loaded
			Game.Send("PressReturn");
			Assert.False(draw.m_charaDeteil.activeSelf);
			Assert.Empty(game.Missing());
		}
	}

	[Fact]
	public void TooFewStonesOpenTheStoneShopWhosePurchaseAnswersUnpaid()
	{
		using (Game game = Start(Game.DataWith(Game.UserWith("user/user_login.json", ("OTOISI", 0), ("OTOISI_CHARGE", 0)))))
		{
			LoadPage();

			// The draw's question, then the one that offers the stone shop.
			Game.Send("PushSelneza");
			Game.Send("ButtonFunction1");
			Game.Send("ButtonFunction1");
			Game.RunUntil(() => Object.FindObjectOfType<GoldShopMenu>() != null);
			Game.RunUntil(() => Object.FindObjectsOfType<GoldShopListItem>().Length == 2);
			Object.FindObjectsOfType<GoldShopListItem>()[0].SendMessage("OnPressBuyBtn");

			GoldShopPopup popup = Object.FindObjectOfType<GoldShopMenu>().m_sPopup;
			Game.RunUntil(() => popup.gameObject.activeSelf && popup.Text != string.Empty);
			Assert.Equal("購入に失敗しました", popup.Text);
			Assert.DoesNotContain(game.Server.Posts, p => p["func"] == "otoisi_android" || p["func"] == "gacha_normal");
			Assert.Equal(0, GameStateManager.g_stoneNum);
		}
	}

	// A draw by the gacha page's button (yes to its question), until the member drawn (the last one) stands in the centre.
	private static SelnezaManager Draw(string button)
	{
		Game.Send(button);
		Game.Send("ButtonFunction1");
		Game.RunUntil(() => Application.loadedLevelName == "Selneza");
		SelnezaManager draw = Object.FindObjectOfType<SelnezaManager>();
		Game.RunUntil(() => draw.m_centerCharaName.text == "月島れいな");
		return draw;
	}

	// The draw skipped: the member's model greets 2 s on (SelnezaManager times it by DateTime.Now, not by frames), then her
	// direction as a new member goes on by a tap on the screen and its decide, to the result.
	private static void SkipToResult(SelnezaManager draw)
	{
		Game.Send("PushSkip");
		Game.RunUntil(() => { System.Threading.Thread.Sleep(5); return Step(draw) == "enWaitNewMember"; }, 1200);
		Game.Send("Nothing", null, 60);
		Input.Tap();
		Game.Send("Nothing", null, 60);
		Game.Tap("m_getDirection/m_decideButton");
		Game.RunUntil(() => Step(draw) == "enWaitResult");
	}

	private static string Step(MonoBehaviour screen)
	{
		return screen.GetType().GetField("m_step", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(screen).ToString();
	}

	[Fact]
	public void JankenGachaPlaysAHandToItsReward()
	{
		using (Game game = Start())
		{
			LoadPage();
			Game.Send("PressLeftCursol");
			Game.Send("PushGacha", "1");	// the janken banner's button, with its janken type
			Game.Send("ButtonFunction1");
			Game.RunUntil(() => Application.loadedLevelName == "janken");
			JankenMain janken = Object.FindObjectOfType<JankenMain>();
			Game.RunUntil(() => Step(janken) != "enScore" && Step(janken) != "enInit");
			// The first janken explains itself in pop-ups.
			for (int i = 0; i < 10 && (Step(janken) == "enWait_Tutorial" || Object.FindObjectOfType<PopUpScript>() != null); i++) Game.Send("ButtonFunction1");
			// The match card waits for a tap on the screen; a match is won by the hand, then the attack.
			void WinMatch()
			{
				Input.Tap();
				Game.RunUntil(() => Step(janken) == "enWait_PushHand");
				Game.Tap("m_JankenHandButtons0");
				Game.RunUntil(() => Step(janken) == "enWait_KoubouWait");
				Game.Tap("m_KoubouButtons" + System.Array.FindIndex(janken.m_KoubouButtons, b => b.GetComponentsInChildren<UISprite>(true).Any(x => x.spriteName == "attack_icon")));
				Game.RunUntil(() => Step(janken) == "enWait_WinLose");
				Game.Send("Push_OK");
			}
			Game.RunUntil(() => Step(janken) == "enWait_MatchInfo" && janken.m_matchInfoObject.GetComponent<AnimationController>().IsAnimationEnd());
			WinMatch();

			// The battle won is rewarded with its member, shown under the star pod.
			Assert.Equal("白石ことね", janken.m_centerCharaName.text);
			string[] posts = game.Posted().SkipWhile(f => f != "janken/janken_start").ToArray();
			Assert.Equal(new[] { "janken/janken_start", "janken/janken_judge", "janken/janken_battle" }, posts);
			Assert.Equal("1", game.Server.Posts.First(p => p["func"] == "janken_start")["janken_type"]);
			Assert.Equal("1", game.Server.Posts.First(p => p["func"] == "janken_judge")["hand_id"]);
			Assert.Equal(((int)KoubouInput.Success).ToString(), game.Server.Posts.Last()["result"]);

			// The member comes in 1.75 s on (JankenMain times it by DateTime.Now, not by frames): new, its direction goes on by a tap on the screen and its decide.
			Game.RunUntil(() => { System.Threading.Thread.Sleep(5); return Step(janken) == "enWait_StarPod_result_WaitNewMember"; }, 1200);
			Game.Send("Nothing", null, 60);
			Input.Tap();
			Game.Send("Nothing", null, 60);
			Game.Tap("m_CharaGetDirection/m_decideButton");
			Game.RunUntil(() => Step(janken) == "enWait_StarPod_result3");
			// Next asks to go on for the stones; yes leads to the next match.
			Game.Tap("m_StarButtonUI0");
			Assert.Equal(SystemGlobalText.Instance.GetText(0, 246), Game.PopUpText());
			Game.TapPopUp();
			Game.RunUntil(() => Step(janken) == "enWait_MatchInfo" && janken.m_matchInfoObject.GetComponent<AnimationController>().IsAnimationEnd());

			// The second match won too: its two stars counted on from the first two.
			WinMatch();
			Game.RunUntil(() => { System.Threading.Thread.Sleep(5); return Step(janken) == "enWait_StarPod_result_WaitNewMember"; }, 1200);
			Assert.Equal(4, janken.m_WinStars.Count(s => s.activeSelf));
		}
	}

	[Fact]
	public void AButtonsValueIsGivenAsItsMethodsParameterAndAMismatchCallsNothing()
	{
		using (Game game = Start())
		{
			LoadPage();
			int before = GameStateManager.g_sendJankenId;
			Game.Send("PushGacha", "janken");	// not a number: logged as Unity does, the method is not called
			Game.Send("PushGacha");				// no value for its parameter: the same
			Assert.Equal(before, GameStateManager.g_sendJankenId);
			Game.Send("PushGacha", "7");
			Assert.Equal(7, GameStateManager.g_sendJankenId);
		}
	}

	// Pages right until the page that holds the type.
	private static void ShowPage<T>(GachaPageManager page) where T : Component
	{
		for (int i = 0; i < page.m_pageObj.Count && page.m_pageObj[page.m_pageNum].GetComponentsInChildren<T>(true).Length == 0; i++)
		{
			Game.Send("PressRightCursol");
			// The ticket page explains itself in pop-ups the first time.
			for (int j = 0; j < 10 && (page.m_step == GachaPageManager.enGachaPageStep.enWaitTicketTutorial || Object.FindObjectOfType<PopUpScript>() != null); j++) Game.Send("ButtonFunction1");
			Game.RunUntil(() => page.m_step == GachaPageManager.enGachaPageStep.enWaitPushButton);
		}
	}

	[Fact]
	public void TheTicketPageHoldsItsTicketsAndOtherPagesHideThem()
	{
		using (Game game = Start())
		{
			GachaPageManager page = LoadPage();
			ShowPage<TicketKoukanItem>(page);
			Assert.Same(page.m_ticketParentObject, page.m_pageObj[page.m_pageNum]);
			Assert.True(Object.FindObjectOfType<TicketKoukanItem>().gameObject.activeInHierarchy);

			ShowPage<SpecialTicketKoukanItem>(page);

			Assert.DoesNotContain(Object.FindObjectsOfType<TicketKoukanItem>(), t => t.gameObject.activeInHierarchy);
		}
	}

	[Fact]
	public void TicketsAreExchangedForANewMember()
	{
		using (Game game = Start())
		{
			GachaPageManager page = LoadPage();
			ShowPage<TicketKoukanItem>(page);
			Assert.False(page.m_getDirection.gameObject.activeSelf);	// the new member's window waits for a trade

			// A tap on the page's one ticket.
			Game.Tap("m_ticketPref(Clone)");
			Game.RunUntil(() => page.m_ticketConfirmWindow.activeSelf);
			Game.Send("ButtonFunction1");
			Game.RunUntil(() => page.m_step == GachaPageManager.enGachaPageStep.enWaitTicketKoukanDirection);

			Assert.Equal("ticket_trade", game.Server.Posts.Last()["func"]);
			Assert.Equal(SystemGlobalText.Instance.GetText(4, 5), page.m_getDirection.m_charaName.text);

			// The special ticket page's member, for its own tickets.
			Input.Tap();
			Game.Send("PressDecide");
			Game.RunUntil(() => page.m_getDirection.IsEnd());
			Game.RunUntil(() => page.m_step == GachaPageManager.enGachaPageStep.enWaitPushButton);
			ShowPage<SpecialTicketKoukanItem>(page);
			Game.Tap("m_specialTicketPrefab(Clone)");
			Game.RunUntil(() => page.m_ticketConfirmWindow.activeSelf);
			Game.Send("ButtonFunction1");
			Game.RunUntil(() => page.m_step == GachaPageManager.enGachaPageStep.enWaitTicketKoukanDirection);
			Assert.Equal("special_ticket_trade", game.Server.Posts.Last()["func"]);
			Assert.Equal("30", game.Server.Posts.Last()["currency_id"]);
			Assert.Equal("朝倉ひかり", page.m_getDirection.m_charaName.text);
			Game.Send("Nothing", null, 30);
			Assert.Empty(Object.FindObjectsOfType<PopUpScript>().Select(p => p.m_labelObject.GetComponent<UILabel>().text));	// the member's stand and model came (no "download failed")
		}
	}

	[Fact]
	public void PointsAreExchangedForAnItem()
	{
		using (Game game = Start())
		{
			GachaPageManager page = LoadPage();
			ShowPage<View_PointExchangeTop>(page);
			View_PointExchangeTop points = Object.FindObjectOfType<View_PointExchangeTop>();
			Assert.Equal("120", points.GetComponentsInChildren<UILabel>(true).First(l => l.name == "point_number").text);

			Game.Tap("point_exchange_btn");
			Game.RunUntil(() => Object.FindObjectOfType<PointExchangeConfirmationPopup>() != null);
			Game.Tap("common_pop_btn_yes");
			Game.RunUntil(() => game.Posted().Contains("trade/point_trade_exchange"));
			Game.RunUntil(() => Object.FindObjectsOfType<PopUpScript>().Any(p => p.m_labelObject.GetComponent<UILabel>().text == "アイテムを交換しました。メールボックスをご確認ください"));

			Assert.Equal("11", game.Server.Posts.Single(p => p["func"] == "point_trade_exchange")["trade_item_id"]);
			Assert.Equal("90", points.GetComponentsInChildren<UILabel>(true).First(l => l.name == "point_number").text);

			// The second item, a member: the post names it, and the member's detail shows until its return.
			Game.TapPopUp();
			Game.Tap("point_exchange_btn", 2);
			Game.RunUntil(() => Object.FindObjectOfType<PointExchangeConfirmationPopup>() != null);
			Game.Tap("common_pop_btn_yes");
			Game.RunUntil(() => page.m_step == GachaPageManager.enGachaPageStep.enWaitCharaDetail);
			Assert.Equal("12", game.Server.Posts.Last(p => p["func"] == "point_trade_exchange")["trade_item_id"]);
			Assert.True(page.m_CharaDeteil.activeSelf);
			Game.Send("Nothing", null, 30);
			Assert.Empty(Object.FindObjectsOfType<PopUpScript>());	// the member's picture and model came (no "download failed")
			Game.Send("PressReturn");
			Assert.False(page.m_CharaDeteil.activeSelf);
			Assert.Equal(GachaPageManager.enGachaPageStep.enWaitPushButton, page.m_step);
		}
	}

	private static string BoxStep(BoxSelnezaSelectManager box)
	{
		return typeof(BoxSelnezaSelectManager).GetField("m_step", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(box).ToString();
	}

	[Fact]
	public void ABoxGachaLineupIsSetFromMembersAndVariations()
	{
		using (Game game = Start())
		{
			GachaPageManager page = LoadPage();
			Game.Send("PressRightCursol");
			Game.RunUntil(() => page.m_step == GachaPageManager.enGachaPageStep.enWaitPushButton);
			Game.Send("BoxSelnezaSet");
			Game.RunUntil(() => Application.loadedLevelName == "BoxSelneza_member_choice");
			BoxSelnezaSelectManager box = Object.FindObjectOfType<BoxSelnezaSelectManager>();
			Game.RunUntil(() => BoxStep(box) == "eMemberSelect");

			foreach (OshimenItem member in box.m_memberSelect.GetComponentsInChildren<OshimenItem>().Where(m => m.GetID() != 4)) member.SendMessage("OnClick");
			Game.Send("OnDecide");
			Game.RunUntil(() => BoxStep(box) == "eVariationSelect");
			Game.Send("OnRandomVariation");
			Game.Send("OnDecide");
			Game.RunUntil(() => BoxStep(box) == "eConfirmation");
			Game.Send("OnDecide");
			Game.RunUntil(() => Application.loadedLevelName == "gacha");

			var post = game.Server.Posts.Single(p => p["func"] == "gacha_box_lineup_set");
			Assert.Equal("201", post["gacha_id"]);
			Assert.Equal("3", post["member_id_1"]);
			Assert.Equal("5", post["member_id_2"]);
			Assert.Matches("^3_[12]_1$", post["variation_set_1"]);
			// Back on the box gacha's page (the second gacha page), then drawn.
			page = Object.FindObjectOfType<GachaPageManager>();
			Game.RunUntil(() => page.m_step == GachaPageManager.enGachaPageStep.enWaitPushButton);
			Assert.Equal(2, page.m_pageNum);
			Game.Send("PushSelneza");
			Game.Send("ButtonFunction1");
			Game.RunUntil(() => Application.loadedLevelName == "Selneza");
			Assert.Equal("201", game.Server.Posts.Last(p => p["func"] == "gacha_normal")["gacha_id"]);
			Assert.Empty(game.Missing());	// the members' pictures in the confirmation, the draw's
		}
	}

	[Fact]
	public void TheTestManagersDrawUntilTheStonesRunOutAndReport()
	{
		// The draws' replies leave fewer stones than a draw costs (5): each loop reports after its round.
		using (Game game = Start(Game.DataWith(Game.UserWith("gacha/gacha_normal.json", ("OTOISI", 0), ("OTOISI_CHARGE", 3)), Game.UserWith("janken/janken_start.json", ("OTOISI", 0), ("OTOISI_CHARGE", 3)))))
		{
			Game.Load("GachaTest");
			GachaTestManager gacha = Object.FindObjectOfType<GachaTestManager>();
			Game.RunUntil(() => gacha.m_goAOLPrefab.activeSelf);
			Game.Send("OnLogin");
			Game.RunUntil(() => Object.FindObjectOfType<GachaTestPlate>() != null);
			Object.FindObjectOfType<GachaTestPlate>().SendMessage("OnOneLottery");
			Game.RunUntil(() => Object.FindObjectOfType<PopUpScript>() != null);
			Assert.Equal(1, game.Server.Posts.Count(p => p["func"] == "gacha_normal"));
			Assert.EndsWith("に出力しました", Object.FindObjectOfType<PopUpScript>().m_labelObject.GetComponent<UILabel>().text);
			Game.Send("ButtonFunction1");

			Game.Load("JankenTest");
			JankenTestManager janken = Object.FindObjectOfType<JankenTestManager>();
			Game.RunUntil(() => janken.m_goAOLPrefab.activeSelf);
			Game.Send("OnLogin");
			Game.RunUntil(() => Object.FindObjectOfType<JankenTestPlate>() != null);
			Object.FindObjectOfType<JankenTestPlate>().SendMessage("OnExecButton");
			Game.RunUntil(() => Object.FindObjectOfType<PopUpScript>() != null);
			Assert.Equal(1, game.Server.Posts.Count(p => p["func"] == "janken_stop"));
			Assert.EndsWith("に出力しました", Object.FindObjectOfType<PopUpScript>().m_labelObject.GetComponent<UILabel>().text);
		}
	}

	[Fact]
	public void ABoxGachaLineupIsRemovedItsBonusesListedAndViewed()
	{
		using (Game game = Start())
		{
			GachaPageManager page = LoadPage();
			Game.Send("PressRightCursol");
			Game.RunUntil(() => page.m_step == GachaPageManager.enGachaPageStep.enWaitPushButton);

			Game.Send("BoxSelnezaBounsList");
			Game.RunUntil(() => Object.FindObjectOfType<BoxSelnezaBonusList>() != null);
			Assert.Equal("201", game.Server.Posts.Last(p => p["func"] == "gacha_bonus_list")["gacha_id"]);
			Object.FindObjectOfType<BoxSelnezaBonusList>().Close();
			Game.RunUntil(() => page.IsCanPush());

			Game.Send("OnBoxSelnezaRemove");
			Assert.Equal("BOXガチャのラインナップが設定されていません", Object.FindObjectOfType<PopUpScript>().m_labelObject.GetComponent<UILabel>().text);
			Game.Send("ButtonFunction1");
			Game.RunUntil(() => game.Posted().Contains("gacha/gacha_box_remove"));
			Assert.Equal("201", game.Server.Posts.Last()["gacha_id"]);

			// View only: the lineup set shows, without the member choice.
			Game.Send("BoxSelnezaConfirmation");
			Game.RunUntil(() => Application.loadedLevelName == "BoxSelneza_member_choice");
			BoxSelnezaSelectManager box = Object.FindObjectOfType<BoxSelnezaSelectManager>();
			Game.RunUntil(() => BoxStep(box) == "eOnlyConfirmation");
			Assert.False(box.m_memberSelect.gameObject.activeSelf);
			Game.Send("OnBack");
			Game.RunUntil(() => Application.loadedLevelName == "gacha");
		}
	}
}
