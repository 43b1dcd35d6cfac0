using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// SceneHandler.
/// Loads a scene after a delay in real time, so it also works while the game is paused.
/// </summary>
public class SceneHandler : MonoBehaviour
{
	// Private.
	private string scene;
	private float delay;



	/// <summary>
	/// Changes the scene after delay seconds.
	/// </summary>
	/// <param name="scene">Scene.</param>
	/// <param name="delay">Delay.</param>
	public static void ChangeScene(string scene, float delay)
	{
		var handler = new GameObject("SceneHandler").AddComponent<SceneHandler>();
		handler.scene = scene;
		handler.delay = delay;
	}



	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		// Real time.
		delay -= Time.unscaledDeltaTime;

		// Load at normal speed.
		if (delay <= 0)
		{
			Time.timeScale = 1;
			SceneManager.LoadScene(scene);
		}
	}



}
