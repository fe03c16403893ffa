// The social screens: score, request-song and event rankings, group events and the oshimen change, driven by their buttons' messages.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SocialTests
{
	/// <summary>The player's start with the texts loaded and the tutorial texts set from them (as Title's load leaves them), then the scene.</summary>
	private static void Open(Game game, string scene)
	{
		game.Boot();
		SystemGlobalText.Instance.SetStartText();
		Game.RunUntil(SystemGlobalText.Instance.IsEnd);
		TutorialManager.Instance.Init();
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

	/// <summary>Taps a pop-up's first button through its pages until it closes.</summary>
	private static void PageThrough()
	{
		Game.RunUntil(() => Object.FindObjectOfType<PopUpScript>() != null);
		for (int tap = 0; tap < 20 && Object.FindObjectOfType<PopUpScript>() != null; tap++) Game.Send("ButtonFunction1", null, 5);
		Assert.Null(Object.FindObjectOfType<PopUpScript>());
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
			Game.RunUntil(() => Posted(game, "friend_profile", "friend_id", "1") && Posted(game, "user_myprofile", "friend_id", "1") && Object.FindObjectOfType<ProfileWindowVer2>() != null && Object.FindObjectOfType<ProfileWindowVer2>().m_userNameLabel.text == "Aoi");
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

	[Fact]
	public void RequestSongRankingTutorialThenAHeartVoteReloadsTheRanking()
	{
		using (Game game = new Game())
		{
			Open(game, "RequestSongRanking");
			RequestSongRankingManager manager = Object.FindObjectOfType<RequestSongRankingManager>();
			// The first visit's tutorial, closed by its button; the ranking with the hearts and the period.
			Game.RunUntil(() => Object.FindObjectOfType<PopUpScript>() != null);
			Assert.False(Posted(game, "reqhour_music_rank"));
			PageThrough();
			Game.RunUntil(() => manager.m_RankingItemObjs[0].GetComponent<RquestSongRankingItem>().GetInfo().m_songid == 3);
			Assert.Equal("12", Text(manager.m_heartNumLabel));
			Assert.Equal("受付期間 2015/10/01 12:00～2015/10/31 23:59", manager.m_openText.text);
			Assert.True(PlayerPrefs.HasKey("SONG_RANKING_TUTORIAL"));

			// Three hearts for the first song: count, confirm, vote, and the list reloads.
			GameStateManager.g_heartNum = 12;	// as the user's data holds it
			manager.m_RankingItemObjs[0].GetComponent<RquestSongRankingItem>().PushUseHeart();
			Game.RunUntil(() => manager.m_VoteNumPop.gameObject.activeSelf && manager.m_VoteNumPop.m_voteInput.value == "1");
			manager.m_VoteNumPop.m_voteInput.value = "3";
			Game.Send("PressDecide");
			Assert.Equal("ハートを3個投票しますか？", Text(Object.FindObjectOfType<PopUpScript>().m_labelObject));
			Game.Send("ButtonFunction1");
			Game.RunUntil(() => game.Server.Posts.Count(p => p["func"] == "reqhour_music_rank") == 2);
			Assert.True(Posted(game, "reqhour_music_vote", "music_id", "3"));
			Assert.True(Posted(game, "reqhour_music_vote", "heart", "3"));
			Assert.False(manager.m_VoteNumPop.gameObject.activeSelf);

			// A song's detail page (its URL from the start load's table), then return to the home menu.
			DataBase.g_urlTable = new string[(int)eTEXT_INFO.eSELNEZA_URL_2 + 1];
			DataBase.g_urlTable[(int)eTEXT_INFO.eSELNEZA_URL_2] = "https://info.example/music/{0}.html";
			manager.m_RankingItemObjs[0].GetComponent<RquestSongRankingItem>().SyousaiButton();
			Assert.True(manager.m_webViewObject.activeSelf);
			Assert.Equal("https://info.example/music/0003.html", manager.m_webViewObject.GetComponent<Webview>().m_Url);
			Game.Send("PressReturn");
			Game.RunUntil(() => Application.loadedLevelName == "HomeMenu");
		}
	}

	[Theory]
	[InlineData("20", "{\"STATUS\":1,\"DATA\":{\"RESULT\":1}}", "ハートが足りません")]
	[InlineData("3", "{\"STATUS\":1,\"DATA\":{\"RESULT\":0}}", "これ以上ハートを使えません")]
	public void AHeartVoteBeyondTheHeartsIsRefused(string hearts, string reply, string message)
	{
		using (Game game = new Game(DataWith("reqhour", "reqhour_music_vote", reply)))
		{
			PlayerPrefs.SetInt("SONG_RANKING_TUTORIAL", 1);
			Open(game, "RequestSongRanking");
			RequestSongRankingManager manager = Object.FindObjectOfType<RequestSongRankingManager>();
			Game.RunUntil(() => manager.m_RankingItemObjs[0].GetComponent<RquestSongRankingItem>().GetInfo().m_songid == 3);
			GameStateManager.g_heartNum = 12;
			manager.m_RankingItemObjs[0].GetComponent<RquestSongRankingItem>().PushUseHeart();
			Game.RunUntil(() => manager.m_VoteNumPop.gameObject.activeSelf && manager.m_VoteNumPop.m_voteInput.value == "1");
			manager.m_VoteNumPop.m_voteInput.value = hearts;
			Game.Send("PressDecide");
			if (int.Parse(hearts) <= GameStateManager.g_heartNum) Game.Send("ButtonFunction1");	// yes to the confirmation: the server refuses
			Game.RunUntil(() => Object.FindObjectOfType<PopUpScript>() != null && Text(Object.FindObjectOfType<PopUpScript>().m_labelObject) == message);
			Assert.Equal(1, game.Server.Posts.Count(p => p["func"] == "reqhour_music_rank"));
		}
	}

	[Fact]
	public void EventRankingShowsOnlyMeAndAProfileThenReturnsToMyPage()
	{
		using (Game game = new Game())
		{
			Open(game, "EventRanking");
			EventRankingManager manager = Object.FindObjectOfType<EventRankingManager>();
			// The scene holds the profile's comment input and list hidden.
			manager.m_comment_input_obj.SetActive(false);
			manager.m_comment_list_obj.SetActive(false);
			Game.RunUntil(() => manager.m_RankingItemObjs[0].GetComponent<ScoreRankingItem>().GetInfo().m_userName == "みなみ");
			Assert.Equal(2, manager.m_RankingItemObjs.Count(o => o.activeSelf));

			Game.Send("PressMySelf");
			Game.RunUntil(() => manager.m_RankingItemObjs[0].GetComponent<ScoreRankingItem>().GetInfo().m_userName == "プレイヤー");
			Assert.True(Posted(game, "event_ranking_by_myself"));
			Assert.Equal("自分", Text(manager.m_ChoiceMySelfLabel));

			manager.m_RankingItemObjs[0].GetComponent<ScoreRankingItem>().Click();
			Game.RunUntil(() => Posted(game, "friend_profile", "friend_id", "1") && manager.m_profWindow.GetComponent<ProfileWindowVer2>().m_userNameLabel.text == "Aoi");
			Game.Send("PressReturn");
			Assert.False(manager.m_profWindow.activeSelf);
			Assert.True(manager.m_rankingUIRoot.activeSelf);
			Game.Send("PressReturn");
			Game.RunUntil(() => Application.loadedLevelName == "MyPage");
			Assert.True(GameStateManager.m_myPageEventStart);
		}
	}
}
