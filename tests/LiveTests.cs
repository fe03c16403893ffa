// Song select: the song list, a stage, a unit and a helper, the live's start (kouen_start) and the LP recovery;
// the live's play: the notes and their judging, score, combo and mental, pause, the end, a failed live's continue.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LiveTests
{
	// The texts of the pop-ups tapped on the way since song select opened (its tutorials, the download's question).
	private static readonly List<string> g_tapped = new List<string>();

	// Taps the open pop-ups' first button, their texts kept.
	private static void TapPopUps()
	{
		g_tapped.AddRange(Object.FindObjectsOfType<PopUpScript>().Select(p => p.m_labelObject.GetComponent<UILabel>().text));
		Game.Send("ButtonFunction1", null, 2);
	}

	// The user's LP from the log-in's user block.
	private static SongSelectManager OpenSelect()
	{
		g_tapped.Clear();
		GameStateManager.g_tutorial = 0;	// past the tutorials (another test may have left a step)
		Game.Load("Select");
		return Object.FindObjectOfType<SongSelectManager>();
	}

	// Runs frames until the select screen reaches the step, tapping OK on each pop-up on the way (tutorials, confirmations).
	private static void RunTo(SongSelectManager select, SELECT_STEP step)
	{
		Game.RunUntil(() =>
		{
			if (PopUpManager.Instance.m_openPopUpNum > 0 && select.m_selectStep != step) TapPopUps();
			return select.m_selectStep == step || Application.loadedLevelName != "Select";
		}, 1500);
		Engine.Frame();	// the step's own frame
	}

	// The common bar's bottom message.
	private static string Bottom() { return Object.FindObjectOfType<Common>().m_botLabelObj.GetComponent<UILabel>().text; }

	[Fact]
	public void SongSelectPicksASongAUnitAndAHelperAndStartsTheLive()
	{
		using (Game game = new Game())
		{
			game.Boot();
			SongSelectManager select = OpenSelect();
			ToTheSongList(select);

			Assert.Equal(1, select.m_setSongMusic);
			Assert.Equal("ライブする曲とユニットを選んでください", Bottom());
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
			// The stage's name (its BG_ID 1) and difficulty name (its DIFFICULTY_RANK 0).
			Assert.Equal(new[] { "シアターステージ", "BEGINNER" }, new[] { select.m_playStageTitleObj, select.m_playStageRankObj }.Select(o => o.GetComponent<UILabel>().text));
			// The unit's five members, each on its face.
			Assert.Equal(new[] { "春野さくら", "夏川ひまり", "秋山まゆ", "雪村ことね", "花咲みのり" }, select.m_unitFaceObjects_1.Select(f => f.GetComponent<CharacterFaceSelectIcon>().m_nameObj.GetComponent<UILabel>().text));
			Game.Drag("units", new Vector2(-800f, 0f));	// the units' panel dragged on to the second unit
			Assert.Equal("ユニット2", select.m_unitNameObj.GetComponent<UILabel>().text);

			select.FriendSelect();
			RunTo(select, SELECT_STEP.FriendSelect);
			Assert.Equal(2, select.m_helperObj.Length);
			Assert.Equal("一緒にライブするヘルパーを選んでください", Bottom());
			Assert.False(select.m_unitFaceObjects_1[0].activeInHierarchy);	// the unit faces gone with their step
			// Each helper's heart label (a friend's, another's) and last log-in line.
			Assert.Equal(new[] { "ハート+10", "最終ログインから0分 ", "ハート+5", "最終ログインから0分 " },
				select.m_helperObj.Select(h => h.GetComponent<FriendItem>()).SelectMany(f => new[] { f.m_heartLabelObj, f.m_loginObj }).Select(o => o.GetComponent<UILabel>().text));
			select.PressNextPage();
			RunTo(select, SELECT_STEP.FriendSelect);
			Assert.True(select.m_prevPageButton.GetComponent<UIButton>().enabled);
			// Helper B's member detail (its face held down): its costume, its picture and model on the server; Return closes it.
			Assert.True(Player.Tap("m_longTapCharaObj", 2, 40));
			Game.Send("Nothing", null, 60);
			Assert.Equal("夏の衣装", Object.FindObjectOfType<CharacterDeteilWindow>().m_formNameLabel.GetComponent<UILabel>().text);
			Assert.Null(Object.FindObjectOfType<PopUpScript>());
			select.ReturnStep();
			RunTo(select, SELECT_STEP.FriendSelect);
			Assert.Null(Object.FindObjectOfType<CharacterDeteilWindow>());
			// A helper's detail: the profile from friend/friend_profile, back to the helpers.
			select.m_helperObj[0].GetComponent<FriendItem>().LongTapPhoto();
			RunTo(select, SELECT_STEP.FriendView);
			Assert.Equal("Aoi", Object.FindObjectOfType<ProfileWindowVer2>().m_userNameLabel.text);
			select.ReturnStep();
			RunTo(select, SELECT_STEP.FriendSelect);
			Game.Tap("m_helperPrefabs(Clone)");
			RunTo(select, SELECT_STEP.UnitSelect);
			Assert.False(select.m_helperObj[0].activeInHierarchy);	// the helper list gone with its step

			select.RequestLive();
			Game.RunUntil(() => { if (PopUpManager.Instance.m_openPopUpNum > 0) Game.Send("ButtonFunction1", null, 2); return Application.loadedLevelName != "Select"; }, 1500);

			Assert.Equal("LoadLiveAsset_Full", Application.loadedLevelName);
			Assert.True(game.Posted("kouen_start", "unit_id", "2"));
			Assert.Contains("client/get_loading_bg", game.Posted());
			Assert.Equal(2001, GameStateManager.g_LiveData.HelperAOLId);
			Assert.Equal(1, GameStateManager.g_LiveData.SongNo);
			Game.RunUntil(() => Application.loadedLevelName == "Live", 3000);
			Assert.Empty(game.Missing());	// unit 2's members' heads and bodies
		}
	}

	[Fact]
	public void ASongPlateTappedScrollsTheSongListWithoutPickingAStageAndTheReturnGoesBackHome()
	{
		using (Game game = new Game())
		{
			game.Boot();
			SongSelectManager select = OpenSelect();
			ToTheSongList(select);
			SelectGridItem plate = Object.FindObjectsOfType<SelectGridItem>().Single(i => i.isLeft);
			Game.Tap(plate.name);
			Assert.Equal(SELECT_STEP.SongSelect, select.m_selectStep);

			Game.Send("PressReturn");
			Game.RunUntil(() => Application.loadedLevelName == "HomeMenu", 300);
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
	public void TooLittleLpAndTooFewStonesOpensTheStoneShopAndItsCloseGoesBackToTheUnit()
	{
		string data = Game.DataWith(("kouen/kouen_start.json", "{\"STATUS\":1,\"DATA\":{\"RESULT\":2}}"), Game.UserWith("user/user_login.json", ("OTOISI", 0), ("OTOISI_CHARGE", 0)));
		using (Game game = new Game(data))
		{
			game.Boot();
			SongSelectManager select = OpenSelect();
			PickTheFirstSongStageAndHelper(select);
			Game.Send("RequestLive");
			RunTo(select, SELECT_STEP.Recovery);
			Game.TapPopUp();	// recover with stones: none
			Game.RunUntil(() => Game.PopUpText() == "音石が足りません。\n音石購入画面に移動しますか？", 60);
			Game.TapPopUp();	// to the shop

			Game.RunUntil(() => Object.FindObjectsOfType<GoldShopListItem>().Length == 2);
			Game.Send("Dismiss");
			Game.RunUntil(() => Object.FindObjectOfType<GoldShopMenu>() == null);
			Assert.Equal(SELECT_STEP.UnitSelect, select.m_selectStep);
			Assert.DoesNotContain("user/user_lp_recovery", game.Posted());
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
			ToTheSongList(select);
			Assert.True(select.m_boostBtnWindow.activeSelf);
			EventDelegate.Execute(select.m_boostBtnsRoot.transform.Find("btn_2").GetComponent<UIButton>().onClick);
			SelectGridItem stage = (select.m_stageObjects[0].activeSelf ? select.m_stageObjects[0] : select.m_subStageObjects[0]).GetComponent<SelectGridItem>();
			Assert.Equal("20", stage.m_lpLabelObj.GetComponent<UILabel>().text);	// 10 LP, twice

			stage.PressButton();
			RunTo(select, SELECT_STEP.UnitSelect);
			select.FriendSelect();
			RunTo(select, SELECT_STEP.FriendSelect);
			Game.Tap("m_helperPrefabs(Clone)");
			RunTo(select, SELECT_STEP.UnitSelect);
			select.RequestLive();
			Game.RunUntil(() => { if (PopUpManager.Instance.m_openPopUpNum > 0) Game.Send("ButtonFunction1", null, 2); return game.Posted().Contains("kouen/kouen_start"); }, 1500);
			lock (game.Server.Posts) Assert.Equal("2", game.Server.Posts.Single(p => p["func"] == "kouen_start")["boost_rate"]);
			GameStateManager.g_boostMagnification = 1;	// later tests start without a boost
		}
	}

	// In song select: the song list, its first song set.
	private static void ToTheSongList(SongSelectManager select)
	{
		RunTo(select, SELECT_STEP.SongSelect);
		Game.RunUntil(() => select.m_setSongMusic != 0, 100);
		RunTo(select, SELECT_STEP.SongSelect);
	}

	// In song select: the first song, its first stage (or the one given), the unit, and the first helper (or the one given).
	private static void PickTheFirstSongStageAndHelper(SongSelectManager select, int helper = 0, int stage = 0)
	{
		ToTheSongList(select);
		(select.m_stageObjects[stage].activeSelf ? select.m_stageObjects[stage] : select.m_subStageObjects[stage]).GetComponent<SelectGridItem>().PressButton();
		RunTo(select, SELECT_STEP.UnitSelect);
		select.FriendSelect();
		RunTo(select, SELECT_STEP.FriendSelect);
		Game.Tap("m_helperPrefabs(Clone)", helper + 1);
		RunTo(select, SELECT_STEP.UnitSelect);
	}

	// From song select through the live's start (the first song, its first stage or the one given, the first helper or the one given) to the download scene.
	internal static void StartLive(int helper = 0, int stage = 0)
	{
		SongSelectManager select = OpenSelect();
		PickTheFirstSongStageAndHelper(select, helper, stage);
		select.RequestLive();
		Game.RunUntil(() => { if (PopUpManager.Instance.m_openPopUpNum > 0) TapPopUps(); return Application.loadedLevelName != "Select"; }, 1500);
	}

	[Fact]
	public void TheLiveDownloadFetchesTheSongsAssetsSpendsTheLpAndGoesToTheLive()
	{
		using (Game game = new Game())
		{
			game.Boot();
			TutorialManager.Instance.Init();	// the tutorials' texts, as Title's tap sets them
			StartLive();
			Assert.Equal("LoadLiveAsset_Full", Application.loadedLevelName);
			// On the way: the live bonus's tutorial, the download's question (its last line), the first live's tutorial (intimacy).
			foreach (string text in new[] { "ユニットやヘルパーにボーナスの衣装のメンバーがいるとスコアが上がります", "ボーナスの衣装は曲ごとに決まっています",
				"始める前に楽曲をダウンロードします\n通信環境により時間がかかる場合があります\nよろしいですか？\n※Wi-Fi環境でのダウンロードをおすすめします",
				"ライブをするとユニットのメンバーとの親密度が上がります" })
				Assert.Contains(text, g_tapped);
			lock (game.Server.Posts) game.Server.Posts.Clear();
			Game.RunUntil(() => Application.loadedLevelName == "Live", 3000);
			// The live's opening labels: the stage's name, the song's lyricist and composer.
			Game.RunUntil(() => Object.FindObjectOfType<StartLabelManager>() != null, 60);
			StartLabelManager start = Object.FindObjectOfType<StartLabelManager>();
			Assert.Equal(new[] { "シアターステージ", "作詞 : 秋元康 作曲 : 山崎燿" }, new[] { start.musicDifObject, start.m_musicComposer }.Select(o => o.GetComponent<UILabel>().text));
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

	[Fact]
	public void TheLpSpentStaysSpentBackInSelectAndComesBackAPointAfterItsTime()
	{
		using (Game game = new Game())
		{
			game.Boot();
			StartLive();
			Game.RunUntil(() => game.Posted("kouen_start_lp"), 3000);
			float spent = Time.realtimeSinceStartup;
			Game.Load("Select");
			Game.RunUntil(() => GameStateManager.g_lifePointNum != 40, 2400);	// the log-in's one point every 60 s

			Assert.Equal(41, GameStateManager.g_lifePointNum);
			Assert.InRange(Time.realtimeSinceStartup - spent, 59.0f, 61.0f);
		}
	}

	// From song select to the live, its song loaded and played behind SoundManager's Pro licence check (DESIGN.md, "Trying a
	// scene"): loaded into CriManager where SoundCreater asks SoundManager to, before the live's first Update, and played where
	// SoundControl asks it to in that Update; then frames until the chart's first note comes in.
	internal static CriManager StartLiveWithItsSong(int helper = 0, int stage = 0)
	{
		StartLive(helper, stage);
		Game.RunUntil(() => Application.loadedLevelName == "Live", 3000);
		CriManager cri = SoundManager.Instance.m_criManager;
		cri.LoadMusic(GameStateManager.g_LiveData.SongNo);
		Engine.Frame();
		cri.PlayMusic(false);
		Game.RunUntil(() => NextNote(0)?.m_timeLength > 0, 60);	// the chart's first note come in
		return cri;
	}

	// The side's next note to judge (0 left, 1 right), if one has come in.
	private static RhythmIconControl NextNote(int side)
	{
		return Object.FindObjectsOfType<RhythmIconControl>().Where(n => n.gameObject.activeInHierarchy && n.m_positionTypeNum == side && n.m_myNumber == RhythmIcomCreater.g_judgeNumber[side]).OrderBy(n => n.m_timeLength).FirstOrDefault();
	}

	// The live's judgements so far.
	private static OutputResultData Judged { get { return GameStateManager.g_outputResultData; } }

	// Keys the side's next note the given seconds before its time (as the judging reads it, after the frame's step), the keys
	// held for the given frames.
	private static void KeyNote(int side, float early, int frames, params KeyCode[] keys)
	{
		Game.RunUntil(() => NextNote(side) != null && NextNote(side).m_timeLength - Time.deltaTime <= early + Time.deltaTime / 2, 300);
		foreach (KeyCode key in keys) Input.Hold(key, frames);
		Engine.Frame();
	}

	// The chart (new_rhythm_data_001_00): taps at 2.05 s (left), 2.55 (right), 3.05 (left), 3.55 (right), 4.05 (left), an up
	// flick at 4.55 (left), a hold from 5.05 to 6.05 (right), two taps at 6.55 (both); each comes in 1.25 s before its time
	// (the icon base's distance, 450, over the chart's speed, 360). The song lasts 9 s.
	[Fact]
	public void TheNotesComeInAtTheirTimesAndAKeyIsJudgedByItsOffsetANoteLeftAloneIsAMissAFlickAndAHoldAsTheChartTypesThem()
	{
		using (Game game = new Game())
		{
			game.Boot();
			CriManager cri = StartLiveWithItsSong();
			Assert.InRange(cri.GetMusicTime(), 0.8f, 0.9f);

			KeyNote(0, 0f, 1, KeyCode.S);		// at its time: excellent
			KeyNote(1, 0.08f, 1, KeyCode.K);	// 0.08 s early: great
			KeyNote(0, 0.12f, 1, KeyCode.S);	// good
			KeyNote(1, 0.18f, 1, KeyCode.K);	// bad
			Game.RunUntil(() => Judged.missCount == 1, 60);	// the left tap at 4.05 left alone
			Assert.Equal((1, 1, 1, 1), (Judged.exCount, Judged.greateCount, Judged.goodCount, Judged.badCount));

			KeyNote(0, 0f, 1, KeyCode.W);		// the up flick, flicked up
			KeyNote(1, 0f, 30, KeyCode.K);		// the hold, held down to its end 1 s on
			Game.RunUntil(() => Judged.exCount == 4, 30);
			KeyNote(0, 0f, 1, KeyCode.S, KeyCode.K);	// the two at the same time, in one frame
			Game.RunUntil(() => Judged.exCount == 6, 30);
			Assert.Equal((1, 1, 1, 1), (Judged.greateCount, Judged.goodCount, Judged.badCount, Judged.missCount));
		}
	}

	[Fact]
	public void TheComboGrowsOnHitsAndBreaksOnAMissTheScoreGrowsOnHitsAndTheMentalFallsOnMissesAndBads()
	{
		using (Game game = new Game())
		{
			game.Boot();
			StartLiveWithItsSong();
			int mental = MentalControl.m_mental;
			KeyNote(0, 0f, 1, KeyCode.S);
			Game.RunUntil(() => ComboControl.m_combo == 1, 5);
			int score = ScoreControl.m_score;
			Assert.True(score > 0);
			KeyNote(1, 0f, 1, KeyCode.K);
			Game.RunUntil(() => ComboControl.m_combo == 2, 5);
			Assert.True(ScoreControl.m_score > score);
			Assert.Equal(mental, MentalControl.m_mental);

			// The next two left alone: the combo breaks, the score stays, the mental falls by 3 x the chart's damage (10) x its colour rate (1) each.
			score = ScoreControl.m_score;
			Game.RunUntil(() => Judged.missCount == 2, 90);
			Assert.Equal(0, ComboControl.m_combo);
			Assert.Equal(score, ScoreControl.m_score);
			Assert.Equal(mental - 60, MentalControl.m_mental);
			KeyNote(0, 0.18f, 1, KeyCode.S);	// a bad: 1 x 10 x 1
			Game.RunUntil(() => Judged.badCount == 1, 5);
			Assert.Equal(mental - 70, MentalControl.m_mental);
			KeyNote(0, 0f, 1, KeyCode.S);	// the up flick tapped at its time: a bad, as its type asks a flick
			Game.RunUntil(() => Judged.badCount == 2, 5);
			Assert.Equal(mental - 80, MentalControl.m_mental);
			Assert.Equal(2, ComboControl.m_maxCombo);
		}
	}

	[Fact]
	public void TheOptionButtonPausesTheLiveTheResumeGoesOnFromThereAndTheRetireGoesBackToSongSelect()
	{
		using (Game game = new Game())
		{
			game.Boot();
			CriManager cri = StartLiveWithItsSong();
			Game.Send("OptionButtonTap", null, 30);
			OptionButton option = Object.FindObjectOfType<OptionButton>();
			Assert.True(option.m_optionObject.activeSelf);
			float at = cri.GetMusicTime(), left = NextNote(0).m_timeLength;
			Game.Send("Nothing", null, 30);
			Assert.Equal(at, cri.GetMusicTime());
			Assert.Equal(left, NextNote(0).m_timeLength);

			Game.Send("SaikaiButton", null, 0);
			cri.PlayMusic(false);	// where the resume asks SoundManager to play
			Game.Send("Nothing", null, 30);
			Assert.False(option.m_optionObject.activeSelf);
			Assert.InRange(cri.GetMusicTime(), at + 0.9f, at + 1.1f);

			lock (game.Server.Posts) game.Server.Posts.Clear();
			Game.Send("OptionButtonTap", null, 2);
			Game.Send("ChuudanButton", null, 0);
			Game.RunUntil(() => Application.loadedLevelName == "Select", 600);
			Assert.True(game.Posted("kouen_end", "end_op", "3"));	// a retire
		}
	}

	// A whole live: each note keyed at its time but the fifth (left alone); at the music's end
	// kouen_end posts the score and the judgements, then through Dummy the result shows them.
	[Fact]
	public void AFullLivePostsKouenEndWithTheScoreAndJudgementsAtTheMusicsEndAndTheResultShowsThem()
	{
		using (Game game = new Game())
		{
			game.Boot();
			StartLiveWithItsSong();
			lock (game.Server.Posts) game.Server.Posts.Clear();
			KeyNote(0, 0f, 1, KeyCode.S);
			KeyNote(1, 0f, 1, KeyCode.K);
			KeyNote(0, 0f, 1, KeyCode.S);
			KeyNote(1, 0f, 1, KeyCode.K);
			Game.RunUntil(() => Judged.missCount == 1, 60);
			KeyNote(0, 0f, 1, KeyCode.W);
			KeyNote(1, 0f, 30, KeyCode.K);
			KeyNote(0, 0f, 1, KeyCode.S, KeyCode.K);
			int score = ScoreControl.m_score;
			Assert.Equal("Live", Application.loadedLevelName);
			Assert.Equal((9, 0, 0, 0, 1), (Judged.exCount, Judged.greateCount, Judged.goodCount, Judged.badCount, Judged.missCount));

			Game.RunUntil(() => Application.loadedLevelName == "Dummy", 600);
			System.Collections.Generic.Dictionary<string, string> end;
			lock (game.Server.Posts) end = game.Server.Posts.Single(p => p["func"] == "kouen_end");
			Assert.Equal("1", end["end_op"]);	// a clear
			Assert.Equal("2001", end["friend_id"]);
			Assert.Equal(score.ToString(), end["score"]);
			Assert.Equal((9 * 3 * 4).ToString(), end["Q"]);	// the excellents, (n x 3) x 4 as the post's check has them
			Assert.Equal((1 * 2 + 1).ToString(), end["I"]);	// the miss, n x 2 + 1
			Game.RunUntil(() => Application.loadedLevelName == "Result_new", 300);
			Engine.Frame();
			ResultManager01 result = Object.FindObjectOfType<ResultManager01>();
			Game.RunUntil(() => result.m_excellentObject.transform.FindChild("combo_score_3_1").gameObject.activeSelf, 300);
			Assert.Equal("res_score_num_9", result.m_excellentObject.transform.FindChild("combo_score_3_1").GetComponent<UISprite>().spriteName);
			Assert.Equal("res_score_num_1", result.m_missObject.transform.FindChild("combo_score_3_1").GetComponent<UISprite>().spriteName);
			Assert.Equal(0, PopUpManager.Instance.m_openPopUpNum);	// every picture the live fetched was there (a failed download asks again)
		}
	}

	// The song's second difficulty (NORMAL, new_rhythm_data_001_02), each pair keyed 0.05 s after its time (excellent): all 112
	// notes are judged before the play ends (the song's length less 0.5 s), the last pair at 7.5 s too: a full combo.
	[Fact]
	public void EveryNoteOfTheSecondDifficultyKeyedIsJudgedUpToItsLastPair()
	{
		using (Game game = new Game())
		{
			game.Boot();
			StartLiveWithItsSong(0, 1);
			for (int i = 0; i < 56; i++) KeyNote(0, -0.05f, 1, KeyCode.S, KeyCode.K);
			Game.RunUntil(() => Judged.exCount == 112, 30);
			Assert.Equal(112, ComboControl.m_combo);
			Game.RunUntil(() => GameStateManager.g_inputResultData.complete == 1, 120);	// the full combo, every note excellent
			Assert.Equal(1, GameStateManager.g_inputResultData.fullExFlag);
		}
	}

	// The song's second difficulty (NORMAL, new_rhythm_data_001_02): a tap on each side every 0.1 s from 2 s to 7.5 s; with
	// no key its misses (30 each) take the unit's mental (2295, and the helper's member) to 0.
	[Fact]
	public void AFailedLiveOffersTheContinueAndItsYesPostsKouenContinueAndTheLiveGoesOn()
	{
		using (Game game = new Game())
		{
			game.Boot();
			CriManager cri = StartLiveWithItsSong(0, 1);
			Assert.Equal(102, GameStateManager.g_LiveData.GameId);
			Game.RunUntil(() => MentalControl.m_mental == 0, 300);	// the notes left alone
			Engine.Frame();
			Assert.True(GameObject.FindGameObjectWithTag("live_end").transform.Find("pivot/failed").gameObject.activeSelf);
			Game.RunUntil(() => PopUpManager.Instance.m_openPopUpNum > 0, 120);
			Assert.Equal(SystemGlobalText.Instance.GetText(0, 86) + "\n" + string.Format(SystemGlobalText.Instance.GetText(0, 276), 120, 119), Game.PopUpText());	// the log-in's stones
			float at = cri.GetMusicTime();
			Game.Send("Nothing", null, 2);
			Game.Send("ButtonFunction1", null, 0);	// yes
			Game.RunUntil(() => MentalControl.m_mental == MentalControl.m_maxMental, 60);	// the mental filled again
			Assert.True(game.Posted("kouen_continue", "rhythm_game_id", "102"));
			Assert.Equal(119, GameStateManager.g_stoneNum);	// the reply's stones
			Game.RunUntil(() => cri.GetMusicTime() > at + 0.2f, 30);	// and the music goes on
			Assert.Equal("Live", Application.loadedLevelName);
			// The grace: for the count-down's 3 s each note is judged excellent with no key, then the keys count again.
			Assert.True(RhythmIcomCreater.g_auotModeFlag);
			Game.RunUntil(() => Judged.exCount > 0, 30);
			Game.RunUntil(() => !RhythmIcomCreater.g_auotModeFlag, 90);
			Assert.Empty(game.Missing());
		}
	}

	[Fact]
	public void AFailedLivesNoPostsKouenEndAsAFailureAndGoesBackToSongSelect()
	{
		using (Game game = new Game())
		{
			game.Boot();
			StartLiveWithItsSong(0, 1);
			Game.TapPopUp("ButtonFunction2");	// the continue: no
			Game.RunUntil(() => Application.loadedLevelName == "Select", 600);
			Assert.True(game.Posted("kouen_end", "end_op", "2"));	// a failure, through Dummy back to song select
			Assert.DoesNotContain("kouen/kouen_continue", game.Posted());
		}
	}

	[Fact]
	public void AFailedLiveWithNoStonesSaysSoAndOffersTheShop()
	{
		using (Game game = new Game(Game.DataWith(Game.UserWith("user/user_login.json", ("OTOISI", 0), ("OTOISI_CHARGE", 0)))))
		{
			game.Boot();
			StartLiveWithItsSong(0, 1);
			Game.RunUntil(() => PopUpManager.Instance.m_openPopUpNum > 0, 400);
			Assert.Equal(SystemGlobalText.Instance.GetText(0, 480), Game.PopUpText());
			Game.TapPopUp();
			Game.RunUntil(() => Game.PopUpText() == SystemGlobalText.Instance.GetText(0, 278), 60);
			Assert.DoesNotContain("kouen/kouen_continue", game.Posted());

			// Yes to the shop: its list; closed with no stones bought, the live ends (back to song select).
			Game.TapPopUp();
			Game.RunUntil(() => Object.FindObjectsOfType<GoldShopListItem>().Length == 2);
			Game.Send("Dismiss");
			Game.RunUntil(() => Application.loadedLevelName == "Select", 600);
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
