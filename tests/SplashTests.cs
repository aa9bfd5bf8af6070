/*
 * Boots the player at 1920x1080, taps Start and checks that the AR level and its controller load,
 * then reboots under a Spanish UI culture to check the translated label and that back stops the
 * player.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>
/// The splash screen: its Start button, the AR level it loads, and back.
/// </summary>
public class SplashTests : PlayerTest
{
	[Fact]
	public void StartLoadsTheArLevelAndBackQuits()
	{
		Program.Boot("1920x1080");
		Program.Step(string.Empty);
		Assert.Equal("<b>START</b>", Find("Start").Text);
		Tap("Start");
		Assert.NotNull(Find("Loading"));
		Assert.Equal("MelritecAR", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("MainController").GetComponent<MainController>());
		
		CultureInfo culture = CultureInfo.CurrentUICulture;
		try
		{
			CultureInfo.CurrentUICulture = new CultureInfo("es-ES");
			Program.Boot("1920x1080");
			Program.Step(string.Empty);
			Assert.Equal("<b>EMPEZAR</b>", Find("Start").Text);
			Program.Step("back");
			Assert.True(Player.Stopped);
		}
		finally
		{
			// Restores the saved culture even when an assertion throws, so later tests keep the
			// original one.
			CultureInfo.CurrentUICulture = culture;
		}
	}
}
