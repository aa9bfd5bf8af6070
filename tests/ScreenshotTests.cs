using System;
using System.Buffers.Binary;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Pictures: the shot, its numbering, sharing, and the folder when external storage has no path.
/// </summary>
public class ScreenshotTests : PlayerTest
{
	private string Pictures
	{
		// Where shots land, under the test's EXTERNAL_STORAGE folder.
		get { return storage + "/Pictures/MelritecAR/"; }
	}
	
	private static void Shoot()
	{
		Program.Step("show bristol");
		Tap("Camera");
	}
	
	[Fact]
	public void CameraSavesTheScreenAndShowsIt()
	{
		StartAr();
		Program.Step("show bristol");
		// Player.Frame runs the tap's frame alone, without the extra frames that Step runs for
		// waiting coroutines, so the screen checked is that frame's, drawn without the buttons.
		Player.Frame(Centre("Camera"), false);
		Assert.Null(Find("Camera"));
		Assert.Null(Find("Plus"));
		Assert.Null(Find("Minus"));
		Assert.Null(Find("Quit"));
		Program.Step(string.Empty);
		
		byte[] png = File.ReadAllBytes(Pictures + "Picture100000.png");
		// After the PNG signature, IHDR holds the big-endian width at byte 16 and the height at
		// byte 20: the shot covers the whole 1920x1080 screen.
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png[..4]);
		Assert.Equal(1920, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
		Assert.Equal(1080, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
		Assert.Contains("sendBroadcast Intent { act=android.intent.action.MEDIA_SCANNER_SCAN_FILE dat=file://" + Pictures + "Picture100000.png }", Player.Printed);
		// The unnamed shot is shown 1560 = 1920 − 2·180 wide and 877.5 = 1560·1080/1920 high,
		// centred at (1080 − 877.5) / 2 = 101.25.
		Assert.Contains(new Draw("Texture", string.Empty, string.Empty, new Rect(180, 101.25f, 1560, 877.5f)), Player.Drawn);
		Assert.NotNull(Find("Share"));
		
		// Back leaves the shown picture, and the next shot takes the next number.
		Program.Step("back");
		Tap("Camera");
		Assert.True(File.Exists(Pictures + "Picture100001.png"));
	}
	
	[Fact]
	public void NextShotFollowsTheHighestNumber()
	{
		string folder = NewFolder();
		Directory.CreateDirectory(folder + "/Pictures/MelritecAR");
		for (int i = 0; i < 4; i++)
		{
			File.WriteAllText(folder + "/Pictures/MelritecAR/Picture10000" + i + ".png", string.Empty);
		}
		// A file not named Picture plus a number is passed over: Picture100000 to Picture100003
		// give 100004.
		File.WriteAllText(folder + "/Pictures/MelritecAR/thumbs.db", string.Empty);
		StartAr(folder);
		Shoot();
		Assert.True(File.Exists(Pictures + "Picture100004.png"));
		
		folder = NewFolder();
		Directory.CreateDirectory(folder + "/Pictures/MelritecAR");
		// A Picture name without a readable number still gives 100000 and leaves error.txt in the
		// app's folder not empty.
		File.WriteAllText(folder + "/Pictures/MelritecAR/Picture copy.png", string.Empty);
		StartAr(folder);
		Shoot();
		Assert.True(File.Exists(Pictures + "Picture100000.png"));
		Assert.NotEmpty(File.ReadAllText(persistent + "/error.txt"));
	}
	
	[Fact]
	public void ShareOffersThePicture()
	{
		StartAr();
		Shoot();
		Tap("Share");
		// createChooser wraps the SEND intent as its INTENT extra, with the title after it.
		Assert.Contains("startActivity Intent { act=android.intent.action.CHOOSER android.intent.extra.INTENT=Intent { act=android.intent.action.SEND typ=image/png android.intent.extra.STREAM=file://" + Pictures + "Picture100000.png } android.intent.extra.TITLE=Share how? }", Player.Printed);
	}
	
	[Fact]
	public void EmptyExternalStorageSavesInTheAppsFolder()
	{
		StartAr(string.Empty);
		Shoot();
		Assert.True(File.Exists(persistent + "/Picture100000.png"));
	}
}
