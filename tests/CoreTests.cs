/*
 * Tests the global game values, a delayed scene change while time is stopped, and SetY on a
 * Vector2.
 */
using UnityEngine;
using Xunit;

public class CoreTests : SceneTest
{
	[Fact]
	public void NewGameKeepsTheSavedValuesAsOldOnes()
	{
		SG.score = 4025;
		SG.chainColorPoints = 7;
		SG.chainTypePoints = 12;
		SG.level = 9;
		SG.levelCheck = 4;
		SG.scorePop = 30;
		SG.paused = true;
		SG.chainColorCurrent = SG.Colors.Red;
		SG.chainTypeCurrent = SG.Type.unit2;
		// After saving, the saved values come back as the old ones, while every current value is
		// reset to a new game's.
		SG.PrefsSaveValues();
		SG.SetGlobalValues();
		Assert.Equal((4025, 7, 12), (SG.oldScore, SG.oldChainColorPoints, SG.oldChainTypePoints));
		Assert.Equal((0, 0, 0, 1, 0, 0), (SG.score, SG.chainColorPoints, SG.chainTypePoints, SG.level, SG.levelCheck, SG.scorePop));
		Assert.Equal((false, SG.Colors.None, SG.Type.unit1), (SG.paused, SG.chainColorCurrent, SG.chainTypeCurrent));
	}

	[Fact]
	public void ChangeSceneWaitsRealTimeAndLoadsAtNormalSpeed()
	{
		Program.Load("sceneTitle");
		Time.timeScale = 0;
		SceneHandler.ChangeScene("sceneGame", 0.5f);
		// 0.45 s is 27 frames of unscaled time, under the 0.5 s delay even at timeScale 0; 6 more
		// frames pass it.
		Run("wait 0.45");
		Assert.Equal(0, Count("scene: sceneGame"));
		Run("wait 0.1");
		Assert.Equal(1, Count("scene: sceneGame"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void SetYChangesTheCallersVector()
	{
		var v = new Vector2(1, 2);
		// SetY must change v itself, not a copy.
		v.SetY(5);
		Assert.Equal(5, v.y);
	}
}
