/*
 * Runs the two screenshot scenes and checks the PNG files they write: their size, name and order,
 * and that the camera object is gone once all are written.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The two thumbnail tools, which write where their code names.
public class Tools
{
	const string folder = "/Users/devuser/Resources/";

	// The picture's width x height, read from its PNG header; the test's own file is then removed.
	static string Size(string file)
	{
		byte[] png = File.ReadAllBytes(folder + file);
		File.Delete(folder + file);
		// A PNG holds width and height big-endian in bytes 16 to 23. Only the low two bytes of
		// each are read, which is enough for sizes below 65536.
		return png[18] * 256 + png[19] + "x" + (png[22] * 256 + png[23]);
	}

	[Fact]
	public void DanceThumbnailsAreHalvedAndWrittenForEachDance()
	{
		Directory.CreateDirectory(folder);
		GameObject scene = Scene.New(Example.Thumbnails);
		Screen.width = 600;
		Screen.height = 300;
		Scene.Start(scene);
		Host.pointerDown = true;
		Host.keys.Add(KeyCode.LeftShift);
		Host.Frame(0.1f);
		// A 600 x 300 screen gives 300 x 150, half each way.
		Assert.Equal("300x150", Size("club1.png"));
		Assert.True(Scene.Get<Animator>("santa").GetBool("club2"));
		Host.pointerDown = false;
		Host.keys.Clear();
		Host.Frame(0.1f);
		// Without shift, a press writes nothing.
		Scene.Press(0, 0, false);
		Assert.False(File.Exists(folder + "club2.png"));
		Scene.Press(0, 0, true);
		Assert.Equal("300x150", Size("club2.png"));
		Assert.Null(Scene.Get<Camera>("camera"));
	}

	[Fact]
	public void PartThumbnailsFrameEachPartAndNameItsGroupOrChild()
	{
		Directory.CreateDirectory(folder + "Parts/");
		Scene.Start(Scene.New(Example.Parts));
		Vector3 offset = Scene.Get<Transform>("camera").position - new Vector3(0.5f, 3.5f, 600);
		// The camera sits at distance 4 from (0.5, 3.5, 600), so the squared distance is 16.
		Assert.Equal(16, offset.x * offset.x + offset.y * offset.y + offset.z * offset.z, 3);
		Scene.Press(0, 0, true);
		Assert.Equal("256x192", Size("Parts/body.png"));
		Scene.Press(0, 0, true);
		Assert.Equal("256x192", Size("Parts/wheels.png"));
		Assert.Null(Scene.Get<Camera>("camera"));

		GameObject scene = Scene.New(Example.Parts);
		// Set before Start, so the named group's children are shot in turn.
		Scene.Get<SaveScreenshot>("camera").truckPartToSS = "cab";
		Scene.Start(scene);
		Scene.Press(0, 0, true);
		Scene.Press(0, 0, true);
		Assert.Equal("256x192", Size("Parts/door.png"));
		Assert.Equal("256x192", Size("Parts/roof.png"));
	}
}
