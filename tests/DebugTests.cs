// The debug and test screens, each loaded by name as a person starts it.
using UnityEngine;
using Xunit;

public class DebugTests
{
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

			// Small meshes hidden, others shown.
			Game.Load("LightCheckTest");
			Transform light = Object.FindObjectOfType<LightCheckTest>().transform;
			MeshRenderer small = new GameObject("small").AddComponent<MeshRenderer>();
			MeshRenderer large = new GameObject("large").AddComponent<MeshRenderer>();
			small.transform.parent = light;
			large.transform.parent = light;
			small.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			large.enabled = false;
			Engine.Frame();
			Assert.False(small.enabled);
			Assert.True(large.enabled);

			// The movie starts.
			Game.Load("MovieTest");
			Engine.Frame();
			Assert.Equal("op.mp4", Handheld.lastMovie);
		}
	}
}
