// The gacha area: the gacha page and its lists, draws, janken gacha, ticket and point exchange, box gacha, the test managers.
using System.Linq;
using UnityEngine;
using Xunit;

public class GachaTests
{
	// The texts that the title screen loads before any menu, and the stones that the home screen's user data gave.
	private static Game Start(int stones = 0)
	{
		Game game = new Game();
		game.Boot();
		SystemGlobalText.Instance.SetStartText();
		Game.RunUntil(SystemGlobalText.Instance.IsEnd);
		GameStateManager.g_freeStoneNum = stones;
		GameStateManager.g_PayStoneNum = 0;
		return game;
	}

	private static GachaPageManager LoadPage()
	{
		Game.Load("gacha");
		GachaPageManager page = Object.FindObjectOfType<GachaPageManager>();
		Game.RunUntil(() => page.m_step == GachaPageManager.enGachaPageStep.enWaitPushButton);
		return page;
	}

	private static string[] Funcs(Game game)
	{
		return game.Server.Posts.Select(p => p["page"] + "/" + p["func"]).ToArray();
	}

	private static void Dump(Game game)
	{
		foreach (var e in Engine.Logged) System.IO.File.AppendAllText("/tmp/gdbg.txt", "\nLOGGED " + e);
		foreach (string f in Funcs(game)) System.IO.File.AppendAllText("/tmp/gdbg.txt", "\nPOST " + f);
	}

	private static void Tree(Transform t, string indent)
	{
		System.IO.File.AppendAllText("/tmp/gdbg.txt", "\n" + indent + t.name + " " + t.gameObject.activeSelf + " [" + string.Join(",", t.gameObject.GetComponents<Component>().Select(c => c.GetType().Name)) + "]");
		foreach (Transform c in t) Tree(c, indent + "  ");
	}

	[Fact]
	public void ThePageLoadsItsListsInOrderPagesAndReturnsHome()
	{
		using (Game game = Start())
		{
			GachaPageManager page = LoadPage();

			Assert.Equal(new[] { "group/change_group_check", "janken/janken_score", "janken/janken_list", "gacha/gacha_list", "trade/ticket_trade_list",
				"trade/special_ticket_trade_list", "trade/point_trade_class_list", "trade/point_trade_item_list", "announce/announce_list", "event/home_all_information" }, Funcs(game));
			// Janken, two gacha pages (positions 0 and 1), tickets, the special ticket page, point exchange; the first gacha page shows.
			Assert.Equal(6, page.m_pageObj.Count);
			Assert.Equal(1, page.m_pageNum);
			Assert.True(page.m_pageObj[1].activeSelf);
			Assert.Equal("桜井あおい", page.m_ticketGrid.GetComponentsInChildren<TicketKoukanItem>(true)[0].m_NameLabel.GetComponent<UILabel>().text);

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
		using (Game game = Start(stones: 10))
		{
			LoadPage();

			Game.Send("PushSelneza");
			Game.Send("ButtonFunction1");
			Game.RunUntil(() => Application.loadedLevelName == "Selneza");
			SelnezaManager draw = Object.FindObjectOfType<SelnezaManager>();
			Game.RunUntil(() => draw.m_centerCharaName.text == "月島れいな");
			var post = game.Server.Posts.Last();
			Assert.Equal("gacha_normal", post["func"]);
			Assert.Equal("101", post["gacha_id"]);
			Assert.Equal("1", post["gacha_type"]);
		}
	}
}
