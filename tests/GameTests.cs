using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
	/// <summary>
	/// The timer segments (1 to 30) moved aside.
	/// </summary>
	private static int[] Gone()
	{
		return Enumerable.Range(1, 30).Where(i => Find("UIGame", "numbers/hudBone/time" + i).position.x > i * 0.2f - 3 + 0.5f).ToArray();
	}

	[Fact]
	public void TimerDropsOneSegmentEveryThreeSeconds()
	{
		Program.Load("sceneGame");
		Run("wait 2.9");
		Assert.Empty(Gone());
		Run("wait 0.2");
		Assert.Equal(new[] { 30 }, Gone());
		Run("wait 3");
		Assert.Equal(new[] { 29, 30 }, Gone());
	}
}
