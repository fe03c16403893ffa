// The option screen's timing check (Timing) and the tutorial's live practice (LivePractice).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PracticeTests
{
	[Theory]
	[InlineData(27, 1)]	// each key two frames before its note reaches its mark (29 frames after it comes in): a positive offset
	[InlineData(31, -1)]	// two frames after it: a negative one
	public void TheTimingCheckAveragesEachKeysOffsetAndOkSavesItBackToOption(int keyFrame, int sign)
	{
		using (Game game = new Game())
		{
			game.Boot();
			int tutorial = GameStateManager.g_tutorial;
			GameStateManager.g_tutorial = 0;	// not the first-run tutorial's timing step (25)
			Game.Load("Timing");
			for (int i = 1; i <= 3; i++)
			{
				Game.RunUntil(() => Object.FindObjectsOfType<PopUpScript>().Any());
				Assert.Equal(SystemGlobalText.Instance.GetText(0, 1709 + i), Game.PopUpText());
				Game.TapPopUp();
			}

			// The timing music: each note comes in a second before it reaches its mark (the icon base's distance over its speed).
			Game.RunUntil(() => SoundManager.Instance.IsPlayingMusic(), 120);
			Dictionary<TimingRhythmIcon, int> comeIn = new Dictionary<TimingRhythmIcon, int>();
			for (int frame = 0; SoundManager.Instance.IsPlayingMusic(); frame++)
			{
				foreach (TimingRhythmIcon icon in Object.FindObjectsOfType<TimingRhythmIcon>()) comeIn.TryAdd(icon, frame);
				if (comeIn.ContainsValue(frame - keyFrame)) Input.Hold(KeyCode.S, 1);
				Engine.Frame();
			}
			Game.RunUntil(() => Object.FindObjectsOfType<PopUpScript>().Any());
			Assert.Equal(8, comeIn.Count);
			Assert.Equal(8, TimingPopupManager.g_TimingCount);
			float suggested = TimingPopupManager.g_kariRhythmHoseiTiming;
			Assert.Equal(TimingPopupManager.g_TimingLossTime / 8, suggested);
			Assert.InRange(suggested * sign, 0.01f, 0.1f);

			// The test play, then OK saves the suggested timing.
			Assert.Equal(SystemGlobalText.Instance.GetText(0, 1713), Game.PopUpText());
			Game.TapPopUp();
			Game.RunUntil(() => TimingPopupManager.g_TimingStepCheck == 1 && !SoundManager.Instance.IsPlayingMusic(), 900);
			Game.RunUntil(() => Object.FindObjectsOfType<PopUpScript>().Any());
			Assert.Equal(SystemGlobalText.Instance.GetText(0, 1714), Game.PopUpText());
			Game.TapPopUp();
			Game.RunUntil(() => Application.loadedLevelName == "Option", 120);
			Assert.Equal(suggested, GameStateManager.g_optionData.rhythmTimingLata);
			Assert.Equal(suggested, PlayerPrefs.GetFloat("RhthmTiming"));
			GameStateManager.g_tutorial = tutorial;
		}
	}

	// TutorialHelper (a plain singleton) inits the TutorialManager once per process; each test's engine has a new manager,
	// so the helper is dropped before and after, as a fresh run of the game has none.
	private static void DropTutorialHelper()
	{
		typeof(TutorialHelper).GetField("instance_", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
	}

	// The tutorial's pages tapped on the way, their texts kept.
	private static readonly List<string> g_pages = new List<string>();
	private static void TapPage()
	{
		g_pages.Add(Game.PopUpText());
		Game.TapPopUp();
	}

	private static LivePracticeRhythmIcon[] Notes()
	{
		return Object.FindObjectsOfType<LivePracticeRhythmIcon>();
	}

	// Keys the next note(s) (tap: S left, K right) a frame after they reach the mark, unless told not to.
	// Waits for the drill's next note(s) to reach the mark, closing the tutorial's pop-ups before a drill as they come.
	private static LivePracticeRhythmIcon[] ReachedNotes(int count)
	{
		for (int i = 0; i < 600 && !(Notes().Length == count && Notes().All(n => n.TimeLength <= 0)); i++)
		{
			if (Object.FindObjectsOfType<PopUpScript>().Any()) TapPage(); else Engine.Frame();
		}
		Game.RunUntil(() => Notes().Length == count && Notes().All(n => n.TimeLength <= 0), 1);
		return Notes();
	}

	// The key for a note as its type asks (left position: S tap, A/D left/right flick, W up; right position: K, J/L, I).
	private static KeyCode Key(LivePracticeRhythmIcon note)
	{
		switch (note.Type)
		{
			case RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LEFT: case RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_LEFT: return note.PositionType == 0 ? KeyCode.A : KeyCode.J;
			case RhythmDefine.eTAPICONTYPE.e_TAPTYPE_RIGHT: case RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_RIGHT: return note.PositionType == 0 ? KeyCode.D : KeyCode.L;
			case RhythmDefine.eTAPICONTYPE.e_TAPTYPE_UP: case RhythmDefine.eTAPICONTYPE.e_TAPTYPE_FEVER_UP: return note.PositionType == 0 ? KeyCode.W : KeyCode.I;
			default: return note.PositionType == 0 ? KeyCode.S : KeyCode.K;
		}
	}

	private static LivePracticeRhythmIcon[] NextNotes(int count, bool key = true)
	{
		LivePracticeRhythmIcon[] notes = ReachedNotes(count);
		if (key) foreach (LivePracticeRhythmIcon n in notes) Input.Hold(n.PositionType == 0 ? KeyCode.S : KeyCode.K, 1);
		Game.RunUntil(() => Notes().Length == 0, 30);
		return notes;
	}

	// A new user who takes the tutorial: the first home posts the main part's end and asks for the practice; its live button
	// leads there. The drills, then home again, whose buttons work.
	[Fact]
	public void ANewUsersFirstHomeLeadsToThePracticeWhoseDrillsJudgeKeysAndEndInAWorkingHome()
	{
		using (Game game = new Game())
		{
			DropTutorialHelper();
			game.NewUser();
			Game.RunUntil(() => Object.FindObjectsOfType<PopUpScript>().Any());
			Game.Send("Nothing", null, 30);
			Assert.Equal("ライブの前にタップの練習をしましょう", Game.PopUpText());
			Assert.True(game.Posted("tutorial_set_step", "step", ((int)ETutorialSimpliyStep.eEndMain).ToString()));
			Game.TapPopUp();
			g_pages.Clear();
			Game.Tap("btn_live");
			Game.RunUntil(() => Application.loadedLevelName == "LivePractice");

			// No key: the left note is missed and the drill starts again from its first note.
			Assert.Equal(0, NextNotes(1, false)[0].PositionType);
			Assert.Equal(0, NextNotes(1)[0].PositionType);
			// Keyed: the right note, then both at the same time.
			Assert.Equal(1, NextNotes(1)[0].PositionType);
			Assert.Equal(new[] { 0, 1 }, NextNotes(2).Select(n => n.PositionType).OrderBy(p => p));

			// The flick drill's first note (a left flick on the left).
			Assert.Equal(RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LEFT, ReachedNotes(1)[0].Type);

			// The flick, hold and same-time drills, each note keyed as its type asks, to the end: the step is set, then HomeMenu.
			HashSet<LivePracticeRhythmIcon> keyed = new HashSet<LivePracticeRhythmIcon>();
			int holds = 0, holdEnds = 0, sameTimes = 0;
			for (int i = 0; i < 6000 && Application.loadedLevelName != "HomeMenu"; i++)
			{
				if (Object.FindObjectsOfType<PopUpScript>().Any()) { TapPage(); continue; }
				// A hold's key is held down to its end note, 1.5 s on (LivePractice's times), and let go there.
				foreach (LivePracticeRhythmIcon n in Notes().Where(n => n.TimeLength <= 0 && n.Type != RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_END && keyed.Add(n)))
					Input.Hold(Key(n), n.Type == RhythmDefine.eTAPICONTYPE.e_TAPTYPE_LONGTAP_START ? (int)(1.5f / Time.deltaTime) : 1);
				holds = System.Math.Max(holds, Object.FindObjectsOfType<Rhythm_Longtap_Object>().Length);
				holdEnds += Object.FindObjectsOfType<JudgeParticleEffectControl>().Count(e => e.l_excellentObj.activeSelf || e.l_greatObj.activeSelf || e.l_goodObj.activeSelf);
				sameTimes += Object.FindObjectsOfType<Same_Timing_Object>().Length;
				Engine.Frame();
			}
			Assert.Equal(2, holds);	// the hold drill's last part: a hold on each side at the same time
			Assert.NotEqual(0, holdEnds);	// a hold's end judged where the key was let go
			Assert.NotEqual(0, sameTimes);
			Assert.Equal("HomeMenu", Application.loadedLevelName);
			Assert.True(game.Posted("tutorial_set_step", "step", ((int)ETutorialSimpliyStep.eEndLiveTraining).ToString()));
			// The instructions before each drill (tap, flick, hold) and at the end.
			Assert.Empty(new[] { "まずはタップの練習です", "2つ同時に来たら左右を同時にタップしましょう", "よくできました！次はフリックの練習です",
				"アイコンが円に重なったタイミングでフリックしてください", "よくできました！次はロングタップの練習です", "左右同時のロングタップもあります",
				"よくできました！練習はこれでおしまいです", "ライブを楽しんでくださいね！" }.Except(g_pages));
			Game.RunUntil(() => Object.FindObjectOfType<HomeMenuManager>().m_step == (int)HomeMenuManager.eMAIN_STEP.MAIN, 1200);
			Game.Tap("btn_member");
			Game.RunUntil(() => Application.loadedLevelName == "member_menu");
			DropTutorialHelper();
		}
	}
}
