// The title screen and the start behind the date check: Title's own load, a new user's group choice and creation, a
// returning user's tutorial state, take-over, cache clear, and the scenes around it (StartLoad, error, refund,
// maintenance, server select, Dummy).
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void TitleLoadsByItselfAndItsTapKeepsTheDateCheck()
	{
		using (Game game = new Game())
		{
			game.Boot();
			Game.Load("Title");
			TitleManager title = Object.FindObjectOfType<TitleManager>();
			Game.RunUntil(() => title.m_step == TitleManager.STEP.TITLE);

			Assert.Equal(new[] { "version/title_member_list", "version/get_url", "version/version_check", "version/get_cache_time", "user/user_login" }, game.Posted());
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
			game.Start();	// a new user: no saved AOL id
			TitleManager title = Object.FindObjectOfType<TitleManager>();
			FirstGroupChangeManager groups = title.m_FirstGroupChangeManager;

			Player.Behind();	// the tap behind its date check
			Game.RunUntil(() => groups.m_step == FirstGroupChangeManager.eFirstGroupChangeStep.eWaitSelect);
			for (int i = 0; i < 2; i++) Engine.Frame();	// the tutorial's pop-up comes in (its in-animation)
			Assert.True(groups.m_GroupSelectOBj.activeSelf);
			Assert.Equal(8, groups.m_GroupSelectOBj.transform.Find("AKB_panel/texture_phot").GetComponent<UITexture>().mainTexture.width);

			Assert.Equal("所属するグループを選んでください", Game.PopUpText());
			Game.Send("ButtonFunction1");
			Game.Send("OnPressAKB");
			Assert.Equal("AKBで始めますか？", Game.PopUpText());
			Game.Send("ButtonFunction1");
			Assert.Equal("チュートリアルをスキップしますか？", Game.PopUpText());
			Game.Send("ButtonFunction1");
			Game.RunUntil(() => Application.loadedLevelName == "FirstDownload");

			Assert.Equal(10001, PlayerPrefs.GetInt("aolId"));
			Assert.NotEmpty(PlayerPrefs.GetString("guid"));
			Assert.Equal("f6e5d4c3b2", System_GlobalValue.GetNetworkInfo().iSessionID);
			var create = game.Server.Posts.Single(p => p["func"] == "user_create");
			Assert.Equal(PlayerPrefs.GetString("guid"), create["guid"]);
			Assert.Equal("1", create["group_id"]);
			var step = game.Server.Posts.Last(p => p["func"] != "get_loading_bg");	// the last before FirstDownload's own
			Assert.Equal("tutorial_set_step", step["func"]);
			Assert.Equal(("3", "1", "1"), (step["type"], step["step"], step["skip"]));
			Assert.Equal("Startup", GameStateManager.g_firstDLNextName);
		}
	}

	[Fact]
	public void AReturningUserWhoEndedTheTutorialGoesOnToTheHomeDownload()
	{
		using (Game game = new Game())
		{
			game.Boot();
			TitleManager title = Object.FindObjectOfType<TitleManager>();

			Player.Behind();	// the tap behind its date check
			Game.RunUntil(() => Application.loadedLevelName == "FirstDownload");

			Assert.Equal(new[] { "tutorial/tutorial_get_step", "client/client_get_define", "event/event_check" }, game.Posted());
			Assert.Equal(new[] { 1, 2, 3, 4, 0 }, GameStateManager.g_KeninMenber.Take(5));
			Assert.Equal("HomeMenu", GameStateManager.g_firstDLNextName);
			Assert.Equal(2051, GameStateManager.g_firstDownloadBit);
			Assert.Equal(10001, PlayerPrefs.GetInt("aolId"));
		}
	}

	[Theory]
	[InlineData(0, "FirstDownload", "Initial_input")]	// a step to resume: the tutorial's nickname input, after the download
	[InlineData(1, "FirstDownload", "HomeMenu")]			// an update first (tutorial_update), then the event check
	[InlineData(2, "Title", null)]						// the save data was deleted: a new user, back to the group choice
	public void TheTutorialStateDecidesWhereAReturningUserGoes(int type, string scene, string next)
	{
		string step = "{\"STATUS\":1,\"DATA\":{\"TYPE\":" + type + ",\"COUNT\":1,\"LIST\":[{\"TYPE\":3,\"STEP\":4,\"SKIP\":0}]}}";
		using (Game game = new Game(Game.DataWith(("tutorial/tutorial_get_step.json", step))))
		{
			game.Boot();
			TitleManager title = Object.FindObjectOfType<TitleManager>();
			GameStateManager.g_firstDLNextName = null;

			Player.Behind();	// the tap behind its date check
			Game.RunUntil(() => Application.loadedLevelName != "Title" || title.m_step == TitleManager.STEP.FirstGroupChange);

			Assert.Equal(scene, Application.loadedLevelName);
			Assert.Equal(next, GameStateManager.g_firstDLNextName);
			Assert.Equal(type == 1, game.Posted().Contains("tutorial/tutorial_update"));
			Assert.Equal(type != 2, PlayerPrefs.HasKey("aolId"));
		}
	}

	[Fact]
	public void TakeOverPublishesACodeAndAnEnteredCodeGivesTheAolIdThatTitleLogsIn()
	{
		using (Game game = new Game())
		{
			game.Boot();

			Game.Send("PressHikitugi");
			Game.RunUntil(() => Application.loadedLevelName == "takeover_code");
			Game.RunUntil(() => Object.FindObjectOfType<TakeOverCodeManager>().m_codeLabel.text == "TK7Q2M9X");
			Assert.Equal("10001", Object.FindObjectOfType<TakeOverCodeManager>().m_aolIdLabel.text);
			Game.Send("PushBack");
			Game.RunUntil(() => Application.loadedLevelName == "Title" && Object.FindObjectOfType<TitleManager>().m_step == TitleManager.STEP.TITLE);

			Game.Send("TakeCodeCheckButton");
			Game.RunUntil(() => Application.loadedLevelName == "takeover_code_check");
			TakeOverCodeCheckManager check = Object.FindObjectOfType<TakeOverCodeCheckManager>();
			Game.Send("PushDecide");
			Assert.Equal("入力されていません", Game.PopUpText());
			Game.Send("ButtonFunction1");
			check.m_codeInput.value = "TK7Q2M9X";
			Game.Send("PushDecide");
			Game.RunUntil(() => Application.loadedLevelName == "Title" && Object.FindObjectOfType<TitleManager>().m_step == TitleManager.STEP.TITLE);

			Assert.Equal(10002, PlayerPrefs.GetInt("aolId"));
			var transfer = game.Server.Posts.Single(p => p["func"] == "user_transfer");
			Assert.Equal(("TK7Q2M9X", PlayerPrefs.GetString("guid")), (transfer["transfer_code"], transfer["guid"]));
			Assert.Equal("10002", game.Server.Posts.Last(p => p["func"] == "user_login")["aol_id"]);
		}
	}

	[Fact]
	public void AWrongTakeOverCodeIsRefusedWithItsMessageAndTheRightOneIsThenTaken()
	{
		using (Game game = new Game())	// the server refuses the code WRONG000
		{
			game.Boot();
			string guid = PlayerPrefs.GetString("guid");
			Game.Send("TakeCodeCheckButton");
			Game.RunUntil(() => Application.loadedLevelName == "takeover_code_check");
			Game.Tap("m_codeInput");
			Game.Send("OnInput", "WRONG000");
			Game.Send("PushDecide");

			// The error status ends its request: the reply's message, no reconnect pop-up, nothing saved.
			Assert.Equal("引き継ぎコードが正しくありません", Game.PopUpText());
			Assert.Null(Object.FindObjectOfType<ReconnectPopUp>());
			Game.Send("ButtonFunction1");
			Assert.Equal((10001, guid), (PlayerPrefs.GetInt("aolId"), PlayerPrefs.GetString("guid")));

			// The right code, posted after it, is taken: its AOL id and the guid sent with it saved.
			Game.Tap("m_codeInput");
			Game.Send("OnInput", new string('\b', 8) + "TK7Q2M9X");	// the wrong code erased, the right one typed
			Game.Send("PushDecide");
			Game.RunUntil(() => Application.loadedLevelName == "Title");
			var transfer = game.Server.Posts.Last(p => p["func"] == "user_transfer");
			Assert.Equal(("TK7Q2M9X", 10002), (transfer["transfer_code"], PlayerPrefs.GetInt("aolId")));
			Assert.Equal(transfer["guid"], PlayerPrefs.GetString("guid"));
			Assert.NotEqual(guid, PlayerPrefs.GetString("guid"));
		}
	}

	[Fact]
	public void TheCacheButtonAsksThenClearsTheCacheAndSaysSo()
	{
		using (Game game = new Game())
		{
			game.Boot();
			TitleManager title = Object.FindObjectOfType<TitleManager>();
			Assert.True(File.Exists(DirectoryUtil.CachesDatasDirectoryPath + "/title_bg_0.png"));

			Game.Send("CacheButton");
			Assert.Equal("キャッシュをクリアしますか？", Game.PopUpText());
			Game.Send("ButtonFunction2");
			Assert.Equal(TitleManager.STEP.TITLE, title.m_step);
			Assert.True(File.Exists(DirectoryUtil.CachesDatasDirectoryPath + "/title_bg_0.png"));

			Game.Send("CacheButton");
			Game.Send("ButtonFunction1");
			Assert.Equal("キャッシュのクリアが完了しました", Game.PopUpText());
			Assert.False(title.m_chashClearWaitLabel.gameObject.activeInHierarchy);	// hidden with its wait object
			Assert.Empty(Directory.GetFileSystemEntries(DirectoryUtil.CachesDirectoryPath));
			Game.Send("ButtonFunction1");
			Assert.Equal(TitleManager.STEP.TITLE, title.m_step);
		}
	}
}
