/*
 * Drives the in-game HUD: each frame it redraws the score, colour-chain, type-chain and level
 * counters from the static SG values, runs a 30-step countdown that ends the game, and toggles a
 * pause menu. Each digit is a drum that is rotated about x to v*36-90 degrees, so digit 0 sits at
 * -90 and digit 9 at 234. Update compares each SG value with the copy LateUpdate stored in the
 * previous frame, so a counter is redrawn only on the frame it changes. Pause and EndGame share
 * canEnd, so pausing stops once the scene change has begun.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// scrUIGame.
/// </summary>
public class scrUIGame : MonoBehaviour
{
	// Arrays
	public AudioClip[] sfx;

	// Private AudioSource.
	private AudioSource aS;
	
	// GameObjects.
	private GameObject pauseMenu;

	// Transforms.
	private Transform digitTimeFlash;
	private Transform digitUnit;

	// Private int.
	private int lastScore;
	/// <summary>
	/// The last* fields start at zero, so a counter that is still zero when the scene starts keeps
	/// its drums at their scene rotation.
	/// </summary>
	private int lastColor;
	private int lastType;
	private int lastLevel;
	
	/// <summary>
	/// Pause-menu digits, filled once by SetPauseValues; in every digit array, index 0 holds the
	/// least significant digit.
	/// </summary>
	private int [] pauseValueScore = new int [7];
	private int [] pauseValueColor = new int [3];
	private int [] pauseValueType = new int [3];
	
	private Transform [] pauseDigitScore = new Transform [7];
	private Transform [] pauseDigitColor = new Transform [3];
	private Transform [] pauseDigitType = new Transform [3];

	
	// Private bool.
	private bool canEnd = true;
	
	// Private int.
	private int [] valueScore = new int [7];
	private int [] valueColor = new int [3];
	private int [] valueType = new int [3];
	private int [] valueLevel = new int [3];
	
	private Transform [] digitScore = new Transform [7];
	private Transform [] digitColor = new Transform [3];
	private Transform [] digitType = new Transform [3];
	private Transform [] digitLevel = new Transform [3];
	
	/// <summary>
	/// The 30 countdown digits; a digit is hidden by moving it one unit along its local x, and it
	/// is shown again by restoring its position saved in digitTimePos.
	/// </summary>
	private Transform [] digitTime = new Transform [30];
	private Vector3 [] digitTimePos = new Vector3 [30];
	
	private Transform [] digitButtons = new Transform [2];
	
	/// <summary>
	/// Countdown steps left. After each decrement it indexes the digit to hide, so time30 is
	/// removed first and time1 last.
	/// </summary>
	private int valueTimer = 30;
	
	//
	// Private floats.
	
	private float timeTimer = 3;
	/// <summary>
	/// timeTimer is the step length in seconds and alarmTimer is the time left in the current step;
	/// alarmTimer falls by Time.deltaTime, which is zero while Time.timeScale is 0, so the
	/// countdown stops during pause.
	/// </summary>
	private float alarmTimer;

	
	
	//
	// Start()
	//
	
	void Start ()
	{
		// Get aS audio source.
		aS = GetComponent <AudioSource> ();
		
		// Get menu.
		pauseMenu = transform.Find ("pauseMenu").gameObject;

		// Get pause layout - Score.
		for (int i = 0; i < pauseDigitScore.Length; i++)
		{
			// Drums are named score1..score7, so index i maps to child i+1.
			pauseDigitScore [i] = transform.Find ("pauseMenu/pauseBone/score" + (i+1));
		}
		
		// Get pause layout - Color.
		for (int i = 0; i < pauseDigitColor.Length; i++)
		{
			pauseDigitColor [i] = transform.Find ("pauseMenu/pauseBone/color" + (i+1));
		}

		// Get pause layout - Type.
		for (int i = 0; i < pauseDigitType.Length; i++)
		{
			pauseDigitType [i] = transform.Find ("pauseMenu/pauseBone/type" + (i+1));
		}

		// End Game - Pause menu.
		var end = transform.Find ("pauseMenu/pauseBone/end");
		end.Translate (0,0,1);

		// Get layout - Score.
		for (int i = 0; i < digitScore.Length; i++)
		{
			digitScore [i] = transform.Find ("numbers/hudBone/score" + (i+1));
		}
		
		// Get layout - Color.
		for (int i = 0; i < digitColor.Length; i++)
		{
			digitColor [i] = transform.Find ("numbers/hudBone/color" + (i+1));
		}

		// Get layout - Type.
		for (int i = 0; i < digitType.Length; i++)
		{
			digitType [i] = transform.Find ("numbers/hudBone/type" + (i+1));
		}

		// Get layout - Level.
		for (int i = 0; i < digitLevel.Length; i++)
		{
			// Level drums are named from level0, unlike the other rows, which start at 1.
			digitLevel [i] = transform.Find ("numbers/hudBone/level" + i);
		}

		// Get layout - Timer.
		for (int i = 0; i < digitTime.Length; i++)
		{
			digitTime [i] = transform.Find ("numbers/hudBone/time" + (i+1));
		}

		// Set each timer position.
		for (int i = 0; i < digitTimePos.Length; i++)
		{
			// TimerReset moves each digit back to the position stored here.
			digitTimePos [i] = digitTime [i].position;
		}

		// Get layout - timeFlash.
		digitTimeFlash = transform.Find ("numbers/hudBone/timeFlash");

		// Get layuout - unit.
		digitUnit = transform.Find ("numbers/hudBone/unit");

		// Get layout - buttons.
		digitButtons [0] = transform.Find ("numbers/hudBone/pause");
		// Pause and play are swapped by moving them one unit along local z in opposite directions.
		// The play button starts pushed back, and every shift must later be undone, or the buttons
		// drift.
		digitButtons [1] = transform.Find ("numbers/hudBone/play");

		// Hide play button.
		digitButtons [1].Translate (0, 0, 1);
		
		// Hide timerFlash.
		digitTimeFlash.Translate (0,0,1);
		
		// Alarm.
		alarmTimer = timeTimer;
		
		// Set pause values.
		SetPauseValues ();
		
		// Hide menu.
		pauseMenu.SetActive (false);
		
	}


	
	//
	// Update ()
	//
	
	void Update ()
	{
		// Timer reset - every 10 level checks.
		if (SG.levelCheck >= 10)
		{
			// This runs every frame while SG.levelCheck is 10 or more; TimerReset sets it back to
			// 0, so a reset happens once each time the threshold is crossed.
			TimerReset ();
		}
		
		// Timer decrease.
		if (alarmTimer > 0)
		{
			// Alarm.
			alarmTimer -= Time.deltaTime;
			
			// Timer - 1 on empty.
			if (alarmTimer <= 0)
			{
				// Alarm.
				alarmTimer = timeTimer;
				
				// Uses - 1.
				valueTimer--;
				
				// Remove digit.
				digitTime [valueTimer].Translate (1,0,0);
				
				// Effect.
				if ((valueTimer == 10)||(valueTimer == 5)||(valueTimer == 4)||(valueTimer == 3)||(valueTimer == 2)||(valueTimer == 1))
				{
					// The flash fires with 10, 5, 4, 3, 2 and 1 steps left.
					StartCoroutine (TimerFlash ());
				}

				// End.
				if (valueTimer == 0)
				{
					// With zero steps left the game ends; EndGame's canEnd guard makes any later
					// call return without changing scene again.
					EndGame ("sceneEnd");
				}
			}
		}
		
		// Key pressed, toggle pause.
		if (Input.GetKeyDown (KeyCode.Return))
		{
			// Return and a tap on TouchPause both toggle pause; the else stops one frame from
			// toggling twice.
			Pause ();
		}
		// Touch - Pause.
		else if (Input.GetMouseButtonDown (0))
		{
			Ray r = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			
			if (Physics.Raycast (r, out hit))
			{
				// Pause toggle.
				if (hit.transform.name == "TouchPause")
				{
					Pause ();
				}
			}
		}

		// Score.
		if (SG.score != lastScore)
		{
		  // Coord value.
		  string tempValue = SG.score.ToString ();
		  // Worked example: score 1234 has length 4 and is padded with three zeros to 0001234; i =
		  // 0 reads the last character, so digitScore[0] shows 4 at 4*36-90 = 54 degrees.
		  int tempLength = tempValue.Length;
			
			// Zero assist.
			if (tempLength < 7)
			{
				if (tempLength == 6)
				{
			  		tempValue = "0" + tempValue;
				}
				else if (tempLength == 5)
				{
					tempValue = "00" + tempValue;
				}
				else if (tempLength == 4)
				{
					tempValue = "000" + tempValue;
				}
				else if (tempLength == 3)
				{
					tempValue = "0000" + tempValue;
				}
				else if (tempLength == 2)
				{
					tempValue = "00000" + tempValue;
				}
				else if (tempLength == 1)
				{
					tempValue = "000000" + tempValue;
				}
				else if (tempLength == 0)
				{
					tempValue = "0000000" + tempValue;
				}
			}
				
			// Split digits.
			for  (int i = 0; i < valueScore.Length; i++)
			{
			  valueScore [i] = int.Parse (tempValue [valueScore.Length-1-i].ToString());
			}
			
			// Adjust.
			for (int i = 0; i < digitScore.Length; i++)
			{
				digitScore [i].transform.eulerAngles = new Vector3 (valueScore [i]*36-90,0,90);
			}
		}
		
		// Score - Color.
		if (SG.chainColorPoints != lastColor)
		{
		  // Coord value.
		  string tempValue = SG.chainColorPoints.ToString ();
		  // The colour chain uses three drums, padded the same way; for example, 7 becomes 007.
		  int tempLength = tempValue.Length;
			
			// Zero assist.
			if (tempLength < 3)
			{
			  if (tempLength == 2)
			  {
			  tempValue = "0" + tempValue;
			  }
			  else if (tempLength == 1)
			  {
			  tempValue = "00" + tempValue;
			  }
			  else if (tempLength == 0)
			  {
			  tempValue = "000" + tempValue;
			  }
			}
				
			// Split digits.
			for  (int i = 0; i < valueColor.Length; i++)
			{
			  valueColor [i] = int.Parse (tempValue [valueColor.Length-1-i].ToString());
			}
			
			// Adjust.
			for (int i = 0; i < digitColor.Length; i++)
			{
				digitColor [i].transform.eulerAngles = new Vector3 (valueColor [i]*36-90,0,90);
			}
		}
		
		// Score - Type.
		if (SG.chainTypePoints != lastType)
		{
		  // Coord value.
		  string tempValue = SG.chainTypePoints.ToString ();
		  int tempLength = tempValue.Length;
			
			// Zero assist.
			if (tempLength < 3)
			{
			  if (tempLength == 2)
			  {
			    tempValue = "0" + tempValue;
			  }
			  else if (tempLength == 1)
			  {
			    tempValue = "00" + tempValue;
			  }
			  else if (tempLength == 0)
			  {
			    tempValue = "000" + tempValue;
			  }
			}
				
			// Split digits.
			for  (int i = 0; i < valueType.Length; i++)
			{
			  valueType [i] = int.Parse (tempValue [valueType.Length-1-i].ToString());
			}
			
			// Adjust.
			for (int i = 0; i < digitType.Length; i++)
			{
				digitType [i].transform.eulerAngles = new Vector3 (valueType [i]*36-90,0,90);
			}
		}
		
		// Unit - Color/Type.
		if ((SG.chainTypeCurrent == SG.Type.unit1)&&(SG.chainColorCurrent == SG.Colors.None))
		{
			// Unit faces are 36 degrees apart. unit1 uses -54, -18, 18, 54 and 90 for None,
			// Yellow, Green, Blue and Blank, and unit2 uses the same faces turned 180 degrees. Any
			// other combination leaves the drum where it was, and this block runs every frame, not
			// only when a value changes.
			digitUnit.transform.eulerAngles = new Vector3 (-54,0,90);
		}
		else if ((SG.chainTypeCurrent == SG.Type.unit1)&&(SG.chainColorCurrent == SG.Colors.Blue))
		{
			digitUnit.transform.eulerAngles = new Vector3 (54,0,90);
		}
		else if ((SG.chainTypeCurrent == SG.Type.unit1)&&(SG.chainColorCurrent == SG.Colors.Green))
		{
			digitUnit.transform.eulerAngles = new Vector3 (18,0,90);
		}
		else if ((SG.chainTypeCurrent == SG.Type.unit1)&&(SG.chainColorCurrent == SG.Colors.Yellow))
		{
			digitUnit.transform.eulerAngles = new Vector3 (-18,0,90);
		}
		else if ((SG.chainTypeCurrent == SG.Type.unit1)&&(SG.chainColorCurrent == SG.Colors.Blank))
		{
			digitUnit.transform.eulerAngles = new Vector3 (90,0,90);
		}
		else if ((SG.chainTypeCurrent == SG.Type.unit2)&&(SG.chainColorCurrent == SG.Colors.None))
		{
			digitUnit.transform.eulerAngles = new Vector3 (126,0,90);
		}
		else if ((SG.chainTypeCurrent == SG.Type.unit2)&&(SG.chainColorCurrent == SG.Colors.Blue))
		{
			digitUnit.transform.eulerAngles = new Vector3 (234,0,90);
		}
		else if ((SG.chainTypeCurrent == SG.Type.unit2)&&(SG.chainColorCurrent == SG.Colors.Green))
		{
			digitUnit.transform.eulerAngles = new Vector3 (198,0,90);
		}
		else if ((SG.chainTypeCurrent == SG.Type.unit2)&&(SG.chainColorCurrent == SG.Colors.Yellow))
		{
			digitUnit.transform.eulerAngles = new Vector3 (162,0,90);
		}
		else if ((SG.chainTypeCurrent == SG.Type.unit2)&&(SG.chainColorCurrent == SG.Colors.Blank))
		{
			digitUnit.transform.eulerAngles = new Vector3 (270,0,90);
		}
		
		// Level.
		if (SG.level != lastLevel)
		{
		  // Coord value.
		  string tempValue = SG.level.ToString ();
		  // Level uses three drums like the chain counters; for example, level 12 becomes 012.
		  int tempLength = tempValue.Length;
			
			// Zero assist.
			if (tempLength < 3)
			{
			  if (tempLength == 2)
			  {
			  		tempValue = "0" + tempValue;
			  }
			  else if (tempLength == 1)
			  {
			  		tempValue = "00" + tempValue;
			  }
			  else if (tempLength == 0)
			  {
			  		tempValue = "000" + tempValue;
			  }
			}
				
			// Split digits.
			for  (int i = 0; i < valueLevel.Length; i++)
			{
			  valueLevel [i] = int.Parse (tempValue [valueLevel.Length-1-i].ToString());
			}
			
			// Adjust.
			for (int i = 0; i < digitLevel.Length; i++)
			{
				digitLevel [i].transform.eulerAngles = new Vector3 (valueLevel [i]*36-90,0,90);
			}
		}
		
	}



	//
	// Late Update.
	//

	void LateUpdate ()
	{
		// Last score.
		lastScore = SG.score;
		
		// Last color.
		lastColor = SG.chainColorPoints;
		
		// Last type.
		lastType = SG.chainTypePoints;
		
		// Last level.
		lastLevel = SG.level;
	}
	

	
	//
	// Pause ()
	//
	
	private void Pause ()
	{
		// Don't allow if active.
		if (!canEnd)
		{
			// Once EndGame has run, input no longer toggles pause.
			return;
		}
		
		// Audio.
		aS.clip = sfx [0];
		// sfx is read at indices 0 (pause and return to title), 1 (flash) and 2 (timer reset), so
		// it needs at least three clips.
		aS.Play ();
		
		// Toggle pause.
		if (SG.paused)
		{
			// Toggle.
			SG.paused = false;
			
			// Hide menu.
			pauseMenu.SetActive (false);
			
			// Resume.
			Time.timeScale = 1;

			// Toggle buttons.
			digitButtons [0].Translate (0,0,-1);
			// Resuming restores Time.timeScale to 1 and undoes both shifts made when pausing.
			digitButtons [1].Translate (0,0,1);
		}
		else
		{
			// Toggle.
			SG.paused = true;
			
			// Show menu.
			pauseMenu.SetActive (true);
			
			// Pause.
			Time.timeScale = 0;

			// Toggle buttons.
			digitButtons [0].Translate (0,0,1);
			// Time.timeScale 0 freezes every Time.deltaTime-based timer, and it holds back the
			// WaitForSeconds in TimerFlash until play resumes.
			digitButtons [1].Translate (0,0,-1);
		}
	}
	
	
	
	//
	// TimerReset ()
	//
	
	private void TimerReset ()
	{
		// Audio.
		aS.clip = sfx [2];
		aS.Play ();
		
		// Show all digits.
		for (int i = 0; i < digitTime.Length; i++)
		{
			// All 30 digits are restored; digits that were not yet hidden are already at their
			// saved position.
			digitTime [i].position = digitTimePos [i];
		}
		
		// Reset level check.
		SG.levelCheck = 0;
		
		// Reset timer value.
		valueTimer = 30;
		
		// Level speed up.
		if (SG.level < 250)
		{
			// Each reset below level 250 shortens a step by 0.1 s, giving 3 s, then 2.9 s, then
			// 2.8 s and so on; the alarm then restarts at the new length.
			timeTimer -= 0.1f;
		}
		
		// Alarm.
		alarmTimer = timeTimer;
	}
	
	
	
	//
	// TimerFlash ()
	//
	
	private IEnumerator TimerFlash ()
	{
		// Audio.
		aS.clip = sfx [1];
		// The flash is shown by moving it forward one unit and hidden 0.1 s of scaled time later
		// by moving it back.
		aS.Play ();
		
		// Show.
		digitTimeFlash.Translate (0,0,-1);
		
		// Wait.
		yield return new WaitForSeconds (0.1f);
		
		// Hide.
		digitTimeFlash.Translate (0,0,1);
	}
	
	
	
	//
	// EndGame ()
	//
	
	public void EndGame (string lvl)
	{
		// Don't allow if active.
		if (!canEnd)
		{
			return;
		}
		// canEnd is cleared first, so any later call returns at once.
		canEnd = false;

		// Save current score.
		SG.PrefsSaveValues ();

		// Dependant on level.
		if (lvl == "sceneTitle")
		{
			// Audio.
			aS.clip = sfx [0];
			// The title target plays a sound and changes scene after 0.2; any other target changes
			// at once.
			aS.Play ();

			// Load level.
			SceneHandler.ChangeScene (lvl, 0.2f);
		}
		else
		{
			// Load level.
			SceneHandler.ChangeScene (lvl, 0);
		}
	}
	
	
	
	//
	// SetPauseValues ()
	//
	
	private void SetPauseValues ()
	{
		// Score.
		
		  string tempValue = SG.oldScore.ToString ();
		  // This runs once from Start, so the pause menu shows SG.oldScore, SG.oldChainColorPoints
		  // and SG.oldChainTypePoints as they were when the scene began, padded and split the same
		  // way as the HUD.
		  int tempLength = tempValue.Length;
			
			// Zero assist.
			if (tempLength < 7)
			{
				if (tempLength == 6)
				{
			  		tempValue = "0" + tempValue;
				}
				else if (tempLength == 5)
				{
					tempValue = "00" + tempValue;
				}
				else if (tempLength == 4)
				{
					tempValue = "000" + tempValue;
				}
				else if (tempLength == 3)
				{
					tempValue = "0000" + tempValue;
				}
				else if (tempLength == 2)
				{
					tempValue = "00000" + tempValue;
				}
				else if (tempLength == 1)
				{
					tempValue = "000000" + tempValue;
				}
				else if (tempLength == 0)
				{
					tempValue = "0000000" + tempValue;
				}
			}
				
			// Split digits.
			for  (int i = 0; i < pauseValueScore.Length; i++)
			{
			  pauseValueScore [i] = int.Parse (tempValue [pauseValueScore.Length-1-i].ToString());
			}
			
			// Adjust.
			for (int i = 0; i < pauseDigitScore.Length; i++)
			{
				// Pause drums use z = -180 instead of the HUD's 90, but they use the same angle
				// for each digit value.
				pauseDigitScore [i].transform.eulerAngles = new Vector3 (pauseValueScore [i]*36-90,0,-180);
			}
			
			// Score - Color.
			
		  tempValue = SG.oldChainColorPoints.ToString ();
		  // tempValue and tempLength are reused for the colour and type rows.
		  tempLength = tempValue.Length;
			
			// Zero assist.
			if (tempLength < 3)
			{
			  if (tempLength == 2)
			  {
			  tempValue = "0" + tempValue;
			  }
			  else if (tempLength == 1)
			  {
			  tempValue = "00" + tempValue;
			  }
			  else if (tempLength == 0)
			  {
			  tempValue = "000" + tempValue;
			  }
			}
				
			// Split digits.
			for  (int i = 0; i < pauseValueColor.Length; i++)
			{
			  pauseValueColor [i] = int.Parse (tempValue [pauseValueColor.Length-1-i].ToString());
			}
			
			// Adjust.
			for (int i = 0; i < pauseDigitColor.Length; i++)
			{
				pauseDigitColor [i].transform.eulerAngles = new Vector3 (pauseValueColor [i]*36-90,0,-180);
			}
			
			// Score - Type.
		  tempValue = SG.oldChainTypePoints.ToString ();
		  tempLength = tempValue.Length;
			
			// Zero assist.
			if (tempLength < 3)
			{
			  if (tempLength == 2)
			  {
			  tempValue = "0" + tempValue;
			  }
			  else if (tempLength == 1)
			  {
			  tempValue = "00" + tempValue;
			  }
			  else if (tempLength == 0)
			  {
			  tempValue = "000" + tempValue;
			  }
			}
				
			// Split digits.
			for  (int i = 0; i < pauseValueType.Length; i++)
			{
			  pauseValueType [i] = int.Parse (tempValue [pauseValueType.Length-1-i].ToString());
			}
			
			// Adjust.
			for (int i = 0; i < pauseDigitType.Length; i++)
			{
				pauseDigitType [i].transform.eulerAngles = new Vector3 (pauseValueType [i]*36-90,0,-180);
			}
	}


	
}
