// A new user's first steps after the title screen: the opening and the movie, the tutorial's pop-ups, the nickname.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FirstTests
{
	[Fact]
	public void AnEventsMovieComesAfterTheDownloadThroughDummyWithoutAProLicenceAndTheOpeningGoesToStartLoad()
	{
		using (Game game = new Game(Game.DataWith(("event/event_check.json", "{\"STATUS\": 1, \"DATA\": {\"EVENT_ID\": 3}}"))))
		{
			StringWriter output = game.Boot();
			Player.Behind();	// the tap: a returning user while an event is on
			Game.RunUntil(() => Application.loadedLevelName == "HomeMenu", 3000);
			string[] scenes = output.ToString().Split('\n').Where(l => l.StartsWith("scene: ")).ToArray();
			Assert.Equal(new[] { "scene: FirstDownload", "scene: Dummy", "scene: MovieScene", "scene: HomeMenu" }, scenes.SkipWhile(l => l != "scene: FirstDownload"));

			Game.Load("Op");
			Game.RunUntil(() => Application.loadedLevelName == "StartLoad", 120);
		}
	}

	[Fact]
	public void ATutorialPopUpOpensAndItsButtonClosesItForTheHelperThatWaits()
	{
		using (Game game = new Game())
		{
			game.Boot();
			Player.Behind();	// the tap: the returning user's path loads the tutorial's texts
			Game.RunUntil(() => Application.loadedLevelName == "HomeMenu", 3000);
			bool ended = false;

			TutorialHelper.Instance.Start(eTUTORIAL_STEP.GROUP_SELECT, () => ended = true);
			Game.RunUntil(() => Object.FindObjectOfType<PopUpScript>() != null);
			PopUpScript popup = Object.FindObjectOfType<PopUpScript>();
			Assert.Equal("所属するグループを選んでください", popup.m_labelObject.GetComponent<UILabel>().text);
			Game.Send("Nothing", null, 2);	// its in-animation
			Assert.False(ended);

			Game.Send("ButtonFunction1");

			Assert.True(popup == null);
			Assert.True(ended);
		}
	}

	[Fact]
	public void ANicknameIsSetAfterAnEmptyOneIsRefusedAndTheTutorialGoesOnToTheDownload()
	{
		using (Game game = new Game())
		{
			game.Boot();
			GameStateManager.g_isSkipTutorial = false;
			Game.Load("Initial_input");
			InitialInputManager input = Object.FindObjectOfType<InitialInputManager>();
			Game.Send("OpenPolicy");
			Assert.True(input.m_webViewRoot.activeSelf);
			Assert.Equal("https://www.example/other_menu_term_of_use", input.m_webViewRoot.GetComponent<Webview>().m_Url);

			Game.Send("PressDecide");
			Assert.Equal("入力されていません", Game.PopUpText());
			Game.TapPopUp();

			input.m_TextInput.GetComponent<UIInput>().value = "さくら";
			input.m_douiPolicyBox.GetComponent<UIToggle>().value = true;
			input.m_TwentyBox.GetComponent<UIToggle>().value = true;
			Game.Send("PressDecide");
			Assert.Equal("さくらでよろしいですか？", Game.PopUpText());
			Game.TapPopUp();
			Game.TapPopUp();
			Game.RunUntil(() => Application.loadedLevelName == "FirstDownload");

			Assert.Equal(new[] { "user/user_set_name", "user/user_login", "tutorial/tutorial_set_step" }, game.Posted().Where(f => f != "client/get_loading_bg"));	// FirstDownload's own post aside
			Assert.Equal(("さくら", "1"), (System.Uri.UnescapeDataString(game.Server.Posts[0]["name"]), game.Server.Posts[0]["adult"]));
			Assert.Equal("HomeMenu", GameStateManager.g_firstDLNextName);
		}
	}

	[Fact]
	public void TheMainTutorialsFavouriteIsPickedFromTheServersListAndSet()
	{
		using (Game game = new Game())
		{
			game.Boot();
			GameStateManager.g_tutorial = 67;
			GameStateManager.g_isSkipTutorial = false;
			Game.Load("StartUp");
			StartUpManager startUp = Object.FindObjectOfType<StartUpManager>();
			Game.RunUntil(() => startUp.m_step == StartUpStep.WaitChoice);
			StartupItem[] items = Object.FindObjectsOfType<StartupItem>();
			Assert.Equal(new[] { 1, 2, 3 }, items.Select(i => i.GetParam().id));

			startUp.PushStartupItem(items[1].gameObject);
			Game.Send("PressDecide");
			Game.TapPopUp();
			Game.RunUntil(() => Application.loadedLevelName == "Initial_input");

			Assert.Equal(new[] { "favorite/favorite_member_list", "favorite/favorite_member_set", "tutorial/tutorial_set_step" }, game.Posted());
			Assert.Equal("2", game.Server.Posts[1]["member_id"]);
			Assert.Equal((int)Defines.eTutorial.INITIAL_INPUT, GameStateManager.g_tutorial);
		}
	}
}
