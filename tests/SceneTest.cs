using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's scenes as the program joins them, with the program's own commands; what a
/// player hears or sees outside the scene is read from the printed lines.
/// </summary>
public abstract class SceneTest
{
	private readonly StringWriter output = new StringWriter();

	protected SceneTest()
	{
		Console.SetOut(output);
		Time.timeScale = 1;
		SG.SetGlobalValues();
		Scenes.Register();
	}

	protected static void Run(params string[] commands)
	{
		foreach (var command in commands)
		{
			Program.Run(command);
		}
	}

	/// <summary>
	/// The object at path under the root of that name.
	/// </summary>
	protected static Transform Find(string root, string path = null)
	{
		var found = Player.roots.First(r => r.name == root);
		return path == null ? found : found.Find(path);
	}

	/// <summary>
	/// The printed lines that start so.
	/// </summary>
	protected string[] Lines(string start)
	{
		return output.ToString().Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith(start)).ToArray();
	}

	protected int Count(string line)
	{
		return Lines(line).Length;
	}
}
