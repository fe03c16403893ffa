// The option screen's timing check (Timing) and the tutorial's live practice (LivePractice).
using System.Linq;
using UnityEngine;
using Xunit;

public class PracticeTests
{
	private static string PopUpText()
	{
		return Object.FindObjectsOfType<PopUpScript>().Last().m_labelObject.GetComponent<UILabel>().text;
	}

	// Taps the front pop-up's first button once it is shown (after its in-animation).
	private static void TapPopUp()
	{
		Game.RunUntil(() => Object.FindObjectsOfType<PopUpScript>().Any());
		Game.Send("Nothing", null, 2);
		Game.Send("ButtonFunction1");
	}

	[Fact]
	public void TheTimingCheckAveragesEachKeysOffsetAndOkSavesItBackToOption()
	{
		using (Game game = new Game())
		{
			game.Boot();
			GameStateManager.g_tutorial = 0;
			Game.Load("Timing");
			for (int i = 1; i <= 3; i++)
			{
				Game.RunUntil(() => Object.FindObjectsOfType<PopUpScript>().Any());
				Assert.Equal(SystemGlobalText.Instance.GetText(0, 1709 + i), PopUpText());
				TapPopUp();
			}

			// The timing music: a key one frame after each note reaches its mark.
			Game.RunUntil(() => SoundManager.Instance.IsPlayingMusic(), 120);
			int keys = 0;
			while (SoundManager.Instance.IsPlayingMusic())
			{
				if (Object.FindObjectsOfType<TimingRhythmIcon>().Any())
				{
					Engine.Frame();
					Input.Hold(KeyCode.S, 1);
					keys++;
				}
				Engine.Frame();
			}
			Game.RunUntil(() => Object.FindObjectsOfType<PopUpScript>().Any());
			Assert.Equal(8, keys);
			Assert.Equal(8, TimingPopupManager.g_TimingCount);
			float suggested = TimingPopupManager.g_kariRhythmHoseiTiming;
			Assert.Equal(TimingPopupManager.g_TimingLossTime / 8, suggested);
			Assert.InRange(suggested, -0.1f, -0.01f);	// each key came a frame or two after its note

			// The test play, then OK saves the suggested timing.
			Assert.Equal(SystemGlobalText.Instance.GetText(0, 1713), PopUpText());
			TapPopUp();
			Game.RunUntil(() => TimingPopupManager.g_TimingStepCheck == 1 && !SoundManager.Instance.IsPlayingMusic(), 900);
			Game.RunUntil(() => Object.FindObjectsOfType<PopUpScript>().Any());
			Assert.Equal(SystemGlobalText.Instance.GetText(0, 1714), PopUpText());
			TapPopUp();
			Game.RunUntil(() => Application.loadedLevelName == "Option", 120);
			Assert.Equal(suggested, GameStateManager.g_optionData.rhythmTimingLata);
			Assert.Equal(suggested, PlayerPrefs.GetFloat("RhthmTiming"));
		}
	}
}
