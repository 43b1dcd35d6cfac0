/*
 * Shows a six-digit pop-up for each nonzero SG.scorePop and then fades it out. Update consumes the
 * value, restores the drums, draws the digits at full opacity and starts a 1.5 s hold; when the
 * hold ends, Fade lowers the material alpha to zero. A new pop during the fade stops it. The
 * renderer is hidden while SG.paused is set.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// scrUIScorePop.
/// </summary>
public class scrUIScorePop : MonoBehaviour
{
	
	// Renderer.
	private Renderer digitsRend;
	
	// Private floats.
	private float timeReset = 1.5f;
	private float alarmReset;
	
	
	// Private int.
	private int [] valueScore = new int [6];
	private Transform [] digitScore = new Transform [6];
	private Vector3 [] digitScorePos = new Vector3 [6];
	
	
	
	/// <summary>
	/// Alpha is set on the shared material, so the change reaches every renderer using it;
	/// OnApplicationQuit sets it back to 0.
	/// </summary>
	void Start ()
	{
		// Get layout - Score.
		for (int i = 0; i < digitScore.Length; i++)
		{
			digitScore [i] = transform.Find ("popScore/pauseBone/score" + (i+1));
		}

		// Set default position.
		for (int i = 0; i < digitScorePos.Length; i++)
		{
			digitScorePos [i] = digitScore [i].position;
		}
		
		// Get - Renderer.
		digitsRend = transform.Find ("popScore/pauseMesh").GetComponent<Renderer> ();
		
		// Set Alpha - 0.
		digitsRend.sharedMaterial.color = new Color (1,1,1,0);
	}
	
	
	
	void Update () 
	{
		// Timer down.
		if (alarmReset > 0)
		{
			alarmReset -= Time.deltaTime;
			
			if (alarmReset <= 0)
			{
				alarmReset = 0;
				
				// Fade digits out.
				StartCoroutine (Fade ());
			}
		}
		
		// Pause switch.
		if (SG.paused)
		{
			if (digitsRend.enabled)
			{
				digitsRend.enabled = false;
			}
		}
		else
		{
			if (!digitsRend.enabled)
			{
				digitsRend.enabled = true;
			}
		}
		
		
		// Score.
		if (SG.scorePop != 0)
		{
		  // Alarm.
		  alarmReset = timeReset;
					
		  // Revert to full opacity.
		  digitsRend.sharedMaterial.color = Color.white;
			
		  // Revert position.
			for (int i = 0; i < digitScore.Length; i++)
			{
				// Restoring the saved positions first undoes the offsets of the previous pop, so
				// the shifts never add up.
				digitScore [i].position = digitScorePos [i];
			}
			
			// Revert rotation.
			for (int i = 0; i < digitScore.Length; i++)
			{
				// -90 is the angle for digit 0.
				digitScore [i].transform.eulerAngles = new Vector3 (-90,0,90);
			}
			
			
			// Score.
		  string tempValue = SG.scorePop.ToString ();
		  int tempLength = tempValue.Length;
			
			// Zero assist.
			if (tempLength < 6)
			{
			  if (tempLength == 5)
			  {
			  tempValue = "0" + tempValue;
			  }
			  else if (tempLength == 4)
			  {
			  tempValue = "00" + tempValue;
			  }
			  else if (tempLength == 3)
			  {
			  tempValue = "000" + tempValue;
			  }
			  else if (tempLength == 2)
			  {
			  tempValue = "0000" + tempValue;
			  }
			  else if (tempLength == 1)
			  {
			  tempValue = "00000" + tempValue;
			  }
			  else if (tempLength == 0)
			  {
			  tempValue = "000000" + tempValue;
			  }
			}
			
			// Ofset large digits.
			if (tempLength < 6)
			{
				// Index 5 is the leading digit. A pop of 250 pads to 000250 and shifts drums 5, 4
				// and 3 by -2.5 along local x; at most three leading drums are shifted.
				digitScore [digitScore.Length-1].Translate (-2.5f,0,0);
			}
			if (tempLength < 5)
			{
			  digitScore [digitScore.Length-2].Translate (-2.5f,0,0);
			}
			if (tempLength < 4)
			{
			  digitScore [digitScore.Length-3].Translate (-2.5f,0,0);
			}
			
				
			// Split digits.
			for  (int i = 0; i < valueScore.Length; i++)
			{
			  valueScore [i] = int.Parse (tempValue [valueScore.Length-1-i].ToString());
			}
			
			// Adjust.
			for (int i = 0; i < digitScore.Length; i++)
			{
				// SG.scorePop is then zeroed, so each pop is drawn once.
				digitScore [i].transform.eulerAngles = new Vector3 (valueScore [i]*36-90,0,90);
			}
			
			// Reset.
			SG.scorePop = 0;
		}
		
		
		
	}
	
	
	
	//
	// OnApplicationQuit ()
	//
	
	void OnApplicationQuit ()
	{
		// Hide.
		digitsRend.sharedMaterial.color = new Color (1,1,1,0);
	}
	
	
	
	//
	// Fade ()
	//
	
	IEnumerator Fade ()
	{
		Color myColor = digitsRend.sharedMaterial.color;
		
		// Alpha drops by 2 per second, so it goes from 1 to 0 in about 0.5 s. A new pop sets
		// alarmReset above 0, which ends the loop and skips the final zeroing.
		while ((digitsRend.sharedMaterial.color.a > 0)&&(alarmReset == 0))
		{
			// Reduce alpha.
			myColor.a -= 2.0f * Time.deltaTime;
			digitsRend.sharedMaterial.color = myColor;
			yield return null;
		}
		
		// Hide.
		if (alarmReset == 0)
		{
			myColor.a = 0;
			digitsRend.sharedMaterial.color = myColor;
		}
	}
	
	
	
}
