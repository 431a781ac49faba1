/*
 * Draws a level selection screen with Unity's immediate-mode GUI on a 1024×768 virtual canvas that
 * is scaled to the real screen. Awake reads the saved progress count once. Each OnGUI pass then
 * compares that count with fixed thresholds and draws each of twelve level slots either as a
 * playable button with its saved star rating or as a locked button that does nothing. Clicking a
 * level or the back button plays the click sound when the saved sound setting is 1, shows the
 * platform spinner, and starts a coroutine that loads the chosen scene after the sound's delay.
 */
using UnityEngine;
using System.Collections;

public class LevelSelect : MonoBehaviour {

	/// <summary>
	/// Per-axis factor from the 1024×768 canvas to the real screen; it is rewritten at the top of
	/// every OnGUI pass, so values set in the inspector are overwritten.
	/// </summary>
	public Vector3 scale;
	/// <summary>
	/// Width of the virtual canvas that all rectangles below use; changing it moves the title's
	/// centre but not the fixed x positions of the slots.
	/// </summary>
	public float originalWidth = 1024; // originalScreenSize.x
	/// <summary>
	/// Height of the virtual canvas; the second and third rows and their stars are placed relative
	/// to it, while the first row stays at a fixed 175.
	/// </summary>
	public float originalHeight = 768; // originalScreenSize.y
	/// <summary>
	/// Progress threshold read once in Awake; slot N (2 to 12) unlocks when this is at least N+1,
	/// so the stored value must run one ahead of the highest open level.
	/// </summary>
	int levelplayed;
	public AudioClip btnsound;
	public Texture bg,star1,star2,star3,star0;

	public GUIStyle backbtn;
	public GUIStyle level1;
	public GUIStyle level2;
	public GUIStyle level3;
	public GUIStyle level4;
	public GUIStyle level5;
	public GUIStyle level6;
	public GUIStyle level7;
	public GUIStyle level8;
	public GUIStyle level9;
	public GUIStyle level10;
	public GUIStyle level11;
	public GUIStyle level12;
	public GUIStyle locked;
	public GUIStyle levelstyle;
	// Use this for initialization
	void Awake () {		
		// GetInt returns 0 for a missing key, so a fresh install takes the branch below. Example:
		// a stored 5 opens levels 2, 3 and 4 (thresholds 3, 4, 5) and leaves level 5, which needs
		// 6, locked.
		levelplayed = PlayerPrefs.GetInt("PlayedLevels");		
		if(levelplayed==0)
		{
			// 2 is one below the first threshold, so a new player sees only level 1 open; level 1
			// is drawn unlocked whatever this value is.
			levelplayed = 2;
		}
	}
	
	void OnGUI () {
		// Screen.width is an int divided by a float, so the result is fractional: a 1280×720
		// screen gives 1.25 by 0.9375, which stretches the layout unevenly rather than
		// letterboxing it.
		scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // calculate vert scale
		scale.z = 1;

        // GUI.matrix is shared by every OnGUI in the scene, so the original is kept here and put
        // back at the end of the pass.
        var svMat = GUI.matrix; // save current matrix		
        // substitute matrix - only scale is altered from standard
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);		
		
		// The background is drawn first so that the buttons and stars painted afterwards appear
		// over it.
		GUI.DrawTexture(new Rect(0,0,originalWidth,originalHeight),bg);
		// Half the canvas width minus half the 400-unit label width centres the title:
		// (1024/2)-200 = 312.
		GUI.Label(new Rect((originalWidth/2)-200,45,400,150),"SELECT LEVEL",levelstyle);
		// GUI.Button returns true only in the pass that handles the click, so these steps run once
		// per click and not every frame; level 1 has no progress check.
		if(GUI.Button(new Rect(131,175,140,140),"",level1))
		{			
			if(PlayerPrefs.GetInt("sound")==1)
			{
				// Plays the click; the scene load is delayed separately by loadaftersound, which
				// checks the same sound key.
				StartCoroutine(waitforsound());
			}
			// Large-style spinner shown while the delayed load is pending; nothing in this class
			// stops it before the new scene replaces this one.
			Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
			Handheld.StartActivityIndicator();
			StartCoroutine(loadaftersound("Level1"));
		}		
		// A stored 1, 2 or 3 picks the matching star strip; 0 or a missing key draws the empty
		// strip. The strip sits 9 units in from the 140-wide button ((140-122)/2) and over its
		// lower part (270 lies between 175 and 315).
		if(PlayerPrefs.GetInt("Level1")>0)
		{
			if(PlayerPrefs.GetInt("Level1")==3){
				GUI.DrawTexture(new Rect(140,270,122,37),star3);
			}
			if(PlayerPrefs.GetInt("Level1")==2){
				GUI.DrawTexture(new Rect(140,270,122,37),star2);
			}
			if(PlayerPrefs.GetInt("Level1")==1){
				GUI.DrawTexture(new Rect(140,270,122,37),star1);
			}
		}else{
			GUI.DrawTexture(new Rect(140,270,122,37),star0);
		}


		// Slots 2 to 12 repeat this pattern with thresholds 3 to 13; only the threshold, style,
		// scene name and rectangle change.
		if(levelplayed>=3){
			// Columns sit at 131, 337, 543 and 749, each 206 units apart, and every row repeats
			// them.
			if(GUI.Button(new Rect(337,175,140,140),"",level2))
			{
				if(PlayerPrefs.GetInt("sound")==1)
				{
					StartCoroutine(waitforsound());			
				}
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
				StartCoroutine(loadaftersound("Level2"));
			}		
			
			if(PlayerPrefs.GetInt("Level2")>0){
				if(PlayerPrefs.GetInt("Level2")==3){
					GUI.DrawTexture(new Rect(346,270,122,37),star3);
				}
				if(PlayerPrefs.GetInt("Level2")==2){
					GUI.DrawTexture(new Rect(346,270,122,37),star2);
				}
				if(PlayerPrefs.GetInt("Level2")==1){
					GUI.DrawTexture(new Rect(346,270,122,37),star1);
				}
			}else{
				GUI.DrawTexture(new Rect(346,270,122,37),star0);
			}
		}else{
			// A locked slot keeps a button at the same rectangle with the locked style; the empty
			// body makes a click do nothing.
			if(GUI.Button(new Rect(337,175,140,140),"",locked))		
			{}
		}
		if(levelplayed>=4){
			if(GUI.Button(new Rect(543,175,140,140),"",level3))
			{
				if(PlayerPrefs.GetInt("sound")==1)
				{
					StartCoroutine(waitforsound());
				}
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
				StartCoroutine(loadaftersound("Level3"));
			}
			if(PlayerPrefs.GetInt("Level3")>0){
				if(PlayerPrefs.GetInt("Level3")==3){
					GUI.DrawTexture(new Rect(552,270,122,37),star3);
				}
				if(PlayerPrefs.GetInt("Level3")==2){
					GUI.DrawTexture(new Rect(552,270,122,37),star2);
				}
				if(PlayerPrefs.GetInt("Level3")==1){
					GUI.DrawTexture(new Rect(552,270,122,37),star1);
				}
			}else{
				GUI.DrawTexture(new Rect(552,270,122,37),star0);
			}
		}else{
			if(GUI.Button(new Rect(543,175,140,140),"",locked))		
			{}
		}if(levelplayed>=5){
			if(GUI.Button(new Rect(749,175,140,140),"",level4))
			{
				if(PlayerPrefs.GetInt("sound")==1)
				{
					StartCoroutine(waitforsound());
				}
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
				StartCoroutine(loadaftersound("Level4"));
			}
			if(PlayerPrefs.GetInt("Level4")>0){
				if(PlayerPrefs.GetInt("Level4")==3){
					GUI.DrawTexture(new Rect(758,270,122,37),star3);
				}
				if(PlayerPrefs.GetInt("Level4")==2){
					GUI.DrawTexture(new Rect(758,270,122,37),star2);
				}
				if(PlayerPrefs.GetInt("Level4")==1){
					GUI.DrawTexture(new Rect(758,270,122,37),star1);
				}
			}else{
				GUI.DrawTexture(new Rect(758,270,122,37),star0);
			}
		}else{
			if(GUI.Button(new Rect(749,175,140,140),"",locked))		
			{}
		}
		
		if(levelplayed>=6){
			// Second row: originalHeight/2-43 is 341 on a 768 canvas, and its stars at
			// originalHeight/2+55 = 439 sit 98 units into the button, against 95 in the first row.
			if(GUI.Button(new Rect(131,originalHeight/2-43,140,140),"",level5))
			{
				if(PlayerPrefs.GetInt("sound")==1)
				{
					StartCoroutine(waitforsound());
				}
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
				StartCoroutine(loadaftersound("Level5"));
			}
			if(PlayerPrefs.GetInt("Level5")>0){
				if(PlayerPrefs.GetInt("Level5")==3){
					GUI.DrawTexture(new Rect(140,originalHeight/2+55,122,37),star3);
				}
				if(PlayerPrefs.GetInt("Level5")==2){
					GUI.DrawTexture(new Rect(140,originalHeight/2+55,122,37),star2);
				}
				if(PlayerPrefs.GetInt("Level5")==1){
					GUI.DrawTexture(new Rect(140,originalHeight/2+55,122,37),star1);
				}
			}else{
				GUI.DrawTexture(new Rect(140,originalHeight/2+55,122,37),star0);
			}
		}else{
			if(GUI.Button(new Rect(131,originalHeight/2-43,140,140),"",locked))		
			{}
		}
		
		if(levelplayed>=7){		
			if(GUI.Button(new Rect(337,originalHeight/2-43,140,140),"",level6))
			{
				if(PlayerPrefs.GetInt("sound")==1)
				{
					StartCoroutine(waitforsound());
				}
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
				StartCoroutine(loadaftersound("Level6"));
			}
			if(PlayerPrefs.GetInt("Level6")>0){
				if(PlayerPrefs.GetInt("Level6")==3){
					GUI.DrawTexture(new Rect(346,originalHeight/2+55,122,37),star3);
				}
				if(PlayerPrefs.GetInt("Level6")==2){
					GUI.DrawTexture(new Rect(346,originalHeight/2+55,122,37),star2);
				}
				if(PlayerPrefs.GetInt("Level6")==1){
					GUI.DrawTexture(new Rect(346,originalHeight/2+55,122,37),star1);
				}
			}else{
				GUI.DrawTexture(new Rect(346,originalHeight/2+55,122,37),star0);
			}
		}else{
			if(GUI.Button(new Rect(337,originalHeight/2-43,140,140),"",locked))		
			{}
		}
		
		if(levelplayed>=8){
			if(GUI.Button(new Rect(543,originalHeight/2-43,140,140),"",level7))
			{
				if(PlayerPrefs.GetInt("sound")==1)
				{
					StartCoroutine(waitforsound());
				}
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
				StartCoroutine(loadaftersound("Level7"));
			}
			if(PlayerPrefs.GetInt("Level7")>0){
				if(PlayerPrefs.GetInt("Level7")==3){
					GUI.DrawTexture(new Rect(552,originalHeight/2+55,122,37),star3);
				}
				if(PlayerPrefs.GetInt("Level7")==2){
					GUI.DrawTexture(new Rect(552,originalHeight/2+55,122,37),star2);
				}
				if(PlayerPrefs.GetInt("Level7")==1){
					GUI.DrawTexture(new Rect(552,originalHeight/2+55,122,37),star1);
				}
			}else{
				GUI.DrawTexture(new Rect(552,originalHeight/2+55,122,37),star0);
			}
		}else{
			if(GUI.Button(new Rect(543,originalHeight/2-43,140,140),"",locked))		
			{}
		}
		if(levelplayed>=9){
			if(GUI.Button(new Rect(749,originalHeight/2-43,140,140),"",level8))
			{
				if(PlayerPrefs.GetInt("sound")==1)
				{
					StartCoroutine(waitforsound());
				}
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
				StartCoroutine(loadaftersound("Level8"));
			}
			if(PlayerPrefs.GetInt("Level8")>0){
				if(PlayerPrefs.GetInt("Level8")==3){
					GUI.DrawTexture(new Rect(758,originalHeight/2+55,122,37),star3);
				}
				if(PlayerPrefs.GetInt("Level8")==2){
					GUI.DrawTexture(new Rect(758,originalHeight/2+55,122,37),star2);
				}
				if(PlayerPrefs.GetInt("Level8")==1){
					GUI.DrawTexture(new Rect(758,originalHeight/2+55,122,37),star1);
				}
			}else{
				GUI.DrawTexture(new Rect(758,originalHeight/2+55,122,37),star0);
			}
		}else{
			if(GUI.Button(new Rect(749,originalHeight/2-43,140,140),"",locked))		
			{}
		}
		
		if(levelplayed>=10){
			// Third row: originalHeight/2+124 is 508, and its stars at originalHeight-162 = 606
			// again sit 98 units down; the button ends at 648, inside the 768 canvas.
			if(GUI.Button(new Rect(131,originalHeight/2+124,140,140),"",level9))
			{
				if(PlayerPrefs.GetInt("sound")==1)
				{
					StartCoroutine(waitforsound());
				}
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
				StartCoroutine(loadaftersound("Level9"));
			}
			if(PlayerPrefs.GetInt("Level9")>0){
				if(PlayerPrefs.GetInt("Level9")==3){
					GUI.DrawTexture(new Rect(140,originalHeight-162,122,37),star3);
				}
				if(PlayerPrefs.GetInt("Level9")==2){
					GUI.DrawTexture(new Rect(140,originalHeight-162,122,37),star2);
				}
				if(PlayerPrefs.GetInt("Level9")==1){
					GUI.DrawTexture(new Rect(140,originalHeight-162,122,37),star1);
				}
			}else{
				GUI.DrawTexture(new Rect(140,originalHeight-162,122,37),star0);
			}
		}else{
			if(GUI.Button(new Rect(131,originalHeight/2+124,140,140),"",locked))		
			{}
		}
		if(levelplayed>=11){
			if(GUI.Button(new Rect(337,originalHeight/2+124,140,140),"",level10))
			{
				if(PlayerPrefs.GetInt("sound")==1)
				{
					StartCoroutine(waitforsound());
				}
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
				StartCoroutine(loadaftersound("Level10"));
			}
			
			if(PlayerPrefs.GetInt("Level10")>0){
				if(PlayerPrefs.GetInt("Level10")==3){
					GUI.DrawTexture(new Rect(348,originalHeight-162,122,37),star3);
				}
				if(PlayerPrefs.GetInt("Level10")==2){
					GUI.DrawTexture(new Rect(348,originalHeight-162,122,37),star2);
				}
				if(PlayerPrefs.GetInt("Level10")==1){
					GUI.DrawTexture(new Rect(348,originalHeight-162,122,37),star1);
				}
			}else{
				GUI.DrawTexture(new Rect(348,originalHeight-162,122,37),star0);
			}
		}else{
			if(GUI.Button(new Rect(337,originalHeight/2+124,140,140),"",locked))		
			{}
		}
		if(levelplayed>=12){
			if(GUI.Button(new Rect(543,originalHeight/2+124,140,140),"",level11))
			{
				if(PlayerPrefs.GetInt("sound")==1)
				{
					StartCoroutine(waitforsound());
				}
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
				StartCoroutine(loadaftersound("Level11"));
			}
			if(PlayerPrefs.GetInt("Level11")>0){
				if(PlayerPrefs.GetInt("Level11")==3){
					GUI.DrawTexture(new Rect(552,originalHeight-162,122,37),star3);
				}
				if(PlayerPrefs.GetInt("Level11")==2){
					GUI.DrawTexture(new Rect(552,originalHeight-162,122,37),star2);
				}
				if(PlayerPrefs.GetInt("Level11")==1){
					GUI.DrawTexture(new Rect(552,originalHeight-162,122,37),star1);
				}
			}else{
				GUI.DrawTexture(new Rect(552,originalHeight-162,122,37),star0);
			}
		}else{
			if(GUI.Button(new Rect(543,originalHeight/2+124,140,140),"",locked))		
			{}
		}if(levelplayed>=13){
			if(GUI.Button(new Rect(749,originalHeight/2+124,140,140),"",level12))
			{
				if(PlayerPrefs.GetInt("sound")==1)
				{
					StartCoroutine(waitforsound());
				}
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
				StartCoroutine(loadaftersound("Level12"));
			}
			if(PlayerPrefs.GetInt("Level12")>0){
				if(PlayerPrefs.GetInt("Level12")==3){
					GUI.DrawTexture(new Rect(758,originalHeight-162,122,37),star3);
				}
				if(PlayerPrefs.GetInt("Level12")==2){
					GUI.DrawTexture(new Rect(758,originalHeight-162,122,37),star2);
				}
				if(PlayerPrefs.GetInt("Level12")==1){
					GUI.DrawTexture(new Rect(758,originalHeight-162,122,37),star1);
				}
			}else{
				GUI.DrawTexture(new Rect(758,originalHeight-162,122,37),star0);
			}
		}else{
			if(GUI.Button(new Rect(749,originalHeight/2+124,140,140),"",locked))		
			{}
		}
		
		// The back button uses the same sound, spinner and delayed-load path as the level slots,
		// with the MainMenu scene as its target.
		if(GUI.Button(new Rect(131,100,108,46),"",backbtn))
		{
			if(PlayerPrefs.GetInt("sound")==1)
			{
				StartCoroutine(waitforsound());
			}
			Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
			Handheld.StartActivityIndicator();
			StartCoroutine(loadaftersound("MainMenu"));
		}
		
		GUI.matrix = svMat; // restore matrix before returning
	}
	
	IEnumerator waitforsound()
	{	
		// audio is the AudioSource on this GameObject, so one must be attached for the click to
		// play; PlayOneShot lets overlapping clicks sound together.
		audio.PlayOneShot(btnsound);	
		yield return new WaitForSeconds(2);
	}

	/// <summary>
	/// Requests the scene load once the click has had the same 2 seconds, as the load destroys this
	/// object and cuts the sound off. With sound off it loads at once.
	/// </summary>
	IEnumerator loadaftersound(string level)
	{
		// Any stored value other than 1, including 2 from the menu's toggle or a missing key's 0,
		// skips the wait.
		if(PlayerPrefs.GetInt("sound")==1)
		{
			yield return new WaitForSeconds(2);
		}
		Application.LoadLevel(level);
	}
	
}
