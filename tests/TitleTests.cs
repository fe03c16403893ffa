// The title screen and the start behind the date check: Title's own load, a new user's group choice and creation, a
// returning user's tutorial state, take-over, cache clear, and the scenes around it (StartLoad, error, refund,
// maintenance, server select, Dummy).
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
	private static string[] Funcs(Game game)
	{
		lock (game.Server.Posts) return game.Server.Posts.Select(p => p["page"] + "/" + p["func"]).ToArray();
	}

	// Title's own load again, for a user without a saved AOL id.
	private static TitleManager LoadTitleAsANewUser()
	{
		PlayerPrefs.DeleteKey("aolId");
		Game.Load("Title");
		TitleManager title = Object.FindObjectOfType<TitleManager>();
		Game.RunUntil(() => title.m_step == TitleManager.STEP.TITLE);
		return title;
	}

	// The step that Title's tap led to while the game ran (today its date check leads to the end scene): out, after the
	// one-time cache clear.
	private static void TapBeforeTheServiceEnded(TitleManager title)
	{
		title.m_step = PlayerPrefs.HasKey("AssetCacheClear_20141210") ? TitleManager.STEP.OUT : TitleManager.STEP.AssetCacheClear;
	}

	private static string PopUpText()
	{
		return Object.FindObjectsOfType<PopUpScript>().Last().m_labelObject.GetComponent<UILabel>().text;
	}

	[Fact]
	public void TitleLoadsByItselfAndItsTapKeepsTheDateCheck()
	{
		using (Game game = new Game())
		{
			game.Boot();
			TitleManager title = Object.FindObjectOfType<TitleManager>();

			Assert.Equal(new[] { "version/title_member_list", "version/get_url", "version/version_check", "version/get_cache_time", "user/user_login" }, Funcs(game));
			Assert.Equal("https://www.example/android_store", DataBase.GetUrl(eTEXT_INFO.eANDROID_STORE));
			Assert.True(title.m_TapStartText.activeSelf);
			Assert.False(title.m_loadingBarObject.activeSelf);
			Assert.Equal("チュートリアルをスキップしますか？", SystemGlobalText.Instance.GetText(24, 379));
			Assert.True(File.Exists(DirectoryUtil.CachesDatasDirectoryPath + "/title_bg_0.png"));
			Assert.Equal(16, title.m_BgTexture.mainTexture.width);

			Game.Send("OnClick");
			Game.RunUntil(() => Application.loadedLevelName == "GameEndScene");
		}
	}

	[Fact]
	public void ANewUserChoosesAGroupSkipsTheTutorialAndIsCreated()
	{
		using (Game game = new Game())
		{
			game.Boot();
			TitleManager title = LoadTitleAsANewUser();
			FirstGroupChangeManager groups = title.m_FirstGroupChangeManager;

			TapBeforeTheServiceEnded(title);
			Game.RunUntil(() => groups.m_step == FirstGroupChangeManager.eFirstGroupChangeStep.eWaitSelect);
			for (int i = 0; i < 2; i++) Engine.Frame();	// the tutorial's pop-up comes in (its in-animation)
			Assert.True(groups.m_GroupSelectOBj.activeSelf);
			Assert.Equal(8, groups.m_GroupSelectOBj.transform.Find("SKE_panel/texture_phot").GetComponent<UITexture>().mainTexture.width);

			Assert.Equal("所属するグループを選んでください", PopUpText());
			Game.Send("ButtonFunction1");
			Game.Send("OnPressSKE");
			Assert.Equal("SKEで始めますか？", PopUpText());
			Game.Send("ButtonFunction1");
			Assert.Equal("チュートリアルをスキップしますか？", PopUpText());
			Game.Send("ButtonFunction1");
			Game.RunUntil(() => Application.loadedLevelName == "FirstDownload");

			Assert.Equal(10001, PlayerPrefs.GetInt("aolId"));
			Assert.NotEmpty(PlayerPrefs.GetString("guid"));
			Assert.Equal("f6e5d4c3b2", System_GlobalValue.GetNetworkInfo().iSessionID);
			var create = game.Server.Posts.Single(p => p["func"] == "user_create");
			Assert.Equal(PlayerPrefs.GetString("guid"), create["guid"]);
			Assert.Equal("2", create["group_id"]);
			var step = game.Server.Posts.Last();
			Assert.Equal("tutorial_set_step", step["func"]);
			Assert.Equal(("3", "1", "1"), (step["type"], step["step"], step["skip"]));
			Assert.Equal("Startup", GameStateManager.g_firstDLNextName);
		}
	}
}
