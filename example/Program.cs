using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the host's part. Registers the scenes, loads sceneTitle, then runs one
/// command a line from standard input; at the end of input it quits.
/// </summary>
public static class Program
{
	/// <summary>
	/// One frame, in seconds.
	/// </summary>
	public const float Frame = 1f / 60;

	public static void Main()
	{
		Scenes.Register();
		Load("sceneTitle");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Run(line);
		}
		Player.Quit();
	}

	/// <summary>
	/// Loads a scene and runs its first frame.
	/// </summary>
	public static void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		Player.Frame(Frame);
	}

	/// <summary>
	/// Runs one command: click NAME, key Return, wait SECONDS or show.
	/// </summary>
	public static void Run(string line)
	{
		var words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		var target = Scenes.Active(arg);
		if (words[0] == "click" && target != null)
		{
			Input.Click(target.position);
			Player.Frame(Frame);
		}
		else if (words[0] == "key" && Enum.TryParse(arg, out KeyCode key))
		{
			Input.Press(key);
			Player.Frame(Frame);
		}
		else if (words[0] == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
		{
			for (int i = 0; i < Math.Round(seconds / Frame); i++)
			{
				Player.Frame(Frame);
			}
		}
		else if (line.Trim() == "show")
		{
			Show(Player.roots, "");
		}
		else
		{
			Console.WriteLine("unknown command or name: " + line);
		}
	}

	/// <summary>
	/// Prints one line an object: active, position, angles and, for a renderer, enabled and
	/// each material's colour and texture offset.
	/// </summary>
	private static void Show(IEnumerable<Transform> level, string indent)
	{
		foreach (var t in level)
		{
			var r = t.GetComponent<Renderer>();
			string materials = r == null ? "" : $" enabled={r.enabled}" + string.Concat(r.sharedMaterials.Select(m => $" color={m.color} offset={m.mainTextureOffset}"));
			Console.WriteLine($"{indent}{t.name} active={t.gameObject.activeSelf} position={t.position} angles={t.eulerAngles}{materials}");
			Show(t.children, indent + "  ");
		}
	}
}
