// The network core: an API posted through Network_Manager to the server stand-in, its reply analysed, its manager ended.
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class NetworkTests
{
	private static Network_NW_ManagerBase.eAccessStep StepOf(Network_NW_ManagerBase manager)
	{
		return (Network_NW_ManagerBase.eAccessStep)typeof(Network_NW_ManagerBase).GetField("m_eAccessStep", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager);
	}

	[Fact]
	public void LoginSetsTheUserAndTheSession()
	{
		using (Game game = new Game())
		{
			Game.Add<Network_Manager>("Network_Manager");
			Title_NW_Manager title = Game.Add<Title_NW_Manager>("Title_NW_Manager");

			title.RequestLogin();
			Game.RunUntil(title.IsAccessEnd);

			Assert.Equal(Network_NW_ManagerBase.eAccessStep.eEnd_Success, StepOf(title));
			Assert.Equal("Guest", GameStateManager.g_userName);
			Assert.Equal("123456789", GameStateManager.g_friendCode);
			Assert.Equal("ABCD1234", GameStateManager.g_inviteCode);
			Assert.Equal("a1b2c3d4e5", System_GlobalValue.GetNetworkInfo().iSessionID);
			Assert.Equal(1, System_GlobalValue.GetNetworkInfo().iSessionCount);
			var post = game.Server.Posts.Last();
			Assert.Equal("user", post["page"]);
			Assert.Equal("user_login", post["func"]);
		}
	}

	[Fact]
	public void AnErrorStatusEndsItsRequestForItsApiToHandleAndTheNextOneGoesOut()
	{
		string empty = Directory.CreateTempSubdirectory().FullName;
		using (Game game = new Game(empty))
		{
			Network_Manager network = Game.Add<Network_Manager>("Network_Manager");
			Title_NW_Manager title = Game.Add<Title_NW_Manager>("Title_NW_Manager");

			title.RequestLogin();
			title.RequestCheckEvent();
			Game.RunUntil(() => game.Server.Posts.Count == 2 && !network.IsActive());

			Assert.Equal(EResCode.eFAILED_FUNCTION, GameStateManager.m_errorCode);
			Assert.Equal(ENetworkError.eNone, network.GetRecentErrorKind());
			Assert.Null(Object.FindObjectOfType<ReconnectPopUp>());
		}
	}

	[Fact]
	public void TutorialStepsAreReadFromTheReplyList()
	{
		using (Game game = new Game())
		{
			Game.Add<Network_Manager>("Network_Manager");
			Title_NW_Manager title = Game.Add<Title_NW_Manager>("Title_NW_Manager");

			title.GetTutorialStepListAPI();
			Game.RunUntil(title.IsAccessEnd);

			TutorialData step = Assert.Single(title.GetTutorialData());
			Assert.Equal(ETutorialType.eSkip, step.type);
			Assert.Equal(ETutorialSimpliyStep.eEndTutorial, step.simpliyStep);
			Assert.False(step.isSkip);
			Assert.Equal(0, title.GetResultType());
		}
	}

	[Fact]
	public void ASessionOutIsATitleBackErrorThatClearsTheQueue()
	{
		string data = Directory.CreateTempSubdirectory().FullName;
		Directory.CreateDirectory(Path.Combine(data, "user"));
		File.WriteAllText(Path.Combine(data, "user", "user_login.json"), "{\"STATUS\":-6,\"MESSAGE\":\"session out\"}");
		using (Game game = new Game(data))
		{
			Network_Manager network = Game.Add<Network_Manager>("Network_Manager");
			Title_NW_Manager title = Game.Add<Title_NW_Manager>("Title_NW_Manager");

			title.RequestLogin();
			title.RequestCheckEvent();
			Game.RunUntil(network.IsSessionOut);
			Game.RunUntil(() => !network.IsActive());

			Assert.Equal(ENetworkError.eSessionOut, network.GetRecentErrorKind());
			Assert.False(title.IsAccessEnd());
			Assert.Single(game.Server.Posts);
		}
	}

	[Fact]
	public void ReconnectFromTheErrorPopupSendsTheFailedApiAgain()
	{
		using (Game game = new Game())
		{
			game.Start();
			Title_NW_Manager title = Object.FindObjectOfType<Title_NW_Manager>();
			lock (game.Server.Posts) game.Server.Posts.Clear();
			Player.PointAt("http://127.0.0.1:1/");	// offline: nothing answers
			title.RequestLogin();
			Game.RunUntil(() => Object.FindObjectOfType<ReconnectPopUp>() != null);
			Assert.Equal(ENetworkError.eOffline, Network_Manager.GetInst().GetRecentErrorKind());

			// The server answers now; the player taps the popup's button.
			Player.PointAt(game.Server.BaseUrl);
			Object.FindObjectOfType<ReconnectPopUp>().SendMessage("Reconnect");
			Game.RunUntil(() => StepOf(title) == Network_NW_ManagerBase.eAccessStep.eEnd_Success);

			Assert.Equal("user/user_login", Assert.Single(game.Posted()));
			Assert.Equal("Guest", GameStateManager.g_userName);
			Assert.Null(Object.FindObjectOfType<ReconnectPopUp>());
		}
	}
}
