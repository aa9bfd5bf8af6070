/*
 * Shows a full-screen splash with a Start button that loads the next scene, with texts in Spanish
 * or English to match the system language. Escape quits, and once Start is pressed a loading label
 * appears to the right of the button.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour 
{
	public GUISkin mySkin;
	public Texture2D splashBackground;
	
	private float size;
	private int fontSize;
	private string start;
	private string loading;
	private bool changeScene = false;
	private bool expired = false;
	
	void Awake()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		
		if (Screen.width > Screen.height)
		{
			size = Screen.height / 6;
		}
		else
		{
			size = Screen.width / 6;
		}
		
		// Half the button height, for example 90 for a 180-pixel button; Start writes it into the
		// skin's Start and Loading styles.
		fontSize = (int)(size / 2);
	}
	
	void Start()
	{
		if(Application.systemLanguage == SystemLanguage.Spanish)
		{
			start = "<b>EMPEZAR</b>";
			loading = "<b><i>CARGANDO... espere unos segundos</i></b>";
		}
		else
		{
			start = "<b>START</b>";
			loading = "<b><i>LOADING... wait a few seconds</i></b>";
		}
		
		mySkin.GetStyle("Start").fontSize = fontSize;
		mySkin.GetStyle("Loading").fontSize = fontSize;
	}

	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		
	}
	
	void OnGUI () 
	{
		GUI.skin = mySkin;
		
		// Background
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), splashBackground);
		
		// Start Button
		if(GUI.Button(new Rect(Screen.width / 2 - 1.25f * size, Screen.height - 1.2f * size, 2.5f * size, size), start, "Start"))
		{
			changeScene = true;
			Application.LoadLevel("MelritecAR");
		}
		
		if(changeScene)
		{
			GUI.Label(new Rect(Screen.width / 2 + 1.3f * size, Screen.height - 1.2f * size, Screen.width / 2 - 1.3f * size, size), loading, "Loading");
		}		
	}

}
