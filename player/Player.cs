// The start of the program: does the Unity player's part. Starts the server stand-in (unless PROGRAM_SERVER names one),
// creates the objects that the game keeps across scenes, builds each scene from a small table and runs frames,
// reading a person's taps as commands from standard input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Player
{
	// Scene name -> its GameObjects -> the game's component types on each (by name, as a scene file names them).
	private static readonly Dictionary<string, (string name, string tag, string[] components)[]> g_scenes = new Dictionary<string, (string, string, string[])[]>
	{
		{ "Splash", new[] { ("SplashManager", "Untagged", new[] { "SplashLoader", "SplashManager" }) } },
		{ "Select", new[] { ("SongSelectManager", "Untagged", new[] { "SongSelectManager" }), ("top_line", "Untagged", new[] { "UISprite" }), ("bottom_line", "Untagged", new[] { "UISprite" }), ("LeftScrollView", "Untagged", new string[0]), ("NW_Manager", "Untagged", new[] { "GroupChange_NW_Manager", "Select_NW_Manager", "Friend_NW_Manager", "MyPage_NW_Manager", "LP_Recavery_NW_Manager" }) } },
	};

	// Serialized arrays that the code indexes to a fixed count ("Type.field"): the scene holds that many.
	private static readonly (string field, int count)[] g_arrayCounts =
	{
		("SongSelectManager.m_stageObjects", 5), ("SongSelectManager.m_subStageObjects", 5),
		("SongSelectManager.m_bonusIconObjects_01", 5),
		("SongSelectManager.m_bonusIconObjects_02", 5),
		("SongSelectManager.m_bonusIconObjects_03", 5),
		("SongSelectManager.m_bonusIconObjects_04", 5),
		("SongSelectManager.m_bonusIconObjects_05", 5),
		("SongSelectManager.m_eventBonusIconObjects_01", 5),
		("SongSelectManager.m_eventBonusIconObjects_02", 5),
		("SongSelectManager.m_eventBonusIconObjects_03", 5),
		("SongSelectManager.m_eventBonusIconObjects_04", 5),
		("SongSelectManager.m_eventBonusIconObjects_05", 5),
		("PopUpManager.m_popUpPrefabs", 12),
		("SelectGridItem.m_rewardGetObj", 5), ("SelectGridItem.m_rewardNotGetObj", 5), ("SelectGridItem.m_rewardRankObj", 5),
	};

	// Objects that the game keeps across scenes (each Awake calls DontDestroyOnLoad).
	private static readonly (string name, string tag, string[] components)[] g_kept =
	{
		("CRIManager", "Untagged", new[] { "CriManager" }),
		("SoundManager", "SoundManager", new[] { "SoundManager" }),
		("PopUpManager", "PopUpManager", new[] { "PopUpManager" }),
		("TouchEffectManager", "Untagged", new[] { "TouchEffectManager" }),
		("AssetBundleCtrl", "Untagged", new[] { "AssetBundleCtrl" }),
		("Network_Manager", "Untagged", new[] { "Network_Manager" }),
		("SystemGlobalText", "SystemGlobalText", new[] { "SystemGlobalText" }),
		("TutorialManager", "TutorialManager", new[] { "TutorialManager" }),
	};

	/// <summary>Frames run after a scene loads or a command, before the next command is read.</summary>
	public const int sc_iSettleFrames = 300;

	public static int Main(string[] args)
	{
		return Run(args.Length > 0 ? args[0] : "Splash", Console.In, Console.Out);
	}

	public static int Run(string scene, TextReader input, TextWriter output)
	{
		string server = Environment.GetEnvironmentVariable("PROGRAM_SERVER");
		GameServer.GameServer local = null;
		if (string.IsNullOrEmpty(server))
		{
			local = GameServer.GameServer.Start();
			server = local.BaseUrl;
		}
		try
		{
			PointAt(server);
			Boot(output);
			Application.LoadLevel(scene);
			RunFrames(sc_iSettleFrames);
			for (string line; (line = input.ReadLine()) != null;)
			{
				if (!Command(line.Trim(), output)) break;
			}
			return 0;
		}
		finally
		{
			Engine.SceneLoader = null;
			local?.Dispose();
		}
	}

	/// <summary>A fresh engine whose scene changes build from the table, with the objects that the game keeps across scenes.</summary>
	public static void Boot(TextWriter output)
	{
		Engine.Reset();
		Engine.SceneLoader = name => Build(name, output);
		foreach (var array in g_arrayCounts) Engine.ArrayCounts[array.field] = array.count;
		foreach (var kept in g_kept) UnityEngine.Object.DontDestroyOnLoad(Create(kept, output));
	}

	/// <summary>Points the game's server paths (GameDefine) at the server stand-in.</summary>
	public static void PointAt(string server)
	{
		if (!server.EndsWith("/")) server += "/";
		GameDefine.sc_strServerPath_Master = server + "master.txt";
		GameDefine.sc_strServerPath_API = server;
		GameDefine.sc_strServerPath_Assets = server + "assets/";
	}

	private static bool Command(string line, TextWriter output)
	{
		string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		switch (words[0])
		{
			case "quit":
				return false;
			case "frames":
				RunFrames(int.Parse(words[1]));
				break;
			case "load":
				Application.LoadLevel(words[1]);
				RunFrames(sc_iSettleFrames);
				break;
			case "send":
				foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>().Where(go => go.transform.parent == null))
				{
					go.BroadcastMessage(words[1], words.Length > 2 ? words[2] : null, SendMessageOptions.DontRequireReceiver);
				}
				RunFrames(sc_iSettleFrames);
				break;
			case "key":
				int held = words.Length > 2 ? int.Parse(words[2]) : 1;
				Input.Hold(Enum.Parse<KeyCode>(words[1], true), held);
				RunFrames(held);
				break;
			case "labels":
				foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>()) output.WriteLine(label.name + ": " + label.text);
				break;
			default:
				output.WriteLine("unknown command: " + line + " (send Method [arg], key K [N], frames N, load Scene, labels, quit)");
				break;
		}
		return true;
	}

	private static void RunFrames(int count)
	{
		for (int i = 0; i < count; i++) Engine.Frame();
	}

	private static void Build(string scene, TextWriter output)
	{
		output.WriteLine("scene: " + scene);
		if (!g_scenes.TryGetValue(scene, out var objects))
		{
			output.WriteLine("scene " + scene + " is not in the player's table: it loads empty");
			return;
		}
		foreach (var obj in objects) Create(obj, output);
	}

	private static GameObject Create((string name, string tag, string[] components) obj, TextWriter output)
	{
		GameObject go = new GameObject(obj.name) { tag = obj.tag };
		foreach (string typeName in obj.components)
		{
			Type type = typeof(Network_Manager).Assembly.GetType(typeName) ?? typeof(UIWidget).Assembly.GetType(typeName) ?? typeof(Component).Assembly.GetType(typeName);
			if (type == null) output.WriteLine("component " + typeName + " is not in the build");
			else Engine.AddSceneComponent(go, type);
		}
		return go;
	}
}
