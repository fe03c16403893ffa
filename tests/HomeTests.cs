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
	// The shipped server data with some files replaced (path under data/ -> text).
	private static string DataWith(params (string path, string text)[] files)
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		string shipped = Path.Combine(AppContext.BaseDirectory, "data");
		foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
		{
			string target = Path.Combine(folder, Path.GetRelativePath(shipped, file));
			Directory.CreateDirectory(Path.GetDirectoryName(target));
			File.Copy(file, target);
		}
		foreach (var f in files) File.WriteAllText(Path.Combine(folder, f.path), f.text);
		return folder;
	}

	// The player's start with the texts that Title loads, then the scene.
	private static StringWriter Open(Game game, string scene)
	{
		StringWriter output = game.Boot();
		SystemGlobalText.Instance.SetStartText();
		Game.RunUntil(() => SystemGlobalText.Instance.IsEnd());
		Game.Load(scene);
		return output;
	}

	private static string[] Funcs(Game game)
	{
		lock (game.Server.Posts) return game.Server.Posts.Select(p => p["page"] + "/" + p["func"]).ToArray();
	}

	// The home, run until its main step (no pop-up stops it with the shipped data).
	private static HomeMenuManager OpenHome(Game game, StringWriter[] output = null)
	{
		StringWriter scenes = Open(game, "HomeMenu");
		if (output != null) output[0] = scenes;
		HomeMenuManager home = Object.FindObjectOfType<HomeMenuManager>();
		Game.RunUntil(() => home.m_step == (int)HomeMenuManager.eMAIN_STEP.MAIN);
		return home;
	}

	// Taps the pop-up's first button (once its opening has ended) while the condition holds.
	private static void Tap(Func<bool> open)
	{
		for (int tap = 0; tap < 20 && open(); tap++) Game.Send("ButtonFunction1", null, 5);
		Assert.False(open());
	}

	private static string PopUpText()
	{
		return Object.FindObjectsOfType<PopUpScript>().Last().m_labelObject.GetComponent<UILabel>().text;
	}

	[Fact]
	public void HomeLoadsInOrderAndShowsTheMarqueeBannersAndOshimen()
	{
		using (Game game = new Game())
		{
			HomeMenuManager home = OpenHome(game);

			Assert.Equal((int)HomeMenuManager.eMAIN_STEP.MAIN, home.m_step);
			Assert.Equal(new[] { "event/home_all_information", "client/client_get_define", "shop/set_shopitem_check", "client/client_get_define", "group/change_group_check", "friendship/motion_line_list", "zukan/zukan_voice_list" }, Funcs(game));
			Assert.Equal("今日もレッスンがんばろう！", home.m_commonObj.GetComponent<Common>().m_botLabelObj.GetComponent<UILabel>().text);
			Assert.Equal(2, Object.FindObjectsOfType<BannerItem>().Length);
			Assert.Equal("ライブを3回クリアしよう", home.m_nextThemeTextObj.GetComponent<UILabel>().text);
			Assert.Equal(1, GameStateManager.g_3DMember);
			Assert.NotNull(home.m_cdObj.GetComponent<CDHomeMenuItem>().m_photoObj[0].GetComponent<UITexture>().mainTexture);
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
		foreach (var (tap, scene) in new[] { ("Change2Theme", "theme"), ("Change2Event", "Event"), ("Change2Mail", "MailBox"), ("Change2Lesson", "Lesson"), ("DidTapShop", "NewShop"), ("HomeButtonMessage", "HomeMenu"), ("LiveButtonMeesage", "Select"), ("EtcButtonMessage", "other_menu") })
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

	[Fact]
	public void HomePopUpsComeUpFromTheReply()
	{
		string home = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", "event", "home_all_information.json"));
		string withBonus = home.Replace("\"MAIL_COUNT\":0", "\"MAIL_COUNT\":1").Replace("\"NOTICE\":{\"IS_SHOPMENU\":0}", "\"NOTICE\":{\"IS_SHOPMENU\":0},\"DIALOG\":[{\"TYPE\":3,\"MESSAGE\":\"ミッションクリア！\"}]");
		using (Game game = new Game(DataWith(("event/home_all_information.json", withBonus))))
		{
			Open(game, "HomeMenu");
			HomeMenuManager menu = Object.FindObjectOfType<HomeMenuManager>();
			// The login bonus first, then the server's mission message, then the home.
			Game.RunUntil(() => menu.m_step == (int)HomeMenuManager.eMAIN_STEP.LOGIN_POPUP_WAIT);
			Tap(() => menu.m_step == (int)HomeMenuManager.eMAIN_STEP.LOGIN_POPUP_WAIT);
			Game.RunUntil(() => menu.m_step == (int)HomeMenuManager.eMAIN_STEP.MISSION_POPUP_WAIT);
			Assert.Equal("ミッションクリア！", PopUpText());
			Tap(() => menu.m_step == (int)HomeMenuManager.eMAIN_STEP.MISSION_POPUP_WAIT);
			Game.RunUntil(() => menu.m_step == (int)HomeMenuManager.eMAIN_STEP.MAIN);
		}
	}

	[Fact]
	public void GroupChangeFromHomePostsTheChange()
	{
		using (Game game = new Game())
		{
			HomeMenuManager home = OpenHome(game);
			SELECTED_GROUP group = GameStateManager.g_selectedGroup;
			int ske = GameStateManager.g_selectedSKE;
			GameStateManager.g_selectedGroup = SELECTED_GROUP.SELECTED_GROUP_AKB;
			GameStateManager.g_selectedSKE = 1;	// the login's: SKE has been chosen before
			Game.Send("OnGroupChangeButton");
			GroupChangeManager change = home.m_groupChangeManagerObj.GetComponent<GroupChangeManager>();
			Game.RunUntil(() => change.GetStep() == GROUP_CHANGE_STEP.eWAIT_SELECT);
			Game.Send("OnPressSKEGroup");
			Tap(() => change.GetStep() == GROUP_CHANGE_STEP.eWAIT_SKE_Confirm);	// yes
			Game.RunUntil(() => Funcs(game).Contains("user/user_change_group"));
			lock (game.Server.Posts) Assert.Equal(((int)SELECTED_GROUP.SELECTED_GROUP_SKE).ToString(), game.Server.Posts.Last(p => p["func"] == "user_change_group")["group_id"]);
			GameStateManager.g_selectedGroup = group;
			GameStateManager.g_selectedSKE = ske;
		}
	}
}
