// A new user's first steps: the first download, the favourite members (StartUp), the nickname (Initial_input), the
// tutorial's pop-ups, the first oshimen pick and member choice, the movie and the opening.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

public class FirstStepsTests
{
	/// <summary>The player's start behind Title's load, the state that Title's path leaves for the scene, then the scene.</summary>
	private static void Open(Game game, string scene, System.Action state)
	{
		game.Boot();
		state();
		TutorialManager.Instance.Init();
		Game.Load(scene);
	}

	/// <summary>A tap on a member item (NGUI's press and release).</summary>
	private static void Tap(StartupItem item)
	{
		item.SendMessage("OnPress", true);
		item.SendMessage("OnPress", false);
	}

	private static string Name(StartupItem item) { return SystemGlobalText.Instance.GetText(4, item.GetParam().id); }

	private static PopUpScript PopUp() { return Object.FindObjectOfType<PopUpScript>(); }

	private static string PopUpText() { return PopUp().m_labelObject.GetComponent<UILabel>().text; }

	/// <summary>Waits for a pop-up and, once it has opened, taps one of its buttons.</summary>
	private static void Answer(string button = "ButtonFunction1")
	{
		Game.RunUntil(() => PopUp() != null);
		Game.Send("Nothing", null, 5);
		Game.Send(button);
	}

	/// <summary>The shipped server data with some files replaced by bytes (by their path under data/).</summary>
	private static string DataWith(Dictionary<string, byte[]> files)
	{
		string folder = Game.DataWith();
		foreach (var file in files) File.WriteAllBytes(Path.Combine(folder, file.Key), file.Value);
		return folder;
	}

	private static byte[] Gzip(string text)
	{
		using (MemoryStream memory = new MemoryStream())
		{
			using (GZipStream gzip = new GZipStream(memory, CompressionMode.Compress)) gzip.Write(Encoding.UTF8.GetBytes(text));
			return memory.ToArray();
		}
	}

	private const string sc_assets = "assets/2015092501_yE4HNtZW/aolasset/Android/";

	//------------------------------------------------------------------
	// First download
	//------------------------------------------------------------------

	[Fact]
	public void FirstDownloadFetchesTheListedTutorialFilesSetsTheStepAndGoesOnThroughDummy()
	{
		using (Game game = new Game())
		{
			game.ToFirstDownload();
			FirstDownloadManager manager = Object.FindObjectOfType<FirstDownloadManager>();

			// The loading background first (the priority one), which the buttons change.
			Game.RunUntil(() => game.Posted("get_loading_bg", "get_type", "4"));
			UITexture bg = manager.GetComponent<FirstDownloadBgControl>().m_bgObj.GetComponent<UITexture>();
			Game.RunUntil(() => bg.mainTexture != null && bg.mainTexture.name.Contains("loading_bg_002"));
			Game.Send("NextBG", null, 1);	// (the background also changes by itself every 5 seconds)
			Assert.Contains("loading_bg_001", bg.mainTexture.name);
			Game.Send("BuckBG", null, 1);
			Assert.Contains("loading_bg_002", bg.mainTexture.name);

			// It asks before downloading what the list names.
			Game.RunUntil(() => PopUp() != null);
			Assert.StartsWith("必要なファイルをダウンロードします。", PopUpText());
			Assert.Equal(3, manager.m_vAssetListPathList.Count);
			Answer();

			Game.RunUntil(() => game.Posted("tutorial_set_step", "step", ((int)ETutorialSimpliyStep.eEndFirstDownload).ToString()));
			Game.RunUntil(() => Application.loadedLevelName == "Dummy");
			Assert.Equal("Startup", GameStateManager.g_dummyNextSceneName);

			// The tutorial's files are in the cache (the combined movie joined from its parts); the others wait for the second download.
			string cache = DirectoryUtil.CachesDirectoryPath;
			Assert.Equal("ACB tutorial voice\n", File.ReadAllText(Path.Combine(cache, "tutorial_voice.acb")));
			Assert.Equal("USM opening movie, part 1\nUSM opening movie, part 2\n", File.ReadAllText(Path.Combine(cache, "op_movie.usm")));
			Assert.False(File.Exists(Path.Combine(cache, "op_movie.001.usm.start")));
			string assets = GameDefine.GetServerPath_Asset();
			Assert.True(Caching.IsVersionCached(assets + "UI/loading_bg/loading_bg_001" + GameDefine.sc_strAssetFileNameSuffix, 1));
			Assert.False(Caching.IsVersionCached(assets + "UI/member_face/member_face_0001_000001" + GameDefine.sc_strAssetFileNameSuffix, 1));
			Assert.Equal(74, GameStateManager.g_tutorial);
			Assert.Equal(new System.DateTime(2015, 9, 25, 12, 0, 0).ToString(), PlayerPrefs.GetString("ASSET_LIST_HEADER"));
		}
	}

	[Fact]
	public void ANewUsersTutorialReachesHomeThroughTheSecondDownloadAndTheNextStartLogsTheUserIn()
	{
		using (Game game = new Game())
		{
			game.NewUser();

			Assert.Equal(10001, PlayerPrefs.GetInt("aolId"));
			Assert.Equal("みく", System.Uri.UnescapeDataString(game.Server.Posts.Single(p => p["func"] == "user_set_name")["name"]));
			Assert.True(game.Posted("tutorial_set_step", "step", ((int)ETutorialSimpliyStep.eEndNickname).ToString()));
			Assert.True(game.Posted("tutorial_set_step", "step", ((int)ETutorialSimpliyStep.eEndSecondDownload).ToString()));
			Assert.True(game.Posted("get_loading_bg", "get_type", "5"));
			Assert.Equal(75, GameStateManager.g_tutorial);

			// The next start: the saved user logs in, its tutorial is done (the server's step), on to HomeMenu.
			lock (game.Server.Posts) game.Server.Posts.Clear();
			game.Start();
			Player.Behind();
			Game.RunUntil(() => Application.loadedLevelName == "HomeMenu", 3000);
			Assert.True(game.Posted("user_login", "aol_id", "10001"));
			Assert.False(game.Posted("user_create"));
		}
	}

	// The tutorial's pages show the group's tutorial member (texts 616-618) in its costume: each photo is on the server.
	[Theory]
	[InlineData("SKE", SELECTED_GROUP.SELECTED_GROUP_SKE)]
	[InlineData("NMB", SELECTED_GROUP.SELECTED_GROUP_NMB)]
	[InlineData("HKT", SELECTED_GROUP.SELECTED_GROUP_HKT)]
	public void ANewUserOfAnotherGroupGoesThroughTheTutorialToHome(string group, SELECTED_GROUP selected)
	{
		using (Game game = new Game())
		{
			game.NewUser(group);

			Assert.True(game.Posted("user_create", "group_id", ((int)selected).ToString()));
			Assert.True(game.Posted("tutorial_set_step", "step", ((int)ETutorialSimpliyStep.eEndSecondDownload).ToString()));
			Assert.Empty(game.Missing());
		}
	}

	// The first live button of a new SKE or HKT user: GotoOshihen's welcome pages, then song select's live bonus pages, each
	// the group's own page on the server (TutorialManager adds 100 or 300 to the page's number).
	[Theory]
	[InlineData("SKE")]
	[InlineData("HKT")]
	public void ANewUserOfAnotherGroupReadsTheWelcomeAndLiveBonusPagesOfItsGroup(string group)
	{
		using (Game game = new Game())
		{
			game.NewUser(group, skip: true);
			Game.HomeMain();
			Game.Tap("btn_live");
			for (int page = 0; page < 9; page++) Answer();
			Game.RunUntil(() => Object.FindObjectOfType<GotoOshihenManager>().m_windowObject.activeSelf);
			Assert.Null(PopUp());
			Game.Send("CloseButton");
			Game.HomeMain();
			Game.Tap("m_menuButtonOBject");
			Game.Tap("btn_live");
			Answer();
			Answer();
			Assert.Null(PopUp());
			Assert.Empty(game.Missing());
		}
	}

	// A skipped tutorial ends at the first home (its step 69 posts the tutorial's end, as Title's resume sets it past eEndMain):
	// the home works at once.
	[Fact]
	public void ANewUserWhoSkipsTheTutorialEndsItAtAFirstHomeWhoseButtonsWork()
	{
		using (Game game = new Game())
		{
			game.NewUser(skip: true);
			Game.HomeMain();
			Assert.True(game.Posted("tutorial_set_step", "step", ((int)ETutorialSimpliyStep.eEndTutorial).ToString()));
			Assert.Equal(0, GameStateManager.g_tutorial);

			Game.Tap("btn_member");
			Game.RunUntil(() => Application.loadedLevelName == "member_menu");
		}
	}

	[Fact]
	public void ACombinedFileMissingAPartSendsTheDownloadToTheErrorScene()
	{
		string list = "{\"version\":\"2015-09-25 12:00:00\",\"data\":[{\"FILE_NAME\":\"op_movie.002.usm.end\",\"VERSION\":1,\"DOWNLOAD\":2048}]}";
		using (Game game = new Game(DataWith(new Dictionary<string, byte[]> { { sc_assets + "AssetList/assetlist_comb.gz", Gzip(list) } })))
		{
			game.ToFirstDownload();
			Answer();

			Game.RunUntil(() => Application.loadedLevelName == "Error");
			Game.RunUntil(() => PopUp() != null);
			Assert.Equal("通信に失敗しました", PopUpText());	// the download gives no detail: the network error's text
			Assert.False(game.Posted("tutorial_set_step", "step", ((int)ETutorialSimpliyStep.eEndFirstDownload).ToString()));
			Assert.False(File.Exists(Path.Combine(DirectoryUtil.CachesDirectoryPath, "op_movie.usm")));
		}
	}

	//------------------------------------------------------------------
	// Favourite members (StartUp)
	//------------------------------------------------------------------

	private static StartupItem[] Items() { return Object.FindObjectsOfType<StartupItem>().OrderBy(i => i.name).ToArray(); }

	private static string Label(GameObject label) { return label.GetComponent<UILabel>().text; }

	[Fact]
	public void AtTheTutorialsStartFiveMembersArePickedRemovedFilledAtRandomAndSetThenHome()
	{
		using (Game game = new Game())
		{
			Open(game, "StartUp", () =>
			{
				GameStateManager.g_tutorial = (int)Defines.eTutorial.BEGIN_IDOL;
				GameStateManager.g_userName = "みく";
			});
			StartUpManager manager = Object.FindObjectOfType<StartUpManager>();

			// The group's welcome, then the list from the server.
			Game.RunUntil(() => game.Posted("user_select_member_list", "group_id", "SELECTED_GROUP_PRIDELOR"));
			Game.RunUntil(() => PopUp() != null);
			Assert.Equal("みくさん、ようこそ！", PopUpText());
			for (int page = 0; page < 3; page++) Answer();
			Game.RunUntil(() => Items().Length == 6);
			Assert.Equal("春野さくら", Name(Items()[0]));

			// Five picks: the first as chosen, the others by their second variation; the decide button once five are in.
			for (int i = 0; i < 5; i++) Tap(Items()[i]);
			Game.Send("Nothing", null, 5);
			Assert.Equal(new[] { "春野さくら", "夏川ひまり", "秋山まゆ", "雪村ことね", "花咲みのり" }, manager.m_choicedMemberName.Select(Label));
			Assert.Equal((110 + 80 + 90 + 100 + 110).ToString(), Label(manager.m_perfLabel));
			Assert.True(manager.m_decideBuuton.GetComponent<UIButton>().isEnabled);
			Tap(Items()[5]);
			Assert.False(Items()[5].IsChoiced());

			// Removing one frees its place (and the decide button), removing all frees the rest.
			Game.Send("PushRemoveMember2");
			Assert.False(Items()[1].IsChoiced());
			Assert.False(manager.m_decideBuuton.GetComponent<UIButton>().isEnabled);
			Game.Send("PushRemoveMemberAll");
			Assert.DoesNotContain(Items(), i => i.IsChoiced());
			Assert.Equal("0", Label(manager.m_perfLabel));

			// The filter by the name's reading, then five at random.
			NameFilterMenu filter = manager.GetComponent<NameFilterMenu>();
			filter.m_target = manager.gameObject;
			filter.OnPressFilterButton(filter.m_filterButtons[1]);
			Assert.Equal(new[] { "秋山まゆ" }, Items().Where(i => i.gameObject.activeSelf).Select(Name));
			filter.OnPressFilterButton(filter.m_filterButtons[0]);
			Assert.Equal(6, Items().Length);
			Game.Send("PressRandom");
			Assert.Equal(5, Items().Count(i => i.IsChoiced()));

			// Decided and confirmed: the five are set and the tutorial's last word leads home.
			Game.Send("PressDecide");
			Game.RunUntil(() => PopUp() != null);
			Assert.StartsWith("以下のメンバーを推しメンバーに設定します。", PopUpText());
			Answer();
			Game.RunUntil(() => game.Posted("user_select_member_set", "tutorial", "2"));
			Assert.Equal(5, game.Server.Posts.Last(p => p["func"] == "user_select_member_set").Keys.Count(k => k.StartsWith("member_id_")));
			Answer();
			Game.RunUntil(() => Application.loadedLevelName == "HomeMenu");
			Assert.Equal((int)Defines.eTutorial.NONE, GameStateManager.g_tutorial);
		}
	}

	//------------------------------------------------------------------
	// Nickname (Initial_input)
	//------------------------------------------------------------------

	private static void Nickname(InitialInputManager manager, string name)
	{
		manager.m_TextInput.GetComponent<UIInput>().value = name;
		manager.m_douiPolicyBox.GetComponent<UIToggle>().value = true;
		manager.m_TwentyBox.GetComponent<UIToggle>().value = true;
		Game.Send("PressDecide");
	}

	[Fact]
	public void ASkippedTutorialSetsTheFirstUnitBeforeTheStep()
	{
		using (Game game = new Game())
		{
			Open(game, "Initial_input", () =>
			{
				GameStateManager.g_isSkipTutorial = true;
			});
			Nickname(Object.FindObjectOfType<InitialInputManager>(), "みく");
			Answer();
			Game.RunUntil(() => PopUp() != null && PopUpText() == "よろしくね！チュートリアルはここまでです");
			Answer();
			Game.RunUntil(() => game.Posted("unit_set", "unit_name", WWW.EscapeURL("ユニット1")));
			Assert.True(game.Posted("unit_set", "chseq_5", "5"));
			Game.RunUntil(() => game.Posted("tutorial_set_step", "step", ((int)ETutorialSimpliyStep.eEndNickname).ToString()));
			Game.RunUntil(() => Application.loadedLevelName == "FirstDownload");
		}
	}

	//------------------------------------------------------------------
	// First oshimen pick and first member choice (no scene loads them: added as their scenes held them)
	//------------------------------------------------------------------

	[Fact]
	public void TheFirstOshimenPickCreatesTheUserShowsTheListAndGoesToStartUpWithThePick()
	{
		using (Game game = new Game())
		{
			game.Boot();
			GameStateManager.g_tutorial = (int)Defines.eTutorial.BEGIN_IDOL;	// the tutorial from its start, as at the user's creation
			PlayerPrefs.DeleteKey("aolId");
			Game.Add<InitialInput_NW_Manager>("InitialInput_NW_Manager");
			Game.Add<FirstUserSelectMember_NW_Manager>("FirstUserSelectMember_NW_Manager");
			GameObject root = new GameObject("FirstOshihenManager");
			Engine.AddSceneComponent<UIRoot>(root);	// the screen's UI root, which the detail window's model looks for
			FirstOshihenManager manager = Engine.AddSceneComponent<FirstOshihenManager>(root);
			manager.m_characterDeteil.SetActive(false);	// the scene holds the detail window hidden

			Game.RunUntil(() => game.Posted("user_create") && game.Posted("user_select_member_list"));
			Assert.Equal(PlayerPrefs.GetString("guid"), game.Server.Posts.Single(p => p["func"] == "user_create")["guid"]);
			Game.RunUntil(() => PopUp() != null);
			Assert.Equal("ようこそ！", PopUpText());
			for (int page = 0; page < 3; page++) Answer();
			Game.RunUntil(() => Object.FindObjectsOfType<OshimenItem>().Length == 6);
			Assert.True(PlayerPrefs.HasKey("aolId"));

			Object.FindObjectsOfType<OshimenItem>().Single(i => i.GetID() == 3).SendMessage("OnClick");
			Game.RunUntil(() => manager.m_characterDeteil.activeSelf);
			Game.Send("PressDecide");
			Assert.Equal("この推しメンでよろしいですか？", PopUpText());
			Answer();
			Game.RunUntil(() => Application.loadedLevelName == "StartUp");
			Assert.Equal(3, GameStateManager.g_InitialInputChoiceChara);
		}
	}

	[Fact]
	public void TheFirstMemberChoiceTakesFourMembersBesideThePickAndSetsThem()
	{
		using (Game game = new Game())
		{
			game.Boot();
			GameStateManager.g_InitialInputChoiceChara = 3;
			Game.Add<FirstUserSelectMember_NW_Manager>("FirstUserSelectMember_NW_Manager");
			FirstMemberChoiceManager manager = Game.Add<FirstMemberChoiceManager>("FirstMemberChoiceManager");
			Game.RunUntil(() => game.Posted("user_select_member_list"));
			Game.RunUntil(() => PopUp() != null);
			Assert.Equal("あなたと一緒にライブをするメンバーを選びましょう", PopUpText());
			Answer();
			Answer();
			Game.RunUntil(() => manager.m_charaListRoot.activeSelf);

			// Its list items, as the scene's prefab would make them for the members 1, 2, 4, 5.
			UnitParameter[] list = FirstUserSelectMember_NW_Manager.GetInst().GetMemberList();
			LessonFaceItem[] items = new[] { 0, 1, 3, 4 }.Select(i =>
			{
				LessonFaceItem item = Game.Add<LessonFaceItem>("face_" + i);
				item.CreateFaceItem(manager.gameObject, list[i], null);
				return item;
			}).ToArray();
			foreach (LessonFaceItem item in items) item.SendSelectFaceItem();
			Assert.Equal("0004/0004", Label(manager.m_SortPoint.GetComponent<CharaSortPoint>().m_choiceLabel));
			Assert.True(manager.m_decideBuuton.GetComponent<UIButton>().isEnabled);
			items[1].SendSelectFaceItem();
			Assert.False(manager.m_decideBuuton.GetComponent<UIButton>().isEnabled);
			items[1].SendSelectFaceItem();

			Game.Send("PressDecide");
			Assert.Equal("このメンバーでよろしいですか？", PopUpText());
			Answer();
			Game.RunUntil(() => game.Posted("user_select_member_set", "member_id_1", "3"));
			var set = game.Server.Posts.Last(p => p["func"] == "user_select_member_set");
			Assert.Equal(new[] { "1", "2", "4", "5" }, new[] { set["member_id_2"], set["member_id_3"], set["member_id_4"], set["member_id_5"] });
			Game.RunUntil(() => PopUp() != null && PopUpText() == "メンバーが決まりました！");
		}
	}
}
