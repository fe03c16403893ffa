// Friends, the mail box and its presents, invite codes: the scenes Friend, MailBox and InviteCode driven by their buttons.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FriendTests
{
	// The texts that Title loads, then the scene.
	private static void Open(string scene)
	{
		SystemGlobalText.Instance.SetStartText();
		Game.RunUntil(() => SystemGlobalText.Instance.IsEnd());
		Game.Load(scene);
	}

	private static string[] Funcs(Game game)
	{
		lock (game.Server.Posts) return game.Server.Posts.Select(p => p["page"] + "/" + p["func"]).ToArray();
	}

	// An item of the friend or request list. Its prefab holds no managers: the screen that lists it sets the one it uses.
	private static FriendItem Item(FriendManager friend)
	{
		FriendItem item = Object.FindObjectsOfType<FriendItem>().First(i => i.m_deleteManager == friend.gameObject || i.m_friendManager == friend.gameObject);
		item.m_songManager = null;
		if (item.m_deleteManager != friend.gameObject) item.m_deleteManager = null;
		if (item.m_friendManager != friend.gameObject) item.m_friendManager = null;
		return item;
	}

	private static string PopUpText()
	{
		PopUpScript popup = Object.FindObjectsOfType<PopUpScript>().Last();
		return popup.m_labelObject.GetComponent<UILabel>().text;
	}

	// The shipped server data with one reply replaced.
	private static string DataWith(string page, string func, string json)
	{
		string data = Directory.CreateTempSubdirectory().FullName;
		foreach (string file in Directory.GetFiles(Path.Combine(System.AppContext.BaseDirectory, "data"), "*", SearchOption.AllDirectories))
		{
			string target = Path.Combine(data, Path.GetRelativePath(Path.Combine(System.AppContext.BaseDirectory, "data"), file));
			Directory.CreateDirectory(Path.GetDirectoryName(target));
			File.Copy(file, target);
		}
		File.WriteAllText(Path.Combine(data, page, func + ".json"), json);
		return data;
	}

	[Fact]
	public void TheFriendListShowsItsCountAndPages()
	{
		using (Game game = new Game())
		{
			game.Boot();
			Open("Friend");
			FriendManager friend = Object.FindObjectOfType<FriendManager>();
			Game.RunUntil(() => friend.m_step == FriendManager.MAIN_STEP.MAIN);

			Assert.Equal(new[] { "group/change_group_check", "friend/friend_list" }, Funcs(game));
			Assert.Equal("007/030", friend.m_friendCount.GetComponent<UILabel>().text);
			Assert.Equal("01/02", friend.m_pageLabel.text);
			Assert.Equal(2, Object.FindObjectsOfType<FriendItem>().Count(item => item.m_deleteManager == friend.gameObject));

			Game.Send("PressNextPage");
			Assert.Equal("2", game.Server.Posts.Last()["page_id"]);
			Assert.Equal("02/02", friend.m_pageLabel.text);
		}
	}

	[Fact]
	public void AFriendsProfileOpensAndTheFriendIsRemoved()
	{
		using (Game game = new Game())
		{
			game.Boot();
			Open("Friend");
			FriendManager friend = Object.FindObjectOfType<FriendManager>();
			Game.RunUntil(() => friend.m_step == FriendManager.MAIN_STEP.MAIN);

			Item(friend).PressFriendButton();
			Game.RunUntil(() => friend.m_step == FriendManager.MAIN_STEP.MAIN);
			Assert.Equal(new[] { "user/user_myprofile", "friend/friend_profile" }, Funcs(game).Skip(2));
			Assert.Equal("Aoi", friend.m_myPageObj.GetComponent<ProfileWindowVer2>().m_userNameLabel.text);

			Game.Send("PressDelete");
			Game.Send("ButtonFunction1");
			Assert.Equal("friend/friend_remove", Funcs(game).Last());
			Assert.Equal("2001", game.Server.Posts.Last()["target_id"]);
			Assert.Equal(SystemGlobalText.Instance.GetText(0, 198), PopUpText());
			Game.Send("ButtonFunction1");
			Assert.Equal("friend/friend_list", Funcs(game).Last());
		}
	}
}
