// Stand-in for the Unity player's loop: it holds the loaded scene and runs its frames, in Unity's order,
// from the input that the start hands in. It prints the screen whenever a frame draws it differently.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// One draw of a frame's repaint pass: the text or texture name, the GUI style and the place.
	/// </summary>
	public record Draw(string Kind, string Text, string Style, Rect Rect)
	{
		public override string ToString()
		{
			return Kind + " \"" + Text + "\" " + Style + " " + Rect;
		}
	}

	/// <summary>
	/// The player: scenes by name, the loaded scene's objects, the frame's input and what it draws.
	/// </summary>
	public static class Player
	{
		/// <summary>
		/// Builds each scene by name, as the editor's scene files would hold it.
		/// </summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> Objects = new List<GameObject>();
		/// <summary>
		/// What was printed besides the screen.
		/// </summary>
		public static readonly List<string> Printed = new List<string>();
		/// <summary>
		/// The screen: what the last frame's repaint pass drew.
		/// </summary>
		public static List<Draw> Drawn = new List<Draw>();
		public static bool Stopped;
		internal static Vector3? tap;
		internal static bool back;
		internal static string pendingLevel;
		private static Vector3? guiTap;
		private static bool repaint;
		private static readonly List<IEnumerator> nextFrame = new List<IEnumerator>();
		private static readonly List<IEnumerator> endOfFrame = new List<IEnumerator>();

		/// <summary>
		/// True while a coroutine waits for a frame.
		/// </summary>
		public static bool Waiting
		{
			get { return nextFrame.Count + endOfFrame.Count > 0; }
		}

		/// <summary>
		/// Starts afresh on a screen of that size with the first scene loaded.
		/// </summary>
		public static void Boot(int width, int height, string firstScene)
		{
			Screen.width = width;
			Screen.height = height;
			Screen.orientation = ScreenOrientation.AutoRotation;
			Printed.Clear();
			Drawn = new List<Draw>();
			Stopped = false;
			Load(firstScene);
		}

		/// <summary>
		/// One frame, with a tap at that pixel or the back key, in Unity's order.
		/// </summary>
		public static void Frame(Vector3? tapAt, bool backKey)
		{
			tap = guiTap = tapAt;
			back = backKey;
			List<MonoBehaviour> behaviours = Objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			behaviours.ForEach(b => Call(b, "Update"));
			Resume(nextFrame);
			if (tap != null)
			{
				behaviours.ForEach(b => Call(b, "OnGUI"));
			}
			List<Draw> last = Drawn;
			Drawn = new List<Draw>();
			repaint = true;
			behaviours.ForEach(b => Call(b, "OnGUI"));
			repaint = false;
			if (!Drawn.SequenceEqual(last))
			{
				Console.WriteLine("screen:");
				Drawn.ForEach(d => Console.WriteLine("  " + d));
			}
			Resume(endOfFrame);
			if (pendingLevel != null)
			{
				Load(pendingLevel);
			}
		}

		public static void Print(string line)
		{
			Console.WriteLine(line);
			Printed.Add(line);
		}

		/// <summary>
		/// Calls a script's own callback by name, if it has one; what it throws is printed.
		/// </summary>
		internal static void Call(Component target, string method)
		{
			MethodInfo callback = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (callback != null)
			{
				Guard(() => callback.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null));
			}
		}

		/// <summary>
		/// Runs a coroutine to its next yield and queues it for what it waits on.
		/// </summary>
		internal static void Resume(IEnumerator routine)
		{
			Guard(() =>
			{
				if (routine.MoveNext())
				{
					(routine.Current is WaitForEndOfFrame ? endOfFrame : nextFrame).Add(routine);
				}
			});
		}

		/// <summary>
		/// A GUI call: recorded in the repaint pass; in the input pass a button takes the tap inside it.
		/// </summary>
		internal static bool Place(string kind, string text, string style, Rect rect)
		{
			if (repaint)
			{
				Drawn.Add(new Draw(kind, text, style, rect));
				return false;
			}
			Vector3? at = guiTap;
			if (kind != "Button" || at == null || at.Value.x < rect.x || at.Value.y < rect.y || at.Value.x >= rect.x + rect.width || at.Value.y >= rect.y + rect.height)
			{
				return false;
			}
			guiTap = null;
			return true;
		}

		private static void Resume(List<IEnumerator> waiting)
		{
			List<IEnumerator> due = new List<IEnumerator>(waiting);
			waiting.Clear();
			due.ForEach(Resume);
		}

		private static void Load(string name)
		{
			Objects.Clear();
			nextFrame.Clear();
			endOfFrame.Clear();
			pendingLevel = null;
			Application.loadedLevelName = name;
			Print("loaded " + name);
			Scenes[name]();
		}

		/// <summary>
		/// Prints what a script throws, as Unity's console does, and goes on.
		/// </summary>
		private static void Guard(Action callback)
		{
			try
			{
				callback();
			}
			catch (Exception e)
			{
				Print(e.GetType().Name + ": " + e.Message);
			}
		}
	}
}
