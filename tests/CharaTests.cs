// The member menu and the screens behind it: character list, unit, farewell, protection, photo change, picture book.
using System.Linq;
using UnityEngine;
using Xunit;

public class CharaTests
{
	// The last post of an API (by its func), or null.
	internal static System.Collections.Generic.Dictionary<string, string> Post(Game game, string func)
	{
		lock (game.Server.Posts) return game.Server.Posts.LastOrDefault(p => p.TryGetValue("func", out string f) && f == func);
	}

	// A tap on one object's button (its message to that object), then frames.
	internal static void Tap(Component target, string method, object arg = null)
	{
		target.SendMessage(method, arg);
		for (int i = 0; i < 60; i++) Engine.Frame();
	}

	// Taps the front pop-up's first button until no pop-up is open.
	internal static void AnswerPopUps()
	{
		for (int i = 0; i < 20 && PopUpManager.Instance.m_openPopUpNum > 0; i++)
		{
			Object.FindObjectsOfType<PopUpScript>().Last().ButtonFunction1();
			for (int f = 0; f < 30; f++) Engine.Frame();
		}
		Assert.Equal(0, PopUpManager.Instance.m_openPopUpNum);
	}

	// The common bar's title and bottom message.
	private static string[] Bar() { Common common = Object.FindObjectOfType<Common>(); return new[] { common.m_pageTitleObject.GetComponent<UILabel>().text, common.m_botLabelObj.GetComponent<UILabel>().text }; }

	internal static void Open(Game game, string scene)
	{
		game.Boot();		// Title's own load: the log-in and the texts
		TutorialManager.Instance.Init();	// the tutorial pages, as Title's tap sets them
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
			Assert.Equal(new[] { "メンバー", "メンバーの編成や育成ができます" }, Bar());

			Game.Send(tap);

			Game.RunUntil(() => Application.loadedLevelName == scene);
			Game.Send("Nothing", null, 120);
			Assert.Empty(game.Missing());	// the menu's and the screen's pictures (the log-in's oshimen's)
		}
	}

	// The common bar's menu opened, then its Home.
	[Theory]
	[InlineData("Unit")]
	[InlineData("Fhotohen")]
	public void TheCommonBarsHomeLeavesTheScreen(string scene)
	{
		using (Game game = new Game())
		{
			Open(game, scene);
			Game.HomeByTheBar();
		}
	}

	[Fact]
	public void UnitBuildsTheMemberListClosesADetailPlacesAMemberPostsTheMainUnitAndReturns()
	{
		using (Game game = new Game())
		{
			Open(game, "Unit");
			UnitChangeManager manager = Object.FindObjectOfType<UnitChangeManager>();
			UnitFaceItem[] faces = Object.FindObjectsOfType<UnitFaceItem>();
			Assert.Equal(GameStateManager.g_MyCharaData.Length, faces.Length);
			Assert.Equal(101, manager.GetEditParam(0).originalId);
			// The unit's members are the user's own: checked in the member list, with their intimacy.
			Assert.Equal(new[] { 101, 102, 109, 110, 111 }, faces.Where(f => f.transform.Find("unit_facr_cha_check").gameObject.activeSelf).Select(f => f.GetParam().originalId).OrderBy(id => id));
			Assert.Equal("[FFFFFF]10/100", Object.FindObjectsOfType<UnitStageItem>().First(u => u.name == "unit_stage_01").m_oshiText.text);

			// A member's detail by a long press, closed by the back button (the screen stays).
			Assert.True(Player.Tap("unit_stage_01", 1, 20));
			Game.RunUntil(() => manager.m_charaDeteil.activeSelf);
			Game.Tap("btn_return");
			Assert.False(manager.m_charaDeteil.activeSelf);

			// A member dragged onto the third slot, then this unit made the main one.
			int n = manager.m_faceGrid.transform.Cast<Transform>().ToList().FindIndex(t => t.GetComponent<UnitFaceItem>().GetParam().originalId == 104) + 1;
			Game.Drag("m_facePref(Clone)", "unit_stage_03", n);
			Assert.Equal(104, manager.GetEditParam(2).originalId);
			UnitStageItem slot = GameObject.Find("unit_stage_03").GetComponent<UnitStageItem>();	// the slot shows the member dropped
			Assert.Equal(SystemGlobalText.Instance.GetText(SystemGlobalText.eTable.eTABLE_MEMBER_SUB, manager.GetEditParam(2).id), slot.m_name.text);
			Assert.Equal(manager.GetEditParam(2).perf.ToString(), slot.m_pPoint.text);
			Assert.Equal(5, Object.FindObjectsOfType<UnitStageItem>().Length);	// the face dropped stays a face (no slot labels of its own)
			Assert.False(Player.Tap("UnitInfo2/main_unit_button"));	// off: another unit than the one edited
			Game.Tap("UnitInfo1/main_unit_button");

			var post = game.Server.Posts.Single(p => p["func"] == "unit_set");
			Assert.Equal("101", post["chseq_1"]);
			Assert.Equal("104", post["chseq_3"]);
			Assert.Equal("109", post["chseq_4"]);	// the member of the slot dropped on, in place of the one of the same member (4)
			Assert.Equal("ユニット1", System.Uri.UnescapeDataString(post["unit_name"]));
			Assert.Empty(game.Missing());	// the slot's picture after the drop
			Game.Tap("btn_return");		// no detail open: back to the member menu
			Game.RunUntil(() => Application.loadedLevelName == "member_menu");
		}
	}

	[Theory]
	[InlineData("CharacterList", 161)]
	[InlineData("byeChara", 163)]
	[InlineData("protectChara", 162)]
	public void TheMemberScreensOpenWithTheDetailClosedSoReturnGoesBack(string scene, int title)
	{
		using (Game game = new Game())
		{
			Open(game, scene);
			AnswerPopUps();		// the farewell's first tutorial
			Assert.Equal(SystemGlobalText.Instance.GetText(0, title), Bar()[0]);	// the title its manager sets, on the bar
			Assert.Null(Object.FindObjectOfType<DoubleSortWindow>());	// the sort window waits for its button

			Game.Send("PressReturn");

			Game.RunUntil(() => Application.loadedLevelName == "member_menu");
			Assert.Empty(game.Missing());
		}
	}

	// The object a person holds down for a member's detail: its face in the list, or its place in the unit (null before they show).
	private static string Held(int seq)
	{
		LessonFaceItem face = Object.FindObjectsOfType<LessonFaceItem>().FirstOrDefault(f => f.GetParam().originalId == seq);
		return face != null ? face.name + "/m_prefab(Clone)" : Object.FindObjectsOfType<UnitStageItem>().FirstOrDefault(u => u.GetParam().originalId == seq)?.name;
	}

	// The first member's detail fixes the body's number for the screen's model (its member's HeadBodyFix line), the next
	// three wear variations 1, 2 and 3 in it: between the four screens each body on the server is asked for. The members
	// are on the list's first page by acquisition and by performance (the sort that another test leaves).
	[Theory]
	[InlineData("CharacterList", 104, 101, 106, 115)]
	[InlineData("byeChara", 116, 101, 106, 115)]
	[InlineData("protectChara", 103, 101, 106, 115)]
	[InlineData("Unit", 102, 101, 111, 109)]
	public void AMembersDetailOfEachVariationHasItsPictureAndModel(string scene, params int[] members)
	{
		using (Game game = new Game())
		{
			PlayerPrefs.SetInt("BYECHARA", 1);		// the farewell tutorial was seen
			Open(game, scene);
			foreach (int seq in members)
			{
				Game.RunUntil(() => Held(seq) != null);
				Assert.True(Player.Tap(Held(seq), 1, 20));	// held 0.5 s and more
				Game.RunUntil(() => Object.FindObjectOfType<CharacterDeteilWindow>() != null);
				Assert.Null(Object.FindObjectsOfType<LessonFaceItem>().FirstOrDefault(f => f.GetParam().originalId == seq));	// the list gone behind it
				Game.Send("Nothing", null, 60);		// its picture and model loaded
				Game.Send("PressReturn");
			}
			Assert.Empty(game.Missing());
		}
	}

	[Fact]
	public void UnitHeadersShowTheServersUnitNamesAndTotals()
	{
		using (Game game = new Game())
		{
			Open(game, "Unit");
			UnitInfo first = Object.FindObjectsOfType<UnitInfo>().First(u => u.m_unitNo == 0);
			Assert.Equal("ユニット1", first.m_unitName.text);
			Assert.Equal("3045", first.m_performance.text);
			Assert.Equal("2295", first.m_mental.text);
			Assert.Equal("ユニット2", Object.FindObjectsOfType<UnitInfo>().First(u => u.m_unitNo == 1).m_unitName.text);
		}
	}

	[Fact]
	public void UnitRenameIsKeptAndADuplicateNameIsRefused()
	{
		using (Game game = new Game())
		{
			Open(game, "Unit");
			UnitChangeManager manager = Object.FindObjectOfType<UnitChangeManager>();
			UnitNameInput input = Object.FindObjectOfType<UnitNameInput>();

			Game.Tap("UnitNameInput1/m_input");
			Game.Send("OnInput", "ユニット2");
			int popups = PopUpManager.Instance.m_openPopUpNum;
			Game.Tap("UnitNameInput1/decide_button");
			Assert.Equal("ユニット1", manager.m_unitName[0]);
			Assert.Equal("ユニット1", input.m_input.value);
			Assert.Equal(popups + 1, PopUpManager.Instance.m_openPopUpNum);

			Game.TapPopUp();
			Game.Tap("UnitNameInput1/m_input");
			Game.Send("OnInput", "\b\b\b\b\b新ユニット");	// the name put back is deleted, a new one typed
			Game.Tap("UnitNameInput1/decide_button");
			Assert.Equal("新ユニット", manager.m_unitName[0]);
			Assert.Equal("新ユニット", Object.FindObjectsOfType<UnitInfo>().First(u => u.m_unitNo == 0).m_unitName.text);	// the header
		}
	}

	[Fact]
	public void FarewellPicksConfirmsRemovesAndReloads()
	{
		using (Game game = new Game())
		{
			PlayerPrefs.SetInt("BYECHARA", 1);		// the farewell tutorial was seen
			Open(game, "byeChara");
			ByeCharaManager manager = Object.FindObjectOfType<ByeCharaManager>();
			LessonFaceItem face = Object.FindObjectsOfType<LessonFaceItem>().First(f => f.GetParam().originalId == 103);
			Assert.DoesNotContain(Object.FindObjectsOfType<LessonFaceItem>(), f => f.GetParam().isLock);

			face.SendSelectFaceItem();
			Assert.True(face.check);
			Tap(manager, "PressDecide");
			Assert.NotNull(Object.FindObjectOfType<ByeCharaConfirmItem>());
			Tap(manager, "OwakarePressYes");

			Game.RunUntil(() => Post(game, "character_remove") != null);
			Assert.Equal("103", Post(game, "character_remove")["chara_seq1"]);
			int lists = game.Server.Posts.Count(p => p["func"] == "character_list");
			PopUpManager.Instance.PushCallFunction(1);		// the farewell's done message closed
			Game.RunUntil(() => game.Server.Posts.Count(p => p["func"] == "character_list") == lists + 1);
		}
	}

	[Theory]
	[InlineData("byeChara")]
	[InlineData("protectChara")]
	public void FarewellAndProtectSortByPerformanceAndNoPutsThePickedRowsAway(string scene)
	{
		using (Game game = new Game())
		{
			PlayerPrefs.SetInt("BYECHARA", 1);		// the farewell tutorial was seen
			Open(game, scene);
			Game.Send("PushSort");
			DoubleSortWindow sort = Object.FindObjectOfType<DoubleSortWindow>();
			float cell = sort.m_Grid[0].GetComponent<UIGrid>().cellHeight;
			Game.Drag("m_Grid0/m_pref(Clone)", new Vector2(0f, cell * ((int)enCharaSortType.enPerfKoJun - sort.GetIndex(0)) + 10f));	// the wheel turned to it
			Game.Send("PushSortOK");
			int[] perf = Object.FindObjectsOfType<LessonFaceItem>().OrderBy(f => f.name).Select(f => f.GetParam().perf).ToArray();
			Assert.Equal(1200, perf[0]);
			Assert.Equal(perf.OrderByDescending(p => p), perf);

			GameObject picked = Object.FindObjectOfType<ByeCharaManager>()?.m_owakareGrid ?? Object.FindObjectOfType<ProtectCharaManager>().m_owakareGrid;
			Object.FindObjectsOfType<LessonFaceItem>().First(f => f.GetParam().perf == 900).SendSelectFaceItem();
			Game.Send("PressDecide");
			Assert.True(picked.activeInHierarchy && picked.transform.childCount == 1);
			Game.Send("OwakarePressNo");
			Assert.False(picked.activeInHierarchy);
		}
	}

	[Fact]
	public void ProtectPicksConfirmsAndLocks()
	{
		using (Game game = new Game())
		{
			Open(game, "protectChara");
			ProtectCharaManager manager = Object.FindObjectOfType<ProtectCharaManager>();
			LessonFaceItem face = Object.FindObjectsOfType<LessonFaceItem>().First(f => f.GetParam().originalId == 104);

			face.SendSelectFaceItem();
			Tap(manager, "PressDecide");
			Tap(manager, "OwakarePressYes");

			Game.RunUntil(() => Post(game, "character_lock") != null);
			Assert.Equal("104", Post(game, "character_lock")["chara_seq1"]);
			Game.RunUntil(() => game.Server.Posts.Count(p => p["func"] == "character_list") == 2);
		}
	}

	[Theory]
	[InlineData("byeChara")]
	[InlineData("protectChara")]
	public void ANewMemberLongPressedIsMarkedSeenThenDetailed(string scene)
	{
		using (Game game = new Game())
		{
			PlayerPrefs.SetInt("BYECHARA", 1);		// the farewell tutorial was seen
			Open(game, scene);
			LessonFaceItem face = Object.FindObjectsOfType<LessonFaceItem>().First(f => f.GetParam().isNew);

			Assert.True(Player.Tap(face.name + "/m_prefab(Clone)", 1, 20));	// held 0.5 s and more
			Game.RunUntil(() => Post(game, "character_new_off") != null);

			Assert.Equal(face.GetParam().originalId.ToString(), Post(game, "character_new_off")["chara_seq"]);
			Game.RunUntil(() => Object.FindObjectOfType<CharacterDeteilWindow>() != null);	// the member's detail shown
		}
	}

	[Fact]
	public void PhotoChangeListsPicksPostsThePictureAndGoesBackToMyPage()
	{
		using (Game game = new Game())
		{
			Open(game, "change_phototab");
			FhotohenManager manager = Object.FindObjectOfType<FhotohenManager>();
			OshimenItem[] photos = Object.FindObjectsOfType<OshimenItem>().Where(o => o.transform.parent == manager.m_MemberScrollGrid.transform).ToArray();
			Assert.Equal(new[] { 1, 2, 3 }, photos.Select(p => p.GetPhotoID()).OrderBy(id => id));
			Assert.All(photos, p => Assert.Equal(3, p.GetID()));	// the user's oshimen, from the log-in

			Tap(manager, "PushOshimenItem", photos.First(p => p.GetPhotoID() == 2).gameObject);

			Game.RunUntil(() => Post(game, "favorite_picture_set") != null);
			Assert.Equal("2", Post(game, "favorite_picture_set")["picture_id"]);
			Game.RunUntil(() => Application.loadedLevelName == "MyPage");
		}
	}

	[Fact]
	public void PictureBookPicksAMemberAndShowsItsPhotoVoiceAndCharaTabs()
	{
		using (Game game = new Game())
		{
			Open(game, "zukan");
			ZukanManager manager = Object.FindObjectOfType<ZukanManager>();
			OshimenItem member = Object.FindObjectsOfType<OshimenItem>().First(o => o.GetID() == 1 && o.transform.parent == manager.m_filterGrid.transform);

			// The name filter's あ row leaves the members whose names (by their readings) start in it; 全て brings all back.
			Game.Tap("m_filterButtons1");
			Assert.Equal(new[] { "秋山まゆ" }, manager.m_filterGrid.GetComponentsInChildren<OshimenItem>().Select(o => o.GetName()));
			Game.Tap("m_filterButtons0");
			Assert.Equal(5, manager.m_filterGrid.GetComponentsInChildren<OshimenItem>().Length);

			TapItem(member);
			Game.RunUntil(() => Post(game, "zukan_chara_list") != null && manager.m_ZukanRoot.activeSelf);
			Assert.False(manager.m_filterGrid.activeInHierarchy);		// the member list gone with its window
			Assert.Equal("1", Post(game, "zukan_photo_list")["member_id"]);
			Assert.Equal("1", Post(game, "zukan_voice_list")["member_id"]);

			// Photo tab: a photo that is had opens large; the photo tapped closes it.
			ZukanItem photo = Item(manager.m_photoGrid, true);
			TapItem(photo);
			Game.RunUntil(() => manager.m_PhotoWindow.activeSelf);
			Assert.Empty(game.Missing());	// the full-size photo
			Game.Send("PressPhoto");
			Assert.False(manager.m_PhotoWindow.activeSelf);

			// Voice tab: a voice that is had plays (only the tab that is on lists its items).
			Game.Tap("m_toggles1", 1, 0);
			Game.RunUntil(() => Item(manager.m_voiceGrid, true) != null);
			Assert.Null(Item(manager.m_photoGrid, true));
			Assert.Equal("ボイス数", manager.m_TabCounterText.text);
			ZukanItem voice = Item(manager.m_voiceGrid, true);
			TapItem(voice, 1);
			Assert.True(voice.m_voiceIcon.activeSelf);
			Game.RunUntil(() => !voice.m_voiceIcon.activeSelf);		// the voice has ended

			// Chara tab (the voice tab unchecked with it, as tabs are): a member card that is had shows its detail.
			Game.Tap("m_toggles2", 1, 0);
			Game.RunUntil(() => Item(manager.m_charaGrid, true) != null);
			Assert.Null(Item(manager.m_voiceGrid, true));
			TapItem(Item(manager.m_charaGrid, true));
			Game.RunUntil(() => manager.m_DetailWindow.activeSelf);

			// Return closes the detail, then shows the member list alone.
			Game.Send("PressReturn");
			Game.Send("PressReturn");
			Game.RunUntil(() => manager.m_FilterWindow.activeSelf);
			Assert.True(member.gameObject.activeInHierarchy);
			Assert.False(manager.m_charaGrid.activeInHierarchy);
		}
	}

	[Fact]
	public void PictureBookLockedItemShowsItsConditionPopUp()
	{
		using (Game game = new Game())
		{
			Open(game, "zukan");
			ZukanManager manager = Object.FindObjectOfType<ZukanManager>();
			TapItem(Object.FindObjectsOfType<OshimenItem>().First(o => o.GetID() == 1 && o.transform.parent == manager.m_filterGrid.transform));
			Game.RunUntil(() => manager.m_ZukanRoot.activeSelf && Item(manager.m_photoGrid, false) != null);
			int popups = PopUpManager.Instance.m_openPopUpNum;

			TapItem(Item(manager.m_photoGrid, false), 5);

			Assert.Equal(popups + 1, PopUpManager.Instance.m_openPopUpNum);
			Assert.False(manager.m_PhotoWindow.activeSelf);
		}
	}

	// A tap on one item of a list, as a person picks it: the n-th active object of its name under its parent.
	private static void TapItem(Component item, int frames = 60)
	{
		Transform parent = item.transform.parent;
		Game.Tap(parent.name + "/" + item.name, parent.Cast<Transform>().Where(t => t.gameObject.activeInHierarchy && t.name == item.name).ToList().IndexOf(item.transform) + 1, frames);
	}

	// An active picture-book item under a grid that is had (or not).
	private static ZukanItem Item(GameObject grid, bool had)
	{
		return grid.GetComponentsInChildren<ZukanItem>().FirstOrDefault(z => z.gameObject.activeInHierarchy && z.IsGet() == had && z.m_lockObj.activeSelf != had);
	}

	// The members shown on the character list's page, in order (items are named by their place: item_0000, ...).
	private static UnitParameter[] Shown(CharacterListManager manager)
	{
		return manager.m_charaGrid.GetComponentsInChildren<LessonFaceItem>().Where(f => f.transform.parent == manager.m_charaGrid.transform).OrderBy(f => f.name).Select(f => f.GetParam()).ToArray();
	}

	[Fact]
	public void CharacterListListsSortsPagesAndShowsADetail()
	{
		using (Game game = new Game())
		{
			Open(game, "CharacterList");
			CharacterListManager manager = Object.FindObjectOfType<CharacterListManager>();
			Assert.Equal(20, Shown(manager).Length);
			Assert.Equal("01/02", manager.m_pageLabel.GetComponent<UILabel>().text);
			Assert.False(manager.m_sortWindow.activeSelf);

			Tap(manager, "PressNext");
			Assert.Equal(GameStateManager.g_MyCharaData.Length - 20, Shown(manager).Length);
			Assert.Equal("02/02", manager.m_pageLabel.GetComponent<UILabel>().text);

			// Sorted by performance, highest first.
			Game.Send("PushSortUnder");
			DoubleSortWindow sort = manager.m_sortWindow.GetComponent<DoubleSortWindow>();
			float cell = sort.m_Grid[0].GetComponent<UIGrid>().cellHeight;
			Game.Drag("m_Grid0/m_pref(Clone)", new Vector2(0f, cell * ((int)enCharaSortType.enPerfKoJun - sort.GetIndex(0)) + 10f));	// the wheel turned to it, a little past
			Assert.Equal((int)enCharaSortType.enPerfKoJun, sort.GetIndex(0));
			Game.Send("PushSortOK");
			Assert.False(manager.m_sortWindow.activeSelf);
			int[] perf = Shown(manager).Select(p => p.perf).ToArray();
			Assert.Equal(1200, perf[0]);
			Assert.Equal(perf.OrderByDescending(p => p), perf);

			// A long tap shows the member's detail; Return closes it.
			LessonFaceItem face = manager.m_charaGrid.GetComponentsInChildren<LessonFaceItem>().First(f => f.GetParam().originalId == 102);
			face.SendLongTapFaceItem();
			Game.RunUntil(() => !manager.m_charaListRoot.activeSelf);
			Assert.True(manager.m_charaDeteil.activeSelf);
			Game.Send("Nothing");		// its picture and model loaded
			Tap(manager, "PressReturn");
			Assert.False(manager.m_charaDeteil.activeSelf);
			Assert.True(manager.m_charaListRoot.activeSelf);
			Assert.Empty(game.Missing());	// the detail's stand (by rarity), picture and model
		}
	}

	[Fact]
	public void CharacterListExpansionPostsAndAWalletWithoutStonesIsSentToTheShopQuestion()
	{
		// No stones (the log-in's): the question is answered with the shop question, nothing is posted.
		using (Game game = new Game(Game.DataWith(Game.UserWith("user/user_login.json", ("OTOISI", 0), ("OTOISI_CHARGE", 0)))))
		{
			Open(game, "CharacterList");
			CharacterListManager manager = Object.FindObjectOfType<CharacterListManager>();
			Tap(manager, "PressExpansion");
			PopUpManager.Instance.PushCallFunction(1);
			Game.Send("Nothing", null, 10);
			Assert.Null(Post(game, "add_character_max_suu"));
			PopUpManager.Instance.PushCallFunction(0);
			Game.Send("Nothing", null, 10);
		}
		using (Game game = new Game())
		{
			Open(game, "CharacterList");
			Tap(Object.FindObjectOfType<CharacterListManager>(), "PressExpansion");
			PopUpManager.Instance.PushCallFunction(1);
			Game.RunUntil(() => Post(game, "add_character_max_suu") != null);
			Game.RunUntil(() => GameStateManager.MAX_CHARA_NUM == 80);	// the reply's user block
		}
	}
}
