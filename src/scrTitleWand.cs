using UnityEngine;

/// <summary>
/// scrTitleWand.
/// </summary>
public class scrTitleWand : MonoBehaviour 
{


	// Update is called once per frame
	void Update ()
	{
		// Keeps this object facing the main camera every frame.
		transform.LookAt(Camera.main.transform);
	}



}
