// Stand-in for Unity's bridge to Android's Java classes, for the calls that the scripts make and no others:
// external storage (the setting EXTERNAL_STORAGE), the activity, URIs and intents. What the activity is
// asked to send or start is printed. Any other method throws, as a missing Java method does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// A Java object: a file, a URI, an intent or the activity.
	/// </summary>
	public class AndroidJavaObject
	{
		private readonly string className;
		private readonly List<string> parts = new List<string>();

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			if (className == "android.content.Intent")
			{
				// new Intent(action) or new Intent(action, uri)
				parts.Add("act=" + args[0]);
				parts.AddRange(args.Skip(1).Select(uri => "dat=" + uri));
			}
			else
			{
				parts.AddRange(args.Select(arg => arg.ToString()));
			}
		}

		public T Call<T>(string method, params object[] args)
		{
			return (T)Invoke(method, args);
		}

		public void Call(string method, params object[] args)
		{
			Invoke(method, args);
		}

		public T CallStatic<T>(string method, params object[] args)
		{
			return (T)Invoke(method, args);
		}

		public T GetStatic<T>(string field)
		{
			return (T)Invoke(field, null);
		}

		public override string ToString()
		{
			return className == "android.content.Intent" ? "Intent { " + string.Join(" ", parts) + " }" : parts[0];
		}

		private object Invoke(string method, object[] args)
		{
			switch (className + "." + method)
			{
			case "android.os.Environment.getExternalStorageDirectory":
				// EXTERNAL_STORAGE is Android's own name for that path; empty when unset.
				return new AndroidJavaObject("java.io.File", Environment.GetEnvironmentVariable("EXTERNAL_STORAGE") ?? string.Empty);
			case "java.io.File.getAbsolutePath":
				return parts[0];
			case "com.unity3d.player.UnityPlayer.currentActivity":
				return new AndroidJavaObject("android.app.Activity");
			case "android.app.Activity.sendBroadcast":
			case "android.app.Activity.startActivity":
				Player.Print(method + " " + args[0]);
				return null;
			case "android.net.Uri.parse":
				return new AndroidJavaObject("android.net.Uri", args[0]);
			case "android.content.Intent.setType":
				parts.Add("typ=" + args[0]);
				return this;
			case "android.content.Intent.putExtra":
				parts.Add(args[0] + "=" + args[1]);
				return this;
			case "android.content.Intent.createChooser":
				AndroidJavaObject chooser = new AndroidJavaObject("android.content.Intent", "android.intent.action.CHOOSER");
				chooser.Invoke("putExtra", new[] { "android.intent.extra.INTENT", args[0] });
				return chooser.Invoke("putExtra", new[] { "android.intent.extra.TITLE", args[1] });
			default:
				throw new Exception("java.lang.NoSuchMethodError: " + className + "." + method);
			}
		}
	}

	/// <summary>
	/// A Java class, for its static methods and fields.
	/// </summary>
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
