// Stand-in for the Unity engine (not rebuilt): time, input, storage, resources, textures and the
// components that the game's scripts call. Nothing is drawn and no sound is heard: an AudioSource
// keeps what it played and an Animator its bools and the state last played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Host.keys.Contains(key); }
		/// <summary>
		/// The button number is ignored here: every button reports the one pointer state, while
		/// Unity tells buttons apart.
		/// </summary>
		public static bool GetMouseButton(int button) { return Host.pointerDown; }
		public static Vector3 mousePosition { get { return Host.pointer; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed, writable 1024 by 768 here; in Unity these are read-only and give the actual
		/// screen size.
		/// </summary>
		public static int width = 1024, height = 768;
	}

	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(Host.persistentDataPath);
				return Host.persistentDataPath;
			}
		}
	}

	/// <summary>
	/// Kept in memory only, so values are lost when the process ends, unlike Unity, which saves
	/// them between runs.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			ints.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Resources
	{
		// One Texture2D per PNG in the folder under the resources root, in name order.
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			// The type argument is ignored and only PNG files become textures; Unity loads every
			// asset of the requested type.
			string folder = Path.Combine(Host.resourcesRoot, path);
			if (!Directory.Exists(folder))
				return new Object[0];
			string[] files = Directory.GetFiles(folder, "*.png");
			Array.Sort(files, StringComparer.Ordinal);
			Object[] loaded = new Object[files.Length];
			for (int i = 0; i < files.Length; i++)
				loaded[i] = Texture2D.Decode(File.ReadAllBytes(files[i]), Path.GetFileNameWithoutExtension(files[i]));
			return loaded;
		}
	}

	public class Texture : Object { }

	// Pixel (0, 0) is the bottom left, as in Unity.
	public class Texture2D : Texture
	{
		public readonly int width, height;
		readonly Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		/// <summary>
		/// Format and mipmap are ignored here; every texture simply stores Color pixels.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }

		public Color GetPixel(int x, int y) { return pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)]; }

		public Color GetPixelBilinear(float u, float v)
		{
			float x = u * width - 0.5f, y = v * height - 0.5f;
			int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
			Color bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), x - x0);
			Color top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), x - x0);
			return Color.Lerp(bottom, top, y - y0);
		}

		// The screen is never drawn, so what is read is blank: opaque black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int i = 0; i < source.width; i++)
				for (int j = 0; j < source.height; j++)
					SetPixel(destX + i, destY + j, new Color(0, 0, 0));
		}

		/// <summary>
		/// Does nothing in this stub; in Unity, Apply uploads the pixel changes to the GPU.
		/// </summary>
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			byte[] data = new byte[width * height * 4];
			for (int i = 0; i < data.Length; i++)
			{
				Color c = pixels[(height - 1 - i / 4 / width) * width + i / 4 % width];
				data[i] = (byte)Math.Round(Math.Clamp(new float[] { c.r, c.g, c.b, c.a }[i % 4], 0, 1) * 255);
			}
			MemoryStream png = new MemoryStream();
			new StbImageWriteSharp.ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, png);
			return png.ToArray();
		}

		internal static Texture2D Decode(byte[] png, string name)
		{
			StbImageSharp.ImageResult image = StbImageSharp.ImageResult.FromMemory(png, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			Texture2D texture = new Texture2D(image.Width, image.Height);
			texture.name = name;
			byte[] d = image.Data;
			for (int i = 0; i < texture.pixels.Length; i++)
				texture.pixels[(image.Height - 1 - i / image.Width) * image.Width + i % image.Width] = new Color(d[i * 4] / 255f, d[i * 4 + 1] / 255f, d[i * 4 + 2] / 255f, d[i * 4 + 3] / 255f);
			return texture;
		}
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1);
		public Texture mainTexture;

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
		}
	}

	// Bounds are a box of the given size about the object's position.
	public class Renderer : Component
	{
		public Material[] sharedMaterials;
		public Vector3 size = new Vector3(1, 1, 1);
		Material ownMaterial;

		// This renderer's own copy of its first shared material, made on first use.
		public Material material
		{
			get
			{
				if (ownMaterial == null)
					ownMaterial = new Material(sharedMaterials[0]);
				return ownMaterial;
			}
		}

		public Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public class Camera : Behaviour
	{
		public static Camera current;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public readonly List<AudioClip> played = new List<AudioClip>();
		public bool isPlaying { get; private set; }

		void Awake()
		{
			if (playOnAwake)
				Play();
		}

		public void Play()
		{
			if (clip == null)
				return;
			played.Add(clip);
			isPlaying = true;
		}

		public void PlayOneShot(AudioClip oneShot) { played.Add(oneShot); }

		public void Stop() { isPlaying = false; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public string state { get; private set; }

		public void SetBool(string name, bool value) { bools[name] = value; }

		public bool GetBool(string name)
		{
			bool value;
			bools.TryGetValue(name, out value);
			return value;
		}

		public void Play(string stateName) { state = stateName; }
	}

	// Hit where the screen point falls in pixelInset.
	public class GUITexture : Behaviour
	{
		public Rect pixelInset;

		public bool HitTest(Vector3 screenPosition) { return pixelInset.Contains(screenPosition); }
	}

	public class WaitForSeconds
	{
		internal readonly float until;

		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
	}

	// A real HTTP GET; error is null on success.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		public string text, error;
		public volatile bool isDone;

		public WWW(string url) { Fetch(url); }

		async void Fetch(string url)
		{
			try
			{
				text = await client.GetStringAsync(url);
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			isDone = true;
		}
	}
}
