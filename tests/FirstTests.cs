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
}
