// The title screen and the start behind the date check: Title's own load, a new user's group choice and creation, a
// returning user's tutorial state, take-over, cache clear, and the scenes around it (StartLoad, error, refund,
// maintenance, server select, Dummy).
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
	private static string[] Funcs(Game game)
	{
		lock (game.Server.Posts) return game.Server.Posts.Select(p => p["page"] + "/" + p["func"]).ToArray();
	}

	[Fact]
	public void TitleLoadsByItselfAndItsTapKeepsTheDateCheck()
	{
		using (Game game = new Game())
		{
			game.Boot();
			TitleManager title = Object.FindObjectOfType<TitleManager>();

			Assert.Equal(new[] { "version/title_member_list", "version/get_url", "version/version_check", "version/get_cache_time", "user/user_login" }, Funcs(game));
			Assert.Equal("https://www.example/android_store", DataBase.GetUrl(eTEXT_INFO.eANDROID_STORE));
			Assert.True(title.m_TapStartText.activeSelf);
			Assert.False(title.m_loadingBarObject.activeSelf);
			Assert.Equal("チュートリアルをスキップしますか？", SystemGlobalText.Instance.GetText(24, 379));
			Assert.True(File.Exists(DirectoryUtil.CachesDatasDirectoryPath + "/title_bg_0.png"));
			Assert.Equal(16, title.m_BgTexture.mainTexture.width);

			Game.Send("OnClick");
			Game.RunUntil(() => Application.loadedLevelName == "GameEndScene");
		}
	}
}
