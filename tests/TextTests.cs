// The game's texts: SystemGlobalText downloads its text files from the asset server and answers GetText.
using UnityEngine;
using Xunit;

public class TextTests
{
	[Fact]
	public void TextsAreDownloadedAndLookedUpBySheetAndId()
	{
		using (Game game = new Game())
		{
			SystemGlobalText texts = Engine.AddSceneComponent<SystemGlobalText>(new GameObject("SystemGlobalText") { tag = "SystemGlobalText" });

			texts.SetStartText();
			Game.RunUntil(() => texts.IsEnd() || texts.IsError());

			Assert.True(texts.IsEnd());
			Assert.Same(texts, SystemGlobalText.Instance);
			Assert.Equal("通信に失敗しました", texts.GetText(0, 1));
			Assert.Null(texts.GetText(0, 999));
		}
	}
}
