/*
 * Drives the AR scene on a 1920x1080 screen with a marker shown through the start's input. It
 * checks the buttons' places, the model's scale, the swatches, the animation, back and quit, and
 * camera focus by reading the drawn screen and the printed lines. Each test begins with StartAr,
 * which boots afresh, but CameraDevice.Instance outlives a boot.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The AR screen's jobs, with a marker in view.
/// </summary>
public class ArTests : PlayerTest
{
	[Fact]
	public void TrackedMarkerShowsItsButtonsInEitherOrientation()
	{
		StartAr();
		Program.Step("show bristol");
		// Landscape: for 180-pixel buttons the expected places fit 1920 − 180 = 1740 and (1080 −
		// 180) / 2 = 450.
		AssertButton("Camera", 1740, 450);
		AssertButton("Plus", 0, 360);
		AssertButton("Minus", 0, 540);
		
		// Boot leaves the screen auto-rotating, so turn swaps it to 1080x1920 and the buttons are
		// expected in their portrait places.
		Program.Step("turn");
		AssertButton("Camera", 450, 1740);
		AssertButton("Plus", 720, 1740);
		AssertButton("Minus", 900, 1740);
		AssertButton("Asiento", 900, 0);
		AssertButton("Lados", 720, 0);
		AssertButton("Anim", 540, 0);
		
		Program.Step("hide");
		// With no marker tracked, none of the marker's buttons is drawn.
		Assert.Null(Find("Camera"));
		Assert.Null(Find("Plus"));
		Assert.Null(Find("Asiento"));
	}
	
	[Fact]
	public void PlusEnlargesTheModelAndMinusUndoesIt()
	{
		StartAr();
		Program.Step("show bristol");
		Tap("Plus");
		// One press of Plus scales by 1.05 on every axis, and one press of Minus brings the scale
		// back to exactly 1.
		Assert.Equal(new Vector3(1.05f, 1.05f, 1.05f), GameObject.Find("bristol").transform.localScale);
		Tap("Minus");
		Assert.Equal(new Vector3(1, 1, 1), GameObject.Find("bristol").transform.localScale);
	}
	
	[Fact]
	public void SwatchPutsItsTextureOnThatSide()
	{
		StartAr();
		Program.Step("show bristol");
		Tap("Lados");
		Assert.Equal(new[] { "textures4[0]", "textures4[1]", "textures4[2]", "textures4[3]" }, Player.Drawn.FindAll(d => d.Text.StartsWith("textures")).ConvertAll(d => d.Text));
		// Picking a swatch changes only the laterals' material; inside keeps no texture, and the
		// swatches are no longer drawn.
		Tap("textures4[2]");
		Assert.Equal("textures4[2]", GameObject.Find("bristol laterals").renderer.material.mainTexture.name);
		Assert.Null(GameObject.Find("bristol inside").renderer.material.mainTexture);
		Assert.Null(Find("textures4[0]"));
		
		// A newly shown marker has its own model, and Exterior's swatches go on that model's
		// outside.
		Program.Step("show es700");
		Tap("Exterior");
		Tap("textures0[1]");
		Assert.Equal("textures0[1]", GameObject.Find("es700 outside").renderer.material.mainTexture.name);
	}
	
	[Fact]
	public void AnimPlaysTheModelsAnimation()
	{
		StartAr();
		Program.Step("show bristol");
		Tap("Anim");
		Assert.Contains("bristol animation plays", Player.Printed);
		
		// montreal and roma still offer Asiento but not Anim.
		Program.Step("show montreal");
		Assert.NotNull(Find("Asiento"));
		Assert.Null(Find("Anim"));
		Program.Step("show roma");
		Assert.NotNull(Find("Asiento"));
		Assert.Null(Find("Anim"));
	}
	
	[Fact]
	public void BackAndQuitCloseThePickerBeforeQuitting()
	{
		StartAr();
		Program.Step("show bristol");
		Tap("Asiento");
		// Back first closes an open picker; Quit likewise closes it, and only a second Quit stops
		// the player.
		Program.Step("back");
		Assert.Null(Find("textures2[0]"));
		Tap("Asiento");
		Tap("Quit");
		Assert.Null(Find("textures2[0]"));
		Assert.False(Player.Stopped);
		Tap("Quit");
		Assert.True(Player.Stopped);
		
		// With nothing open, back quits at once.
		StartAr();
		Program.Step("back");
		Assert.True(Player.Stopped);
	}
	
	[Fact]
	public void LogoOpensTheMakersPageAndATouchTriggersFocus()
	{
		// The mode is set away from continuous first, so the check after StartAr shows that the AR
		// scene sets continuous focus itself.
		CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO);
		StartAr();
		Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.Mode);
		Tap("Logo");
		Assert.Contains("OpenURL http://www.melritec.example/", Player.Printed);
		Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO, CameraDevice.Instance.Mode);
	}
}
