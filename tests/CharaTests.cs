// The member menu and the screens behind it: character list, unit, farewell, protection, photo change, picture book.
using System.Linq;
using UnityEngine;
using Xunit;

public class CharaTests
{
	// The texts that Title loads before any menu is opened.
	internal static void LoadTexts()
	{
		SystemGlobalText.Instance.SetStartText();
		Game.RunUntil(() => SystemGlobalText.Instance.IsEnd());
	}

	// The last post of an API (by its func), or null.
	internal static System.Collections.Generic.Dictionary<string, string> Post(Game game, string func)
	{
		lock (game.Server.Posts) return game.Server.Posts.LastOrDefault(p => p.TryGetValue("func", out string f) && f == func);
	}

	internal static void Open(Game game, string scene)
	{
		game.Boot();
		LoadTexts();
		Game.Load(scene);
		Game.Send("Nothing", null, 60);
	}

	[Theory]
	[InlineData("PushEditUnit", "Unit")]
	[InlineData("PushCharaList", "CharacterList")]
	[InlineData("PushProtectChara", "protectChara")]
	[InlineData("PushByeChara", "byeChara")]
	[InlineData("pushAlbum", "zukan")]
	[InlineData("PressReturn", "HomeMenu")]
	public void MemberMenuPlatesGoToTheirScreens(string tap, string scene)
	{
		using (Game game = new Game())
		{
			Open(game, "member_menu");
			Assert.NotNull(Post(game, "change_group_check"));
			Assert.Equal(5, Object.FindObjectOfType<MemberPageManager>().m_menuPlateObj.Length);

			Game.Send(tap);

			Game.RunUntil(() => Application.loadedLevelName == scene);
		}
	}
}
