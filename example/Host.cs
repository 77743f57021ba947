// Builds in code the objects that the scenes would hold, adds the project's components to them so that
// Awake and Start run, and hands a command to the handler that a button or the calling script would.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vectrosity;

public class Host
{
	/// <summary>
	/// Root of the menu tree; Find resolves its paths from here, and the tests read its activeSelf
	/// to see whether the menu was left.
	/// </summary>
	public readonly GameObject menu = new GameObject("Menu");
	public readonly saveManage saveMenu;
	/// <summary>
	/// Made through AddComponent so that World's Awake runs now and sets World._world before any
	/// command uses the world.
	/// </summary>
	public readonly World world = new GameObject("World").AddComponent<World>();

	/// <summary>
	/// Builds the hierarchy Saves/Save0..Save4/Text, NewWorldInput/InputField/Text and Tips/Text.
	/// It adds saveManage to Saves only at the end, because AddComponent runs Awake and Start at
	/// once, so every child already exists by then.
	/// </summary>
	public Host()
	{
		var slots = Child(menu, "Saves");
		for (int i = 0; i < 5; i++)
			Child(Child(slots, "Save" + i), "Text").AddComponent<Text>();
		var input = Child(menu, "NewWorldInput");
		var field = Child(input, "InputField");
		// The child Text must exist before any command sets InputField.text, because each set
		// writes through to it.
		Child(field, "Text").AddComponent<Text>();
		field.AddComponent<InputField>();
		// The input panel and the tip both start hidden.
		input.SetActive(false);
		var tips = Child(menu, "Tips");
		Child(tips, "Text").AddComponent<Text>();
		tips.SetActive(false);
		saveMenu = slots.AddComponent<saveManage>();
	}

	/// <summary>
	/// Setting transform.parent adds the child to the parent's child list, which is what
	/// Transform.Find searches.
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// A path that matches nothing makes transform.Find return null, so the .gameObject access
	/// throws; Program's loop logs that exception.
	/// </summary>
	public GameObject Find(string path)
	{
		return menu.transform.Find(path).gameObject;
	}

	/// <summary>
	/// Splits on spaces and drops empty entries, so a blank line does nothing. Menu commands break
	/// out to PrintMenu; world, debug and unknown commands return without printing the menu.
	/// </summary>
	public void Handle(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		switch (words[0])
		{
			case "create": saveMenu.Create(); break;
			// Takes the whole rest of the line, so inner spaces survive: "type Stone Age" sets
			// "Stone Age", and a bare "type" sets "".
			case "type": Find("NewWorldInput/InputField").GetComponent<InputField>().text = line.Trim().Substring(4).Trim(); break;
			case "ok": saveMenu.CreateNewWorld(); break;
			case "return": saveMenu.Return(); break;
			// The slot is 1-based as typed; a missing number throws IndexOutOfRangeException,
			// which the caller catches.
			case "choose": saveMenu.ChooseWorld(int.Parse(words[1])); break;
			case "delete": saveMenu.Delete(); break;
			case "enter": saveMenu.Enter(); break;
			case "leave": saveMenu.Leave(); break;
			case "wait": MonoBehaviour.PassTime(Number(words[1])); break;
			// Any Block makes the cell solid, since Block.IsSolid only checks for null.
			case "block": world.SetBlock(int.Parse(words[1]), int.Parse(words[2]), int.Parse(words[3]), new Block()); return;
			case "grounded": Grounded(words); return;
			case "cube": Cube(); return;
			case "umeng": UMeng(words); return;
			default: Debug.Log("Unknown command: " + words[0]); return;
		}
		PrintMenu();
	}

	/// <summary>
	/// Invariant culture, so "1.9" reads as 1.9 on any machine locale.
	/// </summary>
	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	void PrintMenu()
	{
		for (int i = 0; i < 5; i++)
			Console.WriteLine("slot " + (i + 1) + ": " + Find("Saves/Save" + i + "/Text").GetComponent<Text>().text);
		var tips = Find("Tips");
		// The tip's text is printed only while the tip is shown.
		Console.WriteLine("input panel " + Shown(Find("NewWorldInput")) + "; tip " + Shown(tips) + (tips.activeSelf ? " \"" + tips.transform.Find("Text").GetComponent<Text>().text + "\"" : "") + "; menu " + Shown(menu));
		Console.WriteLine("chosen world: " + (WorldDetail.WorldName ?? "none") + "; level loaded: " + Application.loadedLevel);
	}

	static string Shown(GameObject gameObject)
	{
		return gameObject.activeSelf ? "shown" : "hidden";
	}

	/// <summary>
	/// The position is set before rCollision is added, since AddComponent runs the component's
	/// Awake and Start immediately.
	/// </summary>
	void Grounded(string[] words)
	{
		var body = new GameObject("Body");
		body.transform.position = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
		Console.WriteLine("grounded: " + body.AddComponent<rCollision>().isGrounded);
	}

	static void Cube()
	{
		var cube = new GameObject("Cube");
		cube.AddComponent<Simple3D>();
		// Indexing throws KeyNotFoundException if Simple3D registered no line for this object.
		var line = VectorManager.trackedLines[cube];
		Console.WriteLine("line " + line.name + ", width " + line.width + ", 3D drawing " + (VectorManager.useDraw3D ? "on" : "off"));
		// Points come in pairs, each pair one edge: points 0 and 1 are edge 1, and points 2 and 3
		// are edge 2.
		for (int i = 0; i < line.points.Length; i += 2)
			Console.WriteLine("edge " + (i / 2 + 1) + ": " + line.points[i] + " - " + line.points[i + 1]);
	}

	// Calls the overload whose parameters the arguments fit, preferring numbers and maps to plain strings.
	static void UMeng(string[] words)
	{
		// The words after the method name are its arguments.
		var args = words.Skip(2).ToArray();
		// Candidates share the name and argument count, and each argument is parsed to its
		// parameter's type. A null means that argument does not fit, so the overload is dropped.
		// For "onEvent buy level=3 7", a (string, string, string) overload would fit and so would
		// (string, map, int); the latter wins with two non-string parameters.
		var calls = typeof(UMengHelper).GetMethods().Where(method => method.Name == words[1] && method.GetParameters().Length == args.Length)
			.Select(method => new { method, values = method.GetParameters().Select((parameter, i) => Parse(args[i], parameter.ParameterType)).ToArray() })
			.Where(call => !call.values.Contains(null))
			.OrderByDescending(call => call.method.GetParameters().Count(parameter => parameter.ParameterType != typeof(string)));
		var chosen = calls.FirstOrDefault();
		if (chosen == null)
			throw new ArgumentException("UMengHelper has no " + words[1] + " that takes " + string.Join(" ", args));
		chosen.method.Invoke(UMengHelper.Instance, chosen.values);
	}

	/// <summary>
	/// A string parameter takes the word as it is, and int and double use invariant parsing. Any
	/// other type is read as a map: "a=1,b=x=y" gives {a=1, b=x=y}, because each piece splits only
	/// at its first '='. A piece without '=' yields null, and a repeated key makes ToDictionary
	/// throw.
	/// </summary>
	static object Parse(string word, Type type)
	{
		int whole;
		double number;
		if (type == typeof(string))
			return word;
		if (type == typeof(int))
			return int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out whole) ? whole : null;
		if (type == typeof(double))
			return double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : null;
		var pairs = word.Split(',').Select(pair => pair.Split('=', 2)).ToArray();
		return pairs.All(pair => pair.Length == 2) ? pairs.ToDictionary(pair => pair[0], pair => pair[1]) : null;
	}
}
