// Helpers of the tests: a fresh engine pointed at an in-process server stand-in, and frames run until a condition holds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game : IDisposable
{
	public readonly GameServer.GameServer Server;

	/// <summary>A fresh engine, PlayerPrefs in a temp folder, and a server stand-in (with the given data folder, else the shipped one).</summary>
	public Game(string dataFolder = null)
	{
		string data = Path.Combine(Path.GetTempPath(), "program-tests-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("PROGRAM_DATA", data);
		PlayerPrefs.Reload();
		Engine.Reset();
		Server = GameServer.GameServer.Start(dataFolder);
		Player.PointAt(Server.BaseUrl);
	}

	/// <summary>The PROGRAM_DATA folder of the user that the program itself created (the first Boot runs a new user through
	/// the game's path on the shipped data); each later Boot starts from a copy of it, a returning user.</summary>
	private static string g_user;

	/// <summary>The player's start behind the date checks (DESIGN.md, "Trying a scene"): a fresh engine with the kept objects,
	/// whose scene changes build from the player's table; Splash from its phase after the check, then Title's own load
	/// (version check, log-in when an AOL id is saved, texts) until Title waits for the tap.</summary>
	public StringWriter Start()
	{
		StringWriter output = new StringWriter();
		GameStateManager.g_tutorial = 0;	// as a new process holds them (statics: the step and the tutorial's helper that another test's run left stay)
		typeof(TutorialProcess).GetField("instance_", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		Player.Boot(output);
		Load("Splash");
		Player.Behind();
		RunUntil(() => Application.loadedLevelName == "Title" && UnityEngine.Object.FindObjectOfType<TitleManager>().m_step == TitleManager.STEP.TITLE);
		return output;
	}

	/// <summary>The start of a returning user (a copy of the user that the program created): Start, Title's load with its
	/// log-in, until Title waits for the tap (Player.Behind goes on behind its date check). Server.Posts then lists what follows.</summary>
	public StringWriter Boot()
	{
		if (g_user == null) g_user = CreateUser();
		string prefs = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
		string set = File.Exists(prefs) ? File.ReadAllText(prefs) : "{}";	// what the test set before the start stays
		foreach (string file in Directory.GetFiles(g_user, "*", SearchOption.AllDirectories))
		{
			string copy = Path.Combine(Application.persistentDataPath, Path.GetRelativePath(g_user, file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy, true);
		}
		var values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(prefs));
		foreach (var value in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(set)) values[value.Key] = value.Value;
		File.WriteAllText(prefs, JsonSerializer.Serialize(values));
		PlayerPrefs.Reload();
		StringWriter output = Start();
		lock (Server.Posts) Server.Posts.Clear();
		return output;
	}

	/// <summary>A new user through the game's path (Start, the tap, the group choice, the tutorial: FirstDownload, the
	/// favourite, the nickname, the second download) on to HomeMenu, with the PlayerPrefs and files that it leaves.</summary>
	public void NewUser(string group = "AKB", bool skip = false)
	{
		ToFirstDownload(skip, group);
		TapPopUp();							// FirstDownload: download
		RunUntil(() => Application.loadedLevelName == "Startup", 3000);
		TapPopUp();							// the app's description, page by page
		while (UnityEngine.Object.FindObjectsOfType<PopUpScript>().Any()) TapPopUp();
		Send("PressRandom");
		Send("PressDecide");
		TapPopUp();
		TapPopUp();
		RunUntil(() => Application.loadedLevelName == "Initial_input");
		Tap("m_TextInput");
		Send("OnInput", "みく");
		Tap("m_douiPolicyBox");
		Tap("m_TwentyBox");
		Send("PressDecide");
		TapPopUp();
		// The welcome, when it shows before the log-in after the user's creation leaves the scene (the reply's timing decides).
		RunUntil(() => Application.loadedLevelName != "Initial_input" || UnityEngine.Object.FindObjectsOfType<PopUpScript>().Any(), 3000);
		if (Application.loadedLevelName == "Initial_input") TapPopUp();
		RunUntil(() => Application.loadedLevelName == "HomeMenu", 3000);
	}

	/// <summary>A new user's start (empty PROGRAM_DATA) as far as FirstDownload: the tap, the group choice (AKB, or the one
	/// named), the tutorial taken or skipped, the user's creation.</summary>
	public void ToFirstDownload(bool skip = false, string group = "AKB")
	{
		GameStateManager.g_isSkipTutorial = false;	// as a new process holds it (a static: another test's choice stays)
		Start();
		Player.Behind();
		TapPopUp();							// the group choice's tutorial
		Send("OnPress" + group);
		TapPopUp();							// the group: yes
		TapPopUp(skip ? "ButtonFunction1" : "ButtonFunction2");	// skip the tutorial?
		RunUntil(() => Application.loadedLevelName == "FirstDownload");
	}

	// The user of the first Boot: a new user in a folder of its own, on the shipped server data.
	private string CreateUser()
	{
		string test = Environment.GetEnvironmentVariable("PROGRAM_DATA");
		string user = Directory.CreateTempSubdirectory("program-user-").FullName;
		Environment.SetEnvironmentVariable("PROGRAM_DATA", user);
		PlayerPrefs.Reload();
		using (GameServer.GameServer server = GameServer.GameServer.Start())
		{
			Player.PointAt(server.BaseUrl);
			NewUser();
			Assert.Empty(Engine.Logged);
		}
		Environment.SetEnvironmentVariable("PROGRAM_DATA", test);
		Player.PointAt(Server.BaseUrl);
		return user;
	}

	/// <summary>Loads a scene from the player's table as the game does (the scene before it kept) and runs the frame that builds it.</summary>
	public static void Load(string scene)
	{
		GameStateManager.LoadLevel(scene);
		Engine.Frame();	// the scene changes at the end of the frame (also when it loads the same scene again)
		RunUntil(() => Application.loadedLevelName == scene, 1);
	}

	/// <summary>Sends a message to the scene's objects, as a wired button would (the player's `send`), and runs frames.</summary>
	public static void Send(string method, string arg = null, int frames = 60)
	{
		Player.Send(method, arg);
		for (int i = 0; i < frames; i++) Engine.Frame();
	}

	/// <summary>Taps the n-th active object of that name or path (the player's `tap`), and runs frames.</summary>
	public static void Tap(string name, int n = 1, int frames = 60)
	{
		Assert.True(Player.Tap(name, n), "nothing to tap: " + name);
		for (int i = 0; i < frames; i++) Engine.Frame();
	}

	/// <summary>Runs the home on to its main step, closing the pop-up of the friend request that the server's data holds.</summary>
	public static HomeMenuManager HomeMain()
	{
		RunUntil(() => UnityEngine.Object.FindObjectOfType<HomeMenuManager>()?.m_step == (int)HomeMenuManager.eMAIN_STEP.FRIEND_POPUP_WAIT, 1200);
		TapPopUp();
		HomeMenuManager home = UnityEngine.Object.FindObjectOfType<HomeMenuManager>();
		RunUntil(() => home.m_step == (int)HomeMenuManager.eMAIN_STEP.MAIN);
		return home;
	}

	/// <summary>Taps the common bar's menu, then its Home, and runs frames until HomeMenu has loaded.</summary>
	public static void HomeByTheBar()
	{
		Tap("m_menuButtonOBject");
		Tap("m_homeButtonObj");
		RunUntil(() => Application.loadedLevelName == "HomeMenu");
	}

	/// <summary>Drags an object by a delta, or onto another object (the player's `drag`), and runs frames.</summary>
	public static void Drag(string name, Vector2 delta, int n = 1, int frames = 60)
	{
		Assert.True(Player.Drag(name, delta, n), "nothing to drag: " + name);
		for (int i = 0; i < frames; i++) Engine.Frame();
	}
	public static void Drag(string name, string onto, int n = 1, int frames = 60)
	{
		Assert.True(Player.Drag(name, onto, n), "nothing to drag: " + name + " onto " + onto);
		for (int i = 0; i < frames; i++) Engine.Frame();
	}

	/// <summary>A copy of the shipped server data in a temp folder, some files replaced (path under data/ -> text), for a test
	/// that changes what the server holds.</summary>
	public static string DataWith(params (string path, string text)[] files)
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		string shipped = Path.Combine(AppContext.BaseDirectory, "data");
		foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
		{
			string copy = Path.Combine(folder, Path.GetRelativePath(shipped, file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		foreach (var f in files) File.WriteAllText(Path.Combine(folder, f.path), f.text);
		return folder;
	}

	/// <summary>A shipped reply (path under data/) whose user block (RES_USER) holds other values, for DataWith: a test's own
	/// user status (too few stones, ...), as the server gives it.</summary>
	public static (string path, string text) UserWith(string path, params (string field, int value)[] user)
	{
		System.Text.Json.Nodes.JsonNode reply = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", path)));
		reply["RES_USER"] ??= new System.Text.Json.Nodes.JsonObject();
		foreach (var u in user) reply["RES_USER"][u.field] = u.value;
		return (path, reply.ToJsonString());
	}

	/// <summary>The APIs posted so far, as "page/func".</summary>
	public string[] Posted()
	{
		lock (Server.Posts) return Server.Posts.Select(p => p["page"] + "/" + p["func"]).ToArray();
	}

	/// <summary>Whether an API was posted (with that field's value, when one is given).</summary>
	public bool Posted(string func, string field = null, string value = null)
	{
		lock (Server.Posts) return Server.Posts.Any(p => p.TryGetValue("func", out string f) && f == func && (field == null || p[field] == value));
	}

	/// <summary>The assets asked for that the server does not hold (each one a download-failure pop-up that comes back after each close).</summary>
	public string[] Missing()
	{
		lock (Server.Missing) return Server.Missing.ToArray();
	}

	/// <summary>The text of the front pop-up.</summary>
	public static string PopUpText()
	{
		return UnityEngine.Object.FindObjectsOfType<PopUpScript>().Last().m_labelObject.GetComponent<UILabel>().text;
	}

	/// <summary>Taps the front pop-up's first button (or the one named) once it is shown (after its in-animation).</summary>
	public static void TapPopUp(string button = "ButtonFunction1")
	{
		RunUntil(() => UnityEngine.Object.FindObjectsOfType<PopUpScript>().Any(), 3000);
		Send("Nothing", null, 2);
		Send(button);
	}

	public static T Add<T>(string name) where T : Component
	{
		return Engine.AddSceneComponent<T>(new GameObject(name));
	}

	/// <summary>Runs frames until the condition holds; fails after the given count.</summary>
	public static void RunUntil(Func<bool> condition, int maxFrames = 600)
	{
		for (int i = 0; i < maxFrames; i++)
		{
			if (condition()) return;
			Engine.Frame();
		}
		Assert.True(condition(), "condition not met after " + maxFrames + " frames");
	}

	public void Dispose()
	{
		Server.Dispose();
		Assert.Empty(Engine.Logged);
	}
}
