// The start: the player loads Splash, whose date check sends the game to GameEndScene today; behind that check the
// Splash loader fetches the master file and SplashManager reads the API and asset servers out of it.
using System.IO;
using System.Reflection;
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
			Player.Boot(new StringWriter());
			Application.LoadLevel("Splash");
			Engine.Frame();
			SplashManager splash = Object.FindObjectOfType<SplashManager>();
			// Behind the date check: the phase that the check leads to while the game runs.
			FieldInfo phase = typeof(SplashManager).GetField("ePhase", BindingFlags.Instance | BindingFlags.NonPublic);
			phase.SetValue(splash, System.Enum.Parse(phase.FieldType, "LoadStart"));
			typeof(SplashManager).GetField("oSplashLoader", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(splash, splash.GetComponent<SplashLoader>());

			Game.RunUntil(() => Application.loadedLevelName == "Title");

			Assert.Equal(game.Server.BaseUrl, GameDefine.sc_strServerPath_API);
			Assert.Equal(game.Server.BaseUrl + "assets/", GameDefine.sc_strServerPath_Assets);
			Assert.Equal(game.Server.BaseUrl + GameDefine.sc_strAPIPrefix, GameDefine.GetServerPath_API());
		}
	}
}
