// Stand-in of the game engine (the engine is not on these machines): the player loop that the
// host runs, and the scene manager.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// The host's side: the scene's roots, one frame at a time, and the quit.
	/// </summary>
	public static class Player
	{
		public static readonly List<Transform> roots = new List<Transform>();
		internal static readonly List<(GameObject target, float due)> destroys = new List<(GameObject, float)>();
		internal static float gameTime;

		/// <summary>
		/// Every object of the scene, parents before their children.
		/// </summary>
		public static List<Transform> All()
		{
			var all = new List<Transform>();
			void Add(IEnumerable<Transform> level)
			{
				foreach (var t in level)
				{
					all.Add(t);
					Add(t.children);
				}
			}
			Add(roots);
			return all;
		}

		/// <summary>
		/// Runs one frame of dt seconds: Start, Update, coroutines, LateUpdate, due Destroys.
		/// Behaviours added during the frame, and routines started in it, begin in the next.
		/// </summary>
		public static void Frame(float dt)
		{
			Time.unscaledDeltaTime = dt;
			Time.deltaTime = dt * Time.timeScale;
			gameTime += Time.deltaTime;
			var behaviours = All().SelectMany(t => t.gameObject.components.OfType<MonoBehaviour>()).ToList();
			var routines = behaviours.ToDictionary(b => b, b => b.coroutines.ToList());
			foreach (var b in behaviours.Where(b => !b.started).ToList())
			{
				if (b.gameObject.activeInHierarchy)
				{
					b.started = true;
					b.Call("Start");
				}
			}
			Each(behaviours, b => b.Call("Update"));
			Each(behaviours, b => routines[b].ForEach(r =>
			{
				if (r.Current is WaitForSeconds wait && (wait.seconds -= Time.deltaTime) > 0)
				{
					return;
				}
				if (!r.MoveNext())
				{
					b.coroutines.Remove(r);
				}
			}));
			Each(behaviours, b => b.Call("LateUpdate"));
			foreach (var d in destroys.Where(d => d.due <= gameTime).ToList())
			{
				destroys.Remove(d);
				d.target.destroyed = true;
				(d.target.transform.parent?.children ?? roots).Remove(d.target.transform);
			}
			Input.Clear();
		}

		/// <summary>
		/// Quits: OnApplicationQuit on every active behaviour.
		/// </summary>
		public static void Quit()
		{
			var behaviours = All().SelectMany(t => t.gameObject.components.OfType<MonoBehaviour>()).ToList();
			Each(behaviours, b => b.Call("OnApplicationQuit"));
		}

		private static void Each(List<MonoBehaviour> behaviours, Action<MonoBehaviour> call)
		{
			foreach (var b in behaviours)
			{
				// Skips what the frame so far has turned off, destroyed or left unstarted.
				if (b.started && b.gameObject.activeInHierarchy)
				{
					call(b);
				}
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Scenes the host registered by name.
	/// </summary>
	public static class SceneManager
	{
		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		public static void Register(string name, Action build)
		{
			scenes[name] = build;
		}

		/// <summary>
		/// Clears the scene and builds the one registered under name; an unknown name gives an
		/// empty scene.
		/// </summary>
		public static void LoadScene(string name)
		{
			Console.WriteLine("scene: " + name);
			Player.roots.ForEach(t => t.gameObject.destroyed = true);
			Player.roots.Clear();
			Player.destroys.Clear();
			if (scenes.TryGetValue(name, out var build))
			{
				build();
			}
		}
	}
}
