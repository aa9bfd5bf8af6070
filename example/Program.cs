using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start, in the Unity player's part: builds the scenes as the editor's scene files hold them, loads
/// the splash scene and runs a frame for each line of input.
/// </summary>
public static class Program
{
	/// <summary>
	/// The models that MainController names; each has an image target of that name.
	/// </summary>
	private static readonly string[] models = { "es700", "montreal", "argentina", "bogart", "micrapc", "roma", "prince", "fresh", "es500", "micratek", "bristol", "mozart" };
	
	/// <summary>
	/// Argument WIDTHxHEIGHT, the screen (1920x1080 when none); input lines: tap X Y, back, turn,
	/// show NAME, hide, or an empty line.
	/// </summary>
	public static void Main(string[] args)
	{
		Boot(args.Length > 0 ? args[0] : "1920x1080");
		string line;
		while (!Player.Stopped && (line = Console.ReadLine()) != null)
		{
			Step(line);
		}
	}
	
	/// <summary>
	/// Starts the player afresh with the splash scene on a screen of WIDTHxHEIGHT.
	/// </summary>
	public static void Boot(string size)
	{
		string[] sides = size.Split('x');
		Player.Scenes["SplashScreen"] = SplashScene;
		Player.Scenes["MelritecAR"] = ArScene;
		Player.Boot(int.Parse(sides[0]), int.Parse(sides[1]), "SplashScreen");
	}
	
	/// <summary>
	/// One line of input: its frame, then the frames that a waiting coroutine needs.
	/// </summary>
	public static void Step(string line)
	{
		string[] words = line.Split(' ');
		switch (words[0])
		{
		case "show":
			TrackableBehaviour.Track(words[1]);
			break;
		case "hide":
			TrackableBehaviour.Track(null);
			break;
		case "turn":
			// The device turned: only an auto-rotating screen follows it.
			if (Screen.orientation == ScreenOrientation.AutoRotation)
			{
				(Screen.width, Screen.height) = (Screen.height, Screen.width);
			}
			break;
		}
		Vector3? tap = null;
		if (words[0] == "tap")
		{
			tap = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
		}
		Player.Frame(tap, words[0] == "back");
		while (Player.Waiting && !Player.Stopped)
		{
			Player.Frame(null, false);
		}
	}
	
	private static void SplashScene()
	{
		SplashScreen splash = new GameObject("SplashScreen").AddComponent<SplashScreen>();
		splash.mySkin = new GUISkin { name = "mySkin" };
		splash.splashBackground = Blank("splashBackground");
	}
	
	private static void ArScene()
	{
		MainController main = new GameObject("MainController").AddComponent<MainController>();
		main.mySkin = new GUISkin { name = "mySkin" };
		main.picBackground = Blank("picBackground");
		main.textures0 = Blanks("textures0");
		main.textures1 = Blanks("textures1");
		main.textures2 = Blanks("textures2");
		main.textures3 = Blanks("textures3");
		main.textures4 = Blanks("textures4");
		main.textures5 = Blanks("textures5");
		
		foreach (string model in models)
		{
			GameObject target = new GameObject("ImageTarget");
			target.AddComponent<TrackableBehaviour>().TrackableName = model;
			target.AddComponent<TrackableEventHandler>().mainController = main;
			
			GameObject chair = Child(target, model);
			TextureSwap swap = chair.AddComponent<TextureSwap>();
			swap.inside = new[] { Part(chair, model + " inside") };
			swap.laterals = new[] { Part(chair, model + " laterals") };
			swap.outside = new[] { Part(chair, model + " outside") };
			Child(chair, model + " animation").AddComponent<Animation>();
		}
	}
	
	private static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform);
		return child;
	}
	
	private static GameObject Part(GameObject chair, string name)
	{
		GameObject part = Child(chair, name);
		part.AddComponent<Renderer>().material = new Material { name = name };
		return part;
	}
	
	/// <summary>
	/// A blank placeholder texture, named after its field.
	/// </summary>
	private static Texture2D Blank(string name)
	{
		return new Texture2D(1, 1, TextureFormat.RGB24, false) { name = name };
	}
	
	private static Texture2D[] Blanks(string field)
	{
		return Enumerable.Range(0, 4).Select(i => Blank(field + "[" + i + "]")).ToArray();
	}
}
