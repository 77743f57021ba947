// Stand-in for the Unity engine, which is not rebuilt here: only the members that the game scripts
// and the start call. Scenes, rendering and frames are not modelled; game time passes when the host
// says so (MonoBehaviour.PassTime).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		// As in Unity, Awake and then Start run when the component is added.
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			Run(component, "Awake");
			Run(component, "Start");
			return component;
		}

		static void Run(Component component, string message)
		{
			var method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (method != null)
				((Action)Delegate.CreateDelegate(typeof(Action), component, method))();
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 position;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null)
					_parent.children.Remove(this);
				_parent = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		// Follows a path of child names; inactive children are found too.
		public Transform Find(string path)
		{
			Transform found = this;
			foreach (var part in path.Split('/'))
			{
				found = found.children.FirstOrDefault(child => child.gameObject.name == part);
				if (found == null)
					return null;
			}
			return found;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		static float time;
		static readonly List<KeyValuePair<float, IEnumerator>> waiting = new List<KeyValuePair<float, IEnumerator>>();

		public static void print(object message)
		{
			Debug.Log(message);
		}

		// Starts the named method, private ones too, and runs it to its first yield.
		public void StartCoroutine(string methodName, object value)
		{
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Step((IEnumerator)method.Invoke(this, new[] { value }));
		}

		static void Step(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				var wait = routine.Current as WaitForSeconds;
				waiting.Add(new KeyValuePair<float, IEnumerator>(time + (wait == null ? 0 : wait.seconds), routine));
			}
		}

		// The host's clock: game time passes, and the coroutines that are due resume in turn.
		public static void PassTime(float seconds)
		{
			float end = time + seconds;
			while (true)
			{
				var due = waiting.Where(entry => entry.Key <= end).OrderBy(entry => entry.Key).FirstOrDefault();
				if (due.Value == null)
					break;
				waiting.Remove(due);
				time = due.Key;
				Step(due.Value);
			}
			time = end;
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString()
		{
			return FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
		}
	}

	public struct Color
	{
	}

	public class Material : Object
	{
	}

	public static class Mathf
	{
		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}
	}

	// Kept in one plain file in the working folder, a "key<TAB>value" line each, so a later run sees them.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
					prefs = File.Exists(file) ? File.ReadAllLines(file).Select(line => line.Split('\t', 2)).ToDictionary(pair => pair[0], pair => pair[1]) : new Dictionary<string, string>();
				return prefs;
			}
		}

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return Prefs.TryGetValue(key, out value) ? value : defaultValue ?? "";
		}

		public static void SetString(string key, string value)
		{
			Prefs[key] = value ?? "";
			File.WriteAllLines(file, Prefs.Select(pair => pair.Key + "\t" + pair.Value));
		}

		public static void DeleteAll()
		{
			Prefs.Clear();
			File.Delete(file);
		}
	}

	public static class Application
	{
		// Scene 0 is the one that starts; the scenes themselves are not rebuilt.
		public static int loadedLevel { get; private set; }

		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			Debug.Log("Loading level " + index);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}

	// As in Unity, the typed text shows in the child Text too.
	public class InputField : MonoBehaviour
	{
		string _text = "";

		public string text
		{
			get { return _text; }
			set
			{
				_text = value;
				transform.Find("Text").GetComponent<Text>().text = value;
			}
		}
	}
}
