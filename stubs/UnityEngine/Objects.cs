// Stand-in of the game engine (the engine is not on these machines): objects, components and
// the hierarchy, with only the members that the scripts and the example call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Base of everything in a scene.
	/// </summary>
	public class Object
	{
		public string name;

		/// <summary>
		/// Destroys a game object after t seconds of game time.
		/// </summary>
		public static void Destroy(Object obj, float t)
		{
			Player.destroys.Add((obj as GameObject, Player.gameTime + t));
		}
	}

	/// <summary>
	/// An object of the scene: a transform and components.
	/// </summary>
	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		/// <summary>
		/// Makes a root object of the scene.
		/// </summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { name = name, gameObject = this };
			components.Add(transform);
			Player.roots.Add(transform);
		}

		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		/// <summary>
		/// Adds a component; a behaviour on an active object is woken at once.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { name = name, gameObject = this };
			components.Add(component);
			if (activeInHierarchy)
			{
				(component as MonoBehaviour)?.Call("Awake");
			}
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}
	}

	/// <summary>
	/// A part of a game object.
	/// </summary>
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	/// <summary>
	/// Place, angles, parent and children. Positions are world positions.
	/// </summary>
	public class Transform : Component
	{
		private Transform parentTransform;
		public readonly List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Vector3 eulerAngles;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				(parentTransform?.children ?? Player.roots).Remove(this);
				parentTransform = value;
				(value?.children ?? Player.roots).Add(this);
			}
		}

		/// <summary>
		/// Finds a descendant by a path of names ("a/b/c"), through inactive objects too.
		/// </summary>
		public Transform Find(string path)
		{
			Transform found = this;
			foreach (var part in path.Split('/'))
			{
				found = found?.children.Find(c => c.name == part);
			}
			return found;
		}

		public void Translate(float x, float y, float z)
		{
			position = new Vector3(position.x + x, position.y + y, position.z + z);
		}

		/// <summary>
		/// Turns so that +z points at the target.
		/// </summary>
		public void LookAt(Transform target)
		{
			float x = target.position.x - position.x;
			float y = target.position.y - position.y;
			float z = target.position.z - position.z;
			eulerAngles = new Vector3(-System.MathF.Atan2(y, System.MathF.Sqrt(x * x + z * z)) * 180 / System.MathF.PI, System.MathF.Atan2(x, z) * 180 / System.MathF.PI, 0);
		}
	}

	/// <summary>
	/// A script. Its magic methods are found by name, private ones too.
	/// </summary>
	public class MonoBehaviour : Component
	{
		internal bool started;
		internal readonly List<IEnumerator> coroutines = new List<IEnumerator>();

		/// <summary>
		/// Runs the routine to its first yield at once; the player loop goes on with it.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				coroutines.Add(routine);
			}
		}

		internal void Call(string method)
		{
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	/// <summary>
	/// Waits seconds of game time in a coroutine.
	/// </summary>
	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
