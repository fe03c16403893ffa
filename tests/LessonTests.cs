// Lessons: a normal lesson (base, partners, the lesson and the base's new stats), an evolution lesson, a skill-change
// lesson, and the member list's detail, sort, pages, group change and return.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LessonTests
{
	private static string Step(LessonManager manager)
	{
		FieldInfo main = typeof(LessonManager).GetField("m_mainStep", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
		FieldInfo step = typeof(LessonManager).GetField("m_step", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
		return main.GetValue(manager) + "/" + step.GetValue(manager);
	}

	// The active face items of a list (the base list or the partner list), in their places.
	private static LessonFaceItem[] Faces(GameObject grid)
	{
		return grid.GetComponentsInChildren<LessonFaceItem>().Where(f => f.transform.parent == grid.transform).OrderBy(f => f.name).ToArray();
	}

	private static LessonManager Open(Game game)
	{
		CharaTests.Open(game, "Lesson");
		LessonManager manager = Object.FindObjectOfType<LessonManager>();
		Game.RunUntil(() => Step(manager) == "eSTEP_MAIN/eSTEP_VAL");
		return manager;
	}

	// The skill change lesson of member 101 (the first-time guide read, the member choice's line), at its step that shows the member's skill.
	private static LessonManager OpenSkillChange(Game game)
	{
		LessonManager manager = Open(game);
		CharaTests.Tap(manager, "SkillChangeLesson");
		PopUpManager.Instance.PushCallFunction(1);
		Game.RunUntil(() => Faces(manager.m_baseFaceItemPanel).Length > 0);
		Assert.Equal("スキルを変えるメンバーを選んでください", Object.FindObjectOfType<Common>().m_botLabelObj.GetComponent<UILabel>().text);
		Faces(manager.m_baseFaceItemPanel).First(f => f.GetParam().originalId == 101).SendSelectFaceItem();
		CharaTests.Tap(manager, "PressDecide");
		Game.RunUntil(() => Step(manager) == "eSTEP_MAIN/eSTEP_PARAM");
		return manager;
	}

	[Fact]
	public void NormalLessonTrainsTheBaseWithItsPartnersAndShowsTheNewStats()
	{
		using (Game game = new Game())
		{
			LessonManager manager = Open(game);
			CharaTests.Tap(manager, "NormalLesson");
			LessonFaceItem baseFace = Faces(manager.m_baseFaceItemPanel).First(f => f.GetParam().originalId == 101);
			baseFace.SendSelectFaceItem();
			CharaTests.Tap(manager, "PressDecide");
			Game.RunUntil(() => CharaTests.Post(game, "lesson_partner_list") != null);
			Assert.Equal("101", CharaTests.Post(game, "lesson_partner_list")["chara_seq"]);

			// Deciding with no partner is refused: no question is asked.
			int popups = PopUpManager.Instance.m_openPopUpNum;
			CharaTests.Tap(manager, "PressDecide");
			Assert.Equal(popups, PopUpManager.Instance.m_openPopUpNum);

			// Two partners picked at once.
			CharaTests.Tap(manager, "MultiSelect");
			LessonFaceItem[] partners = Faces(manager.m_unitFaceItemPanel).Where(f => !f.GetParam().isUnit).Take(2).ToArray();
			foreach (LessonFaceItem partner in partners) partner.SendSelectFaceItem();
			CharaTests.Tap(manager, "PressDecide");
			Assert.Equal("eSTEP_MAIN/eSTEP_PARAM", Step(manager));
			CharaTests.Tap(manager, "PressDecide");
			Assert.Equal(popups + 1, PopUpManager.Instance.m_openPopUpNum);
			PopUpManager.Instance.PushCallFunction(1);

			Game.RunUntil(() => CharaTests.Post(game, "lesson_normal_exec_test") != null);
			var post = CharaTests.Post(game, "lesson_normal_exec_test");
			Assert.Equal("101", post["chara_seq"]);
			Assert.Equal(partners.Select(p => p.GetParam().originalId.ToString()).OrderBy(x => x), new[] { post["partner1"], post["partner2"] }.OrderBy(x => x));

			// The base's new stats: performance 1350 and mental 900, up from 1200 and 800.
			Game.RunUntil(() => manager.m_detailTextObjects[2].GetComponent<UILabel>().text.StartsWith("1350"));
			Assert.StartsWith("900", manager.m_detailTextObjects[3].GetComponent<UILabel>().text);
			Assert.Contains("+150", manager.m_detailTextObjects[2].GetComponent<UILabel>().text);
			Assert.Empty(game.Missing());
		}
	}

	[Fact]
	public void APartnersSlotTappedPicksThePartnerForThatSlotAndThreeReturnsLeaveForHome()
	{
		using (Game game = new Game())
		{
			LessonManager manager = Open(game);
			CharaTests.Tap(manager, "NormalLesson");
			Faces(manager.m_baseFaceItemPanel).First(f => f.GetParam().originalId == 101).SendSelectFaceItem();
			CharaTests.Tap(manager, "PressDecide");
			Game.RunUntil(() => CharaTests.Post(game, "lesson_partner_list") != null);

			Game.Tap("m_partnerDispObjects1");	// the second slot: the partner list
			Assert.Equal("eSTEP_MAIN/eSTEP_PARTNER", Step(manager));
			LessonFaceItem partner = Faces(manager.m_unitFaceItemPanel).First(f => !f.GetParam().isUnit);
			partner.SendSelectFaceItem();
			CharaTests.Tap(manager, "PressDecide");
			Assert.Equal("eSTEP_MAIN/eSTEP_PARAM", Step(manager));
			Assert.Equal(partner.GetParam().originalId, manager.m_partnerDispObjects[1].GetComponent<LessonPartnerData>().m_param.originalId);
			Assert.True(manager.m_partnerDispObjects[0].GetComponent<LessonPartnerData>().m_isEmpty);

			// Return: the base list, the lesson kinds, home.
			CharaTests.Tap(manager, "PressReturn");
			CharaTests.Tap(manager, "PressReturn");
			Assert.Equal("eSTEP_MAIN/eSTEP_VAL", Step(manager));
			CharaTests.Tap(manager, "PressReturn");
			Game.RunUntil(() => Application.loadedLevelName == "HomeMenu");
		}
	}

	[Fact]
	public void EvolutionLessonShowsTheEvolvedCard()
	{
		using (Game game = new Game())
		{
			LessonManager manager = Open(game);
			CharaTests.Tap(manager, "SpecialLesson");
			Game.RunUntil(() => CharaTests.Post(game, "lesson_special_base_list") != null && Faces(manager.m_baseFaceItemPanel).Length > 0);
			Faces(manager.m_baseFaceItemPanel).First(f => f.GetParam().originalId == 101).SendSelectFaceItem();
			CharaTests.Tap(manager, "PressDecide");
			Game.RunUntil(() => CharaTests.Post(game, "lesson_special_partner_list") != null);
			CharaTests.Tap(manager, "PressDecide");
			PopUpManager.Instance.PushCallFunction(1);		// yes to the lesson's question

			Game.RunUntil(() => CharaTests.Post(game, "lesson_special_exec") != null);
			Assert.Equal("101", CharaTests.Post(game, "lesson_special_exec")["chara_seq"]);
			Assert.Equal("106", CharaTests.Post(game, "lesson_special_exec")["partner1"]);
			Assert.Equal(new[] { 106, 107, 108 }, Lesson_NW_Manager.GetInst().GetPartnerInfoList().Select(p => p.originalId));	// the list's closing entry (member id 0) is none
			// The evolution's show (its movie ends at once here), then the evolved card: one rarity up.
			Game.RunUntil(() => Step(manager) == "eSTEP_END/eSTEP_SPECIAL_DIRECTION");
			Assert.Equal(4, Lesson_NW_Manager.GetInst().GetAfterParam().rarity);
		}
	}

	// The slot starts on a tap of the screen and stops by itself; its sound's volume is set on the SE's source, which only the
	// Pro licence check's other branch loads: the test takes that step (the player's `se`) before the tap.
	[Theory]
	[InlineData("ChangeNewSkillYes", "skill_drawinglots_commit")]
	[InlineData("ChangeNewSkillNo", "skill_drawinglots_rollback")]
	public void SkillChangeLessonDrawsANewSkillThenCommitsOrRollsBack(string answer, string func)
	{
		using (Game game = new Game())
		{
			LessonManager manager = OpenSkillChange(game);
			Assert.Equal("101", CharaTests.Post(game, "skill_drawinglots_detail")["chara_seq"]);
			CharaTests.Tap(manager, "PressDecide");
			PopUpManager.Instance.PushCallFunction(1);		// yes to the stones' question

			Game.RunUntil(() => CharaTests.Post(game, "skill_drawinglots_exec") != null && Step(manager) == "eSTEP_MAIN/eSTEP_SLOT");
			Assert.Equal(2, Lesson_NW_Manager.GetInst().GetAfterParam().skillEffect);
			Assert.Equal(new[] { "スマイルアップ", "ライブのスコアが上がる" }, new[] { manager.m_nextSkill_name.text, manager.m_nextSkill_info.text });
			SkillSlot slot = Object.FindObjectOfType<SkillSlot>();
			Game.RunUntil(() => slot.m_step == SkillSlot.e_STEP.eSTEP_WAIT);
			SoundManager.Instance.m_criManager.LoadSE(true);
			Input.Tap();
			Game.RunUntil(() => slot.m_step == SkillSlot.e_STEP.eSTEP_END, 1200);
			CharaTests.Tap(manager, answer);

			Game.RunUntil(() => CharaTests.Post(game, func) != null);
			Assert.Equal(new string[0], game.Missing());	// the guide's pages and the slot's pictures
		}
	}

	// The slot's sound when every SE source is busy: none plays, and its volume each frame and its stop find nothing to set.
	[Fact]
	public void TheSlotsSoundWithEverySourceBusyPlaysNone()
	{
		using (Game game = new Game())
		{
			game.Start();
			CriManager cri = SoundManager.Instance.m_criManager;
			cri.LoadSE(true);		// behind the Pro licence check, as the slot's test
			for (int i = 0; i < cri.csSoundMax; i++) cri.PlaySE_num(14, true);
			int num = cri.PlaySE_num(14, true);		// SoundManager.PlaySE_Num's branch behind the check
			Assert.Equal(-1, num);
			SoundManager.Instance.VolumeSE_num(num, 0.5f);
			SoundManager.Instance.StopSE_num(num);
		}
	}

	[Fact]
	public void ASkillChangeWithoutStonesOpensTheStoneShop()
	{
		using (Game game = new Game(Game.DataWith(Game.UserWith("user/user_login.json", ("OTOISI", 0), ("OTOISI_CHARGE", 0)))))
		{
			LessonManager manager = OpenSkillChange(game);
			CharaTests.Tap(manager, "PressDecide");
			PopUpManager.Instance.PushCallFunction(1);		// yes to the stones' question
			Game.RunUntil(() => Game.PopUpText() == SystemGlobalText.Instance.GetText(0, 278));

			PopUpManager.Instance.PushCallFunction(1);		// yes to the shop's question

			Game.RunUntil(() => Object.FindObjectsOfType<GoldShopListItem>().Length == 2);
			Assert.Equal("eSTEP_MAIN/eSTEP_SHOPING_WAIT", Step(manager));
			Assert.False(game.Posted("skill_drawinglots_exec"));
		}
	}

	[Fact]
	public void TheSkillListOpensOnItsFirstTabAndATabShowsOnlyItsOwnPage()
	{
		using (Game game = new Game())
		{
			LessonManager manager = OpenSkillChange(game);

			CharaTests.Tap(manager, "LessonSkillListBtnClick");
			SkillList list = manager.m_skillList.GetComponent<SkillList>();
			Game.RunUntil(() => list.m_step == SkillList.e_STEP.eSTEP_MAIN);
			SkillContent skill = list.ContentGrid[0].GetComponentInChildren<SkillContent>();
			Assert.True(skill.gameObject.activeInHierarchy);
			Assert.Equal(new[] { "スコアアップ（コンボ）", "20コンボごとにスコアが少し上がる" }, new[] { skill.m_skill_name.text, skill.m_skill_info.text });
			Assert.False(list.Content[1].activeSelf);

			Game.Tap("m_tab2");
			Assert.Equal(1, list.GetNowContent());
			Assert.False(skill.gameObject.activeInHierarchy);
		}
	}

	[Fact]
	public void MemberListPagesSortsShowsADetailChangesGroupAndReturnsHome()
	{
		using (Game game = new Game())
		{
			LessonManager manager = Open(game);
			CharaTests.Tap(manager, "NormalLesson");
			Game.RunUntil(() => Faces(manager.m_baseFaceItemPanel).Length > 0);
			Assert.Equal("01/02", manager.m_pageLabel.GetComponent<UILabel>().text);
			CharaTests.Tap(manager, "PressNext");
			Assert.Equal("02/02", manager.m_pageLabel.GetComponent<UILabel>().text);

			// Sorted by performance, highest first (the sort window waits for its button).
			Assert.False(manager.m_sortWindow.activeSelf);
			CharaTests.Tap(manager, "PushSortBase");
			Assert.Equal("eSTEP_MAIN/eSTEP_SORT_BASE", Step(manager));
			DoubleSortWindow sort = manager.m_sortWindow.GetComponent<DoubleSortWindow>();
			sort.SetChoiceIndex(0, (int)enCharaSortType.enPerfKoJun);
			CharaTests.Tap(sort, "PushSortOK");
			int[] perf = Faces(manager.m_baseFaceItemPanel).Select(f => f.GetParam().perf).ToArray();
			Assert.Equal(1200, perf[0]);
			Assert.Equal(perf.OrderByDescending(p => p), perf);

			// A member's detail on a long tap; Return closes it, then goes back to the lesson kinds.
			Faces(manager.m_baseFaceItemPanel)[0].SendLongTapFaceItem();
			Assert.True(manager.m_longtapCharaDeteil.activeSelf);
			CharaTests.Tap(manager, "PressReturn");
			Assert.False(manager.m_longtapCharaDeteil.activeSelf);
			CharaTests.Tap(manager, "PressReturn");
			Assert.Equal("eSTEP_MAIN/eSTEP_VAL", Step(manager));

			// The group change opens and Return closes it; Return again goes home.
			CharaTests.Tap(manager, "OnGroupChange");
			Assert.Equal("eSTEP_GROUPSELECT/eSTEP_VAL", Step(manager));
			CharaTests.Tap(manager, "PressReturn");
			Assert.Equal("eSTEP_MAIN/eSTEP_VAL", Step(manager));
			CharaTests.Tap(manager, "PressReturn");
			Assert.Equal("HomeMenu", Application.loadedLevelName);
		}
	}
}
