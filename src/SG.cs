using UnityEngine;

/// <summary>
/// SG.
/// The game's global state, read and written by the scripts.
/// </summary>
public static class SG
{
	/// <summary>
	/// Chain colours.
	/// </summary>
	public enum Colors
	{
		None,
		Red,
		Blue,
		Green,
		Yellow,
		Blank
	}

	/// <summary>
	/// Chain unit types.
	/// </summary>
	public enum Type
	{
		unit1,
		unit2
	}

	// Game values.
	public static int score;
	public static int chainColorPoints;
	public static int chainTypePoints;
	public static int level;
	public static int levelCheck;
	public static int scorePop;
	public static bool paused;

	// Current chain.
	public static Colors chainColorCurrent;
	public static Type chainTypeCurrent;

	// Values saved by the last finished game.
	public static int oldScore;
	public static int oldChainColorPoints;
	public static int oldChainTypePoints;



	/// <summary>
	/// Sets a new game's values and reads the last saved ones.
	/// </summary>
	public static void SetGlobalValues()
	{
		// New game.
		score = 0;
		chainColorPoints = 0;
		chainTypePoints = 0;
		level = 1;
		levelCheck = 0;
		scorePop = 0;
		paused = false;
		chainColorCurrent = Colors.None;
		chainTypeCurrent = Type.unit1;

		// Last game.
		oldScore = PlayerPrefs.GetInt("score");
		oldChainColorPoints = PlayerPrefs.GetInt("chainColorPoints");
		oldChainTypePoints = PlayerPrefs.GetInt("chainTypePoints");
	}



	/// <summary>
	/// Saves the score and chain points.
	/// </summary>
	public static void PrefsSaveValues()
	{
		PlayerPrefs.SetInt("score", score);
		PlayerPrefs.SetInt("chainColorPoints", chainColorPoints);
		PlayerPrefs.SetInt("chainTypePoints", chainTypePoints);
	}



}
