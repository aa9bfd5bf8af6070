// Stand-in for the Unity engine (UnityEngine.dll): only the members that the scripts call. Nothing is
// rendered: what a frame's GUI draws is its screen, and what the 3D view would show is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
	/// <summary>
	/// Base of every engine object.
	/// </summary>
	public class Object
	{
		public string name = string.Empty;

		/// <summary>
		/// Frees the object's engine memory; the stand-in holds none beyond the managed object.
		/// </summary>
		public static void Destroy(Object obj)
		{
		}
	}

	/// <summary>
	/// An object of the loaded scene, holding its components.
	/// </summary>
	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Player.Objects.Add(this);
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		/// <summary>
		/// Creates the component and calls its Awake at once, as Unity does.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Player.Call(component, "Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponent<T>() ?? transform.children.Select(child => child.gameObject.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);
		}

		public static GameObject Find(string name)
		{
			return Player.Objects.Find(found => found.name == name);
		}
	}

	/// <summary>
	/// A part of a GameObject.
	/// </summary>
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	/// <summary>
	/// A script: the player calls its Awake, Start, Update and OnGUI.
	/// </summary>
	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Player.Resume(routine);
		}
	}

	/// <summary>
	/// Scale and place in the hierarchy; a new scale is printed.
	/// </summary>
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Vector3 scale = new Vector3(1, 1, 1);

		public Vector3 localScale
		{
			get { return scale; }
			set
			{
				scale = value;
				Player.Print(gameObject.name + " scale " + value);
			}
		}

		public void SetParent(Transform parent)
		{
			parent.children.Add(this);
		}
	}

	/// <summary>
	/// Draws a part with its material.
	/// </summary>
	public class Renderer : Component
	{
		public Material material;
	}

	/// <summary>
	/// A part's look; the texture it shows after a change is printed.
	/// </summary>
	public class Material : Object
	{
		private Texture texture;

		public Texture mainTexture
		{
			get { return texture; }
			set
			{
				texture = value;
				Player.Print(name + " shows " + value.name);
			}
		}
	}

	/// <summary>
	/// A model's animation; playing it is printed.
	/// </summary>
	public class Animation : Component
	{
		public bool Play(AnimationPlayMode mode)
		{
			Player.Print(gameObject.name + " plays");
			return true;
		}
	}

	/// <summary>
	/// An image.
	/// </summary>
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	/// <summary>
	/// An image with RGB pixels, which can be copied from the screen and encoded as PNG.
	/// </summary>
	public class Texture2D : Texture
	{
		/// <summary>
		/// The renderer is not rebuilt: every pixel of the screen is this colour.
		/// </summary>
		private static readonly byte[] screenColour = { 128, 128, 128 };
		private readonly byte[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		/// <summary>
		/// Copies that part of the screen into the texture at (destX, destY).
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < Math.Min(source.height, Screen.height - source.y) && destY + y < height; y++)
			{
				for (int x = 0; x < Math.Min(source.width, Screen.width - source.x) && destX + x < width; x++)
				{
					screenColour.CopyTo(pixels, ((destY + y) * width + destX + x) * 3);
				}
			}
		}

		/// <summary>
		/// Uploads the pixels to the graphics card; there is none here.
		/// </summary>
		public void Apply()
		{
		}

		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream();
			new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlue, png);
			return png.ToArray();
		}
	}

	/// <summary>
	/// The GUI's styles by name; the stand-in draws none.
	/// </summary>
	public class GUISkin : Object
	{
		private readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		public GUIStyle GetStyle(string styleName)
		{
			if (!styles.TryGetValue(styleName, out GUIStyle style))
			{
				style = styles[styleName] = new GUIStyle();
			}
			return style;
		}
	}

	/// <summary>
	/// How a GUI element's text is drawn.
	/// </summary>
	public class GUIStyle
	{
		public int fontSize;
	}

	/// <summary>
	/// A rectangle in pixels, origin top left.
	/// </summary>
	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString()
		{
			return FormattableString.Invariant($"({x}, {y}, {width}, {height})");
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString()
		{
			return FormattableString.Invariant($"({x}, {y}, {z})");
		}
	}

	/// <summary>
	/// The screen's size and orientation, set by the start.
	/// </summary>
	public static class Screen
	{
		public static int width;
		public static int height;
		private static ScreenOrientation current;

		/// <summary>
		/// A fixed orientation turns the screen to match; AutoRotation keeps it as it is.
		/// </summary>
		public static ScreenOrientation orientation
		{
			get { return current; }
			set
			{
				current = value;
				if (value != ScreenOrientation.AutoRotation && (value == ScreenOrientation.Portrait) == (width > height))
				{
					(width, height) = (height, width);
				}
			}
		}
	}

	/// <summary>
	/// The frame's input: a tap, or Android's back key, which Unity reports as Escape.
	/// </summary>
	public static class Input
	{
		public static int touchCount
		{
			get { return Player.tap == null ? 0 : 1; }
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return key == KeyCode.Escape && Player.back;
		}
	}

	/// <summary>
	/// Levels, quitting, links and the app's folder.
	/// </summary>
	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// The app's own folder: the setting PERSISTENT_DATA_PATH, else a folder in the system's temp.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				return Directory.CreateDirectory(string.IsNullOrEmpty(path) ? Path.Combine(Path.GetTempPath(), "persistentDataPath") : path).FullName;
			}
		}

		public static SystemLanguage systemLanguage
		{
			get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "es" ? SystemLanguage.Spanish : SystemLanguage.English; }
		}

		/// <summary>
		/// Drops the loaded scene and builds that one at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Player.pendingLevel = name;
		}

		public static void Quit()
		{
			Player.Print("quit");
			Player.Stopped = true;
		}

		public static void OpenURL(string url)
		{
			Player.Print("OpenURL " + url);
		}
	}

	/// <summary>
	/// Immediate-mode GUI: a button is true when the frame's tap lies inside it.
	/// </summary>
	public static class GUI
	{
		public static GUISkin skin;

		public static bool Button(Rect position, string text, string style)
		{
			return Player.Place("Button", text, style, position);
		}

		public static bool Button(Rect position, Texture image)
		{
			return Player.Place("Button", image.name, string.Empty, position);
		}

		public static void Label(Rect position, string text, string style)
		{
			Player.Place("Label", text, style, position);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Player.Place("Texture", image.name, string.Empty, position);
		}
	}

	/// <summary>
	/// A coroutine that yields this resumes after the frame is drawn.
	/// </summary>
	public class WaitForEndOfFrame
	{
	}

	public enum ScreenOrientation
	{
		Portrait,
		LandscapeLeft,
		LandscapeRight,
		AutoRotation
	}

	public enum KeyCode
	{
		Escape
	}

	public enum SystemLanguage
	{
		English,
		Spanish
	}

	public enum TextureFormat
	{
		RGB24
	}

	public enum AnimationPlayMode
	{
		Stop
	}
}
