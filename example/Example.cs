// The start: a console host that does the engine's part and no more. It builds a scene in code
// (main, thumbnails or parts), activates it, runs frames and reads commands, one a line:
// <object> <method> [argument], wait <seconds>, press <x> <y> [shift], inspect <object>.
using System;
using System.Collections;
using System.Reflection;
using System.Threading;
using UnityEngine;

/// <summary>
/// Root holds the scene built by Main; Find falls back to searching it, inactive objects included.
/// </summary>
public static class Example
{
	/// <summary>
	/// Each simulated frame advances Time by this step, so "wait 1" runs about ten frames.
	/// </summary>
	const float frameTime = 0.1f;
	static GameObject root;

	public static void Main(string[] args)
	{
		// Any scene name other than thumbnails or parts builds the main scene, as does no argument
		// at all.
		string scene = args.Length > 0 ? args[0] : "main";
		// The CHECK_URL environment variable, when set, replaces the local address that
		// RemoveIfWWWUnavailable is given.
		root = scene == "thumbnails" ? Thumbnails() : scene == "parts" ? Parts() : MainScene(Environment.GetEnvironmentVariable("CHECK_URL") ?? "http://127.0.0.1:8080/");
		// Root leaves the scene inactive while every field is wired; it is activated only here,
		// once the whole tree exists.
		root.SetActive(true);
		// One frame runs before any input is read, so each enabled script gets Start first.
		Host.Frame(frameTime);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Blank lines and one-word lines such as a bare "wait" are skipped and not echoed.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length < 2)
				continue;
			Console.WriteLine("> " + line);
			if (words[0] == "wait")
			{
				// The bound is parsed again on each pass; "wait 0.5" runs about five frames, and a
				// number that does not parse throws and ends the host.
				for (float t = 0; t < float.Parse(words[1]); t += frameTime)
				{
					Host.Frame(frameTime);
					// The short sleep gives real time to background work, such as a WWW fetch,
					// that simulated frames alone do not advance.
					Thread.Sleep(10);
				}
				continue;
			}
			if (words[0] == "press")
			{
				// The pointer is down for exactly one frame and up for the next, so scripts see
				// both a press and its release; shift is held only during the down frame.
				Host.pointer = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
				Host.pointerDown = true;
				if (words.Length > 3 && words[3] == "shift")
					Host.keys.Add(KeyCode.LeftShift);
				Host.Frame(frameTime);
				Host.pointerDown = false;
				Host.keys.Clear();
				Host.Frame(frameTime);
				continue;
			}
			// With "inspect" the object is the second word; otherwise the first word names the
			// object and the second its method.
			string name = words[0] == "inspect" ? words[1] : words[0];
			GameObject go = Find(name);
			if (go == null)
				Console.WriteLine("No object named " + name);
			else if (name != words[0])
				Inspect(go);
			else
			{
				// A public static method of the object's own scripts is tried first; if none fits,
				// the word is sent as a message with no argument, such as OnClick, and one frame
				// then shows its effects.
				if (!CallStatic(go, words[1], words.Length > 2 ? words[2] : null))
					go.SendMessage(words[1]);
				Host.Frame(frameTime);
			}
		}
	}

	// Finds an active object anywhere, or any object of the scene.
	static GameObject Find(string name)
	{
		// GameObject.Find sees only active objects; the fallback walks the whole scene, inactive
		// ones included, and takes the first match in that order.
		GameObject go = GameObject.Find(name);
		if (go != null)
			return go;
		foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
			if (t.name == name)
				return t.gameObject;
		return null;
	}

	// A public static method of the object's scripts, with no argument, or with an enum value or an
	// object that the script holds, named by the argument.
	static bool CallStatic(GameObject go, string method, string argument)
	{
		// Components of children are fetched too, but the check below keeps only those on go
		// itself, and only methods declared by the script's own class count.
		foreach (MonoBehaviour c in go.GetComponentsInChildren<MonoBehaviour>(true))
			foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
			{
				// The argument decides the arity: none means a parameterless method, one means a
				// method of exactly one parameter.
				object[] values = argument == null ? new object[0] : new object[1];
				if (c.gameObject != go || m.Name != method || m.GetParameters().Length != values.Length)
					continue;
				// An object argument is looked up by name among the script's public fields that
				// hold engine objects; when several match, the last one wins.
				foreach (FieldInfo f in values.Length == 0 ? new FieldInfo[0] : c.GetType().GetFields())
					if (f.GetValue(c) is UnityEngine.Object && ((UnityEngine.Object)f.GetValue(c)).name == argument)
						values[0] = f.GetValue(c);
				Type type = values.Length == 0 ? null : m.GetParameters()[0].ParameterType;
				// An enum parameter instead takes the member spelled by the argument, overriding
				// any field match; the spelling must match case exactly.
				if (type != null && type.IsEnum && Enum.IsDefined(type, argument))
					values[0] = Enum.Parse(type, argument);
				// A missing or wrongly typed value rejects this method and the search moves on to
				// the next one.
				if (type != null && !type.IsInstanceOfType(values[0]))
					continue;
				// For example "global ShowStore" finds GlobalManager.ShowStore with no parameters
				// and calls it with no instance.
				m.Invoke(null, values);
				return true;
			}
		// False makes Main fall back to SendMessage.
		return false;
	}

	static void Inspect(GameObject go)
	{
		// Prints the object's own active flag, not whether its parents are active, then each
		// component on the object itself, leaving out Transform.
		Console.WriteLine(go.name + (go.activeSelf ? " active" : " inactive") + " at " + go.transform.position);
		foreach (Component c in go.GetComponentsInChildren<Component>(true))
			if (c.gameObject == go && !(c is Transform))
			{
				Console.WriteLine("  " + c.GetType().Name + (c is Behaviour && !((Behaviour)c).enabled ? " (disabled)" : ""));
				// Fields are read from the script's class up through its bases, private ones
				// included, stopping at MonoBehaviour, Behaviour or Component so engine internals
				// are not printed.
				for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
						Console.WriteLine("    " + f.Name + " = " + Show(f.GetValue(c)));
			}
	}

	static string Show(object value)
	{
		// A material prints together with the texture it shows, as "character showing" and the
		// skin's name.
		if (value is Material)
			return ((Material)value).name + " showing " + Show(((Material)value).mainTexture);
		// Strings and engine objects print whole even though a string is enumerable; other
		// collections print as a bracketed list, so the folders Dances and MoreDances show as
		// [Dances, MoreDances].
		if (!(value is IEnumerable) || value is string || value is UnityEngine.Object)
			return value == null ? "null" : value.ToString();
		string shown = "";
		foreach (object item in (IEnumerable)value)
			shown += (shown == "" ? "" : ", ") + Show(item);
		return "[" + shown + "]";
	}

	static GameObject Obj(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		// With no parent the object is a scene root.
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	// A scene's inactive root, with the input script, santa and a camera, as each scene has them.
	static GameObject Root(string name, out GameObject view)
	{
		GameObject scene = Obj(name, null);
		// Deactivated at once, before any child or component is added.
		scene.SetActive(false);
		Obj("input", scene).AddComponent<MyInputCS>();
		GameObject santa = Obj("santa", scene);
		santa.AddComponent<Santa>();
		santa.AddComponent<Animator>();
		view = Obj("camera", scene);
		view.AddComponent<Camera>();
		return scene;
	}

	// Every component of the game's jobs, joined as the game's scene joins them.
	public static GameObject MainScene(string urlToCheck)
	{
		GameObject view;
		GameObject scene = Root("main", out view);
		// One material is shared by santa's renderer, the skin buttons' ChangeSkin and SaveSkin,
		// so a skin click that sets its mainTexture changes what santa shows.
		Material character = new Material();
		character.name = "character";
		// The first PNG of Resources/Skins in ordinal name order is the starting skin; with no PNG
		// there, the index fails and no scene is built.
		character.mainTexture = (Texture2D)Resources.LoadAll("Skins", typeof(Texture2D))[0];
		GameObject santa = scene.transform.Find("santa").gameObject;
		santa.AddComponent<Renderer>().sharedMaterials = new Material[] { character };
		// The camera sits 10 units back and 1 up, and RotateCamera is given santa's transform.
		view.transform.position = new Vector3(0, 1, -10);
		view.AddComponent<RotateCamera>().santaLocation = santa.transform;

		GameObject sound = Obj("sound", scene);
		sound.AddComponent<AudioSource>();
		SoundManager sounds = sound.AddComponent<SoundManager>();
		// Clips are empty named objects; an AudioSource here only records what it was asked to
		// play.
		sounds.clickSound = Clip("click");
		sounds.level1 = Clip("level1");
		sounds.level2 = Clip("level2");
		sounds.gameover = Clip("gameover");
		sounds.playerSource = Obj("player", scene).AddComponent<AudioSource>();
		sounds.soundSpawner = Obj("spawner", scene);
		sounds.soundSpawner.AddComponent<AudioSource>();

		GameObject dances = List("danceList", scene);
		GameObject template = Obj("danceTemplate", dances);
		// The template stays inactive, so UITable, which lays out only active children, leaves it
		// out of the column.
		template.SetActive(false);
		PopulateScrollviewAnimations danceList = dances.AddComponent<PopulateScrollviewAnimations>();
		danceList.textureFolders = new string[] { "Dances", "MoreDances" };
		danceList.freeAnimFolder = "Dances";
		danceList.templateItem = template;
		danceList.table = dances.GetComponent<UITable>();
		danceList.templateText = template.AddComponent<UILabel>();
		danceList.templateChangeAnimScript = template.AddComponent<ChangeAnimation>();
		GameObject preview = Obj("dancePreview", template);
		// One PlayAnimation serves both the list and the template's ChangeAnimation; its object
		// needs an Animator because PlayAnimation calls GetComponent<Animator>().Play.
		danceList.playAnim = danceList.templateChangeAnimScript.playAnim = preview.AddComponent<PlayAnimation>();
		preview.AddComponent<Animator>();

		GameObject skins = List("skinList", scene);
		template = Obj("skinTemplate", skins);
		template.SetActive(false);
		PopulateScrollviewSkins skinList = skins.AddComponent<PopulateScrollviewSkins>();
		skinList.textureFolders = new string[] { "Skins", "MoreSkins" };
		skinList.freeSkinsFolder = "Skins";
		skinList.templateItem = template;
		skinList.table = skins.GetComponent<UITable>();
		skinList.templateText = template.AddComponent<UILabel>();
		skinList.templateSkinScript = template.AddComponent<ChangeSkin>();
		skinList.templateSkinScript.characterMat = character;
		// The preview needs a shared material because ChangeSkin reaches renderers through
		// material, which copies sharedMaterials[0].
		Obj("skinPreview", template).AddComponent<Renderer>().sharedMaterials = new Material[] { new Material() };
		GameObject button = Obj("randomize", scene);
		// A 100 by 50 inset at the screen's corner, so "press 50 25" lands on the button.
		button.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 100, 50);
		button.AddComponent<Randomize>().scrollview = skins.GetComponent<PartsScroll>();

		GameObject store = Obj("store", scene);
		// The store starts hidden; GlobalManager keeps it so that ShowStore can activate it.
		store.SetActive(false);
		Obj("global", scene).AddComponent<GlobalManager>().store = store;
		Obj("pages", store).AddComponent<StoreChangePage>().pages = new TweenPosition[] { Page("page1", store, 0), Page("page2", store, 1000) };
		Booster("buyDances", store, "moredances", "MoreDances");
		Booster("buySkins", store, "moreskins", "MoreSkins").gameObject.AddComponent<PurchaseAnimation>();
		Booster("buyAdRemoval", store, "adremoval", "AdRemoval").oneTimePurchase = true;
		Booster("buyAll", store, "com.melnoren.danceviewer3d.unlockall", "UnlockAll").oneTimePurchase = true;
		Booster("restore", store, "restore", "Restore").bRestore = true;
		StoreRandomizeAnimation danceShow = Obj("showDances", store).AddComponent<StoreRandomizeAnimation>();
		danceShow.textureFolder = "MoreDances";
		// The slots match the models built below: the loop makes three skin models and, skipping i
		// == 2, two dance models.
		danceShow.anims = new PlayAnimation[2];
		StoreRandomizeSkin skinShow = Obj("showSkins", store).AddComponent<StoreRandomizeSkin>();
		skinShow.textureFolder = "MoreSkins";
		skinShow.skins = new ChangeSkin[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject model = Obj("minecraft_rigV2", skinShow.gameObject);
			model.AddComponent<ChangeSkin>();
			model.AddComponent<Renderer>().sharedMaterials = new Material[] { character };
			if (i == 2)
				continue;
			model = Obj("minecraft_rigV2", danceShow.gameObject);
			model.AddComponent<PlayAnimation>();
			// The Animator is needed because PlayAnimation plays its state on it.
			model.AddComponent<Animator>();
		}

		SaveSkin save = Obj("saveSkin", scene).AddComponent<SaveSkin>();
		save.characterMat = character;
		save.lockObject = Obj("lock", scene);
		Obj("noAds", scene).AddComponent<TurnOffNoAdRemoval>();
		Obj("recorder", scene).AddComponent<VideoRecordManager>();
		ShowHide showHide = Obj("showHide", scene).AddComponent<ShowHide>();
		showHide.objectsToMove = new GameObject[] { dances };
		showHide.relPositionToMove = new float[] { 200 };
		showHide.objectsToHide = new GameObject[] { skins };
		ToggleActive toggle = Obj("toggle", scene).AddComponent<ToggleActive>();
		toggle.obj = Table("tableA", scene);
		toggle.obj2 = Table("tableB", scene);
		// tableB is placed 300 units to the right of tableA.
		toggle.obj2.transform.position = new Vector3(300, 0, 0);
		GameObject label = Obj("label", scene);
		label.AddComponent<UILabel>().text = "Show all";
		label.AddComponent<ToggleLabelName>().otherName = "Show one";
		SpringPosition spring = Obj("scrollCamera", scene).AddComponent<SpringPosition>();
		// Kept off until something enables it; once on, each Update moves it toward target, (0, 0,
		// 0) by default, and switches it off on arrival.
		spring.enabled = false;
		RepositionScrollCamera reposition = Obj("reposition", scene).AddComponent<RepositionScrollCamera>();
		reposition.offsetX = 500;
		reposition.scrollviewCamera = spring;
		RemoveIfWWWUnavailable online = Obj("online", scene).AddComponent<RemoveIfWWWUnavailable>();
		online.objToRemove = Obj("onlineOnly", scene);
		online.stringToFind = "online";
		online.urlToCheck = urlToCheck;
		return scene;
	}

	// The dance thumbnail tool: santa and a camera with SaveScreenshot1.
	public static GameObject Thumbnails()
	{
		GameObject view;
		GameObject scene = Root("thumbnails", out view);
		view.AddComponent<SaveScreenshot1>();
		return scene;
	}

	// The part thumbnail tool: a model of two groups of parts and a camera with SaveScreenshot.
	public static GameObject Parts()
	{
		GameObject view;
		GameObject scene = Root("parts", out view);
		GameObject truck = Obj("truck", scene);
		GameObject body = Obj("body", truck);
		// Part positions are local to the parent given, and rim and tires share one spot.
		GameObject cab = Part("cab", body, new Vector3(0, 2, 0));
		Part("door", cab, new Vector3(1, 2, 0));
		Part("roof", cab, new Vector3(0, 3, 0));
		Part("Lights", body, new Vector3(0, 2, 2));
		GameObject wheels = Obj("wheels", truck);
		Part("rim", wheels, new Vector3(1, 0, 1));
		Part("tires", wheels, new Vector3(1, 0, 1));
		SaveScreenshot shot = view.AddComponent<SaveScreenshot>();
		shot.truckRoot = truck.transform;
		shot.outFolder = "Parts/";
		return scene;
	}

	static AudioClip Clip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	static GameObject List(string name, GameObject parent)
	{
		GameObject list = Obj(name, parent);
		list.AddComponent<UITable>();
		list.AddComponent<PartsScroll>();
		return list;
	}

	static GameObject Table(string name, GameObject parent)
	{
		GameObject table = Obj(name, parent);
		table.AddComponent<UITable>();
		// Each table holds one item, which in turn holds a child named UISlicedSprite.
		Obj("UISlicedSprite", Obj(name + "Item", table));
		return table;
	}

	static GameObject Part(string name, GameObject parent, Vector3 at)
	{
		GameObject part = Obj(name, parent);
		part.transform.localPosition = at;
		// Each part gets its own fresh material, shared with no other part.
		part.AddComponent<Renderer>().sharedMaterials = new Material[] { new Material() };
		return part;
	}

	static TweenPosition Page(string name, GameObject store, float x)
	{
		TweenPosition page = Obj(name, store).AddComponent<TweenPosition>();
		// A page waits at its start x with its tween off; Play(true) would slide it from x 1000 to
		// 0, the default to, over one second, about ten frames.
		page.transform.localPosition = new Vector3(x, 0, 0);
		page.from = new Vector3(1000, 0, 0);
		page.enabled = false;
		return page;
	}

	static PurchaseBooster Booster(string name, GameObject store, string inAppString, string playerPref)
	{
		GameObject go = Obj(name, store);
		PurchaseBooster booster = go.AddComponent<PurchaseBooster>();
		booster.inAppString = inAppString;
		booster.playerPref = playerPref;
		booster.value = 1;
		booster.spinnerTween = Obj(name + "Spinner", go).AddComponent<TweenAlpha>();
		booster.purchasedImage = Obj(name + "Purchased", go).AddComponent<TweenAlpha>();
		// Both tweens fade in from alpha 0 toward the default to of 1 and stay off until played.
		booster.spinnerTween.from = booster.purchasedImage.from = 0;
		booster.spinnerTween.enabled = booster.purchasedImage.enabled = false;
		return booster;
	}
}
