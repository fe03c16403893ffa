// Stand-in for the Unity player's core: the frame loop (Awake, OnEnable, Start, Update, coroutines, Invoke,
// LateUpdate, OnDisable, OnDestroy, Destroy at the end of the frame), Instantiate, scene changes and blank placeholders.
// Not a Unity API: the player and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		private const BindingFlags sc_flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		private static readonly List<GameObject> g_objects = new List<GameObject>();
		private static readonly List<Object> g_destroyQueue = new List<Object>();
		private static readonly List<Scheduled> g_invokes = new List<Scheduled>();
		private static readonly Dictionary<Coroutine, int> g_yieldFrame = new Dictionary<Coroutine, int>();
		private static string g_pendingScene;
		internal static readonly object NextFrame = new object();

		/// <summary>The exceptions that callbacks threw since the last Reset, each printed as Unity logs it (tests fail on one).</summary>
		public static readonly List<Exception> Logged = new List<Exception>();

		/// <summary>Called with the scene's name when the game loads a level; the player builds the scene.</summary>
		public static Action<string> SceneLoader;

		/// <summary>Called with a path that the game loads from Resources; the player builds its prefabs (null: a blank placeholder).</summary>
		public static Func<string, Object> AssetLoader;

		private class Scheduled { public MonoBehaviour owner; public string method; public float time; public float repeat; }

		/// <summary>Forgets every object and restarts the clock (tests).</summary>
		public static void Reset()
		{
			// The last run's objects are gone, as when the player quits (OnDisable, OnDestroy): `== null` holds for them (so
			// singletons that cached one look again), and none stays on a static event.
			foreach (GameObject go in g_objects.Where(go => go.transform.m_parent == null && !go.m_destroyed).ToArray()) DestroyNow(go);
			foreach (GameObject go in g_objects) { foreach (Component c in go.m_components) c.m_destroyed = true; go.m_destroyed = true; }
			g_objects.Clear();
			g_destroyQueue.Clear();
			g_invokes.Clear();
			g_yieldFrame.Clear();
			g_pendingScene = null;
			Logged.Clear();
			SceneLoader = null;
			AssetLoader = null;
			Application.loadedLevelName = string.Empty;
			Animation.Forget();
			Input.Reset();
			Time.Reset();
		}

		internal static IEnumerable<GameObject> AllGameObjects() { return g_objects.Where(go => !go.m_destroyed).ToArray(); }
		internal static void Register(GameObject go) { g_objects.Add(go); }

		private static IEnumerable<MonoBehaviour> Behaviours(GameObject root)
		{
			foreach (Component c in root.m_components.ToArray()) if (c is MonoBehaviour mb && !mb.m_destroyed) yield return mb;
			foreach (Transform child in root.transform.m_children.ToArray())
				foreach (MonoBehaviour mb in Behaviours(child.gameObject)) yield return mb;
		}

		private static readonly Dictionary<(Type, string), MethodInfo> g_methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>The method that SendMessage calls by that name (private ones too; none, or one parameter), or null.</summary>
		public static MethodInfo FindMethod(Type type, string name)
		{
			if (g_methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				found = t.GetMethods(sc_flags | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			}
			return g_methods[(type, name)] = found;
		}

		// Calls a method by name, as SendMessage does (private ones too); false when there is none.
		internal static bool Invoke(object target, string name, object value)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			// As Unity: a method with a parameter is called only with a value of its type, else an error is logged.
			if (ps.Length == 1 && !ps[0].ParameterType.IsInstanceOfType(value))
			{
				Debug.LogError("Failed to call function " + name + " of class " + target.GetType().Name + "\nCalling function " + name + (value == null ? " with no parameters" : " with a parameter of type " + value.GetType().Name) + " but the function requires " + ps[0].ParameterType.Name + ".");
				return true;
			}
			object[] args = ps.Length == 0 ? null : new object[] { value };
			object result;
			try { result = m.Invoke(target, args); }
			catch (TargetInvocationException e) { Log(e.InnerException); return true; }
			if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine, name);
			return true;
		}

		// As Unity: an exception in a callback is logged and the frame goes on.
		private static void Log(Exception e)
		{
			Logged.Add(e);
			Debug.LogException(e);
		}

		private static void Call(MonoBehaviour mb, string name)
		{
			if (FindMethod(mb.GetType(), name) != null) Invoke(mb, name, null);
		}

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Activate(mb);
		}

		private static void Activate(MonoBehaviour mb)
		{
			if (!mb.m_awoken) { mb.m_awoken = true; Call(mb, "Awake"); }
			if (mb.m_enabled && !mb.m_destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		private static void Deactivate(MonoBehaviour mb)
		{
			if (mb.m_awoken && mb.m_enabled) Call(mb, "OnDisable");
			foreach (Coroutine c in mb.m_coroutines.ToArray()) StopCoroutine(c);
		}

		internal static void HierarchyActiveChanged(GameObject go, bool active)
		{
			foreach (MonoBehaviour mb in Behaviours(go))
			{
				if (!ActiveUnder(mb.gameObject, go)) continue;	// switched off below go: its state does not change
				if (active) Activate(mb); else Deactivate(mb);
			}
		}

		private static bool ActiveUnder(GameObject o, GameObject root) { return o == root || o.m_activeSelf && ActiveUnder(o.transform.m_parent.gameObject, root); }

		internal static void EnabledChanged(MonoBehaviour mb, bool enabled)
		{
			if (enabled) Activate(mb);
			else if (mb.m_awoken) { Call(mb, "OnDisable"); }
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine(owner, routine, methodName);
			owner.m_coroutines.Add(c);
			StepCoroutine(c);
			return c;
		}

		private static void StepCoroutine(Coroutine c)
		{
			if (c.m_owner.m_destroyed) { StopCoroutine(c); return; }
			if (g_yieldFrame.TryGetValue(c, out int frame) && frame == Time.frameCount && c.m_waitFor == NextFrame) return;
			bool running;
			try { running = c.Step(); }
			catch (Exception e) { Log(e); running = false; }
			if (!running) { StopCoroutine(c); return; }
			g_yieldFrame[c] = Time.frameCount;
		}

		internal static bool SameFrame(Coroutine c) { return g_yieldFrame.TryGetValue(c, out int frame) && frame == Time.frameCount; }

		internal static void StopCoroutine(Coroutine c)
		{
			c.m_done = true;
			c.m_owner.m_coroutines.Remove(c);
			g_yieldFrame.Remove(c);
		}

		internal static void Schedule(MonoBehaviour owner, string method, float time, float repeat)
		{
			g_invokes.Add(new Scheduled { owner = owner, method = method, time = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string method) { g_invokes.RemoveAll(s => s.owner == (object)owner && (method == null || s.method == method)); }
		internal static bool IsInvoking(MonoBehaviour owner, string method) { return g_invokes.Any(s => s.owner == (object)owner && s.method == method); }

		/// <summary>Runs one frame: Start, Update, coroutines, Invoke, LateUpdate, OnGUI, then animations end, destroys and scene changes.</summary>
		public static void Frame()
		{
			MonoBehaviour[] live = g_objects.Where(go => !go.m_destroyed && go.activeInHierarchy)
				.SelectMany(go => go.m_components.OfType<MonoBehaviour>()).Where(mb => mb.m_enabled && !mb.m_destroyed).ToArray();
			foreach (MonoBehaviour mb in live)
			{
				if (mb.m_started || !mb.isActiveAndEnabled) continue;
				mb.m_started = true;
				Call(mb, "Start");
			}
			foreach (MonoBehaviour mb in live) if (mb.isActiveAndEnabled && !mb.m_destroyed) Call(mb, "Update");
			foreach (MonoBehaviour mb in live.Where(m => !m.m_destroyed).ToArray())
				foreach (Coroutine c in mb.m_coroutines.ToArray()) StepCoroutine(c);
			foreach (Scheduled s in g_invokes.Where(s => s.time <= Time.time).ToArray())
			{
				if (s.repeat < 0) g_invokes.Remove(s); else s.time += Mathf.Max(s.repeat, Time.deltaTime);
				if (!s.owner.m_destroyed) Invoke(s.owner, s.method, null);
			}
			foreach (MonoBehaviour mb in live) if (mb.isActiveAndEnabled && !mb.m_destroyed) Call(mb, "LateUpdate");
			GUI.BeginPass();
			foreach (MonoBehaviour mb in live) if (mb.isActiveAndEnabled && !mb.m_destroyed) Call(mb, "OnGUI");
			EndOfFrame();
		}

		private static void EndOfFrame()
		{
			Animation.EndOfFrame();
			Input.EndOfFrame();
			foreach (Object o in g_destroyQueue.ToArray()) DestroyNow(o);
			g_destroyQueue.Clear();
			if (g_pendingScene != null)
			{
				string scene = g_pendingScene;
				g_pendingScene = null;
				foreach (GameObject go in g_objects.Where(go => go.transform.parent == null && !go.m_keepOnLoad).ToArray()) DestroyNow(go);
				Application.loadedLevelName = scene;
				SceneLoader?.Invoke(scene);
			}
			Time.Advance();
		}

		// A load with no name logs Unity's error and stays (a load asked before it in the frame goes on).
		internal static void LoadLevel(string name) { if (string.IsNullOrEmpty(name)) Debug.LogError("Cannot load scene: Invalid scene name (empty string) and invalid build index -1"); else g_pendingScene = name; }

		internal static void DestroyAtEndOfFrame(Object obj) { if (obj != null && !g_destroyQueue.Contains(obj)) g_destroyQueue.Add(obj); }

		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.m_destroyed) return;
			if (obj is GameObject go)
			{
				foreach (MonoBehaviour mb in Behaviours(go).ToArray())
				{
					if (mb.gameObject.activeInHierarchy) Deactivate(mb);
					if (mb.m_awoken) Call(mb, "OnDestroy");
					mb.m_destroyed = true;
				}
				foreach (Transform child in go.transform.m_children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.m_components) c.m_destroyed = true;
				go.transform.m_parent?.m_children.Remove(go.transform);
				go.m_destroyed = true;
				g_objects.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.gameObject.activeInHierarchy) Deactivate(mb);
					if (mb.m_awoken) Call(mb, "OnDestroy");
				}
				c.m_destroyed = true;
				c.gameObject?.m_components.Remove(c);
			}
			else obj.m_destroyed = true;
		}

		// Instantiate: a copy of the GameObject with its children and components, fields copied memberwise,
		// references inside the copied hierarchy pointing at the copies.
		internal static Object Clone(Object original, Transform parent)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return (Object)MemberwiseCopy(original);
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, map);
			foreach (object o in map.Values.ToArray()) if (o is Component) Remap(o, map);
			copy.transform.SetParent(parent);
			if (copy.activeInHierarchy) foreach (MonoBehaviour mb in Behaviours(copy)) if (mb.gameObject.activeInHierarchy) Activate(mb);
			return original is GameObject ? copy : (Object)map[original];
		}

		private static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.m_destroyed ? source.name : source.name + (map.Count == 0 ? "(Clone)" : ""));
			copy.m_activeSelf = source.m_activeSelf;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.m_placeholder = source.m_placeholder;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.m_components.Skip(1))
			{
				Component cc = (Component)MemberwiseCopy(c);
				cc.m_gameObject = copy;
				if (cc is MonoBehaviour mb) { mb.m_awoken = mb.m_started = false; mb.m_coroutines = new List<Coroutine>(); }
				copy.m_components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.m_children)
			{
				GameObject cg = CopyTree(child.gameObject, map);
				cg.transform.m_parent = copy.transform;
				copy.transform.m_children.Add(cg.transform);
			}
			return copy;
		}

		private static object MemberwiseCopy(object o)
		{
			return typeof(object).GetMethod("MemberwiseClone", sc_flags).Invoke(o, null);
		}

		private static void Remap(object target, Dictionary<object, object> map)
		{
			for (Type t = target.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(sc_flags | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(target);
					if (v is Object && map.TryGetValue(v, out object mapped)) f.SetValue(target, mapped);
					// Lists and arrays are copied too (as Unity's serializer does), their objects pointing at the copies.
					else if (v is Array array)
					{
						Array copy = (Array)array.Clone();
						for (int i = 0; i < copy.Length; i++) if (copy.GetValue(i) is Object o && map.TryGetValue(o, out object m)) copy.SetValue(m, i);
						f.SetValue(target, copy);
					}
					else if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
					{
						IList copy = (IList)Activator.CreateInstance(v.GetType());
						foreach (object item in list) copy.Add(item is Object o && map.TryGetValue(o, out object m) ? m : item);
						f.SetValue(target, copy);
					}
				}
			}
		}

		//*************************************************************
		// Blank placeholders, where a scene would hold its data
		//*************************************************************

		/// <summary>Adds a component as a scene would hold it: its null engine-object fields get blank placeholders first.</summary>
		public static Component AddSceneComponent(GameObject go, Type type) { return AddSceneComponent(go, type, 2); }
		/// <summary>The same, with the length of each serialized array that the code indexes to a fixed count (by field name; others hold 3).</summary>
		public static Component AddSceneComponent(GameObject go, Type type, IReadOnlyDictionary<string, int> counts) { return AddSceneComponent(go, type, 2, counts); }
		/// <summary>The same, with the references that the scene sets (to its other objects, or none) set first, before Awake:
		/// the callback gives the names of the fields that it set, which get no placeholder.</summary>
		public static Component AddSceneComponent(GameObject go, Type type, IReadOnlyDictionary<string, int> counts, Func<Component, ICollection<string>> references) { return AddSceneComponent(go, type, 2, counts, references); }
		public static T AddSceneComponent<T>(GameObject go) where T : Component { return (T)AddSceneComponent(go, typeof(T)); }

		private static Component AddSceneComponent(GameObject go, Type type, int depth, IReadOnlyDictionary<string, int> counts = null, Func<Component, ICollection<string>> references = null)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = go;
			go.m_components.Add(c);
			ICollection<string> set = references?.Invoke(c);
			FillPlaceholders(c, depth, counts, set);
			ComponentAdded(c);
			return c;
		}

		private static void FillPlaceholders(Component c, int depth, IReadOnlyDictionary<string, int> counts, ICollection<string> set = null)
		{
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(sc_flags | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
					if (set != null && set.Contains(f.Name)) continue;
					// An array of scene objects sized by its initializer holds that many.
					if (f.GetValue(c) is Array sized && sized.Length > 0 && typeof(Object).IsAssignableFrom(sized.GetType().GetElementType()))
					{
						for (int i = 0; i < sized.Length; i++) if (sized.GetValue(i) == null) sized.SetValue(MakePlaceholder(c.gameObject, sized.GetType().GetElementType(), f.Name + i, depth), i);
						continue;
					}
					if (f.GetValue(c) is object current && !(current is Array a && a.Length == 0)) continue;
					Type ft = f.FieldType;
					if (ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType()))
					{
						Array arr = Array.CreateInstance(ft.GetElementType(), counts != null && counts.TryGetValue(f.Name, out int count) ? count : 3);
						// Components in an array share a blank parent of the array's name, as a scene groups them (not the owner itself).
						GameObject group = typeof(Component).IsAssignableFrom(ft.GetElementType()) ? Holder(c.gameObject, f.Name) : c.gameObject;
						for (int i = 0; i < arr.Length; i++) arr.SetValue(MakePlaceholder(group, ft.GetElementType(), f.Name + i, depth), i);
						f.SetValue(c, arr);
					}
					// A prefab field holds the player's prefab named "Type.field" when it has one (as the scene referred to it).
					else if (typeof(Object).IsAssignableFrom(ft)) f.SetValue(c, (ft == typeof(GameObject) ? AssetLoader?.Invoke(t.Name + "." + f.Name) : null) ?? MakePlaceholder(c.gameObject, ft, f.Name, depth));
					// As Unity's serializer: lists, arrays, strings and serializable classes are never null.
					else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), new int[ft.GetArrayRank()]));
					else if (ft == typeof(string)) f.SetValue(c, string.Empty);
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
					else if (ft.IsClass && ft.IsSerializable && ft.GetConstructor(Type.EmptyTypes) != null) f.SetValue(c, Activator.CreateInstance(ft));
				}
			}
		}

		private static Object MakePlaceholder(GameObject owner, Type type, string name, int depth)
		{
			// The scene's own object of the field's name under the owner, when the scene holds one (the field links to it); not one
			// further down that is another component's own field (its parent's component has a field of that name).
			GameObject held = owner.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).FirstOrDefault(go => go != owner && go.name == name && (go.transform.parent == owner.transform || !go.transform.parent.gameObject.m_components.Any(x => x.GetType().GetField(name, sc_flags) != null)));
			if (typeof(GameObject) == type || typeof(Object) == type || typeof(Component) == type) return held ?? Holder(owner, name).gameObject;
			if (typeof(Component).IsAssignableFrom(type))
			{
				// A reference to a component of the object's own parents points at it, as a scene wires an item to its manager.
				for (Transform t = owner.transform; t != null && type != typeof(Transform); t = t.parent)
				{
					Component found = t.gameObject.m_components.FirstOrDefault(x => type.IsInstanceOfType(x) && !x.m_destroyed);
					if (found != null) return found;
				}
				if (type.IsAbstract || depth <= 0) return null;
				if (held != null && held.GetComponent(type) != null) return held.GetComponent(type);
				GameObject holder = held ?? Holder(owner, name);
				if (type == typeof(Transform)) return holder.transform;
				return AddSceneComponent(holder, type, depth - 1);
			}
			if (type.IsAbstract) return null;
			Object asset = NewAsset(type);
			asset.name = name;
			return asset;
		}

		// A blank asset: by its parameterless constructor, else with all its fields at their defaults.
		internal static Object NewAsset(Type type)
		{
			if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null) return (Object)Activator.CreateInstance(type, true);
			return (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
		}

		/// <summary>Makes a GameObject a prefab asset, as Resources holds it: outside the scene (no callbacks, not found, kept across
		/// scene changes); Instantiate makes live copies of it.</summary>
		public static GameObject MakeAsset(GameObject go)
		{
			go.m_asset = true;
			go.m_keepOnLoad = true;
			return go;
		}

		/// <summary>A blank placeholder prefab asset of that name.</summary>
		public static GameObject NewPrefab(string name) { return MakeAsset(new GameObject(name) { m_placeholder = true }); }

		internal static GameObject Holder(GameObject owner, string name)
		{
			GameObject go = new GameObject(name) { m_placeholder = true };
			go.transform.SetParent(owner.transform);
			return go;
		}

		// GetComponent on a placeholder adds the component asked for, filled as a scene component is.
		internal static Component Placeholder(GameObject go, Type type)
		{
			if (!go.m_placeholder || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
			Component c = AddSceneComponent(go, type);
			// A placeholder from an earlier frame stands for an object that the scene held since then: its Start has run.
			if (c is MonoBehaviour mb && go.m_frameBorn < Time.frameCount && mb.isActiveAndEnabled) { mb.m_started = true; Call(mb, "Start"); }
			return c;
		}
	}
}
