/*
 * Runs the on-screen controls over the camera view. While Found is true, it offers buttons to
 * scale the object named by LastFound, swap its textures, play its animation and capture the
 * screen. A capture sets cameraoff and starts a coroutine that reads the screen after rendering,
 * writes a numbered PNG to destDirectory and asks the media scanner to index it. It then switches
 * to a preview with a share button. Start has to run before any capture, because it picks
 * destDirectory and GetFileName seeds the next file number from the pictures already there.
 */
using UnityEngine;
using System.IO;
using System.Collections;

public class MainController : MonoBehaviour {
	
	public GUISkin mySkin;
	public Texture2D picBackground;
	/// <summary>
	/// Six swatch sets. OnGUI picks one per model and side and shows its first four entries, so
	/// each set that gets picked needs at least four textures.
	/// </summary>
	public Texture2D[] textures0;
	public Texture2D[] textures1;
	public Texture2D[] textures2;
	public Texture2D[] textures3;
	public Texture2D[] textures4;
	public Texture2D[] textures5;
	
	/// <summary>
	/// True while the last capture is shown; OnGUI then draws the preview and share button instead
	/// of the camera controls.
	/// </summary>
	private bool share = false;
	/// <summary>
	/// Button edge in pixels, one sixth of the shorter screen side, set once in Awake.
	/// </summary>
	private float size;
	private string screenShotName = "Picture";
	/// <summary>
	/// Kept as text and parsed on each capture. File names sort in number order only while the
	/// numbers keep the same length, and GetFileName relies on that order.
	/// </summary>
	private string screenShotNumber = "100000";
	private string screenShotExt = ".png";
	
	private string destDirectoryName = "/Pictures/" + Application.loadedLevelName;
	private string destDirectory;
	/// <summary>
	/// Name the next capture is saved under; GetFileName seeds it and TakeScreenshot advances it.
	/// </summary>
	private string lastFileName = string.Empty;
	/// <summary>
	/// Name of the capture last written, read by SharePicture.
	/// </summary>
	private string shareFileName = string.Empty;
	
	/// <summary>
	/// Last captured frame, drawn in the preview and replaced on each capture.
	/// </summary>
	private Texture2D texture;
	
	/// <summary>
	/// Set when a capture starts and cleared once its file is written; meanwhile the camera
	/// controls and the Quit button are not drawn.
	/// </summary>
	private bool cameraoff = false;
	private bool found = false;
	private string lastFound = string.Empty;
	/// <summary>
	/// True while the swatch picker is open; changeColorOfSide and textureSet then say which
	/// TextureSwap group and which swatches it uses.
	/// </summary>
	private bool changeColor = false;
	private int changeColorOfSide;
	private Texture2D[] textureSet;
	private bool buttonPressed = false;
	
	/// <summary>
	/// Nothing in this class sets it; OnGUI shows the object controls only while it is true.
	/// </summary>
	public bool Found
	{
		get { return found; }
		set { found = value; }
	}
	
	/// <summary>
	/// Has to match a scene object's exact name, because the scale, animation and swatch buttons
	/// look the object up with GameObject.Find; the switch in OnGUI also picks its buttons by this
	/// value.
	/// </summary>
	public string LastFound
	{
		get { return lastFound; }
		set { lastFound = value; }
	}
	
	/// <summary>
	/// OnGUI sets the flag on a handled press and clears it at the end of every pass, so outside
	/// OnGUI it reads false unless set through this setter.
	/// </summary>
	public bool ButtonPressed
	{
		get { return buttonPressed; }
		set { buttonPressed = value; }
	}
	
	
	void Awake()
	{
		Screen.orientation = ScreenOrientation.AutoRotation;
		
		// Screen sizes are ints, so the division truncates: a 1080-pixel short side gives 180, and
		// a 1000-pixel one gives 166.
		if (Screen.width > Screen.height)
		{
			size = Screen.height / 6;
		}
		else
		{
			size = Screen.width / 6;
		}
	}
	
	
	void Start()
	{
		// Continuous focus lasts until the first touch, when Update switches to triggered
		// autofocus.
		CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
		
		
		try
		{
			AndroidJavaClass jcEnvironment = new AndroidJavaClass("android.os.Environment");
			AndroidJavaObject joStorageDirectory = jcEnvironment.CallStatic<AndroidJavaObject>("getExternalStorageDirectory");
			string storagePath = joStorageDirectory.Call<string>("getAbsolutePath");
			
			// An empty path falls back to the private data path, with no Pictures subfolder under
			// it.
			if(storagePath != string.Empty)
			{
				destDirectory = storagePath + destDirectoryName;
			}
			else
			{
				destDirectory = Application.persistentDataPath;
			}
		}
		catch (System.Exception e)
		{
			// If the Java call throws, pictures go to the app's private data path too.
			System.IO.File.AppendAllText(Application.persistentDataPath + "/error.txt", e.Message);
			destDirectory = Application.persistentDataPath;
		}
		
		
		// Runs after destDirectory is set, because it lists or creates that directory.
		GetFileName();
		
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		// Trigger autofocus on touch
		if(Input.touchCount == 1)
		{
			// Runs on every frame that exactly one finger is on the screen; nothing in this class
			// sets continuous focus back.
			CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO);
		}
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Backs out one level per press: picker first, then preview, then quit. The Quit
			// button in OnGUI follows the same order.
			if(changeColor)
			{
				changeColor = false;
			}
			else if(share)
			{
				share = false;
			}
			else
			{
				Application.Quit();
			}
		}
		
	}
	
	
	void OnGUI () 
	{
		GUI.skin = mySkin;
		
		
		// Gap between swatches in the picker, a quarter of a button.
		float sizeSmall = size / 4;
		
		if(!share)
		{
			// While a capture is pending, none of these controls are drawn, so the frame read
			// after rendering shows the view without them.
			if(!cameraoff)
			{
				if (found)
				{
					
					// In landscape, Camera sits centred on the right edge, with Plus and Minus
					// above and below the middle of the left edge; in portrait, all three sit
					// along the bottom.
					if(QCARRuntimeUtilities.IsLandscapeOrientation)
					{
						// Camera button
						if(GUI.Button(new Rect(Screen.width - size, Screen.height / 2 - size / 2, size, size), string.Empty, "Camera"))
						{
							// Set before TakeScreenshot, so the later GUI passes of this frame
							// skip these controls.
							cameraoff = true;
							TakeScreenshot();
							
							buttonPressed = true;
						}
						
						// Enlarge button
						if(GUI.Button(new Rect(0, Screen.height / 2 - size, size, size), string.Empty, "Plus"))
						{
							EnlargeChair(); 
							
							buttonPressed = true;
						}	
						
						// Shrink button                        
						if(GUI.Button(new Rect(0, Screen.height / 2, size, size), string.Empty, "Minus"))
						{
							ShrinkChair(); 
							
							buttonPressed = true;
						}

					}
					else
					{
						// Camera button
						if(GUI.Button(new Rect(Screen.width / 2 - size / 2, Screen.height - size, size, size), string.Empty, "Camera"))
						{
							cameraoff = true;
							TakeScreenshot();
							
							buttonPressed = true;
						}
						
						// Enlarge button						
						if(GUI.Button(new Rect(Screen.width - size * 2 , Screen.height - size, size, size), string.Empty, "Plus"))
						{
							EnlargeChair(); 
							
							buttonPressed = true;
						}						
						
						// Shrink button                        
						if(GUI.Button(new Rect(Screen.width - size, Screen.height - size, size, size), string.Empty, "Minus"))
						{
							ShrinkChair(); 
							
							buttonPressed = true;
						}	
					}
					
					
					
					// With the picker closed, one row of buttons runs leftwards from the top-right
					// corner, one button width apart, chosen by LastFound; a name with no case
					// gets none. The side number picks the TextureSwap group: 0 inside, 1
					// laterals, 2 outside.
					if(!changeColor)
					{
						switch(lastFound)
						{
						case "es700":
							// Color button
							if(GUI.Button(new Rect(Screen.width - size, 0, size, size), string.Empty, "Interior"))
							{
								changeColorOfSide = 0;
								textureSet = textures3;
								changeColor = true;
								
								buttonPressed = true;
							}
							if(GUI.Button(new Rect(Screen.width - 2 * size, 0, size, size), string.Empty, "Exterior"))
							{
								changeColorOfSide = 2;
								textureSet = textures0;
								changeColor = true;
								
								buttonPressed = true;
							}
							if(GUI.Button(new Rect(Screen.width - 3 * size, 0, size, size), string.Empty, "Lados"))
							{
								changeColorOfSide = 1;
								textureSet = textures0;
								changeColor = true;

								buttonPressed = true;
							}
							
							if(GUI.Button(new Rect(Screen.width - 4 * size, 0, size, size), string.Empty, "Anim"))
							{
								GameObject objectUsed = GameObject.Find(lastFound);
								// Plays the default clip of the first Animation found on the
								// object or its children; this and the other Anim buttons leave
								// buttonPressed unset.
								objectUsed.GetComponentInChildren<Animation>().Play(AnimationPlayMode.Stop);
							}
							break;
							
						case "montreal":
						case "argentina":
						case "bogart":
						case "micrapc":
							// Color button
							if(GUI.Button(new Rect(Screen.width - size, 0, size, size), string.Empty, "Asiento"))
							{
								changeColorOfSide = 0;
								textureSet = textures2;
								changeColor = true;
								
								buttonPressed = true;
							}
							if (lastFound != "montreal") //No existe esa anim en montreal
							{
								if(GUI.Button(new Rect(Screen.width - 2 * size, 0, size, size), string.Empty, "Anim"))
								{
									GameObject objectUsed = GameObject.Find(lastFound);
									objectUsed.GetComponentInChildren<Animation>().Play(AnimationPlayMode.Stop);
								}
							}
							break;
						
						case "roma":
						case "prince":
							// Color button
							if(GUI.Button(new Rect(Screen.width - size, 0, size, size), string.Empty, "Asiento"))
							{
								changeColorOfSide = 0;
								textureSet = textures1;
								changeColor = true;
								
								buttonPressed = true;
							}
							// The && short-circuits, so roma draws no Anim button at all.
							if(lastFound == "prince" && GUI.Button(new Rect(Screen.width - 2 * size, 0, size, size), string.Empty, "Anim"))
							{
								GameObject objectUsed = GameObject.Find(lastFound);
								objectUsed.GetComponentInChildren<Animation>().Play(AnimationPlayMode.Stop);
							}
							break;
						case "fresh":
						case "es500":
							// Color button
							if (GUI.Button (new Rect (Screen.width - size, 0, size, size), string.Empty, "Asiento")) {
								changeColorOfSide = 0;
								textureSet = textures0;
								changeColor = true;
					
								buttonPressed = true;
							}
							if (GUI.Button (new Rect (Screen.width - 2 * size, 0, size, size), string.Empty, "Lados")) {
								changeColorOfSide = 1;
								textureSet = textures0;
								changeColor = true;	
								
								buttonPressed = true;
							}
							if (GUI.Button (new Rect (Screen.width - 3 * size, 0, size, size), string.Empty, "Anim")) {
								GameObject objectUsed = GameObject.Find (lastFound);
								objectUsed.GetComponentInChildren<Animation> ().Play (AnimationPlayMode.Stop);
							}
							break;
						case "micratek":
							// Color buttons
							if(GUI.Button(new Rect(Screen.width - size, 0, size, size), string.Empty, "Interior"))
							{
								changeColorOfSide = 0;
								textureSet = textures3;
								changeColor = true;
								
								buttonPressed = true;
							}
							if(GUI.Button(new Rect(Screen.width - 2 * size, 0, size, size), string.Empty, "Exterior"))
							{
								changeColorOfSide = 1;
								textureSet = textures0;
								changeColor = true;
								
								buttonPressed = true;
							}
							if(GUI.Button(new Rect(Screen.width - 3 * size, 0, size, size), string.Empty, "Anim"))
							{
								GameObject objectUsed = GameObject.Find(lastFound);
								objectUsed.GetComponentInChildren<Animation>().Play(AnimationPlayMode.Stop);
							}
							break;
						case "bristol":
							// Color buttons
							if(GUI.Button(new Rect(Screen.width - size, 0, size, size), string.Empty, "Asiento"))
							{
								changeColorOfSide = 0;
								textureSet = textures2;
								changeColor = true;
								
								buttonPressed = true;
							}
							if(GUI.Button(new Rect(Screen.width - 2 * size, 0, size, size), string.Empty, "Lados"))
							{
								changeColorOfSide = 1;
								textureSet = textures4;
								changeColor = true;
								
								buttonPressed = true;
							}
							if(GUI.Button(new Rect(Screen.width - 3 * size, 0, size, size), string.Empty, "Anim"))
							{
								GameObject objectUsed = GameObject.Find(lastFound);
								objectUsed.GetComponentInChildren<Animation>().Play(AnimationPlayMode.Stop);
							}
							break;
						case "mozart":
							// Color buttons
							if(GUI.Button(new Rect(Screen.width - size, 0, size, size), string.Empty, "Asiento"))
							{
								changeColorOfSide = 0;
								textureSet = textures5;
								changeColor = true;
								
								buttonPressed = true;
							}
							if(GUI.Button(new Rect(Screen.width - 2 * size, 0, size, size), string.Empty, "Lados"))
							{
								changeColorOfSide = 1;
								textureSet = textures4;
								changeColor = true;
								
								buttonPressed = true;
							}
							if(GUI.Button(new Rect(Screen.width - 3 * size, 0, size, size), string.Empty, "Anim"))
							{
								GameObject objectUsed = GameObject.Find(lastFound);
								objectUsed.GetComponentInChildren<Animation>().Play(AnimationPlayMode.Stop);
							}
							break;
						}														
					}
					else
					{
						// With the picker open, four swatch buttons show textureSet[0] to [3] from
						// right to left. Each is three quarters of a button wide, with a
						// quarter-button gap and an eighth-button margin. With size 180, swatches
						// are 135 wide with a gap of 45 and a margin of 22.5, so the first starts
						// at Screen.width - 157.5 and the second at Screen.width - 337.5.
						float sizeOption = size * 3/4;
						
						if(GUI.Button(new Rect(Screen.width - sizeOption - size / 8, size / 8, sizeOption, sizeOption), textureSet[0]))
						{
							GameObject objectUsed = GameObject.Find(lastFound);
							// Applies the picked swatch to the chosen group of the object and
							// closes the picker.
							objectUsed.GetComponent<TextureSwap>().ChangeTexture(changeColorOfSide, textureSet[0]);
							
							changeColor = false;
							
							buttonPressed = true;
						}
						if(GUI.Button(new Rect(Screen.width - 2 * sizeOption - sizeSmall - size / 8, size / 8, sizeOption, sizeOption), textureSet[1]))
						{
							GameObject objectUsed = GameObject.Find(lastFound);
							objectUsed.GetComponent<TextureSwap>().ChangeTexture(changeColorOfSide, textureSet[1]);
							
							changeColor = false;
							
							buttonPressed = true;
						}
						if(GUI.Button(new Rect(Screen.width - 3 * sizeOption - 2 * sizeSmall - size / 8, size / 8, sizeOption, sizeOption), textureSet[2]))
						{
							GameObject objectUsed = GameObject.Find(lastFound);
							objectUsed.GetComponent<TextureSwap>().ChangeTexture(changeColorOfSide, textureSet[2]);
							
							changeColor = false;
							
							buttonPressed = true;
						}
						if(GUI.Button(new Rect(Screen.width - 4 * sizeOption - 3 * sizeSmall - size / 8, size / 8, sizeOption, sizeOption), textureSet[3]))
						{
							GameObject objectUsed = GameObject.Find(lastFound);
							objectUsed.GetComponent<TextureSwap>().ChangeTexture(changeColorOfSide, textureSet[3]);
							
							changeColor = false;
							
							buttonPressed = true;
						}
					}
					
				}
				
			}		
		}
		else
		{
			// Background, picture taken
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), picBackground);
			
			// Fits the capture inside the screen and keeps its aspect. A wide picture spans the
			// width less one button per side and is centred vertically; a tall one spans the full
			// height and is centred horizontally. Example: a 1920 by 1080 screen and capture with
			// size 180 give width 1560, height 877.5 and top 101.25.
			if(QCARRuntimeUtilities.IsLandscapeOrientation)
			{
				if (texture.width > texture.height)
					GUI.DrawTexture(new Rect(size, Screen.height / 2 - (Screen.width - 2*size) * texture.height / texture.width / 2, Screen.width - 2*size, (Screen.width - 2*size) * texture.height / texture.width), texture);
				else
					GUI.DrawTexture(new Rect(Screen.width / 2 - Screen.height * texture.width / texture.height / 2, 0, Screen.height * texture.width / texture.height, Screen.height), texture);
				
				// Share button
				if(GUI.Button(new Rect(Screen.width - size, 0, size, size), string.Empty, "Share"))
				{
					SharePicture();
					
					buttonPressed = true;
				}
			}
			else
			{
				// Portrait mirrors this: a wide picture takes the full width, and a tall one the
				// height less one button at top and bottom. The wide case computes in ints, so its
				// height truncates.
				if (texture.width > texture.height)
					GUI.DrawTexture(new Rect(0, Screen.height / 2 - Screen.width * texture.height / texture.width / 2, Screen.width, Screen.width * texture.height / texture.width), texture);
				else
					GUI.DrawTexture(new Rect(Screen.width / 2 - (Screen.height - 2*size) * texture.width / texture.height / 2, size, (Screen.height - 2*size) * texture.width / texture.height, Screen.height - 2*size), texture);
				
				// Share button
				if(GUI.Button(new Rect(Screen.width - size, 0, size, size), string.Empty, "Share"))
				{
					SharePicture();
					
					buttonPressed = true;
				}
				
			}
			
		}
		
		
		// No Quit button while a capture is pending.
		if(!cameraoff)
		{
			// Quit button
			if(GUI.Button(new Rect(0, Screen.height - size, size, size), string.Empty, "Quit"))
			{
				if(changeColor)
				{
					changeColor = false;
				}
				else if(share)
				{
					share = false;
				}
				else
				{
					Application.Quit();
				}
					
				buttonPressed = true;
			}
		}
		
		// Logo button
		if(GUI.Button(new Rect(0, 0, size * 2, size), string.Empty, "Logo"))
		{
			Application.OpenURL("http://www.melritec.example/");
			
			buttonPressed = true;
		}
		
		// Clears the flag at the end of every pass, whatever was pressed.
		buttonPressed = false;
	}
	
	
	
	/// <summary>
	/// Each press scales the found object by 5 percent on all axes. ShrinkChair divides by the same
	/// factor, so one press of each restores the scale up to float rounding.
	/// </summary>
	private void EnlargeChair() 
	{
		Vector3 scale = GameObject.Find(lastFound).transform.localScale;   
		GameObject.Find(lastFound).transform.localScale = new Vector3(scale.x*1.05f, scale.y*1.05f, scale.z*1.05f);  
	}
	
	private void ShrinkChair() 
	{
		Vector3 scale = GameObject.Find(lastFound).transform.localScale; 
		GameObject.Find(lastFound).transform.localScale = new Vector3(scale.x/1.05f, scale.y/1.05f, scale.z/1.05f);    
	}
	
	private void TakeScreenshot () 
	{
		// Encode under the last file name, then get the next; the coroutine runs after this
		// returns, so it must take the name as an argument, not read lastFileName.
		StartCoroutine(ScreenshotEncode(lastFileName));
		
		// Example: 100000 becomes 100001, so the next capture goes to Picture100001.png.
		int index = int.Parse(screenShotNumber);
		index++;
		screenShotNumber = index.ToString();
		lastFileName = screenShotName + screenShotNumber + screenShotExt;
	}
	
	private void GetFileName()
	{
		// A missing directory is created, and numbering starts at the default 100000.
		if(System.IO.Directory.Exists(destDirectory))
		{
			// Search number of last file, among the pictures alone
			string[] files = System.IO.Directory.GetFiles(destDirectory, screenShotName + "*" + screenShotExt);
			// GetFiles does not sort; sorted, the last name holds the highest number.
			System.Array.Sort(files);
			
			if (files.Length > 0)
			{
				try
				{
					// Takes the last name in sorted order and assumes it is named
					// Picture<number>.png; any other name throws and keeps the default number.
					string lastFile = files[files.Length - 1];
					// Cuts after the last slash; if there is none, LastIndexOf gives -1 and the
					// name starts at 0.
					int nameStart = lastFile.LastIndexOf("/") + 1;
					
					// Skips the prefix and drops the extension: for .../Picture100004.png this
					// gives 100004, so the next capture is numbered 100005.
					string lastIndex = lastFile.Substring(nameStart + screenShotName.Length, lastFile.Length - nameStart - (screenShotName.Length + screenShotExt.Length));
					
					int lastInt = int.Parse(lastIndex);
					lastInt++;
					screenShotNumber = lastInt.ToString();
				}
				catch (System.Exception e)
				{
					System.IO.File.AppendAllText(Application.persistentDataPath + "/error.txt", e.Message);
				}
			}
		}
		else
		{
			System.IO.Directory.CreateDirectory(destDirectory);
		}
		
		// Runs on every path, so lastFileName is set even when the listing or the parse fails.
		lastFileName = screenShotName + screenShotNumber + screenShotExt;
	}
	
	private IEnumerator ScreenshotEncode(string fileName)
	{
		// Zero, so the whole screen is read in either orientation.
		int barHeight = 0;
		
		// wait for graphics to render
		yield return new WaitForEndOfFrame();
		
		// put buffer into texture
		if(texture != null)
		{
			// The last shot's pixels are engine memory, freed only when it is destroyed.
			Destroy(texture);
			texture = null;
		}
		
		if(QCARRuntimeUtilities.IsLandscapeOrientation)
		{
			// The texture follows the current screen size, so a rotation between captures changes
			// its shape.
			texture = new Texture2D(Screen.width - barHeight, Screen.height, TextureFormat.RGB24, false);
			
			// ReadPixels copies from the frame just rendered, which is why the coroutine first
			// waits for the end of the frame; Apply then uploads the pixels.
			texture.ReadPixels(new Rect(0, 0, Screen.width - barHeight, Screen.height), 0, 0);
		}
		else
		{
			texture = new Texture2D(Screen.width, Screen.height - barHeight, TextureFormat.RGB24, false);
			
			texture.ReadPixels(new Rect(0, barHeight, Screen.width, Screen.height - barHeight), 0, 0);
		}
		
		texture.Apply();
		
		// wait for graphics to render
		yield return 0;
		
		// encode the texture into PNG
		byte[] bytes =  texture.EncodeToPNG();
		
		// save to file
		System.IO.File.WriteAllBytes(destDirectory + "/" + fileName, bytes);
		
		// Update gallery
		UpdateGallery(fileName);
		
		// Show photo
		cameraoff = false;
		// Set here rather than at the click, so Share refers only to a file already written;
		// setting share then opens the preview.
		shareFileName = fileName;
		share = true;
	}
	
	private void UpdateGallery(string fileName)
	{
		try
		{
			AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject joActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			
			AndroidJavaClass jcUri = new AndroidJavaClass("android.net.Uri");
			// Sends a scan request with a file URI for the new picture; on failure the message
			// goes to error.txt and the picture stays on disk.
			AndroidJavaObject joUri = jcUri.CallStatic<AndroidJavaObject>("parse", "file://" + destDirectory + "/" + fileName);
			
			AndroidJavaObject joIntent = new AndroidJavaObject("android.content.Intent", "android.intent.action.MEDIA_SCANNER_SCAN_FILE", joUri);
			joActivity.Call("sendBroadcast", joIntent);
		}
		catch (System.Exception e)
		{
			System.IO.File.AppendAllText(Application.persistentDataPath + "/error.txt", e.Message);
		}
	}
	
	private void SharePicture()
	{
		try
		{
			AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject joActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			
			AndroidJavaClass jcUri = new AndroidJavaClass("android.net.Uri");
			// Builds a send intent for a PNG with the file URI as its stream extra, and opens it
			// through a chooser titled "Share how?".
			AndroidJavaObject joIntent = new AndroidJavaObject("android.content.Intent", "android.intent.action.SEND");
			joIntent.Call<AndroidJavaObject>("setType", "image/png");
			joIntent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.STREAM", jcUri.CallStatic<AndroidJavaObject>("parse", "file://" + destDirectory + "/" + shareFileName));
			
			joActivity.Call("startActivity", joIntent.CallStatic<AndroidJavaObject>("createChooser", joIntent, "Share how?"));
		}
		catch (System.Exception e)
		{
			System.IO.File.AppendAllText(Application.persistentDataPath + "/error.txt", e.Message);
		}
	}
}
