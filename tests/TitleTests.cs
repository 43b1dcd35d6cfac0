/*
 * Drives the title scene through printed commands and checks what each menu page shows, which
 * sounds and scene loads are printed, how material texture offsets scroll and are reset on quit,
 * and where the wand turns. Each test starts from a fresh title load in the constructor. Page
 * reduces the visible state to one string, so each page is compared in a single assertion.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TitleTests : SceneTest
{
	public TitleTests()
	{
		Program.Load("sceneTitle");
	}

	/// <summary>
	/// What the title shows: active objects and enabled unit meshes.
	/// </summary>
	private static string Page()
	{
		var shown = new[] { "Title", "titleMenu", "howTo", "howto1", "howto2", "howto3", "options", "KuLeli" }
			.Where(name => Scenes.Active(name) != null);
		// The unit meshes are looked up without a null check, so they must stay active on every
		// page where Page is called; only their renderer's enabled flag decides whether they are
		// listed.
		var units = new[] { "unit1Mesh", "unit2Mesh" }
			.Where(name => Scenes.Active(name).GetComponent<Renderer>().enabled);
		return string.Join(" ", shown.Concat(units));
	}

	[Fact]
	public void PlayGameLoadsTheGameOnceAfterTheClick()
	{
		// The second click must be ignored, because only one click sound is printed. The game
		// scene is not loaded 0.15 s after the click but is loaded by 0.25 s.
		Run("click TouchPlayGame", "click TouchPlayGame", "wait 0.15");
		Assert.Equal(1, Count("audio: click"));
		Assert.Equal(0, Count("scene: sceneGame"));

		Run("wait 0.1");
		Assert.Equal(1, Count("scene: sceneGame"));
		Assert.NotNull(Scenes.Active("TouchPause"));
	}

	[Fact]
	public void HowToPagesStepThroughAndReturnToTheTitle()
	{
		Assert.Equal("Title titleMenu KuLeli", Page());
		Run("click TouchHowTo");
		Assert.Equal("howTo howto1 KuLeli", Page());
		Run("click TouchForward");
		Assert.Equal("howTo howto2 unit1Mesh unit2Mesh", Page());
		Run("click TouchForward");
		Assert.Equal("howTo howto3", Page());
		Run("click TouchForward");
		Assert.Equal("Title titleMenu KuLeli", Page());

		Run("click TouchHowTo", "click TouchForward", "click TouchBack");
		Assert.Equal("howTo howto1 KuLeli", Page());
		Run("click TouchBack");
		Assert.Equal("Title titleMenu KuLeli", Page());
		// The first pass makes four clicks, the second three and the last one, so the total is 8.
		Assert.Equal(8, Count("audio: click"));
	}

	[Fact]
	public void OptionsReturnToTheTitleEitherWay()
	{
		Run("click TouchOptions");
		Assert.Equal("options", Page());
		Run("click TouchBack");
		Assert.Equal("Title titleMenu KuLeli", Page());
		// Forward on the options page also returns to the title, like Back.
		Run("click TouchOptions", "click TouchForward");
		Assert.Equal("Title titleMenu KuLeli", Page());
	}

	[Fact]
	public void StudioLinkOpensTheAddress()
	{
		Run("click TouchTalrevio");
		Assert.Equal(1, Count("url: http://www.studio.example/"));
	}

	[Fact]
	public void TexturesScrollOnTheirPagesAndAreSetBack()
	{
		// Offsets that an earlier run left in the materials.
		SceneManager.LoadScene("sceneTitle");
		var logo = Scenes.Active("logoMesh").GetComponent<Renderer>().sharedMaterials[0];
		var ku = Scenes.Active("kuMesh").GetComponent<Renderer>().sharedMaterials[1];
		var unit1 = Scenes.Active("unit1Mesh").GetComponent<Renderer>().sharedMaterials[1];
		logo.mainTextureOffset = unit1.mainTextureOffset = ku.mainTextureOffset = new Vector2(0.5f, 0.5f);

		// After one second, the ku offset is back at zero, unit1 keeps its x and has y 0, and the
		// logo's y has moved from 0.5 to 0.05.
		Run("wait 1");
		Assert.Equal(new Vector2(0, 0), ku.mainTextureOffset);
		Assert.Equal(new Vector2(0.5f, 0), unit1.mainTextureOffset);
		Assert.Equal(0.05f, logo.mainTextureOffset.y, 3);

		Run("click TouchHowTo", "click TouchForward", "wait 1");
		// On the second how-to page, unit1 scrolls to y -0.15 while the logo stays at 0.05.
		Assert.Equal(-0.15f, unit1.mainTextureOffset.y, 2);
		Assert.Equal(0.05f, logo.mainTextureOffset.y, 2);

		// Quitting sets each y offset back to 0 and keeps x at 0.5.
		Player.Quit();
		Assert.Equal(new Vector2(0.5f, 0), logo.mainTextureOffset);
		Assert.Equal(new Vector2(0.5f, 0), unit1.mainTextureOffset);
	}

	[Fact]
	public void WandFacesTheCamera()
	{
		Find("wand").position = new Vector3(10, 0, -10);
		// One 0.02 s step is enough for the wand to turn to yaw -90 with level pitch.
		Run("wait 0.02");
		Assert.Equal(-90f, Find("wand").eulerAngles.y, 3);
		Assert.Equal(0f, Find("wand").eulerAngles.x, 3);
	}
}
