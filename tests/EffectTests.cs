/*
 * Tests the score pop and the burst in sceneGame. Each test sets SG values, runs frames, and then
 * reads colours, wheel angles, positions and the printed audio and fog lines. The pop shows a
 * value, holds, fades, and hides while paused. A BlastPrePool with instantiated set plays, tints,
 * flashes the fog and is destroyed, while one left unset only tints.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EffectTests : SceneTest
{
	[Fact]
	public void ScorePopShowsThenFades()
	{
		Program.Load("sceneGame");
		var pop = Find("UIScorePop", "popScore/pauseMesh").GetComponent<Renderer>().sharedMaterial;
		SG.scorePop = 42;
		// 0.02 s rounds to one frame, which is enough for the pop to take scorePop and reset it to
		// 0.
		Run("wait 0.02");
		Assert.Equal(0, SG.scorePop);
		Assert.Equal(Color.white, pop.color);
		// 42 puts 2 on wheel 1, at 2*36 - 90 = -18, and 4 on wheel 2, at 54.
		Assert.Equal(new Vector3(-18, 0, 90), Find("UIScorePop", "popScore/pauseBone/score1").eulerAngles);
		Assert.Equal(54, Find("UIScorePop", "popScore/pauseBone/score2").eulerAngles.x);

		// At 1.47 s the pop is still opaque; 0.3 s later it is fading, and after 0.3 s more it is
		// fully clear.
		Run("wait 1.45");
		Assert.Equal(1, pop.color.a);
		Run("wait 0.3");
		Assert.InRange(pop.color.a, 0.1f, 0.9f);
		Run("wait 0.3");
		Assert.Equal(0, pop.color.a);
	}

	[Fact]
	public void ScorePopShiftsSpareWheelsAndANewPopCutsTheFade()
	{
		Program.Load("sceneGame");
		var pop = Find("UIScorePop", "popScore/pauseMesh").GetComponent<Renderer>();
		float[] Xs() => Enumerable.Range(1, 6).Select(i => Find("UIScorePop", "popScore/pauseBone/score" + i).position.x).ToArray();
		var home = Xs();
		SG.scorePop = 42;
		Run("wait 0.02");
		// With a two-digit value, wheels 4 to 6 move 2.5 left while wheels 1 to 3 stay.
		Assert.Equal(home.Select((x, i) => i < 3 ? x : x - 2.5f), Xs());

		Run("wait 1.6");
		SG.scorePop = 123456;
		// 123456 uses all six wheels, so every wheel is back home, and the new pop sets alpha back
		// to 1 even though a fade was under way.
		Run("wait 1");
		Assert.Equal(home, Xs());
		Assert.Equal(1, pop.sharedMaterial.color.a);

		SG.paused = true;
		Run("wait 0.02");
		Assert.False(pop.enabled);
		SG.paused = false;
		Run("wait 0.02");
		Assert.True(pop.enabled);

		Player.Quit();
		// OnApplicationQuit leaves the pop fully transparent.
		Assert.Equal(0, pop.sharedMaterial.color.a);
	}

	[Fact]
	public void BurstPlaysTintsFlashesAndGoes()
	{
		// Unlike Program.Load, this runs no frame, so instantiated is set before the pool's Start.
		SceneManager.LoadScene("sceneGame");
		SG.chainColorCurrent = SG.Colors.Blue;
		var burst = Find("BlastPrePool");
		burst.GetComponent<scrBlastPrePool>().instantiated = true;
		Run("wait 0.5");
		Assert.Equal(1, Count("audio: burst"));
		// Blue is (0, 74, 255) out of 255.
		Assert.Equal(new Color(0, 74 / 255f, 1, 1), burst.GetComponent<ParticleSystem>().main.startColor);
		string on = "fog: on RGBA(0, 1, 1, 0)";
		Assert.Equal(new[] { on, "fog: off", on, "fog: off", on, "fog: off" }, Lines("fog:"));

		Run("wait 0.95");
		Assert.Contains(burst, Player.roots);
		Run("wait 0.1");
		Assert.DoesNotContain(burst, Player.roots);
	}

	[Fact]
	public void PrePoolCopyOnlyTints()
	{
		// The colour is set before the load, so the copy reads red in its first frame.
		SG.chainColorCurrent = SG.Colors.Red;
		Program.Load("sceneGame");
		Run("wait 0.5");
		Assert.Equal(new Color(1, 38 / 255f, 0, 1), Find("BlastPrePool").GetComponent<ParticleSystem>().main.startColor);
		Assert.Equal(0, Count("audio: burst"));
		Assert.Empty(Lines("fog:"));
	}
}
