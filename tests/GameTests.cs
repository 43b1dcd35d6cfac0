/*
 * Tests scrUIGame through sceneGame: the timer segments that move aside, flash and end the game;
 * the counter wheels and unit dial turned to the SG values; the pause toggle; and ending the game.
 * The helpers read back the objects Scenes builds. Wheels reads x angles, Gone compares each
 * segment with where it was built, and Digits gives the angle at which each wheel shows a digit.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests : SceneTest
{
	/// <summary>
	/// The x angles of a counter's wheels, ones first.
	/// </summary>
	private static float[] Wheels(string root, string path, int count)
	{
		return Enumerable.Range(1, count).Select(i => Find(root, path + i).eulerAngles.x).ToArray();
	}

	/// <summary>
	/// The timer segments (1 to 30) moved aside.
	/// </summary>
	private static int[] Gone()
	{
		// A segment counts as gone once it lies more than 0.5 right of its built x; for time30
		// that means beyond 3.5.
		return Enumerable.Range(1, 30).Where(i => Find("UIGame", "numbers/hudBone/time" + i).position.x > i * 0.2f - 3 + 0.5f).ToArray();
	}

	private static float[] Digits(params int[] digits)
	{
		// Digit d shows at d*36 - 90: 0 at -90, 5 at 90.
		return digits.Select(d => d * 36f - 90).ToArray();
	}

	[Fact]
	public void TimerDropsOneSegmentEveryThreeSeconds()
	{
		Program.Load("sceneGame");
		// 2.9 s is 174 frames with nothing gone; 0.2 s more reaches 3.1 s, and segment 30 leaves
		// first, then 29.
		Run("wait 2.9");
		Assert.Empty(Gone());
		Run("wait 0.2");
		Assert.Equal(new[] { 30 }, Gone());
		Run("wait 3");
		Assert.Equal(new[] { 29, 30 }, Gone());
	}

	[Fact]
	public void CountersTurnToTheGameValues()
	{
		Program.Load("sceneGame");
		SG.score = 4025;
		SG.chainColorPoints = 7;
		SG.chainTypePoints = 12;
		SG.level = 3;
		SG.chainTypeCurrent = SG.Type.unit2;
		SG.chainColorCurrent = SG.Colors.Green;
		Run("wait 0.02");
		// 4025 read ones first is 5, 2, 0, 4, with the remaining wheels at 0; 12 reads 2, 1, 0.
		Assert.Equal(Digits(5, 2, 0, 4, 0, 0, 0), Wheels("UIGame", "numbers/hudBone/score", 7));
		Assert.Equal(Digits(7, 0, 0), Wheels("UIGame", "numbers/hudBone/color", 3));
		Assert.Equal(Digits(2, 1, 0), Wheels("UIGame", "numbers/hudBone/type", 3));
		Assert.Equal(new Vector3(-18, 0, 90), Find("UIGame", "numbers/hudBone/score2").eulerAngles);
		Assert.Equal(new Vector3(198, 0, 90), Find("UIGame", "numbers/hudBone/unit").eulerAngles);

		// Full width numbers need no padding; level wheels are named from 0.
		SG.score = 1234567;
		SG.chainColorPoints = 250;
		SG.level = 250;
		Run("wait 0.02");
		Assert.Equal(Digits(7, 6, 5, 4, 3, 2, 1), Wheels("UIGame", "numbers/hudBone/score", 7));
		Assert.Equal(Digits(0, 5, 2), Wheels("UIGame", "numbers/hudBone/color", 3));
		Assert.Equal(Digits(0, 5, 2), Enumerable.Range(0, 3).Select(i => Find("UIGame", "numbers/hudBone/level" + i).eulerAngles.x));
	}

	/// <summary>
	/// Each row gives a type and colour, and the dial's x angle expected after one frame.
	/// </summary>
	[Theory]
	[InlineData(SG.Type.unit1, SG.Colors.None, -54)]
	[InlineData(SG.Type.unit1, SG.Colors.Blue, 54)]
	[InlineData(SG.Type.unit1, SG.Colors.Blank, 90)]
	[InlineData(SG.Type.unit2, SG.Colors.None, 126)]
	[InlineData(SG.Type.unit2, SG.Colors.Yellow, 162)]
	[InlineData(SG.Type.unit2, SG.Colors.Blank, 270)]
	public void UnitDialShowsTypeAndColour(SG.Type type, SG.Colors color, float angle)
	{
		Program.Load("sceneGame");
		SG.chainTypeCurrent = type;
		SG.chainColorCurrent = color;
		Run("wait 0.02");
		Assert.Equal(angle, Find("UIGame", "numbers/hudBone/unit").eulerAngles.x);
	}

	/// <summary>
	/// Runs frames until that many segments are gone, a minute at the most.
	/// </summary>
	private static void WaitUntilGone(int count)
	{
		// At most 3600 frames of 0.0167 s, about a minute, stopping once count segments are gone.
		for (int frame = 0; frame < 3600 && Gone().Length < count; frame++)
		{
			// 0.0167 / (1/60) is about 1.002, which rounds to exactly one frame.
			Run("wait 0.0167");
		}
	}

	[Fact]
	public void TimerFlashesNearTheEndThenEndsTheGame()
	{
		Program.Load("sceneGame");
		SG.score = 321;
		WaitUntilGone(19);
		Assert.Equal(0, Count("audio: alarm"));
		// The alarm first sounds when segment 20 goes, and within 0.15 s timeFlash moves from z 0
		// to 1.
		WaitUntilGone(20);
		Assert.Equal(1, Count("audio: alarm"));
		Assert.Equal(0, Find("UIGame", "numbers/hudBone/timeFlash").position.z);
		Run("wait 0.15");
		Assert.Equal(1, Find("UIGame", "numbers/hudBone/timeFlash").position.z);

		WaitUntilGone(25);
		Assert.Equal(2, Count("audio: alarm"));
		WaitUntilGone(29);
		// By the 29th segment the alarm has played six times in all.
		Assert.Equal(6, Count("audio: alarm"));
		Assert.Equal(0, Count("scene: sceneEnd"));
		// Within 3.1 s more, the empty sceneEnd loads and the score has been saved to PlayerPrefs.
		Run("wait 3.1");
		Assert.Equal(1, Count("scene: sceneEnd"));
		Assert.Equal(321, PlayerPrefs.GetInt("score"));
	}

	[Theory]
	[InlineData(1, 2.9f)]
	[InlineData(250, 3f)]
	public void TimerResetBringsSegmentsBackAndSpeedsUpBelowLevel250(int level, float tick)
	{
		Program.Load("sceneGame");
		// 6.1 s removes two segments; levelCheck 10 then brings them back, resets levelCheck to 0
		// and plays "reset".
		Run("wait 6.1");
		SG.level = level;
		SG.levelCheck = 10;
		Run("wait 0.02");
		Assert.Empty(Gone());
		Assert.Equal(0, SG.levelCheck);
		Assert.Equal(1, Count("audio: reset"));

		// The next drop must land between tick - 0.05 and tick + 0.05: 2.9 s at level 1, 3 s at
		// 250.
		Run("wait " + (tick - 0.05f));
		Assert.Empty(Gone());
		Run("wait 0.1");
		Assert.Equal(new[] { 30 }, Gone());
	}

	[Fact]
	public void ReturnAndTouchPauseToggleThePause()
	{
		Program.Load("sceneGame");
		Run("key Return");
		Assert.True(SG.paused);
		Assert.True(Find("UIGame", "pauseMenu").gameObject.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal((1f, 0f), (Find("UIGame", "numbers/hudBone/pause").position.z, Find("UIGame", "numbers/hudBone/play").position.z));
		// At timeScale 0 these 4 s pass no game time, so no segment leaves.
		Run("wait 4");
		Assert.Empty(Gone());

		Run("click TouchPause");
		Assert.False(SG.paused);
		Assert.False(Find("UIGame", "pauseMenu").gameObject.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal((0f, 1f), (Find("UIGame", "numbers/hudBone/pause").position.z, Find("UIGame", "numbers/hudBone/play").position.z));
		// One click for Return and one for TouchPause.
		Assert.Equal(2, Count("audio: click"));
	}

	[Fact]
	public void PauseMenuShowsTheLastSavedGame()
	{
		SG.score = 4025;
		SG.chainColorPoints = 7;
		SG.chainTypePoints = 12;
		SG.PrefsSaveValues();
		Program.Load("sceneTitle");
		Program.Load("sceneGame");
		// The pause menu wheels show the values saved before this game began.
		Assert.Equal(Digits(5, 2, 0, 4, 0, 0, 0), Wheels("UIGame", "pauseMenu/pauseBone/score", 7));
		Assert.Equal(Digits(7, 0, 0), Wheels("UIGame", "pauseMenu/pauseBone/color", 3));
		Assert.Equal(Digits(2, 1, 0), Wheels("UIGame", "pauseMenu/pauseBone/type", 3));
		Assert.Equal(new Vector3(-18, 0, -180), Find("UIGame", "pauseMenu/pauseBone/score2").eulerAngles);
	}

	[Fact]
	public void EndGameToTheTitleWorksWhilePausedAndOnlyOnce()
	{
		Program.Load("sceneGame");
		Run("key Return");
		SG.score = 77;
		var game = Find("UIGame").GetComponent<scrUIGame>();
		game.EndGame("sceneTitle");
		SG.score = 78;
		// The second EndGame and the later Return change nothing: the pause stays on, there are
		// two clicks in all, and the first call's score of 77 is the one saved.
		game.EndGame("sceneTitle");

		// No pause toggle once the game is ending.
		Run("key Return");
		Assert.True(SG.paused);
		Assert.Equal(2, Count("audio: click"));
		Assert.Equal(77, PlayerPrefs.GetInt("score"));

		// The title loads within 0.25 s although the game is paused, and timeScale is back to 1.
		Run("wait 0.25");
		Assert.Equal(1, Count("scene: sceneTitle"));
		Assert.Equal(1, Time.timeScale);
	}
}
