using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds one of the example host's scenes on textures of the test's own (2 x 2, pixel (x, y) =
// (x, y, 1)) and drives it as the host does.
static class Scene
{
	static readonly string[] textures = { "Dances/club1", "Dances/club2", "MoreDances/disco", "MoreDances/robot", "MoreDances/twist",
		"Skins/green", "Skins/red", "MoreSkins/s0", "MoreSkins/s1", "MoreSkins/s2", "MoreSkins/s3", "MoreSkins/s4" };
	static GameObject root;

	public static GameObject New(Func<GameObject> build)
	{
		Host.Reset();
		Screen.width = 1024;
		Screen.height = 768;
		string folder = Path.Combine(Path.GetTempPath(), "dance-scene-test");
		if (Directory.Exists(folder))
			Directory.Delete(folder, true);
		Host.resourcesRoot = Path.Combine(folder, "Resources");
		Host.persistentDataPath = Path.Combine(folder, "data");
		Texture2D texture = new Texture2D(2, 2);
		for (int i = 0; i < 4; i++)
			texture.SetPixel(i % 2, i / 2, new Color(i % 2, i / 2, 1));
		foreach (string name in textures)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Host.resourcesRoot, name)));
			File.WriteAllBytes(Path.Combine(Host.resourcesRoot, name + ".png"), texture.EncodeToPNG());
		}
		return root = build();
	}

	public static GameObject MainScene() { return New(delegate { return Example.MainScene("http://127.0.0.1:9/"); }); }

	public static void Start(GameObject scene)
	{
		scene.SetActive(true);
		Host.Frame(0.1f);
	}

	// Any object of the scene, active or not, by name.
	public static T Get<T>(string name) where T : Component
	{
		foreach (T c in root.GetComponentsInChildren<T>(true))
			if (c.name == name)
				return c;
		return null;
	}

	public static bool StoreShown() { return Get<Transform>("store").gameObject.activeSelf; }

	public static void Click(string name, string method) { Get<Transform>(name).gameObject.SendMessage(method); }

	public static void Frames(float seconds)
	{
		for (float t = 0; t < seconds; t += 0.1f)
			Host.Frame(0.1f);
	}

	// Holds the pointer down for a frame, then lets go for a frame.
	public static void Press(float x, float y, bool shift)
	{
		Host.pointer = new Vector3(x, y, 0);
		Host.pointerDown = true;
		if (shift)
			Host.keys.Add(KeyCode.LeftShift);
		Host.Frame(0.1f);
		Host.pointerDown = false;
		Host.keys.Clear();
		Host.Frame(0.1f);
	}

	public static string Output(Action act)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		act();
		Console.SetOut(console);
		return output.ToString();
	}
}
