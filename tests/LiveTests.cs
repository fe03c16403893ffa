// Song select (issue 8): the song list, a stage, a unit and a helper, the live's start (kouen_start) and the LP recovery.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LiveTests
{
	// The user's LP from the log-in's user block.
	private static SongSelectManager OpenSelect()
	{
		GameStateManager.g_tutorial = 0;	// past the tutorials (another test may have left a step)
		Game.Load("Select");
		return Object.FindObjectOfType<SongSelectManager>();
	}

	// Runs frames until the select screen reaches the step, tapping OK on each pop-up on the way (tutorials, confirmations).
	private static void RunTo(SongSelectManager select, SELECT_STEP step)
	{
		Game.RunUntil(() =>
		{
			if (PopUpManager.Instance.m_openPopUpNum > 0 && select.m_selectStep != step) Game.Send("ButtonFunction1", null, 2);
			return select.m_selectStep == step || Application.loadedLevelName != "Select";
		}, 1500);
		Engine.Frame();	// the step's own frame
	}

	[Fact]
	public void SongSelectPicksASongAUnitAndAHelperAndStartsTheLive()
	{
		using (Game game = new Game())
		{
			game.Boot();
			SongSelectManager select = OpenSelect();
			RunTo(select, SELECT_STEP.SongSelect);
			Game.RunUntil(() => select.m_setSongMusic != 0, 100);
			RunTo(select, SELECT_STEP.SongSelect);

			Assert.Equal(1, select.m_setSongMusic);
			// The songs to come: a locked one with the rank that opens it (15: its ones, then its tens) and its event mark.
			select.OnReleaseMusicListBtn();
			Game.RunUntil(() => Object.FindObjectsOfType<ReleaseMusicItem>().Length == 2, 60);
			ReleaseMusicItem locked = Object.FindObjectsOfType<ReleaseMusicItem>().Single(i => i.m_musicLock.activeSelf);
			Assert.Equal(new[] { "music_lock_num_5", "music_lock_num_1" }, locked.GetComponentsInChildren<UISprite>().Where(s => s.gameObject.activeInHierarchy).Select(s => s.spriteName));
			Assert.True(locked.m_eventRelease.activeSelf);
			Object.FindObjectOfType<ReleaseMusicListWindow>().Close();
			RunTo(select, SELECT_STEP.SongSelect);
			GameObject stage = select.m_stageObjects[0].activeSelf ? select.m_stageObjects[0] : select.m_subStageObjects[0];
			stage.GetComponent<SelectGridItem>().PressButton();
			RunTo(select, SELECT_STEP.UnitSelect);
			Assert.Equal("ユニット1", select.m_unitNameObj.GetComponent<UILabel>().text);
			Assert.Equal(101, GameStateManager.g_LiveData.GameId);

			select.FriendSelect();
			RunTo(select, SELECT_STEP.FriendSelect);
			Assert.Equal(2, select.m_helperObj.Length);
			select.PressNextPage();
			RunTo(select, SELECT_STEP.FriendSelect);
			Assert.True(select.m_prevPageButton.GetComponent<UIButton>().enabled);
			// A helper's detail: the profile from friend/friend_profile, back to the helpers.
			select.m_helperObj[0].GetComponent<FriendItem>().LongTapPhoto();
			RunTo(select, SELECT_STEP.FriendView);
			Assert.Equal("Aoi", Object.FindObjectOfType<ProfileWindowVer2>().m_userNameLabel.text);
			select.ReturnStep();
			RunTo(select, SELECT_STEP.FriendSelect);
			select.m_helperObj[0].GetComponent<FriendItem>().PressFriendButton();
			RunTo(select, SELECT_STEP.UnitSelect);

			select.RequestLive();
			Game.RunUntil(() => { if (PopUpManager.Instance.m_openPopUpNum > 0) Game.Send("ButtonFunction1", null, 2); return Application.loadedLevelName != "Select"; }, 1500);

			Assert.Equal("LoadLiveAsset_Full", Application.loadedLevelName);
			Assert.Contains("kouen/kouen_start", game.Posted());
			Assert.Contains("client/get_loading_bg", game.Posted());
			Assert.Equal(2001, GameStateManager.g_LiveData.HelperAOLId);
			Assert.Equal(1, GameStateManager.g_LiveData.SongNo);
		}
	}

	[Fact]
	public void TooLittleLpAtTheStartAsksToRecoverItWithStones()
	{
		string data = Game.DataWith();
		File.WriteAllText(Path.Combine(data, "kouen", "kouen_start.json"), "{\"STATUS\":1,\"DATA\":{\"RESULT\":2}}");
		using (Game game = new Game(data))
		{
			game.Boot();
			SongSelectManager select = OpenSelect();
			PickTheFirstSongStageAndHelper(select);

			select.RequestLive();
			RunTo(select, SELECT_STEP.Recovery);
			Game.Send("ButtonFunction1", null, 2);
			RunTo(select, SELECT_STEP.RecoveryReturnMessage);

			Assert.Contains("user/user_lp_recovery", game.Posted());
			Assert.Equal("Select", Application.loadedLevelName);
			Assert.Contains(Object.FindObjectsOfType<UILabel>(), l => l.text == "回復しました。");
		}
	}

	[Fact]
	public void AnLpBoostMultipliesTheStagesLpAndTheStartPostsItsRate()
	{
		string data = Game.DataWith(("kouen/music_list.json", File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "data", "kouen", "music_list.json")).Replace("\"BOOST_TYPE\":0", "\"BOOST_TYPE\":2")));
		using (Game game = new Game(data))
		{
			game.Boot();
			SongSelectManager select = OpenSelect();
			RunTo(select, SELECT_STEP.SongSelect);
			Game.RunUntil(() => select.m_setSongMusic != 0, 100);
			RunTo(select, SELECT_STEP.SongSelect);
			Assert.True(select.m_boostBtnWindow.activeSelf);
			EventDelegate.Execute(select.m_boostBtnsRoot.transform.Find("btn_2").GetComponent<UIButton>().onClick);
			SelectGridItem stage = (select.m_stageObjects[0].activeSelf ? select.m_stageObjects[0] : select.m_subStageObjects[0]).GetComponent<SelectGridItem>();
			Assert.Equal("20", stage.m_lpLabelObj.GetComponent<UILabel>().text);	// 10 LP, twice

			stage.PressButton();
			RunTo(select, SELECT_STEP.UnitSelect);
			select.FriendSelect();
			RunTo(select, SELECT_STEP.FriendSelect);
			select.m_helperObj[0].GetComponent<FriendItem>().PressFriendButton();
			RunTo(select, SELECT_STEP.UnitSelect);
			select.RequestLive();
			Game.RunUntil(() => { if (PopUpManager.Instance.m_openPopUpNum > 0) Game.Send("ButtonFunction1", null, 2); return game.Posted().Contains("kouen/kouen_start"); }, 1500);
			lock (game.Server.Posts) Assert.Equal("2", game.Server.Posts.Single(p => p["func"] == "kouen_start")["boost_rate"]);
			GameStateManager.g_boostMagnification = 1;	// later tests start without a boost
		}
	}

	// In song select: the first song, its first stage, the unit, and the first helper (or the one given).
	private static void PickTheFirstSongStageAndHelper(SongSelectManager select, int helper = 0)
	{
		RunTo(select, SELECT_STEP.SongSelect);
		Game.RunUntil(() => select.m_setSongMusic != 0, 100);
		RunTo(select, SELECT_STEP.SongSelect);
		(select.m_stageObjects[0].activeSelf ? select.m_stageObjects[0] : select.m_subStageObjects[0]).GetComponent<SelectGridItem>().PressButton();
		RunTo(select, SELECT_STEP.UnitSelect);
		select.FriendSelect();
		RunTo(select, SELECT_STEP.FriendSelect);
		select.m_helperObj[helper].GetComponent<FriendItem>().PressFriendButton();
		RunTo(select, SELECT_STEP.UnitSelect);
	}

	// From song select through the live's start (the first song, its first stage, the first helper or the one given) to the download scene.
	internal static void StartLive(int helper = 0)
	{
		SongSelectManager select = OpenSelect();
		PickTheFirstSongStageAndHelper(select, helper);
		select.RequestLive();
		Game.RunUntil(() => { if (PopUpManager.Instance.m_openPopUpNum > 0) Game.Send("ButtonFunction1", null, 2); return Application.loadedLevelName != "Select"; }, 1500);
	}

	[Fact]
	public void TheLiveDownloadFetchesTheSongsAssetsSpendsTheLpAndGoesToTheLive()
	{
		using (Game game = new Game())
		{
			game.Boot();
			StartLive();
			Assert.Equal("LoadLiveAsset_Full", Application.loadedLevelName);
			lock (game.Server.Posts) game.Server.Posts.Clear();
			Game.RunUntil(() => Application.loadedLevelName == "Live", 3000);
			Assert.Contains("kouen/kouen_start_lp", game.Posted());
			Assert.Equal(40, GameStateManager.g_lifePointNum);	// the log-in's 50 LP, less the stage's 10 (the reply's user block)
			Assert.NotNull(LiveAssetDownLoad.g_liveModelData.rhythmData);
			// The live made the models from the downloaded heads: the unit's five members and the helper's centre member, under model_parent.
			Assert.Equal(new[] { "ched001_00(Clone)", "ched002_00(Clone)", "ched003_00(Clone)", "ched004_00(Clone)", "ched005_00(Clone)", "ched003_00(Clone)" },
				GameObject.FindGameObjectWithTag("model_parent").GetComponentsInChildren<CharaModel>().Select(m => m.name));
			Assert.Single(GameObject.FindGameObjectsWithTag("stage_light"));	// the stage's light, as kouen_start's LIGHT_ENABLED asks
			Assert.False(LiveMusicAssetDownload.IsNeedDownload(1));	// the music's four parts fetched and joined
		}
	}

	// The music is loaded and played only behind SoundManager's Pro licence check, which the engine stand-in keeps in force:
	// here the music has no length, so the live reaches its end on its first frames, with no note played.
	[Fact]
	public void TheLiveReadsItsChartAndAtTheMusicsEndPostsKouenEndThenGoesThroughDummyToTheResult()
	{
		using (Game game = new Game())
		{
			game.Boot();
			StartLive();
			Game.RunUntil(() => Application.loadedLevelName == "Live", 3000);
			lock (game.Server.Posts) game.Server.Posts.Clear();
			Engine.Frame();
			Assert.Equal(2, GameStateManager.g_outputResultData.gameMaxCombo);	// the chart's three notes

			Game.RunUntil(() => Application.loadedLevelName == "Dummy", 600);
			System.Collections.Generic.Dictionary<string, string> end;
			lock (game.Server.Posts) end = game.Server.Posts.Single(p => p["func"] == "kouen_end");
			Assert.Equal("1", end["end_op"]);	// a clear
			Assert.Equal("2001", end["friend_id"]);
			Assert.Equal("0", end["score"]);
			Game.RunUntil(() => Application.loadedLevelName == "Result_new", 300);
			Assert.Equal(0, PopUpManager.Instance.m_openPopUpNum);	// every picture the live fetched was there (a failed download asks again)
		}
	}

	[Fact]
	public void ASongDownloadedOnceStartsAgainThroughTheAssetLoadWithoutTheMusicAndItsModelsReachTheLive()
	{
		using (Game game = new Game())
		{
			game.Boot();
			// A song downloaded once (its music, chart and bundles); song select sends the next start of it to TestModelAsset,
			// the scene of the live's asset load without the music (LiveAssetDownLoad alone, which goes on by itself).
			StartLive();
			Game.RunUntil(() => Application.loadedLevelName == "Live", 3000);
			StartLive();
			Assert.Equal("TestModelAsset", Application.loadedLevelName);
			Game.RunUntil(() => Application.loadedLevelName == "Live", 3000);

			Assert.Equal(6, GameObject.FindGameObjectWithTag("model_parent").GetComponentsInChildren<CharaModel>().Length);
		}
	}
}
