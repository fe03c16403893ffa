// The result: the score, rank and rewards shown, the friend request to the helper, the score ranking window, back to Select.
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultTests
{
	// A live cleared with the second helper (no friend yet), its notes left alone: song select, the download, the live with
	// its song to its end (kouen/kouen_end), and through Dummy to the result.
	private static ResultManager01 EndTheLive(Game game)
	{
		game.Boot();
		LiveTests.StartLiveWithItsSong(1);
		Game.RunUntil(() => Application.loadedLevelName == "Result_new", 4000);
		Engine.Frame();	// the result's Start
		return Object.FindObjectOfType<ResultManager01>();
	}

	[Fact]
	public void TheResultShowsTheScoreRankAndRewardsAsksTheHelperAsFriendShowsTheRankingAndGoesBackToSelect()
	{
		using (Game game = new Game())
		{
			ResultManager01 result = EndTheLive(game);
			Assert.Contains("kouen/kouen_end", game.Posted());
			// The score (digit sprites, right to left: 0), its rank, the exp, the dropped member and its pod, the friendship points.
			Assert.Equal("res_score_Gnum_0", result.m_scoreObject.transform.FindChild("score_score_7_1").GetComponent<UISprite>().spriteName);	// no note played
			Assert.Equal("result_rank_c", result.m_rankObject.transform.FindChild("play_res_left").FindChild("play_circle").GetComponent<UISprite>().spriteName);
			Assert.Equal("res_score_num_2", result.m_expObject.transform.FindChild("EXP_6_2").GetComponent<UISprite>().spriteName);
			Assert.Equal(3, result.m_DropCharacters[0].GetComponent<CharacterFaceSelectIcon>().GetParam().id);
			Assert.Equal("res_rank_bin_02", result.m_GetPod[0].GetComponent<UISprite>().spriteName);
			Assert.False(result.m_GetPod[1].activeSelf);
			Assert.DoesNotContain(new GameObject[] { result.m_eventWindow.gameObject, result.m_memberPopupObject.gameObject, result.m_groupEventObject.gameObject, result.m_firstGetChara.gameObject }, w => w.activeSelf);	// each opens when the result comes to it
			Game.RunUntil(() => result.m_sinmitPopupObject.gameObject.activeSelf);
			Assert.Equal("+15", result.m_sinmitPopupObject.m_pointLabels[0].text);
			Game.Send("Nothing", null, 2);	// its in-animation
			Game.Send("PressDecide");
			Game.RunUntil(() => result.m_charaOpen.m_button.activeSelf);	// the dropped member's window, its button shown
			Game.Send("PressDecide");

			// The helper asked as friend
			Game.RunUntil(() => PopUpManager.Instance.m_openPopUpNum > 0);
			Assert.Equal("Helper Bに\nフレンド申請をしますか？", Game.PopUpText());
			Game.TapPopUp();
			Game.RunUntil(() => game.Posted().Contains("friend/friend_request"));
			Assert.Equal("2002", game.Server.Posts.Last()["request_id"].ToString());
			Game.RunUntil(() => Game.PopUpText() == "フレンド申請をしました");
			Game.TapPopUp();
			Game.RunUntil(() => result.m_mainStep == ResultManager01.E_STEP.e_END);
			Assert.True(result.m_rankingButtonObject.activeSelf);

			// The score ranking window: the friends' ranking fetched and listed
			Game.Send("RankingButton");
			ResultScoreRankingWindow ranking = result.m_scoreRankingObject.GetComponent<ResultScoreRankingWindow>();
			Assert.Contains("ranking/global_ranking", game.Posted());
			Assert.Equal("2", game.Server.Posts.Last()["type"].ToString());
			Assert.Equal("123456", ranking.m_myScoreText.text);
			Assert.Equal("12", ranking.m_userLvText.text);	// the user's rank, from the log-in
			Assert.Contains(Object.FindObjectsOfType<UILabel>(), l => l.text == "Helper A");
			Game.Send("CloseButton");
			Game.RunUntil(() => result.m_mainStep == ResultManager01.E_STEP.e_END);

			Game.Send("PressDecide");
			Game.RunUntil(() => Application.loadedLevelName == "Select");
		}
	}

	[Fact]
	public void TheHelperDeclinedAsFriendPostsNoRequestAndAnEmptyFriendsRankingSaysSo()
	{
		string data = Game.DataWith(("ranking/global_ranking.json", "{\"STATUS\":1,\"DATA\":{\"STATE\":0,\"MYRANK\":0,\"MYSCR\":0,\"INFO\":\"\"}}"));
		using (Game game = new Game(data))
		{
			ResultManager01 result = EndTheLive(game);
			Game.RunUntil(() => result.m_sinmitPopupObject.gameObject.activeSelf);
			Game.Send("Nothing", null, 2);
			Game.Send("PressDecide");
			Game.RunUntil(() => result.m_charaOpen.m_button.activeSelf);
			Game.Send("PressDecide");
			Game.RunUntil(() => PopUpManager.Instance.m_openPopUpNum > 0);
			Game.Send("Nothing", null, 2);
			Game.Send("ButtonFunction2");
			Game.RunUntil(() => result.m_mainStep == ResultManager01.E_STEP.e_END);
			Assert.DoesNotContain("friend/friend_request", game.Posted());

			Game.Send("RankingButton");
			Assert.Contains("ranking/global_ranking", game.Posted());
			Assert.Equal("フレンドのランキングはまだありません", Game.PopUpText());
			Assert.False(result.m_scoreRankingObject.GetComponent<ResultScoreRankingWindow>().m_playerItemObject.activeSelf);
		}
	}
}
