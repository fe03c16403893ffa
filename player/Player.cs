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
	// A component may name the length of a serialized array that its code indexes to a fixed count: "Type m_field=N",
	// a serialized string's value: "m_field='text'", and where a field's objects sit among the scene's objects: "m_field>Parent/Child".
	// A name "Root/Child/..." is a child found under an object made before it (a placeholder gives a blank child of that name).
	private static readonly Dictionary<string, (string name, string tag, string[] components)[]> g_scenes = new Dictionary<string, (string, string, string[])[]>
	{
		{ "Splash", new[] { ("SplashManager", "Untagged", new[] { "SplashLoader", "SplashManager" }) } },
		{ "Title", new[] { ("StartLoad_NW_Manager", "Untagged", new[] { "StartLoad_NW_Manager" }), ("Title_NW_Manager", "Untagged", new[] { "Title_NW_Manager" }), ("Select_NW_Manager", "Untagged", new[] { "Select_NW_Manager" }), ("InitialInput_NW_Manager", "Untagged", new[] { "InitialInput_NW_Manager" }), ("TitleManager", "Untagged", new[] { "TitleManager m_leftMember=5 m_rightMember=5" }), ("TitleManager/m_FirstGroupChangeManager/m_GroupSelectOBj/AKB_panel", "Untagged", new[] { "UIButton" }), ("TitleManager/m_FirstGroupChangeManager/m_GroupSelectOBj/AKB_panel/texture_phot", "Untagged", new[] { "UITexture" }), ("TitleManager/m_FirstGroupChangeManager/m_GroupSelectOBj/SKE_panel", "Untagged", new[] { "UIButton" }), ("TitleManager/m_FirstGroupChangeManager/m_GroupSelectOBj/SKE_panel/texture_phot", "Untagged", new[] { "UITexture" }), ("TitleManager/m_FirstGroupChangeManager/m_GroupSelectOBj/NMB_panel", "Untagged", new[] { "UIButton" }), ("TitleManager/m_FirstGroupChangeManager/m_GroupSelectOBj/NMB_panel/texture_phot", "Untagged", new[] { "UITexture" }), ("TitleManager/m_FirstGroupChangeManager/m_GroupSelectOBj/HKT_panel", "Untagged", new[] { "UIButton" }), ("TitleManager/m_FirstGroupChangeManager/m_GroupSelectOBj/HKT_panel/texture_phot", "Untagged", new[] { "UITexture" }) } },
		{ "takeover_code", new[] { ("InitialInput_NW_Manager", "Untagged", new[] { "InitialInput_NW_Manager" }), ("TakeOverCodeManager", "Untagged", new[] { "TakeOverCodeManager" }) } },
		{ "takeover_code_check", new[] { ("InitialInput_NW_Manager", "Untagged", new[] { "InitialInput_NW_Manager" }), ("TakeOverCodeCheckManager", "Untagged", new[] { "TakeOverCodeCheckManager" }) } },
		{ "StartLoad", new[] { ("StartLoad_NW_Manager", "Untagged", new[] { "StartLoad_NW_Manager" }), ("StartLoad", "Untagged", new[] { "StartLoad" }) } },
		{ "error", new[] { ("StartLoad_NW_Manager", "Untagged", new[] { "StartLoad_NW_Manager" }), ("NetworkError", "Untagged", new[] { "NetworkError" }) } },
		{ "Error", new[] { ("StartLoad_NW_Manager", "Untagged", new[] { "StartLoad_NW_Manager" }), ("NetworkError", "Untagged", new[] { "NetworkError" }) } },
		{ "RefundScene", new[] { ("InitialInput_NW_Manager", "Untagged", new[] { "InitialInput_NW_Manager" }), ("RefundManager", "Untagged", new[] { "RefundManager" }) } },
		{ "Maintenance", new[] { ("StartLoad_NW_Manager", "Untagged", new[] { "StartLoad_NW_Manager" }), ("MaintenanceManager", "Untagged", new[] { "MaintenanceManager" }) } },
		{ "ServerSelect", new[] { ("ServerSelectManager", "Untagged", new[] { "SplashLoader", "ServerSelectManager", "OpUserDelete" }) } },
		{ "Dummy", new[] { ("DummyManager", "Untagged", new[] { "DummyManager" }) } },
		{ "NewShop", new[] { ("ShopSceneStarter", "Untagged", new[] { "ShopSceneStarter" }), ("Shop_NW_Manager", "Untagged", new[] { "Shop_NW_Manager" }), ("GachaMenu_NW_Manager", "Untagged", new[] { "GachaMenu_NW_Manager" }) } },
		{ "SerialCode", new[] { ("SerialCodeManager", "Untagged", new[] { "SerialCodeManager" }), ("Serial_Code_NW_Manager", "Untagged", new[] { "Serial_Code_NW_Manager" }) } },
		{ "PurchaseHistory", new[] { ("PurchaseHistory", "Untagged", new[] { "PurchaseHistory" }), ("PurchaseHistory_NW_Manager", "Untagged", new[] { "PurchaseHistory_NW_Manager" }) } },
		{ "DebugModelView", new[] { ("DebugModelViewManager", "Untagged", new[] { "DebugModelViewManager" }) } },
		{ "TestLorrovio", new[] { ("TestLorrovioScript001", "Untagged", new[] { "TestLorrovioScript001" }) } },
		{ "MovieTest", new[] { ("MovieTest", "Untagged", new[] { "MovieTest" }) } },
		{ "TestButtonMessage", new[] { ("TestButtonMessage", "Untagged", new[] { "TestButtonMessage" }) } },
		{ "LightCheckTest", new[] { ("LightCheckTest", "Untagged", new[] { "LightCheckTest" }) } },
		{ "testtxtt", new[] { ("testtxtt", "Untagged", new[] { "UILabel", "testtxtt" }) } },
		{ "PhotoTest", new[] { ("PhotoTestManager", "Untagged", new[] { "PhotoTestManager" }) } },
		{ "NetworkTest", new[] { ("NetworkTest", "Untagged", new[] { "NetworkTest" }) } },
		{ "TestVersionInfo", new[] { ("TestVersionInfo", "Untagged", new[] { "TestVersionInfo" }) } },
		{ "Friend", new[] { ("FriendManager", "Untagged", new[] { "FriendManager" }), ("Friend_NW_Manager", "Untagged", new[] { "Friend_NW_Manager" }), ("GroupChange_NW_Manager", "Untagged", new[] { "GroupChange_NW_Manager" }), ("MyPage_NW_Manager", "Untagged", new[] { "MyPage_NW_Manager" }) } },
		{ "MailBox", new[] { ("MailBoxManager", "Untagged", new[] { "MailBoxManager" }), ("MailBox_NW_Manager", "Untagged", new[] { "MailBox_NW_Manager" }), ("GroupChange_NW_Manager", "Untagged", new[] { "GroupChange_NW_Manager" }) } },
		{ "InviteCode", new[] { ("InviteCodeManager", "Untagged", new[] { "InviteCodeManager" }), ("Invite_Code_NW_Manager", "Untagged", new[] { "Invite_Code_NW_Manager" }) } },
		{ "member_menu", new[] { ("MemberPageManager", "Untagged", new[] { "MemberPageManager m_animObj=5" }), ("GroupChange_NW_Manager", "Untagged", new[] { "GroupChange_NW_Manager" }) } },
		{ "ScoreRanking", new[] { ("ScoreRankingManager", "Untagged", new[] { "ScoreRankingManager" }), ("Ranking_NW_Manager", "Untagged", new[] { "Ranking_NW_Manager" }), ("MyPage_NW_Manager", "Untagged", new[] { "MyPage_NW_Manager" }) } },
		{ "RequestSongRanking", new[] { ("RequestSongRankingManager", "Untagged", new[] { "RequestSongRankingManager" }), ("Ranking_NW_Manager", "Untagged", new[] { "Ranking_NW_Manager" }) } },
		{ "EventRanking", new[] { ("EventRankingManager", "Untagged", new[] { "EventRankingManager" }), ("Ranking_NW_Manager", "Untagged", new[] { "Ranking_NW_Manager" }), ("MyPage_NW_Manager", "Untagged", new[] { "MyPage_NW_Manager" }) } },
		{ "FirstDownload", new[] { ("FirstDownloadManager", "Untagged", new[] { "FirstDownloadManager m_sHeaderPath='header_assetlist'", "FirstDownloadBgControl" }), ("Select_NW_Manager", "Untagged", new[] { "Select_NW_Manager" }), ("Title_NW_Manager", "Untagged", new[] { "Title_NW_Manager" }) } },
		{ "StartUp", new[] { ("StartUpManager", "Untagged", new[] { "UIRoot", "StartUpManager m_ChoiceFrameObject=5 m_choicedMemberBody=5 m_choicedMemberName=5 m_choicedMemberBody>StartUpChoiced/startup_charactor", "NameFilterMenu m_filterButtons=11" }), ("FirstUserSelectMember_NW_Manager", "Untagged", new[] { "FirstUserSelectMember_NW_Manager" }), ("Title_NW_Manager", "Untagged", new[] { "Title_NW_Manager" }) } },
		{ "Startup", new[] { ("StartUpManager", "Untagged", new[] { "UIRoot", "StartUpManager m_ChoiceFrameObject=5 m_choicedMemberBody=5 m_choicedMemberName=5 m_choicedMemberBody>StartUpChoiced/startup_charactor", "NameFilterMenu m_filterButtons=11" }), ("FirstUserSelectMember_NW_Manager", "Untagged", new[] { "FirstUserSelectMember_NW_Manager" }), ("Title_NW_Manager", "Untagged", new[] { "Title_NW_Manager" }) } },
		{ "Initial_input", new[] { ("InitialInputManager", "Untagged", new[] { "InitialInputManager" }), ("WebViewNP", "Untagged", new[] { "WebViewNP" }), ("InitialInput_NW_Manager", "Untagged", new[] { "InitialInput_NW_Manager" }), ("Title_NW_Manager", "Untagged", new[] { "Title_NW_Manager" }), ("UnitChange_NW_Manager", "Untagged", new[] { "UnitChange_NW_Manager" }) } },
		{ "MovieScene", new[] { ("MovieScene", "Untagged", new[] { "MovieScene" }) } },
		{ "Op", new[] { ("OpeningBtn", "Untagged", new[] { "OpeningBtn" }) } },
	};

	// Prefab path (as the game loads it from Resources) -> its objects: "" is the prefab's root, else a child's path under it,
	// with its tag and component types. The root stays a blank placeholder: GetComponent on it adds what the caller reads.
	private static readonly Dictionary<string, (string path, string tag, string[] components)[]> g_prefabs = new Dictionary<string, (string, string, string[])[]>
	{
		{ "Prefabs/Screen_Shop_memorial_costume", new[] { ("", "Untagged", new[] { "UIRoot" }) } },
		{ "Prefabs/View_Shop_HUD", new[] { ("", "Untagged", new[] { "View_Shop_HUD" }), ("Common", "Untagged", new[] { "Common" }) } },
		{ "Prefabs/UI Root (2D)_01_shop_pop_open_pref", new[] { ("", "Untagged", new[] { "GoldShopMenu" }) } },
		{ "Prefabs/UI Root (2D)", new[] { ("", "Untagged", new[] { "UIRoot" }), ("Camera", "Untagged", new[] { "Camera" }), ("Camera/Model", "Untagged", new[] { "ModelObjectManager", "HomeModelItem" }) } },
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
		("GoldShopEventListenner", "Untagged", new[] { "InAppPurchase", "GoldShopEventListenner" }),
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
		Engine.AssetLoader = path => BuildPrefab(path, output);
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
				foreach (string text in GUI.drawn) output.WriteLine("GUI: " + text);
				break;
			case "gui":
				GUI.Press(line.Substring(4));
				RunFrames(sc_iSettleFrames);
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

	// A component type by name: the game's, a plug-in's, or the engine's.
	private static Type FindType(string typeName)
	{
		return typeof(Network_Manager).Assembly.GetType(typeName) ?? typeof(UILabel).Assembly.GetType(typeName) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + typeName);
	}

	private static GameObject BuildPrefab(string path, TextWriter output)
	{
		if (!g_prefabs.TryGetValue(path, out var objects)) return null;
		// A blank placeholder: Find on it gives (blank) children along the path.
		GameObject root = Engine.NewPrefab(path.Substring(path.LastIndexOf('/') + 1));
		foreach (var obj in objects)
		{
			GameObject go = obj.path == "" ? root : root.transform.Find(obj.path).gameObject;
			go.tag = obj.tag;
			foreach (string typeName in obj.components)
			{
				Type type = FindType(typeName);
				if (type == null) output.WriteLine("component " + typeName + " is not in the build");
				else Engine.AddSceneComponent(go, type);
			}
		}
		return root;
	}

	private static GameObject Create((string name, string tag, string[] components) obj, TextWriter output)
	{
		int slash = obj.name.IndexOf('/');
		GameObject go = slash < 0 ? new GameObject(obj.name) : Child(obj.name.Substring(0, slash), obj.name.Substring(slash + 1));
		go.tag = obj.tag;
		foreach (string component in obj.components)
		{
			// "Type field=N ...": the type, and the length of each serialized array that its code indexes to a fixed count.
			// "field='text'": a serialized string that the scene held. "field>Parent/Child": where the field's objects sit in the scene.
			string[] words = component.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string typeName = words[0];
			string[][] pairs = words.Skip(1).Where(w => w.Contains('=')).Select(w => w.Split('=', 2)).ToArray();
			string[][] places = words.Skip(1).Where(w => w.Contains('>')).Select(w => w.Split('>', 2)).ToArray();
			Dictionary<string, int> counts = pairs.Where(w => !w[1].StartsWith("'")).ToDictionary(w => w[0], w => int.Parse(w[1]));
			Type type = FindType(typeName);
			if (type == null) output.WriteLine("component " + typeName + " is not in the build");
			else
			{
				Component added = Engine.AddSceneComponent(go, type, counts);
				foreach (string[] w in pairs.Where(w => w[1].StartsWith("'"))) type.GetField(w[0]).SetValue(added, w[1].Trim('\''));
				foreach (string[] w in places) Place(type.GetField(w[0]).GetValue(added), w[1]);
			}
		}
		return go;
	}

	// Puts a field's object (or each of an array's) under a path of the scene's objects, made as needed.
	private static void Place(object value, string path)
	{
		string[] names = path.Split('/');
		GameObject parent = GameObject.Find(names[0]) ?? new GameObject(names[0]);
		foreach (string name in names.Skip(1))
		{
			Transform child = parent.transform.Find(name);
			if (child == null)
			{
				child = new GameObject(name).transform;
				child.SetParent(parent.transform);
			}
			parent = child.gameObject;
		}
		foreach (object o in value is Array array ? array.Cast<object>() : new[] { value })
		{
			(o is GameObject g ? g.transform : ((Component)o).transform).SetParent(parent.transform);
		}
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
