// Helpers of the tests: a fresh engine pointed at an in-process server stand-in, and frames run until a condition holds.
using System;
using System.IO;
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

	/// <summary>The AOL id of the returning user that Boot logs in (the server stand-in's user).</summary>
	public const int sc_iAolId = 10001;

	/// <summary>The player's start: a fresh engine with the kept objects, whose scene changes build from the player's table;
	/// then Title's own load, behind the date checks (DESIGN.md, "Trying a scene"): version check, log-in of the returning
	/// user (a saved AOL id), texts, until Title waits for the tap. Server.Posts then lists what follows.</summary>
	public StringWriter Boot()
	{
		StringWriter output = new StringWriter();
		Player.Boot(output);
		if (!PlayerPrefs.HasKey("aolId")) PlayerPrefs.SetInt("aolId", sc_iAolId);
		Load("Title");
		TitleManager title = UnityEngine.Object.FindObjectOfType<TitleManager>();
		RunUntil(() => title.m_step == TitleManager.STEP.TITLE);
		lock (Server.Posts) Server.Posts.Clear();
		return output;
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

	/// <summary>The text of the front pop-up.</summary>
	public static string PopUpText()
	{
		return UnityEngine.Object.FindObjectsOfType<PopUpScript>().Last().m_labelObject.GetComponent<UILabel>().text;
	}

	/// <summary>Taps the front pop-up's first button once it is shown (after its in-animation).</summary>
	public static void TapPopUp()
	{
		RunUntil(() => UnityEngine.Object.FindObjectsOfType<PopUpScript>().Any());
		Send("Nothing", null, 2);
		Send("ButtonFunction1");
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
