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
	// A name "Root/Child/..." is a child found under an object made before it (a placeholder gives a blank child of that name);
	// a component "Type:m_field=5,..." sizes the arrays that the code indexes to a fixed count (others hold a few placeholders).
	private static readonly Dictionary<string, (string name, string tag, string[] components)[]> g_scenes = new Dictionary<string, (string, string, string[])[]>
	{
		{ "Splash", new[] { ("SplashManager", "Untagged", new[] { "SplashLoader", "SplashManager" }) } },
		{ "Title", new[] { ("StartLoad_NW_Manager", "Untagged", new[] { "StartLoad_NW_Manager" }), ("Title_NW_Manager", "Untagged", new[] { "Title_NW_Manager" }), ("Select_NW_Manager", "Untagged", new[] { "Select_NW_Manager" }), ("InitialInput_NW_Manager", "Untagged", new[] { "InitialInput_NW_Manager" }), ("TitleManager", "Untagged", new[] { "TitleManager:m_leftMember=5,m_rightMember=5" }), ("TitleManager/m_FirstGroupChangeManager/m_GroupSelectOBj/AKB_panel", "Untagged", new[] { "UIButton" }), ("TitleManager/m_FirstGroupChangeManager/m_GroupSelectOBj/AKB_panel/texture_phot", "Untagged", new[] { "UITexture" }), ("TitleManager/m_FirstGroupChangeManager/m_GroupSelectOBj/SKE_panel", "Untagged", new[] { "UIButton" }), ("TitleManager/m_FirstGroupChangeManager/m_GroupSelectOBj/SKE_panel/texture_phot", "Untagged", new[] { "UITexture" }), ("TitleManager/m_FirstGroupChangeManager/m_GroupSelectOBj/NMB_panel", "Untagged", new[] { "UIButton" }), ("TitleManager/m_FirstGroupChangeManager/m_GroupSelectOBj/NMB_panel/texture_phot", "Untagged", new[] { "UITexture" }), ("TitleManager/m_FirstGroupChangeManager/m_GroupSelectOBj/HKT_panel", "Untagged", new[] { "UIButton" }), ("TitleManager/m_FirstGroupChangeManager/m_GroupSelectOBj/HKT_panel/texture_phot", "Untagged", new[] { "UITexture" }) } },
		{ "takeover_code", new[] { ("InitialInput_NW_Manager", "Untagged", new[] { "InitialInput_NW_Manager" }), ("TakeOverCodeManager", "Untagged", new[] { "TakeOverCodeManager" }) } },
		{ "takeover_code_check", new[] { ("InitialInput_NW_Manager", "Untagged", new[] { "InitialInput_NW_Manager" }), ("TakeOverCodeCheckManager", "Untagged", new[] { "TakeOverCodeCheckManager" }) } },
		{ "StartLoad", new[] { ("StartLoad_NW_Manager", "Untagged", new[] { "StartLoad_NW_Manager" }), ("StartLoad", "Untagged", new[] { "StartLoad" }) } },
		{ "error", new[] { ("StartLoad_NW_Manager", "Untagged", new[] { "StartLoad_NW_Manager" }), ("NetworkError", "Untagged", new[] { "NetworkError" }) } },
		{ "Error", new[] { ("StartLoad_NW_Manager", "Untagged", new[] { "StartLoad_NW_Manager" }), ("NetworkError", "Untagged", new[] { "NetworkError" }) } },
		{ "RefundScene", new[] { ("InitialInput_NW_Manager", "Untagged", new[] { "InitialInput_NW_Manager" }), ("RefundManager", "Untagged", new[] { "RefundManager" }) } },
		{ "Maintenance", new[] { ("StartLoad_NW_Manager", "Untagged", new[] { "StartLoad_NW_Manager" }), ("MaintenanceManager", "Untagged", new[] { "MaintenanceManager" }) } },
		{ "ServerSelect", new[] { ("ServerSelectManager", "Untagged", new[] { "SplashLoader", "ServerSelectManager", "OpUserDelete" }) } },
		{ "Dummy", new[] { ("DummyManager", "Untagged", new[] { "DummyManager" }) } },
	};

	// Objects that the game keeps across scenes (each Awake calls DontDestroyOnLoad).
	private static readonly (string name, string tag, string[] components)[] g_kept =
	{
		("CRIManager", "Untagged", new[] { "CriManager" }),
		("SoundManager", "SoundManager", new[] { "SoundManager" }),
		("PopUpManager", "PopUpManager", new[] { "PopUpManager:m_popUpPrefabs=12" }),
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
		foreach (var kept in g_kept) UnityEngine.Object.DontDestroyOnLoad(Create(kept, output));
	}

	/// <summary>Points the game's server paths (GameDefine) at the server stand-in.</summary>
	public static void PointAt(string server)
	{
		if (!server.EndsWith("/")) server += "/";
		GameDefine.sc_strServerPath_Master = server + "master.txt";
		GameDefine.sc_strServerPath_API = server;
		GameDefine.sc_strServerPath_Assets = server + "assets/";
		GameDefine.sc_strDebugServerListPath = server + "sp_debug_server_list.txt";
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
			case "labels":
				foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>()) output.WriteLine(label.name + ": " + label.text);
				break;
			default:
				output.WriteLine("unknown command: " + line + " (send Method [arg], frames N, load Scene, labels, quit)");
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
		int slash = obj.name.IndexOf('/');
		GameObject go = slash < 0 ? new GameObject(obj.name) : Child(obj.name.Substring(0, slash), obj.name.Substring(slash + 1));
		go.tag = obj.tag;
		foreach (string component in obj.components)
		{
			string[] parts = component.Split(':');
			string typeName = parts[0];
			Type type = typeof(Network_Manager).Assembly.GetType(typeName) ?? typeof(UILabel).Assembly.GetType(typeName) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + typeName);
			if (type == null) { output.WriteLine("component " + typeName + " is not in the build"); continue; }
			Dictionary<string, int> sizes = parts.Length < 2 ? null : parts[1].Split(',').Select(p => p.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
			Engine.AddSceneComponent(go, type, sizes);
		}
		return go;
	}

	// A scene object's child along the path: found (a placeholder gives a blank one), else made.
	private static GameObject Child(string rootName, string path)
	{
		Transform t = GameObject.Find(rootName).transform;
		foreach (string part in path.Split('/'))
		{
			Transform next = t.Find(part);
			if (next == null)
			{
				next = new GameObject(part).transform;
				next.SetParent(t);
			}
			t = next;
		}
		return t.gameObject;
	}
}
