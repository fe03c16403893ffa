// The scenes around the title screen: StartLoad, the network error scene, the refund notice, maintenance, the debug
// server select and the Dummy scene.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartSceneTests
{
	// Runs until a pop-up is shown and its in-animation has ended, so that a tap reaches it.
	private static void PopUpComesIn()
	{
		Game.RunUntil(() => UnityEngine.Object.FindObjectsOfType<PopUpScript>().Any());
		for (int i = 0; i < 2; i++) Engine.Frame();
	}

	// What the game printed (Application.OpenURL says on the console which page it opens) while the action ran.
	private static string Console(Action action)
	{
		TextWriter original = System.Console.Out;
		StringWriter output = new StringWriter();
		System.Console.SetOut(output);
		try { action(); }
		finally { System.Console.SetOut(original); }
		return output.ToString();
	}

	[Fact]
	public void StartLoadReadsTheTextsChecksTheVersionAndGoesOn()
	{
		using (Game game = new Game())
		{
			game.Boot();

			Game.Load("StartLoad");
			Game.RunUntil(() => Application.loadedLevelName == "MovieTitle");
			Assert.Equal(new[] { "version/version_check" }, game.Posted());
			Game.RunUntil(() => Application.loadedLevelName == "Title", 3);	// the title movie (behind the Pro licence check) goes on to Title

			Assert.Equal(string.Empty, System_GlobalValue.GetNetworkInfo().iSessionID);
			Assert.True(SystemGlobalText.Instance.IsEnd());
		}
	}

	[Fact]
	public void TheErrorSceneShowsTheMessageThenChecksTheVersionAndGoesToTitle()
	{
		using (Game game = new Game())
		{
			game.Boot();
			GameStateManager.g_errorMessage = "通信に失敗しました";
			GameStateManager.m_errorCode = EResCode.eFAILED_FUNCTION;

			Game.Load("Error");
			PopUpComesIn();
			Assert.Equal("通信に失敗しました", Game.PopUpText());
			Game.Send("ButtonFunction1");
			Game.RunUntil(() => Application.loadedLevelName == "Title");

			Assert.Equal(new[] { "version/version_check", "version/title_member_list" }, game.Posted().Take(2));
		}
	}

	[Fact]
	public void AVersionErrorSendsThePlayerToTheStore()
	{
		using (Game game = new Game())
		{
			game.Boot();
			GameStateManager.g_errorMessage = "新しいバージョンがあります";
			GameStateManager.m_errorCode = EResCode.eRES_FAILED_VERSION;

			Game.Load("error");
			PopUpComesIn();
			Assert.Equal("新しいバージョンがあります", Game.PopUpText());
			string printed = Console(() => Game.Send("ButtonFunction1"));

			Assert.Contains("OpenURL https://www.example/android_store", printed);
			Assert.Equal("error", Application.loadedLevelName);
			Assert.Equal("新しいバージョンがあります", Game.PopUpText());
		}
	}

	[Fact]
	public void TheRefundNoticeShowsTheAolIdAndATakeOverCode()
	{
		using (Game game = new Game())
		{
			game.Boot();
			Game.Load("RefundScene");
			Game.Send("Nothing", null, 1);
			RefundManager refund = UnityEngine.Object.FindObjectOfType<RefundManager>();
			Transform dialog = refund.m_baseCanvas.transform.Find("PassSetEndDialog");
			Assert.False(dialog.gameObject.activeSelf);

			Game.Tap("SettingButton");	// a uGUI button (its onClick)
			Game.RunUntil(() => dialog.gameObject.activeSelf);
			Assert.Equal("AOL_ID: 10001", dialog.Find("AOLID").GetComponent<Text>().text);
			Assert.Equal("引き継ぎコード: TK7Q2M9X", dialog.Find("Code").GetComponent<Text>().text);
			Assert.Contains("OpenURL https://refund.example/", Console(() => Game.Tap("WebButton")));
			Game.Tap("CloseButton");

			Assert.False(dialog.gameObject.activeSelf);
			Assert.Equal("user/make_transfer_code", game.Posted().Last());
			Game.Send("Nothing");
			Assert.Equal("RefundScene", Application.loadedLevelName);
		}
	}

	[Fact]
	public void AMaintenanceReplyShowsTheMaintenanceSceneWhoseRetryChecksTheVersionAndGoesToTitle()
	{
		string maintenance = "{\"STATUS\":-2,\"MESSAGE\":\"ただいまメンテナンス中です\",\"DATA\":{\"WEB_URL\":\"https://maintenance.example/\"}}";
		using (Game game = new Game(Game.DataWith(("tutorial/tutorial_get_step.json", maintenance))))
		{
			game.Boot();
			Player.Behind();	// the tap behind its date check: the tutorial state is asked during maintenance
			Game.RunUntil(() => Application.loadedLevelName == "Maintenance");

			UILabel message = UnityEngine.Object.FindObjectOfType<MaintenanceManager>().m_MessageLabel;
			Game.RunUntil(() => message.text == "ただいまメンテナンス中です");
			Assert.Contains("OpenURL https://maintenance.example/", Console(() => Game.Send("PushCMButton")));
			Assert.Equal(new[] { "tutorial/tutorial_get_step" }, game.Posted());	// once: no retry

			Game.Send("PushRetry");
			Game.RunUntil(() => Application.loadedLevelName == "Title");
			Assert.Equal(new[] { "version/version_check", "version/title_member_list" }, game.Posted().Skip(1).Take(2));
		}
	}

	[Fact]
	public void ServerSelectListsTheServersAndTheChoiceSetsThePathsAndTheAolId()
	{
		using (Game game = new Game())
		{
			game.Boot();
			PlayerPrefs.SetInt("JANKEN", 1);
			Game.Load("ServerSelect");
			ServerSelectManager select = UnityEngine.Object.FindObjectOfType<ServerSelectManager>();
			Game.RunUntil(() => UnityEngine.Object.FindObjectsOfType<ServerSelectButton>().Length > 0);
			ServerSelectButton server = Assert.Single(UnityEngine.Object.FindObjectsOfType<ServerSelectButton>());
			Assert.Equal("stand-in", server.m_sLabel.text);
			Assert.Equal("10001", select.m_sAOLID.text);

			Game.Send("UserDelete");
			Assert.False(PlayerPrefs.HasKey("aolId"));
			Assert.False(PlayerPrefs.HasKey("JANKEN"));
			Game.Tap("input_aolid");
			Game.Send("OnInput", "10005");
			Game.Send("OnDecide", null, 1);

			Assert.Equal("Splash", Application.loadedLevelName);
			Assert.Equal(10005, PlayerPrefs.GetInt("aolId"));
			Assert.Equal(game.Server.BaseUrl, GameDefine.sc_strServerPath_API);
			Assert.Equal(game.Server.BaseUrl + "assets/", GameDefine.sc_strServerPath_Assets);
			Assert.Equal(string.Empty, GameDefine.sc_strServerPath_Master);
		}
	}

	[Fact]
	public void DummyGoesOnToTheSceneItIsGiven()
	{
		using (Game game = new Game())
		{
			game.Boot();
			GameStateManager.g_dummyNextSceneName = "Maintenance";

			Game.Load("Dummy");
			Game.RunUntil(() => Application.loadedLevelName == "Maintenance", 60);
		}
	}
}
