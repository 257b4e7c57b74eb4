// Stand-in for Unity's Application, PlayerPrefs, Resources, Debug, Screen and Input, as a phone would answer them;
// the values a host controls come from Host.
namespace UnityEngine
{
	public enum RuntimePlatform { Android = 11 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum KeyCode { Escape = 27, Home = 278 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public sealed class Application
	{
		public static string persistentDataPath { get { return Host.DataPath; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static NetworkReachability internetReachability { get { return Host.Reachability; } }

		public static void OpenURL(string url) { Host.Output("OpenURL " + url); }
		public static void Quit() { Host.QuitRequested = true; }

		public static bool CanStreamedLevelBeLoaded(string levelName) { return Builder(levelName) != null; }

		// The load takes effect at the end of the frame.
		public static void LoadLevel(string levelName)
		{
			Action build = Builder(levelName);
			if (build == null) Debug.LogError("Level '" + levelName + "' couldn't be loaded because it is not registered and no loaded AssetBundle holds it.");
			else Engine.pendingLevel = build;
		}

		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= Host.scenes.Count) Debug.LogError("Level " + index + " couldn't be loaded because it is not registered.");
			else Engine.pendingLevel = Host.scenes[index].Value;
		}

		static Action Builder(string levelName)
		{
			foreach (KeyValuePair<string, Action> scene in Host.scenes)
				if (scene.Key == levelName) return scene.Value;
			if (Host.BundleSceneBuilder != null && AssetBundle.loaded.Any(b => b.scenes.Contains(levelName)))
				return () => Host.BundleSceneBuilder(levelName);
			return null;
		}
	}

	// Kept in a file under persistentDataPath, so that the values last across starts.
	public sealed class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		internal static string loadedFrom;

		static string FilePath { get { return Path.Combine(Host.DataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, int> Values()
		{
			if (loadedFrom == FilePath) return values;
			values.Clear();
			if (File.Exists(FilePath))
				foreach (string line in File.ReadAllLines(FilePath))
				{
					int eq = line.LastIndexOf('=');
					values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
				}
			loadedFrom = FilePath;
			return values;
		}

		public static int GetInt(string key) { return Values().TryGetValue(key, out int value) ? value : 0; }

		public static void SetInt(string key, int value)
		{
			Values()[key] = value;
			Directory.CreateDirectory(Host.DataPath);
			File.WriteAllLines(FilePath, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public sealed class Resources
	{
		public static Object Load(string path) { return Host.prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null; }
	}

	public sealed class Debug
	{
		public static void Log(object message) { Host.Output(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Host.Output("Error: " + message); }
		public static void LogException(Exception exception) { Host.Output("Exception: " + exception); }
	}

	public sealed class Screen
	{
		public static int width { get { return Host.ScreenWidth; } }
		public static int height { get { return Host.ScreenHeight; } }
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public sealed class Input
	{
		public static int touchCount { get { return Host.touches.Length; } }
		public static Touch GetTouch(int index) { return Host.touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key); }
	}
}
