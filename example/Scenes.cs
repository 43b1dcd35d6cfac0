/*
 * Builds each scene's objects in code whenever SceneManager.LoadScene runs the builder registered
 * under its name. Register maps "sceneTitle" to Title and "sceneGame" to Game. Each builder
 * creates root objects, attaches the game's scripts and assigns them the children they need, and
 * ends with MainCamera. Make turns slash paths into nested objects and creates any parents that
 * are missing. Active finds objects by name so Program.Run can click them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The scenes, as the engine would load them: objects, names and components. Meshes and
/// materials are blank placeholders; sceneEnd has no script in this code and loads empty.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Registers the scenes under the names that the scripts load.
	/// </summary>
	public static void Register()
	{
		// Registering only stores the builder, and nothing is created until LoadScene runs it; a
		// name not registered here, such as sceneEnd, loads as an empty scene.
		SceneManager.Register("sceneTitle", Title);
		SceneManager.Register("sceneGame", Game);
	}

	/// <summary>
	/// The first active object of that name, or null.
	/// </summary>
	public static Transform Active(string name)
	{
		// All lists parents before children, so among duplicate names the first active one wins:
		// with options inactive, "click TouchBack" hits howTo/TouchBack.
		return Player.All().FirstOrDefault(t => t.name == name && t.gameObject.activeInHierarchy);
	}

	private static void Title()
	{
		// The root is active, so AddComponent calls scrTitle's Awake at once, before the fields
		// below are set; Start only runs in the next Player.Frame, after they are all assigned.
		var root = new GameObject("TitleScreen");
		root.AddComponent<AudioSource>().clip = new AudioClip { name = "click" };
		var title = root.AddComponent<scrTitle>();
		var t = root.transform;
		// Make returns the leaf, so the renderer goes on logoMesh, while Title and logo are
		// created on the way at the origin.
		Mesh(Make(t, "Title/logo/logoMesh", 0, 3), 1);
		Mesh(Make(t, "KuLeli/ku/kuMesh", -3, 0), 2);
		Mesh(Make(t, "KuLeli/leli/leliMesh", 3, 0), 2);
		Mesh(Make(t, "Units/unit1/unit1Mesh", -1, 1), 2);
		Mesh(Make(t, "Units/unit2/unit2Mesh", 1, 1), 2);
		title.titleMenu = Make(t, "titleMenu");
		// The Collider is what Physics.Raycast looks for; these touch targets sit one unit apart
		// down y.
		Make(t, "titleMenu/TouchPlayGame", 0, -1).AddComponent<Collider>();
		Make(t, "titleMenu/TouchHowTo", 0, -2).AddComponent<Collider>();
		Make(t, "titleMenu/TouchOptions", 0, -3).AddComponent<Collider>();
		Make(t, "titleMenu/TouchTalrevio", 0, -4).AddComponent<Collider>();
		title.howTo = Make(t, "howTo");
		title.howto1 = Make(t, "howTo/howto1");
		title.howto2 = Make(t, "howTo/howto2");
		title.howto3 = Make(t, "howTo/howto3");
		Make(t, "howTo/TouchBack", -4, -4).AddComponent<Collider>();
		Make(t, "howTo/TouchForward", 4, -4).AddComponent<Collider>();
		title.options = Make(t, "options");
		Make(t, "options/TouchBack", -4, -5).AddComponent<Collider>();
		Make(t, "options/TouchForward", 4, -5).AddComponent<Collider>();
		// Deactivating options makes all its children inactive in the hierarchy, so neither Active
		// nor Raycast finds them until options is switched on again.
		title.options.SetActive(false);
		new GameObject("wand").AddComponent<scrTitleWand>().transform.position = new Vector3(0, 2, 0);
		MainCamera();
	}

	private static void Game()
	{
		var root = new GameObject("UIGame");
		root.AddComponent<AudioSource>();
		// The clips exist only as names; the tests count the "audio:" lines that AudioSource.Play
		// prints from them.
		root.AddComponent<scrUIGame>().sfx = new[] { Clip("click"), Clip("alarm"), Clip("reset") };
		var t = root.transform;
		for (int i = 1; i <= 7; i++)
		{
			// Wheel i sits at x = -i, so score1, which the tests read as the ones digit, is the
			// rightmost.
			Make(t, "pauseMenu/pauseBone/score" + i, -i, 2);
			Make(t, "numbers/hudBone/score" + i, -i, 4);
		}
		for (int i = 1; i <= 3; i++)
		{
			Make(t, "pauseMenu/pauseBone/color" + i, -i, 1);
			Make(t, "pauseMenu/pauseBone/type" + i, 4 - i, 1);
			Make(t, "numbers/hudBone/color" + i, -i, 3);
			Make(t, "numbers/hudBone/type" + i, 4 - i, 3);
			// Level wheels are numbered from 0: i = 1 makes level0 at x 3.
			Make(t, "numbers/hudBone/level" + (i - 1), 4 - i, 4);
		}
		Make(t, "pauseMenu/pauseBone/end", 0, 0);
		for (int i = 1; i <= 30; i++)
		{
			// Segment i sits at x = i*0.2 - 3, from -2.8 for time1 to 3 for time30; GameTests.Gone
			// measures moves from this same formula.
			Make(t, "numbers/hudBone/time" + i, i * 0.2f - 3, -4);
		}
		Make(t, "numbers/hudBone/timeFlash", 0, -4);
		Make(t, "numbers/hudBone/unit", 4, 4);
		Make(t, "numbers/hudBone/pause", 6, 4);
		// pause and play share one spot; the tests tell which one is shown by its z.
		Make(t, "numbers/hudBone/play", 6, 4);
		Make(t, "TouchPause", 6, 5).AddComponent<Collider>();
		var pop = new GameObject("UIScorePop");
		pop.AddComponent<scrUIScorePop>();
		for (int i = 1; i <= 6; i++)
		{
			Make(pop.transform, "popScore/pauseBone/score" + i, -i, 0);
		}
		Mesh(Make(pop.transform, "popScore/pauseMesh"), 1);
		var blast = new GameObject("BlastPrePool");
		blast.AddComponent<ParticleSystem>();
		blast.AddComponent<AudioSource>().clip = Clip("burst");
		// Left false, this object only tints; EffectTests set it to true before the first frame to
		// get a full burst.
		blast.AddComponent<scrBlastPrePool>().instantiated = false;
		MainCamera();
	}

	/// <summary>
	/// Makes the object at the end of path under root, with the parents it lacks, at (x, y).
	/// </summary>
	private static GameObject Make(Transform root, string path, float x = 0, float y = 0)
	{
		int slash = path.LastIndexOf('/');
		// If the parent path is not found under root, it is made recursively: for
		// "Title/logo/logoMesh", logo is made, which first makes Title.
		var parent = slash < 0 ? root : root.Find(path.Substring(0, slash)) ?? Make(root, path.Substring(0, slash)).transform;
		var made = new GameObject(path.Substring(slash + 1));
		// The constructor put the object among the roots; setting parent moves it into parent's
		// children.
		made.transform.parent = parent;
		// Positions are world positions, so a parent's place does not shift its children.
		made.transform.position = new Vector3(x, y, 0);
		return made;
	}

	private static void Mesh(GameObject mesh, int materials)
	{
		// Each slot gets its own new Material, so colours can be read or changed per mesh.
		mesh.AddComponent<Renderer>().sharedMaterials = Enumerable.Range(0, materials).Select(_ => new Material()).ToArray();
	}

	private static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	private static void MainCamera()
	{
		var camera = new GameObject("Main Camera");
		// At z = -10, click rays start behind every object at z 0, and Raycast keeps only objects
		// with z at or past the ray's origin.
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
	}
}
