// Stand-in for the Unity engine's player loop: messages (Awake, OnEnable, Start, Update, OnDisable), coroutines,
// Instantiate, Destroy and scene loading, run for a console host. Host is the host's side and is not Unity's API.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		internal static bool building;
		internal static int frame;
		internal static Action pendingLevel;

		internal static void Send(MonoBehaviour mb, string message)
		{
			string key = mb.GetType().FullName + "." + message;
			if (!messages.TryGetValue(key, out MethodInfo method))
			{
				for (Type t = mb.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[key] = method;
			}
			if (method == null) return;
			try
			{
				method.Invoke(mb, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		internal static void Enable(MonoBehaviour mb)
		{
			if (mb.enableCalled) return;
			mb.enableCalled = true;
			Send(mb, "OnEnable");
		}

		internal static void Disable(MonoBehaviour mb)
		{
			if (!mb.enableCalled) return;
			mb.enableCalled = false;
			Send(mb, "OnDisable");
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was && !now) Deactivate(go);
			if (!was && now) Activate(go);
		}

		// Wakes an object that has become active in the hierarchy, then its active children, parent first.
		internal static void Activate(GameObject go)
		{
			if (building || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				if (!mb.awoken)
				{
					mb.awoken = true;
					Send(mb, "Awake");
				}
				if (!go.activeInHierarchy) return;
				if (mb.enabled) Enable(mb);
			}
			foreach (Transform child in go.transform.children.ToArray())
				Activate(child.gameObject);
		}

		// Deactivating or destroying stops a behaviour's coroutines; disabling it alone does not.
		static void Shutdown(MonoBehaviour mb)
		{
			mb.StopAllCoroutines();
			Disable(mb);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb) Shutdown(mb);
			foreach (Transform child in go.transform.children.ToArray())
				Deactivate(child.gameObject);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) Deactivate(go);
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				MarkDestroyed(go);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb) Shutdown(mb);
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		internal static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			all.Remove(go);
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		internal static void Step(Coroutine co)
		{
			try
			{
				if (co.routine.MoveNext())
				{
					co.wait = co.routine.Current;
					co.frame = frame;
					return;
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			co.done = true;
			co.owner.coroutines.Remove(co);
		}

		// Copies the whole hierarchy with its components and field values; references into the original point at the copies.
		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool wasBuilding = building;
			building = true;
			GameObject copy = CopyTree(source, map);
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component c && !(c is Transform))
					for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (t != typeof(MonoBehaviour) && !f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(pair.Value, Remap(f.GetValue(c), map));
			building = wasBuilding;
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			copy.transform.localRotation = source.transform.rotation;
			Activate(copy);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name);
			go.activeFlag = source.activeFlag;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in source.transform.children)
			{
				Transform t = CopyTree(child.gameObject, map).transform;
				t.parentT = go.transform;
				go.transform.children.Add(t);
			}
			return go;
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value is Object o && map.TryGetValue(o, out object copy)) return copy;
			if (!(value is Array a)) return value;
			Array result = (Array)a.Clone();
			for (int i = 0; i < a.Length; i++) result.SetValue(Remap(a.GetValue(i), map), i);
			return result;
		}
	}

	/// <summary>
	/// Host members of the stand-in, not Unity's API: what a host (the player, a test) uses to drive the engine.
	/// </summary>
	public static class Host
	{
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static Touch[] touches = new Touch[0];
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		/// <summary>Where Debug and Application.OpenURL write their lines.</summary>
		public static Action<string> Output = Console.WriteLine;
		/// <summary>Builds the scene of a name that a loaded AssetBundle holds.</summary>
		public static Action<string> BundleSceneBuilder;
		public static string DataPath = Path.Combine(Directory.GetCurrentDirectory(), "data");
		public static NetworkReachability Reachability = System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable()
			? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		public static int ScreenWidth = 1080, ScreenHeight = 1920;
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;

		/// <summary>Registers a scene for Application.LoadLevel; the first one registered is index 0.</summary>
		public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		/// <summary>Registers a prefab for Resources.Load; a prefab is never woken.</summary>
		public static void RegisterPrefab(string name, GameObject prefab)
		{
			foreach (Transform t in prefab.GetComponentsInChildren<Transform>(true)) t.gameObject.prefab = true;
			prefabs[name] = prefab;
		}

		/// <summary>Loads a scene now, as the start of the player does.</summary>
		public static void LoadScene(int index)
		{
			Application.LoadLevel(index);
			LoadPending();
		}

		/// <summary>Sets the touches and keys that Input reports during the next frame.</summary>
		public static void SetInput(Touch[] frameTouches, params KeyCode[] frameKeys)
		{
			touches = frameTouches ?? new Touch[0];
			keys.Clear();
			keys.UnionWith(frameKeys);
		}

		/// <summary>The loaded objects at the top of the hierarchy.</summary>
		public static GameObject[] Roots { get { return Engine.all.Where(g => g.transform.parent == null && !g.prefab).ToArray(); } }

		/// <summary>True while a coroutine runs or a scene load waits.</summary>
		public static bool Busy { get { return Engine.coroutines.Any(c => !c.done) || Engine.pendingLevel != null; } }

		/// <summary>Runs one frame: Start, Update, coroutines, then deferred destroys and scene loads.</summary>
		public static void RunFrame()
		{
			Engine.frame++;
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in Engine.all.ToArray())
				if (go.activeInHierarchy)
					live.AddRange(go.components.OfType<MonoBehaviour>().Where(mb => mb.enableCalled));
			foreach (MonoBehaviour mb in live)
				if (!mb.started && mb.enableCalled && !mb.destroyed)
				{
					mb.started = true;
					Engine.Send(mb, "Start");
				}
			foreach (MonoBehaviour mb in live)
				if (mb.started && mb.enableCalled && !mb.destroyed) Engine.Send(mb, "Update");
			foreach (Coroutine co in Engine.coroutines.ToArray())
				if (!co.done && Ready(co)) Engine.Step(co);
			Engine.coroutines.RemoveAll(c => c.done);
			foreach (Object obj in Engine.pendingDestroy.ToArray()) Engine.DestroyNow(obj);
			Engine.pendingDestroy.Clear();
			LoadPending();
			SetInput(null);
		}

		static bool Ready(Coroutine co)
		{
			if (co.wait is WWW www) return www.isDone;
			if (co.wait is Coroutine inner) return inner.done;
			return Engine.frame > co.frame;
		}

		static void LoadPending()
		{
			Action load = Engine.pendingLevel;
			Engine.pendingLevel = null;
			if (load == null) return;
			foreach (GameObject root in Roots) Engine.DestroyNow(root);
			Engine.coroutines.Clear();
			Engine.building = true;
			try
			{
				load();
			}
			finally
			{
				Engine.building = false;
			}
			foreach (GameObject root in Roots) Engine.Activate(root);
		}

		/// <summary>Forgets every object, scene, prefab, bundle and setting, for a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Engine.all.ToArray()) Engine.MarkDestroyed(go);
			Engine.coroutines.Clear();
			Engine.pendingDestroy.Clear();
			Engine.pendingLevel = null;
			scenes.Clear();
			prefabs.Clear();
			AssetBundle.loaded.Clear();
			PlayerPrefs.loadedFrom = null;
			QuitRequested = false;
			SetInput(null);
		}
	}
}
