// A new user's first steps after the title screen: the opening and the movie, the tutorial's pop-ups, the nickname.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FirstTests
{
	private static string[] Funcs(Game game)
	{
		lock (game.Server.Posts) return game.Server.Posts.Select(p => p["page"] + "/" + p["func"]).ToArray();
	}

	[Fact]
	public void TheMovieIsSkippedWithoutAProLicenceAndTheOpeningGoesToStartLoad()
	{
		using (Game game = new Game())
		{
			game.Boot();
			GameStateManager.g_nextSceneName = "Maintenance";

			Game.Load("MovieScene");
			Game.RunUntil(() => Application.loadedLevelName == "Maintenance", 3);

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
}
