using UnityEngine;

/// <summary>
/// scrTitle.
/// </summary>
public class scrTitle : MonoBehaviour
{
	// Private
	private AudioSource aS;
	private GameObject title;
	private GameObject titleLogo;
	private Renderer titleLogoRend;
	private GameObject chars;
	private Renderer unit1Rend;
	private Renderer unit2Rend;
	/// <summary>
	/// Mode 0 is the title, 1 to 3 are the tutorial pages and 5 is options. Stepping to 4 or 6
	/// folds back to 0.
	/// </summary>
	private int myMode;
	/// <summary>
	/// Cleared once play starts, so no second tap can queue another scene change while the scene
	/// fades out.
	/// </summary>
	private bool canNav = true;

	// Public objects.
	public GameObject titleMenu;
	public GameObject howTo;
	public GameObject howto1;
	public GameObject howto2;
	public GameObject howto3;
	public GameObject options;


	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		// Framerate.
		Application.targetFrameRate = 60;

		// Awake.
		SG.SetGlobalValues();
	}



	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		// Get aS audio source.
		aS = GetComponent<AudioSource>();

		// Get title.
		title = transform.Find("Title").gameObject;
		// Texture offsets below are set on shared materials. In the editor these changes persist
		// in the material asset, so they are zeroed here and again on quit.
		titleLogo = transform.Find("Title/logo/logoMesh").gameObject;
		titleLogoRend = titleLogo.GetComponent<Renderer>();

		// Show/Hide
		howTo.SetActive(false);

		// Get chars.
		chars = transform.Find("KuLeli").gameObject;
		unit1Rend = transform.Find("Units/unit1/unit1Mesh").GetComponent<Renderer>();
		unit2Rend = transform.Find("Units/unit2/unit2Mesh").GetComponent<Renderer>();
		unit1Rend.enabled = false;
		unit2Rend.enabled = false;

		// Reset SharedMat offset.
		ResetSharedMaterialOffset();

		// Get ku/leli off texture.
		var ku = transform.Find("KuLeli/ku/kuMesh").GetComponent<Renderer>();
		var leli = transform.Find("KuLeli/leli/leliMesh").GetComponent<Renderer>();

		// Reset.
		// Starts the ku and leli texture frame at the origin on each load.
		ku.sharedMaterials[1].mainTextureOffset = Vector2.zero;

		// Reset.
		leli.sharedMaterials[1].mainTextureOffset = Vector2.zero;
	}



	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		// Title logo.
		if (myMode == 0)
		{
			// Subtracting a negative y scrolls the logo texture up by 0.05 per second.
			titleLogoRend.sharedMaterials[0].mainTextureOffset -= new Vector2(0f, -0.05f) * Time.deltaTime;
		}

		// Tutorial 2.
		if (myMode == 2)
		{
			// Scrolls the unit texture down by 0.15 per second, only while tutorial page 2 is
			// showing.
			unit1Rend.sharedMaterials[1].mainTextureOffset -= new Vector2(0f, 0.15f) * Time.deltaTime;
		}

		// Touch - menu.
		if (Input.GetMouseButtonDown(0))
		{
			Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;

			if (Physics.Raycast(r, out hit))
			{
				MenuSelect(hit.transform.name);
			}
		}
	}



	/// <summary>
	/// OnApplicationQuit.
	/// </summary>
	void OnApplicationQuit()
	{
		// Undoes the scrolling so the shared material assets do not keep the last offset.
		ResetSharedMaterialOffset();
	}



	/// <summary>
	/// Menus the select.
	/// </summary>
	/// <param name="hit">Hit.</param>
	public void MenuSelect(string hit)
	{
		// Ignore all input once a scene change has begun.
		if (!canNav)
		{
			return;
		}

		// Play Game.
		if (myMode == 0)
		{
			// Start Game.
			if (hit == "TouchPlayGame")
			{
				aS.Play();
				SceneHandler.ChangeScene("sceneGame", 0.2f);
				canNav = false;
				return;
			}

			// Open Tutorial.
			if (hit == "TouchHowTo")
			{
				aS.Play();
				ModeChange(1);
				return;
			}

			// Options.
			if (hit == "TouchOptions")
			{
				aS.Play();
				ModeChange(5);
				return;
			}

			// Studio web.
			if (hit == "TouchTalrevio")
			{
				Application.OpenURL("http://www.studio.example/");
				return;
			}

		}
		// How To, Options or Credits.
		else
		{
			// Back.
			if (hit == "TouchBack")
			{
				// Back is a relative step. From page 1 it gives mode 0 (title), and from options
				// (5) it gives 4, which ModeChange also maps to the title.
				ModeChange(-1);
				aS.Play();
				return;
			}

			// Forward.
			if (hit == "TouchForward")
			{
				// Forward from page 3 gives 4 and from options gives 6. Both return to the title.
				ModeChange(1);
				aS.Play();
				return;
			}
		}
	}



	/// <summary>
	/// Modes the change.
	/// </summary>
	/// <param name="m">M.</param>
	private void ModeChange(int m)
	{
		// Switch mode.
		myMode += m;

		// Stage 1.
		if (myMode == 1)
		{
			// Title toggle.
			if (title.activeSelf)
			{
				title.SetActive(false);
				titleMenu.SetActive(false);
			}
			if (!howTo.activeSelf)
			{
				howTo.SetActive(true);
			}

			// Chars toggle.
			if (!chars.activeSelf)
			{
				chars.SetActive(true);
			}

			// Unit toggle.
			unit1Rend.enabled = false;
			unit2Rend.enabled = false;

			// Stage toggle.
			howto1.SetActive(true);
			howto2.SetActive(false);
			howto3.SetActive(false);
		}

		// Stage 2.
		if (myMode == 2)
		{
			// Chars toggle.
			if (chars.activeSelf)
			{
				chars.SetActive(false);
			}

			// Unit toggle.
			unit1Rend.enabled = true;
			unit2Rend.enabled = true;

			// Stage toggle.
			howto1.SetActive(false);
			howto2.SetActive(true);
			howto3.SetActive(false);
		}
		
		// Stage 3.
		if (myMode == 3)
		{
			// Chars toggle.
			if (chars.activeSelf)
			{
				chars.SetActive(false);
			}

			// Unit toggle.
			unit1Rend.enabled = false;
			unit2Rend.enabled = false;

			// Stage toggle.
			howto1.SetActive(false);
			howto2.SetActive(false);
			howto3.SetActive(true);
		}

		// Main menu.
		if ((myMode == 4) || (myMode == 6) || (myMode == 0))
		{
			// Set.
			myMode = 0;

			// Title toggle.
			if (!title.activeSelf)
			{
				title.SetActive(true);
				titleMenu.SetActive(true);
			}

			// How To toggle.
			if (howTo.activeSelf)
			{
				howTo.SetActive(false);
			}

			// Options.
			if (options.activeSelf)
			{
				options.SetActive(false);
			}

			// Chars toggle.
			if (!chars.activeSelf)
			{
				chars.SetActive(true);
			}
		}

		// Options.
		if (myMode == 5)
		{
			// Title toggle.
			if (title.activeSelf)
			{
				title.SetActive(false);
				titleMenu.SetActive(false);
			}

			// Show options.
			if (!options.activeSelf)
			{
				options.SetActive(true);
			}
			
			// Hide chars.
			if (chars.activeSelf)
			{
				chars.SetActive(false);
			}
		}
	}



	/// <summary>
	/// Resets the shared material offset.
	/// </summary>
	private void ResetSharedMaterialOffset()
	{
		// Reset.
		Vector2 logoOffset = titleLogoRend.sharedMaterials[0].mainTextureOffset;
		logoOffset.y = 0f;
		titleLogoRend.sharedMaterials[0].mainTextureOffset = logoOffset;

		// Reset.
		Vector2 unitOffset = unit1Rend.sharedMaterials[1].mainTextureOffset;
		unitOffset.y = 0f;
		unit1Rend.sharedMaterials[1].mainTextureOffset = unitOffset;
	}



}
