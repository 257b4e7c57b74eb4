// The player: does the engine host's part for the scripts (starts scene 0, runs frames, takes taps, touches and keys
// as typed commands) and prints what the screen would show.
using System.Collections;
using System.Reflection;
using UnityEngine;
using Vuforia;

namespace Player
{
	public static class Player
	{
		/// <summary>Starts the app: the scenes pointed at the book server, persistentDataPath at data, scene 0 loaded.</summary>
		public static void Start(string server, string data)
		{
			Host.Reset();
			Host.DataPath = data;
			Scenes.Register(server);
			Host.LoadScene(0);
			Settle();
		}

		/// <summary>Runs frames until the coroutines and loads that were started are done (at most about 20 seconds), then one more.</summary>
		public static void Settle()
		{
			for (int i = 0; i < 4000 && Host.Busy; i++)
			{
				Host.RunFrame();
				Thread.Sleep(5);
			}
			Host.RunFrame();
		}

		/// <summary>The object at a path of names from a root, inactive ones included; null when there is none.</summary>
		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			Transform t = Host.Roots.Select(r => r.transform).FirstOrDefault(r => r.name == names[0]);
			for (int i = 1; i < names.Length && t != null; i++) t = t.FindChild(names[i]);
			return t == null ? null : t.gameObject;
		}

		/// <summary>Runs one command line; false when the player is to end.</summary>
		public static bool Execute(string line)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return true;
			try
			{
				switch (words[0])
				{
					case "click": Click(Need(words[1]), words[2], words.Length > 3 ? words[3] : null); break;
					case "type": Need(words[1]).GetComponent<UIInput>().value = string.Join(" ", words.Skip(2)); break;
					case "found": Need(words[1]).GetComponent<TrackableBehaviour>().SetStatus(TrackableBehaviour.Status.TRACKED); break;
					case "lost": Need(words[1]).GetComponent<TrackableBehaviour>().SetStatus(TrackableBehaviour.Status.NOT_FOUND); break;
					case "touch": Host.SetInput(Touches(words)); Host.RunFrame(); break;
					case "key": Host.SetInput(null, Enum.Parse<KeyCode>(words[1])); Host.RunFrame(); break;
					case "frames": for (int i = int.Parse(words[1]); i > 0; i--) Host.RunFrame(); break;
					case "tree": foreach (GameObject go in words.Length > 1 ? new[] { Need(words[1]) } : Host.Roots) Tree(go, ""); break;
					case "show": Show(Need(words[1])); break;
					case "quit": return false;
					default: Console.WriteLine("unknown command: " + words[0]); break;
				}
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentException || e is FormatException || e is NullReferenceException)
			{
				Console.WriteLine("cannot run '" + line + "': " + e.Message);
			}
			Settle();
			return !Host.QuitRequested;
		}

		static GameObject Need(string path)
		{
			GameObject go = Find(path);
			if (go == null) throw new ArgumentException("no object at " + path);
			return go;
		}

		// As a button's click does: the method on the component of the object that has it, with an optional argument
		// (an object at a path, or a component of it, else a field of that component).
		static void Click(GameObject go, string method, string argument)
		{
			int count = argument == null ? 0 : 1;
			foreach (Component c in go.GetComponents<Component>())
			{
				MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == count);
				if (m == null) continue;
				object[] args = count == 0 ? null : new[] { Argument(c, m.GetParameters()[0].ParameterType, argument) };
				try
				{
					m.Invoke(c, args);
				}
				catch (TargetInvocationException e)
				{
					Debug.LogException(e.InnerException);
				}
				return;
			}
			throw new ArgumentException("no component of " + go.name + " has " + method);
		}

		static object Argument(Component c, Type type, string argument)
		{
			GameObject go = Find(argument);
			if (go != null) return type == typeof(GameObject) ? go : go.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType);
			FieldInfo field = c.GetType().GetField(argument);
			if (field == null) throw new ArgumentException("no object or field " + argument);
			return field.GetValue(c);
		}

		static Touch[] Touches(string[] words)
		{
			TouchPhase phase = Enum.Parse<TouchPhase>(words[1]);
			Touch[] touches = new Touch[(words.Length - 2) / 4];
			for (int i = 0; i < touches.Length; i++)
			{
				float[] v = words.Skip(2 + i * 4).Take(4).Select(float.Parse).ToArray();
				touches[i] = new Touch { phase = phase, position = new Vector2(v[0], v[1]), deltaPosition = new Vector2(v[2], v[3]) };
			}
			return touches;
		}

		static void Tree(GameObject go, string indent)
		{
			if (!go.activeInHierarchy) return;
			Console.WriteLine(indent + go.name + " [" + string.Join(", ", go.GetComponents<Component>().Skip(1).Select(c => c.GetType().Name)) + "]");
			for (int i = 0; i < go.transform.childCount; i++) Tree(go.transform.GetChild(i).gameObject, indent + "  ");
		}

		static void Show(GameObject go)
		{
			Console.WriteLine(go.name + (go.activeInHierarchy ? "" : " (inactive)"));
			foreach (Component c in go.GetComponents<Component>())
			{
				Console.WriteLine("  " + c.GetType().Name);
				foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
				{
					if (m.DeclaringType == typeof(Component) || m.DeclaringType == typeof(UnityEngine.Object)) continue;
					if (m is FieldInfo f) Console.WriteLine("    " + f.Name + " = " + Text(f.GetValue(c)));
					else if (m is PropertyInfo p && p.GetIndexParameters().Length == 0) Console.WriteLine("    " + p.Name + " = " + Text(p.GetValue(c)));
				}
			}
		}

		static string Text(object value)
		{
			if (value is UnityEngine.Object o) return o == null ? "null" : o is Material m ? m.name + " (" + Text(m.shader) + ")" : o.name;
			if (value is string s) return "\"" + s + "\"";
			if (value is IEnumerable items) return "[" + string.Join(", ", items.Cast<object>().Select(Text)) + "]";
			return value == null ? "null" : value.ToString();
		}
	}
}
