// The debug and test screens, each loaded by name as a person starts it.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DebugTests
{
	[Fact]
	public void TestModelAssetDownloadsTheUnitsModelsAndTextures()
	{
		using (Game game = new Game())
		{
			game.Boot();
			Game.Add<TestModelAsset>("TestModelAsset");	// the model loader of the debug screens, which no scene of the table holds
			Game.RunUntil(() => TestModelAsset.g_acTextures != null && TestModelAsset.g_acTextures.All(texture => texture != null));
			Assert.All(TestModelAsset.g_charcterGameObjects, model => Assert.NotNull(model));
		}
	}

	[Fact]
	public void AModelBundleThatIsNotThereLeadsToTheErrorScene()
	{
		string data = Game.DataWith();
		File.Delete(Path.Combine(data, "assets", "2015092501_yE4HNtZW", "aolasset", "Android", "Prefabs.Android.unity3d"));
		using (Game game = new Game(data))
		{
			game.Boot();
			Game.Add<TestModelAsset>("TestModelAsset");	// the model loader of the debug screens, which no scene of the table holds
			Game.RunUntil(() => Application.loadedLevelName == "error");
		}
	}

	[Fact]
	public void TheModelViewPagesThroughTheMembersDecidesACostumeAndGoesHome()
	{
		using (Game game = new Game())
		{
			game.Boot();
			Game.Load("DebugModelView");
			Engine.Frame();
			DebugModelViewManager view = Object.FindObjectOfType<DebugModelViewManager>();
			string[] Names() { return Object.FindObjectsOfType<UILabel>().Where(l => l.name == "m_labelParentObject(Clone)").Select(l => l.text).ToArray(); }
			Assert.Equal(new[] { "1:" + SystemGlobalText.Instance.GetText(4, 1), "2:" + SystemGlobalText.Instance.GetText(4, 2), "3:" + SystemGlobalText.Instance.GetText(4, 3) }, Names());
			Assert.False(view.m_prevButton.activeSelf);

			Game.Send("NextButton");
			Assert.Equal("4:" + SystemGlobalText.Instance.GetText(4, 4), Names()[0]);
			Assert.True(view.m_prevButton.activeSelf);
			Game.Send("PrevButton");
			Assert.Equal("1:" + SystemGlobalText.Instance.GetText(4, 1), Names()[0]);

			// A typed body and accessory decided: their names shown, back on the first page.
			Game.Tap("input_body");
			Game.Send("OnInput", "2");
			Game.Tap("input_ac");
			Game.Send("OnInput", "0");
			Game.Send("PressDecide");
			Assert.Equal(SystemGlobalText.Instance.GetText(9, 2), view.m_bodyAcNameLabel.text);

			Game.Send("BackButton");
			Assert.Equal("HomeMenu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void TheSmallTestScreensDoWhatTheirCodeDoes()
	{
		using (Game game = new Game())
		{
			game.Boot();

			// The button test cycles its objects: each tap plays the next one's animation.
			Game.Load("TestButtonMessage");
			Engine.Frame();
			TestButtonMessage buttons = Object.FindObjectOfType<TestButtonMessage>();
			GameObject[] objects = buttons.testGameObject;
			buttons.SendMessage("TestButton");
			Assert.True(objects[1].GetComponent<Animation>().isPlaying);
			Assert.False(objects[2].GetComponent<Animation>().isPlaying);

			// The debug string on its label.
			Game.Load("testtxtt");
			UserOperation.debugStr = "tap 3";
			Engine.Frame();
			Assert.Equal("tap 3", Object.FindObjectOfType<testtxtt>().GetComponent<UILabel>().text);

			// The scene's small lights hidden, the others shown.
			Game.Load("LightCheckTest");
			MeshRenderer[] lights = Object.FindObjectOfType<LightCheckTest>().GetComponentsInChildren<MeshRenderer>();
			Assert.True(lights[0].enabled);
			Engine.Frame();
			Assert.Equal(new[] { false, true }, lights.Select(light => light.enabled));

			// The movie starts.
			Game.Load("MovieTest");
			Engine.Frame();
			Assert.Equal("op.mp4", Handheld.lastMovie);
		}
	}

	[Fact]
	public void TheAssetBrowserListsTheServersThenAFoldersAssets()
	{
		using (Game game = new Game())
		{
			game.Boot();
			Game.Load("TestLorrovio");
			Game.RunUntil(() => GUI.drawn.Any(text => text.StartsWith("[stand-in]")));
			string server = GUI.drawn.Single(text => text.StartsWith("[stand-in]"));
			Assert.Equal("[stand-in] api=" + game.Server.BaseUrl + ", asset=" + game.Server.BaseUrl + "assets/", server);

			GUI.Press(server);
			Game.RunUntil(() => GUI.drawn.Contains("Android/"));
			Assert.Contains("URL: " + game.Server.BaseUrl + "assets/2015092501_yE4HNtZW/aolasset/", GUI.drawn);
			Assert.Equal(game.Server.BaseUrl + "assets/", GameDefine.sc_strServerPath_Assets);

			// Down the folders to the tutorial images, each bundle fetched and shown in turn; back up by the parent link.
			foreach (string folder in new[] { "Android/", "UI/", "tutorial/" })
			{
				Game.RunUntil(() => GUI.drawn.Contains(folder));
				GUI.Press(folder);
			}
			Game.RunUntil(() => GUI.drawn.Contains("tutorial_img_11_01.Android.unity3d") && GUI.drawn.Contains("tutorial_img_11_02.Android.unity3d"));
			GUI.Press("Parent Directory");
			Game.RunUntil(() => GUI.drawn.Contains("tutorial/"));
		}
	}
}
