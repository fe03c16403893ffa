// The start of the program: does the Unity player's part. Starts the server stand-in (unless PROGRAM_SERVER names one),
// creates the objects that the game keeps across scenes, builds each scene from a small table and runs frames,
// reading a person's taps as commands from standard input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Player
{
	// Scene name -> its GameObjects -> the game's component types on each (by name, as a scene file names them).
	private static readonly Dictionary<string, (string name, string tag, string[] components)[]> g_scenes = new Dictionary<string, (string, string, string[])[]>
	{
		{ "Splash", new[] { ("SplashManager", "Untagged", new[] { "SplashLoader", "SplashManager" }) } },
		{ "member_menu", new[] { ("MemberPageManager", "Untagged", new[] { "MemberPageManager m_animObj=5" }), ("GroupChange_NW_Manager", "Untagged", new[] { "GroupChange_NW_Manager" }) } },
		{ "zukan", new[] { ("ZukanManager", "Untagged", new[] { "ZukanManager" }), ("Zukan_NW_Manager", "Untagged", new[] { "Zukan_NW_Manager" }), ("GroupChange_NW_Manager", "Untagged", new[] { "GroupChange_NW_Manager" }) } },
		{ "change_phototab", new[] { ("FhotohenManager", "Untagged", new[] { "FhotohenManager" }), ("Oshihen_NW_Manager", "Untagged", new[] { "Oshihen_NW_Manager" }) } },
		{ "protectChara", new[] { ("ProtectCharaManager", "Untagged", new[] { "ProtectCharaManager" }), ("Lesson_NW_Manager", "Untagged", new[] { "Lesson_NW_Manager" }), ("ProtectChara_NW_Manager", "Untagged", new[] { "ProtectChara_NW_Manager" }), ("GroupChange_NW_Manager", "Untagged", new[] { "GroupChange_NW_Manager" }) } },
		{ "byeChara", new[] { ("ByeCharaManager", "Untagged", new[] { "ByeCharaManager" }), ("Lesson_NW_Manager", "Untagged", new[] { "Lesson_NW_Manager" }), ("ByeChara_NW_Manager", "Untagged", new[] { "ByeChara_NW_Manager" }), ("ProtectChara_NW_Manager", "Untagged", new[] { "ProtectChara_NW_Manager" }), ("GroupChange_NW_Manager", "Untagged", new[] { "GroupChange_NW_Manager" }) } },
		{ "Unit", new[] { ("UnitChangeManager", "Untagged", new[] { "UnitChangeManager m_mainUnit=@UnitInfo1" }), ("UnitChange_NW_Manager", "Untagged", new[] { "UnitChange_NW_Manager" }), ("UnitInfo1", "Untagged", new[] { "UnitInfo m_unitNo=0 m_manager=@UnitChangeManager m_upArrow=2 m_downArrow=2 m_unitStageItem=0" }), ("UnitInfo2", "Untagged", new[] { "UnitInfo m_unitNo=1 m_manager=@UnitChangeManager m_upArrow=2 m_downArrow=2 m_unitStageItem=0" }), ("UnitInfo3", "Untagged", new[] { "UnitInfo m_unitNo=2 m_manager=@UnitChangeManager m_upArrow=2 m_downArrow=2 m_unitStageItem=0" }), ("UnitInfo4", "Untagged", new[] { "UnitInfo m_unitNo=3 m_manager=@UnitChangeManager m_upArrow=2 m_downArrow=2 m_unitStageItem=0" }), ("UnitInfo5", "Untagged", new[] { "UnitInfo m_unitNo=4 m_manager=@UnitChangeManager m_upArrow=2 m_downArrow=2 m_unitStageItem=0" }), ("UnitNameInput1", "Untagged", new[] { "UnitNameInput m_unitNo=0 m_manager=@UnitChangeManager" }), ("unit_stage_01", "Untagged", new[] { "UITexture", "UISprite", "LongTapButton", "UnitStageItem m_placeId=1 m_manager=@UnitChangeManager" }), ("unit_stage_02", "Untagged", new[] { "UITexture", "UISprite", "LongTapButton", "UnitStageItem m_placeId=2 m_manager=@UnitChangeManager" }), ("unit_stage_03", "Untagged", new[] { "UITexture", "UISprite", "LongTapButton", "UnitStageItem m_placeId=3 m_manager=@UnitChangeManager" }), ("unit_stage_04", "Untagged", new[] { "UITexture", "UISprite", "LongTapButton", "UnitStageItem m_placeId=4 m_manager=@UnitChangeManager" }), ("unit_stage_05", "Untagged", new[] { "UITexture", "UISprite", "LongTapButton", "UnitStageItem m_placeId=5 m_manager=@UnitChangeManager" }), ("unit_stage_p_01", "Untagged", new[] { "UISprite" }), ("unit_stage_p_02", "Untagged", new[] { "UISprite" }), ("unit_stage_p_03", "Untagged", new[] { "UISprite" }), ("unit_stage_p_04", "Untagged", new[] { "UISprite" }), ("unit_stage_p_05", "Untagged", new[] { "UISprite" }) } },
	};

	// Objects that the game keeps across scenes (each Awake calls DontDestroyOnLoad).
	private static readonly (string name, string tag, string[] components)[] g_kept =
	{
		("CRIManager", "Untagged", new[] { "CriManager" }),
		("SoundManager", "SoundManager", new[] { "SoundManager" }),
		("PopUpManager", "PopUpManager", new[] { "PopUpManager m_popUpPrefabs=12" }),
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
		List<Action> links = new List<Action>();
		foreach (var obj in objects) Create(obj, output, links);
		foreach (Action link in links) link();
	}

	private static GameObject Create((string name, string tag, string[] components) obj, TextWriter output, List<Action> links = null)
	{
		GameObject go = new GameObject(obj.name) { tag = obj.tag };
		foreach (string component in obj.components)
		{
			// "Type" or "Type m_field=V ...", as the scene file sets them: the length of a serialized array that the code
			// indexes to a fixed count, a number, or "@Name" for the scene's object of that name (its component of the field's type).
			string[] words = component.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string typeName = words[0];
			Type type = typeof(Network_Manager).Assembly.GetType(typeName) ?? typeof(UIWidget).Assembly.GetType(typeName) ?? typeof(Component).Assembly.GetType("UnityEngine." + typeName);
			if (type == null) { output.WriteLine("component " + typeName + " is not in the build"); continue; }
			var values = words.Skip(1).Select(w => w.Split('=')).ToDictionary(w => w[0], w => w[1]);
			Component added = values.Count == 0 ? Engine.AddSceneComponent(go, type)
				: Engine.AddSceneComponent(go, type, values.ToDictionary(v => v.Key, v => v.Value.StartsWith("@") ? -1 : int.Parse(v.Value)));
			foreach (var value in values)
			{
				FieldInfo field = type.GetField(value.Key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (field == null || field.FieldType.IsArray) continue;
				if (!value.Value.StartsWith("@")) field.SetValue(added, field.FieldType.IsEnum ? Enum.ToObject(field.FieldType, int.Parse(value.Value)) : Convert.ChangeType(int.Parse(value.Value), field.FieldType));
				else links?.Add(() =>
				{
					GameObject target = GameObject.Find(value.Value.Substring(1));
					field.SetValue(added, field.FieldType == typeof(GameObject) ? target : (object)target.GetComponent(field.FieldType));
				});
			}
		}
		return go;
	}
}
