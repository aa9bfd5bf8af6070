using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-ins are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the start's scenes as a user does, and reads the screen.
/// </summary>
public abstract class PlayerTest
{
	protected string storage;
	protected string persistent;
	
	/// <summary>
	/// The draw with that style or text, or null.
	/// </summary>
	protected static Draw Find(string name)
	{
		return Player.Drawn.FirstOrDefault(d => d.Style == name || d.Text == name);
	}
	
	protected static Vector3 Centre(string name)
	{
		Rect rect = Find(name).Rect;
		return new Vector3((int)(rect.x + rect.width / 2), (int)(rect.y + rect.height / 2), 0);
	}
	
	protected static void Tap(string name)
	{
		Vector3 at = Centre(name);
		Program.Step("tap " + at.x + " " + at.y);
	}
	
	protected static void AssertButton(string style, float x, float y)
	{
		Assert.Equal(new Rect(x, y, 180, 180), Find(style).Rect);
	}
	
	protected static string NewFolder()
	{
		return Directory.CreateTempSubdirectory().FullName;
	}
	
	/// <summary>
	/// The AR scene, reached from the splash screen on a 1920x1080 screen, with its first frame run.
	/// </summary>
	protected void StartAr(string externalStorage = null)
	{
		storage = externalStorage ?? NewFolder();
		persistent = NewFolder();
		Environment.SetEnvironmentVariable("EXTERNAL_STORAGE", storage);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", persistent);
		Program.Boot("1920x1080");
		Program.Step(string.Empty);
		Tap("Start");
		Program.Step(string.Empty);
	}
}
