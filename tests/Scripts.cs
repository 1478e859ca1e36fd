/*
 * Drives the main scene through single clicks and frames and checks each script's effect: saving
 * the skin, recording, turning the camera, moving panels, swapping tables, the label, the sound
 * manager and the check that removes an object unless a web page holds a given text. Where a step
 * only reports by printing, console output is captured.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// Saving the skin, recording, the view, the panels, the label, sounds and the online check.
public class Scripts
{
	[Fact]
	public void SavingTheSkinWritesItAndMailsItOrOpensTheStore()
	{
		Scene.Start(Scene.MainScene());
		SaveSkin save = Scene.Get<SaveSkin>("saveSkin");
		Texture2D skin = (Texture2D)save.characterMat.mainTexture;
		// Saving prints the file's name, which is caught by swapping the console writer during the
		// click.
		Assert.Contains("savedSkin.png", Scene.Output(delegate { Scene.Click("saveSkin", "OnClick"); }));
		Texture2D saved = (Texture2D)Resources.LoadAll(Application.persistentDataPath, typeof(Texture2D))[0];
		Assert.Equal("savedSkin", saved.name);
		// i % 2 and i / 2 walk the four pixels in the order (0, 0), (1, 0), (0, 1), (1, 1).
		for (int i = 0; i < 4; i++)
			Assert.Equal(skin.GetPixel(i % 2, i / 2), saved.GetPixel(i % 2, i / 2));
		Assert.False(Scene.StoreShown());
		// With lockObject cleared, saving opens the store instead.
		save.lockObject = null;
		Scene.Click("saveSkin", "OnClick");
		Assert.True(Scene.StoreShown());
	}

	[Fact]
	public void RecordingStartsWhereSupportedAndStopShares()
	{
		Scene.Start(Scene.MainScene());
		Everyplay.recordingSupported = false;
		Scene.Click("recorder", "Record");
		Scene.Click("recorder", "Stop");
		// Unsupported, neither call records anything, so no metadata is set.
		Assert.Empty(Everyplay.metadata);
		Everyplay.recordingSupported = true;
		Scene.Click("recorder", "Record");
		Assert.True(Everyplay.recording);
		Assert.Contains("Everyplay: share", Scene.Output(delegate { Scene.Click("recorder", "Stop"); }));
		Assert.False(Everyplay.recording);
		Assert.Equal("Message", Everyplay.metadata["Message"]);
	}

	[Fact]
	public void CameraCirclesSantaBothWays()
	{
		Scene.Start(Scene.MainScene());
		Transform view = Scene.Get<Transform>("camera");
		Vector3 start = view.position;
		Scene.Click("camera", "RotateLeft");
		// The expectation fits a camera starting at x = 0 and turned pi/20 (9 degrees) about the y
		// axis through the origin, so (0, y, z) goes to (z sin 9°, y, z cos 9°). It is checked to
		// four places.
		Assert.Equal(start.z * Math.Sin(Math.PI / 20), view.position.x, 4);
		Assert.Equal(start.z * Math.Cos(Math.PI / 20), view.position.z, 4);
		Scene.Click("camera", "RotateRight");
		Assert.Equal(start.x, view.position.x, 4);
		Assert.Equal(start.z, view.position.z, 4);
	}

	[Fact]
	public void ScrollCameraSpringsToItsOffset()
	{
		Scene.Start(Scene.MainScene());
		SpringPosition spring = Scene.Get<SpringPosition>("scrollCamera");
		Scene.Click("reposition", "Clicked");
		Assert.True(spring.enabled);
		Scene.Frames(3);
		// Three seconds of 0.1 s frames bring it to x = 500, where the spring has turned itself
		// off.
		Assert.Equal(500, spring.transform.localPosition.x);
		Assert.False(spring.enabled);
	}

	[Fact]
	public void ShowHideMovesAndHidesThenBringsAllBack()
	{
		Scene.Start(Scene.MainScene());
		Transform dances = Scene.Get<Transform>("danceList"), skins = Scene.Get<Transform>("skinList");
		Scene.Click("showHide", "Clicked");
		// The first click drops the dance list 200 and sends the skin list off to (-1000, -1000);
		// the second click puts both back at zero.
		Assert.Equal(new Vector3(0, -200, 0), dances.localPosition);
		Assert.Equal(new Vector3(-1000, -1000, 0), skins.localPosition);
		Scene.Click("showHide", "Clicked");
		Assert.Equal(Vector3.zero, dances.localPosition);
		Assert.Equal(Vector3.zero, skins.localPosition);
	}

	[Fact]
	public void ToggleSwapsWhichTableShowsAndTheirPlaces()
	{
		Scene.Start(Scene.MainScene());
		Transform a = Scene.Get<Transform>("tableA"), b = Scene.Get<Transform>("tableB");
		GameObject spriteA = a.GetChild(0).Find("UISlicedSprite").gameObject, spriteB = b.GetChild(0).Find("UISlicedSprite").gameObject;
		// Clicks 0 and 2 find table A shown at x = 0 and B at 300, while click 1 finds them
		// swapped, so two toggles come back round.
		for (int click = 0; click <= 2; click++)
		{
			Assert.Equal(click != 1, spriteA.activeSelf);
			Assert.Equal(click == 1, spriteB.activeSelf);
			Assert.Equal(click == 1 ? 300 : 0, a.position.x);
			Assert.Equal(click == 1 ? 0 : 300, b.position.x);
			Scene.Click("toggle", "OnClick");
			// Each toggle flags both tables for repositioning.
			Assert.True(a.GetComponent<UITable>().repositionNow && b.GetComponent<UITable>().repositionNow);
			Host.Frame(0.1f);
		}
	}

	[Fact]
	public void LabelAlternatesBetweenItsTwoNames()
	{
		Scene.Start(Scene.MainScene());
		Scene.Click("label", "ToggleName");
		Assert.Equal("Show one", Scene.Get<UILabel>("label").text);
		Scene.Click("label", "ToggleName");
		Assert.Equal("Show all", Scene.Get<UILabel>("label").text);
	}

	[Fact]
	public void SoundsActOnTheNextUpdateOnce()
	{
		Scene.Start(Scene.MainScene());
		SoundManager sounds = Scene.Get<SoundManager>("sound");
		AudioSource source = sounds.audio;
		foreach (eAudioSounds sound in new[] { eAudioSounds.CLICK, eAudioSounds.LEVEL_1, eAudioSounds.STOP_TIME, eAudioSounds.LEVEL_2, eAudioSounds.GAME_OVER })
		{
			SoundManager.PlaySound(sound);
			// This gives two frames, because the loop runs at t = 0 and 0.1.
			Scene.Frames(0.2f);
			// Only the two level tracks play looping.
			Assert.Equal(sound == eAudioSounds.LEVEL_1 || sound == eAudioSounds.LEVEL_2, source.isPlaying && source.loop);
			if (sound != eAudioSounds.LEVEL_2)
				continue;
			SoundManager.Stop();
			Host.Frame(0.1f);
			Assert.False(source.isPlaying);
		}
		// STOP_TIME adds no clip, so four clips were played, in this order.
		Assert.Equal(new[] { sounds.clickSound, sounds.level1, sounds.level2, sounds.gameover }, source.played);
		SoundManager.PlaySound(sounds.clickSound);
		// Given a clip rather than a sound, PlaySound uses the player source.
		Assert.Equal(new[] { sounds.clickSound }, sounds.playerSource.played);
		SoundManager.Play(sounds.level1);
		// Play sends the clip to the object the scene cloned from spawner.
		Assert.Equal(new[] { sounds.level1 }, GameObject.Find("spawner(Clone)").audio.played);
	}

	[Fact]
	public void OnlineObjectStaysOnlyWhenThePageHasTheString()
	{
		// Binding port 0 gets a free port, and stopping leaves nothing listening there, so the
		// fetch fails and the object should go.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		Assert.True(Removed(url));
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(url);
		listener.Start();
		// Answers each request until the listener stops, with the wanted text only on /news.
		ThreadPool.QueueUserWorkItem(delegate
		{
			while (listener.IsListening)
			{
				HttpListenerContext page = listener.GetContext();
				page.Response.OutputStream.Write(Encoding.UTF8.GetBytes(page.Request.Url.AbsolutePath == "/news" ? "we are online" : "nothing here"));
				page.Response.Close();
			}
		});
		Assert.False(Removed(url + "news"));
		Assert.True(Removed(url + "other"));
	}

	static bool Removed(string url)
	{
		Scene.Start(Scene.New(delegate { return Example.MainScene(url); }));
		// Polls up to 50 frames, 20 ms apart, until the object is no longer found under the
		// scene's root.
		for (int i = 0; i < 50 && Scene.Get<Transform>("onlineOnly") != null; i++)
		{
			Thread.Sleep(20);
			Host.Frame(0.1f);
		}
		return Scene.Get<Transform>("onlineOnly") == null;
	}
}
