// The social screens: score, request-song and event rankings, group events and the oshimen change, driven by their buttons' messages.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SocialTests
{
	/// <summary>The player's start with the texts loaded (as Title's load leaves them), then the scene.</summary>
	private static void Open(Game game, string scene)
	{
		game.Boot();
		SystemGlobalText.Instance.SetStartText();
		Game.RunUntil(SystemGlobalText.Instance.IsEnd);
		Game.Load(scene);
	}

	/// <summary>The shipped server data with one API's reply replaced.</summary>
	private static string DataWith(string page, string func, string reply)
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		string shipped = Path.Combine(System.AppContext.BaseDirectory, "data");
		foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
		{
			string copy = Path.Combine(folder, Path.GetRelativePath(shipped, file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		File.WriteAllText(Path.Combine(folder, page, func + ".json"), reply);
		return folder;
	}

	private static bool Posted(Game game, string func, string field = null, string value = null)
	{
		lock (game.Server.Posts) return game.Server.Posts.Any(p => p.TryGetValue("func", out string f) && f == func && (field == null || p[field] == value));
	}

	private static string Text(GameObject label) { return label.GetComponent<UILabel>().text; }

	//------------------------------------------------------------------
	// Rankings
	//------------------------------------------------------------------

	[Fact]
	public void ScoreRankingShowsASongsRankingAndChangesSongDifficultyAndOnlyMe()
	{
		using (Game game = new Game())
		{
			Open(game, "ScoreRanking");
			ScoreRankingManager manager = Object.FindObjectOfType<ScoreRankingManager>();
			Game.RunUntil(() => Posted(game, "rhythm_game_ranking_data") && Ranking_NW_Manager.GetInst().IsAccessEnd());
			Game.RunUntil(() => manager.m_RankingItemObjs[0].GetComponent<ScoreRankingItem>().GetInfo().m_userName == "みなみ");
			Assert.True(Posted(game, "rhythm_game_ranking_list"));
			Assert.True(Posted(game, "rhythm_game_ranking_data", "rhythm_game_id", "101"));
			Assert.Equal(3, manager.m_RankingItemObjs.Count(o => o.activeSelf));

			// The second song from the sort window (the list dragged one item down): its stage of the same id.
			Game.Send("PushSortUpper");
			Assert.True(manager.m_sorSongtUIRoot.activeSelf);
			manager.m_sortSongPanel.transform.localPosition = new Vector3(0, 60, 0);
			Game.Send("PushSortDecide");
			Game.RunUntil(() => Posted(game, "rhythm_game_ranking_data", "rhythm_game_id", "201"));

			// Its second difficulty.
			Game.Send("PushSortUnder");
			manager.m_sortSongPanel.transform.localPosition = new Vector3(0, 60, 0);
			Game.Send("PushSortDecide");
			Game.RunUntil(() => Posted(game, "rhythm_game_ranking_data", "rhythm_game_id", "203"));

			Game.Send("PressMySelf");
			Game.RunUntil(() => manager.m_RankingItemObjs[0].GetComponent<ScoreRankingItem>().GetInfo().m_userName == "プレイヤー");
			Assert.True(Posted(game, "rhythm_game_ranking_data_myself", "rhythm_game_id", "203"));
			Assert.Equal("自分", Text(manager.m_ChoiceMySelfLabel));

			// A player's profile, closed by return; then return leaves for the other menu.
			manager.m_RankingItemObjs[0].GetComponent<ScoreRankingItem>().Click();
			Game.RunUntil(() => Posted(game, "friend_profile", "friend_id", "1") && Posted(game, "user_myprofile", "friend_id", "1") && Object.FindObjectOfType<ProfileWindowVer2>() != null && Object.FindObjectOfType<ProfileWindowVer2>().m_userNameLabel.text == "みなみ");
			Game.Send("PressReturn");
			Assert.False(manager.m_profWindow.activeSelf);
			Game.Send("PressReturn");
			Game.RunUntil(() => Application.loadedLevelName == "other_menu");
		}
	}

	[Theory]
	[InlineData(0, "ランキングはまだありません")]
	[InlineData(1, "ランキングは集計中です")]
	public void AnEmptyScoreRankingShowsWhyInAPopup(int state, string message)
	{
		using (Game game = new Game(DataWith("ranking", "rhythm_game_ranking_data", "{\"STATUS\":1,\"DATA\":{\"STATE\":" + state + ",\"COUNT\":0,\"LIST\":[]}}")))
		{
			Open(game, "ScoreRanking");
			Game.RunUntil(() => Object.FindObjectOfType<PopUpScript>() != null);
			Assert.Equal(message, Text(Object.FindObjectOfType<PopUpScript>().m_labelObject));
		}
	}
}
