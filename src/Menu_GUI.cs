/*
 * Runs the main menu on the same scaled 1024×768 immediate-mode canvas, with a play button, two
 * link buttons and a sound toggle stored under the shared sound key. Pressing Escape makes every
 * later OnGUI pass draw an exit dialogue in place of the menu; its buttons reload MainMenu, quit,
 * or open a store search. Scene loads use the same click-then-delayed-load coroutine pair as the
 * level screen, with a 2.5 second wait.
 */
using UnityEngine;
using System.Collections;

public class Menu_GUI : MonoBehaviour {
	public Vector3 scale;
	public float originalWidth = 1024; // originalScreenSize.x
	public float originalHeight = 768; // originalScreenSize.y
	public AudioClip btnsound;
	public Texture bg,dialogue;
	public GUIStyle play;
	public GUIStyle rate;
	public GUIStyle more;
	
	public GUIStyle soundon;
	public GUIStyle soundoff;
	public GUIStyle nostyle,yesstyle,moreApps;	
	
	/// <summary>
	/// Set by Escape in Update and never cleared here; once it is true, every pass draws the
	/// dialogue.
	/// </summary>
	private bool exit;
	/// <summary>
	/// Cleared inside the dialogue branch, so the pass that first sees exit still draws the menu,
	/// which the dialogue's second background then covers.
	/// </summary>
	private bool gamegui;
	
	int sound=1;	
	void Awake () {
		// Awake runs before Start, so this request is made before Start calls ShowInterstitial.
		GoogleMobileAdsDemoScript.RequestInterstitial();
		
		exit = false;
		gamegui = true;
	}
	
void Start () {

		GoogleMobileAdsDemoScript.ShowInterstitial();
		// A missing key reads as 0 and becomes 1, so sound starts on; 2 means off.
		if(PlayerPrefs.GetInt("sound")==0)
		{
			PlayerPrefs.SetInt("sound",1);		
		}
	}
	void Update() {
		// On Android the back button also reports as Escape.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			exit = true;
		}					
	}
	
	void OnGUI () {
		scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // calculate vert scale
		scale.z = 1;

        var svMat = GUI.matrix; // save current matrix		
        // substitute matrix - only scale is altered from standard
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);		
	
		GUI.DrawTexture(new Rect(0,0,originalWidth,originalHeight),bg);
		if(gamegui){	
		if(GUI.Button(new Rect(originalWidth-363,175,363,77),"",play))
		{
			if(PlayerPrefs.GetInt("sound")==1)
			{
				StartCoroutine(waitforsound());
			}
			Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
			Handheld.StartActivityIndicator();
			StartCoroutine(loadaftersound("Levels"));
		}
		if(GUI.Button(new Rect(originalWidth-363,389,363,77),"",more))
		{
			if(PlayerPrefs.GetInt("sound")==1)
			{	
				audio.PlayOneShot(btnsound);	
			}
			Application.OpenURL("https://www.facebook.com/examplegamestudio");
		}
		if(GUI.Button(new Rect(40,85,78,78),"",rate))
		{
			if(PlayerPrefs.GetInt("sound")==1)
			{	
				audio.PlayOneShot(btnsound);	
			}
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplegamestudio.SniperDeerHunting");
		}
		
		// Both toggle states use the same rectangle, so for a stored 1 or 2 one style appears: on
		// (1) switches to off (2) silently, and off plays the click before switching back to on.
		if(PlayerPrefs.GetInt("sound")==1){
			if(GUI.Button(new Rect(originalWidth-363,282,363,77),"",soundon))
			{
				PlayerPrefs.SetInt("sound",2);							
				
			}
		}
		
		if(PlayerPrefs.GetInt("sound")==2){
			if(GUI.Button(new Rect(originalWidth-363,282,363,77),"",soundoff))
			{	
				// Played directly without checking the key, since the stored value is still 2 at
				// this point.
				audio.PlayOneShot(btnsound);			
				PlayerPrefs.SetInt("sound",1);				
			}			
		}	
		}
		if(exit){	
		
		gamegui=false;
			GUI.DrawTexture(new Rect(0,0,originalWidth,originalHeight),bg);
			GUI.DrawTexture(new Rect(originalWidth/2-359,originalHeight/2-210,717,358),dialogue);		
		   
			if(GUI.Button(new Rect(650,originalHeight/2+49,194,64),"",nostyle))		
			{
				if(PlayerPrefs.GetInt("sound")==1)
				{
					StartCoroutine(waitforsound());
				}
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
				StartCoroutine(loadaftersound("MainMenu"));
			}
						
			if(GUI.Button(new Rect(175,originalHeight/2+49,194,64),"",yesstyle))		
			{				
				// Application.Quit is ignored in the editor.
				Application.Quit();
			}
			
			if(GUI.Button(new Rect(415,originalHeight/2+49,194,64),"",moreApps))
			{
				if(PlayerPrefs.GetInt("sound")==1)
				{
					StartCoroutine(waitforsound());
				}
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
				// This opens the store search; the spinner started above stops when the game comes back.
				Application.OpenURL("https://play.google.com/store/search?q=examplegamestudio");
			}
			
			
		}		
		GUI.matrix = svMat; // restore matrix before returning
	}	

	IEnumerator waitforsound()
	{	
		audio.PlayOneShot(btnsound);	
		yield return new WaitForSeconds(2.5f);
	}

	/// <summary>
	/// Same as in LevelSelect but after 2.5 seconds, the wait of waitforsound.
	/// </summary>
	IEnumerator loadaftersound(string level)
	{
		if(PlayerPrefs.GetInt("sound")==1)
		{
			yield return new WaitForSeconds(2.5f);
		}
		Application.LoadLevel(level);
	}

	/// <summary>
	/// Coming back to the game, as from the store search of More apps, stops the spinner that was
	/// started for it.
	/// </summary>
	void OnApplicationPause(bool paused)
	{
		if(!paused)
		{
			Handheld.StopActivityIndicator();
		}
	}
}
