// The start: the player loads Splash, whose date check sends the game to GameEndScene today; behind that check the
// Splash loader fetches the master file and SplashManager reads the API and asset servers out of it.
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void SplashSendsTheGameToTheEndSceneToday()
	{
		StringWriter output = new StringWriter();

		Assert.Equal(0, Player.Run("Splash", new StringReader("quit\n"), output));

		Assert.Contains("scene: Splash", output.ToString());
		Assert.Contains("scene: GameEndScene", output.ToString());
		Assert.Equal("GameEndScene", Application.loadedLevelName);
	}

	[Fact]
	public void SplashReadsTheServersFromTheMasterFileAndGoesToTitle()
	{
		using (Game game = new Game())
		{
			GameDefine.sc_strServerPath_API = string.Empty;
			GameDefine.sc_strServerPath_Assets = string.Empty;
			game.Start();

			Assert.Equal(game.Server.BaseUrl, GameDefine.sc_strServerPath_API);
			Assert.Equal(game.Server.BaseUrl + "assets/", GameDefine.sc_strServerPath_Assets);
			Assert.Equal(game.Server.BaseUrl + GameDefine.sc_strAPIPrefix, GameDefine.GetServerPath_API());
		}
	}
}
