// Stand-in of the game engine (the engine is not on these machines): values, components and
// services, with only the members that the scripts and the example call. What a player would
// hear or see outside the scene is printed, one line each.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public record struct Vector2(float x, float y)
	{
		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public override string ToString() => $"({x:0.###}, {y:0.###})";
	}

	public record struct Vector3(float x, float y, float z)
	{
		public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###})";
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color white => new Color(1, 1, 1, 1);
		public override string ToString() => $"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})";
	}

	public record struct Color32(byte r, byte g, byte b, byte a)
	{
		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public enum KeyCode
	{
		Return
	}

	public record struct Ray(Vector3 origin);

	public struct RaycastHit
	{
		public Transform transform;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public void Play()
		{
			Console.WriteLine("audio: " + (clip?.name ?? name));
		}
	}

	public class Material : Object
	{
		public Color color;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials;
		public Material sharedMaterial => sharedMaterials[0];
	}

	public class ParticleSystem : Component
	{
		private Color startColor;

		public MainModule main => new MainModule(this);

		/// <summary>
		/// Writes through to its particle system.
		/// </summary>
		public struct MainModule(ParticleSystem system)
		{
			public Color startColor
			{
				get => system.startColor;
				set => system.startColor = value;
			}
		}
	}

	public class Collider : Component
	{
	}

	/// <summary>
	/// Looks along +z; screen units are world units.
	/// </summary>
	public class Camera : Component
	{
		public static Camera main => Player.All().Select(t => t.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.gameObject.activeInHierarchy);

		public Ray ScreenPointToRay(Vector3 point) => new Ray(new Vector3(point.x, point.y, transform.position.z));
	}

	public static class Physics
	{
		/// <summary>
		/// Hits the nearest active object with a Collider whose unit square around its position
		/// the ray passes.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit
			{
				transform = Player.All()
					.Where(t => t.gameObject.activeInHierarchy && t.GetComponent<Collider>() != null && t.position.z >= ray.origin.z)
					.Where(t => Math.Abs(t.position.x - ray.origin.x) <= 0.5f && Math.Abs(t.position.y - ray.origin.y) <= 0.5f)
					.OrderBy(t => t.position.z).FirstOrDefault()
			};
			return hit.transform != null;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
	}

	/// <summary>
	/// The host presses a key or clicks for one frame.
	/// </summary>
	public static class Input
	{
		private static KeyCode? key;
		private static bool click;

		public static Vector3 mousePosition { get; private set; }

		public static bool GetKeyDown(KeyCode code) => key == code;

		public static bool GetMouseButtonDown(int button) => click && button == 0;

		public static void Press(KeyCode code)
		{
			key = code;
		}

		public static void Click(Vector3 position)
		{
			mousePosition = position;
			click = true;
		}

		internal static void Clear()
		{
			key = null;
			click = false;
		}
	}

	public static class RenderSettings
	{
		public static Color fogColor;

		public static bool fog
		{
			set => Console.WriteLine(value ? "fog: on " + fogColor : "fog: off");
		}
	}

	public static class Application
	{
		public static int targetFrameRate;

		public static void OpenURL(string url)
		{
			Console.WriteLine("url: " + url);
		}
	}

	/// <summary>
	/// Kept in memory.
	/// </summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key) => values.GetValueOrDefault(key);

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}
	}
}
