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
	private static void Open(Game game, string scene)
	{
		game.Boot();
		SystemGlobalText.Instance.SetStartText();
		Game.RunUntil(() => SystemGlobalText.Instance.IsEnd());
		Game.Load(scene);
	}

	private static string[] Funcs(Game game)
	{
		lock (game.Server.Posts) return game.Server.Posts.Select(p => p["page"] + "/" + p["func"]).ToArray();
	}

	private static HomeMenuManager OpenHome(Game game)
	{
		Open(game, "HomeMenu");
		HomeMenuManager home = Object.FindObjectOfType<HomeMenuManager>();
		Game.RunUntil(() => home.m_step == (int)HomeMenuManager.eMAIN_STEP.MAIN || Object.FindObjectOfType<PopUpScript>() != null);
		return home;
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
}
