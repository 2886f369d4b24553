// The start: does the Unity player's part for the game's scripts. It builds in code the objects of
// the game's two scenes (0 loading, 1 gameplay), runs frames on the engine stand-in, turns typed
// commands into touches and prints after each command what a person would see.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Player
{
	static EventManager events;
	static GameObject disk, dummy;
	static TextMesh timer;
	static AudioSource music;

	public static void Main(string[] args)
	{
		bool quit = false;
		Application.quitting += () => quit = true;
		Launch(args.Length > 0 ? (eEXTERNAL_Build_Type)Enum.Parse(typeof(eEXTERNAL_Build_Type), args[0]) : eEXTERNAL_Build_Type.Premium);
		string line;
		while (!quit && (line = Console.ReadLine()) != null)
		{
			// As Unity logs a script's exception and goes on, so does the player, and on a mistyped command.
			try
			{
				if (line.Trim() != "")
					Console.WriteLine(Do(line));
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}
	}

	public static void Launch(eEXTERNAL_Build_Type build)
	{
		Engine.Scenes = new Action[] { () => LoadingScene(build), GameplayScene };
		Application.LoadLevel(0);
		Engine.Frame();
	}

	// wait S, click NAME, tap, key NAME, type TEXT
	public static string Do(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
		case "wait":
			for (int i = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Time.deltaTime); i > 1; i--)
				Engine.Frame();
			break;
		case "click":
			if (!Engine.Frame(KeyCode.None, arg))
				return "no button " + arg + " on the screen";
			break;
		case "tap":
			Engine.Frame(KeyCode.Mouse0);
			break;
		case "key":
			Engine.Frame((KeyCode)Enum.Parse(typeof(KeyCode), arg));
			break;
		case "type":
			TouchScreenKeyboard.Type(arg);
			Engine.Frame();
			break;
		default:
			return "commands: wait S, click NAME, tap, key NAME, type TEXT";
		}
		// One more frame, so that a screen opened by the command has started.
		Engine.Frame();
		return Status();
	}

	// State | screen [buttons] labels | timer | disc angle | blades on the disc | music
	public static string Status()
	{
		if (!events)
			return GameObject.Find("LoadingScreen") ? "loading" : "quit";
		var screen = (GUIItemsManager)UnityEngine.Object.FindObjectOfType(typeof(GUIItemsManager));
		string shown = screen
			? screen.name + " [" + string.Join(" ", screen.GetComponentsInChildren<GUIItem>().Select(b => b.name)) + "] "
				+ string.Join(" ", screen.GetComponentsInChildren<GUIText>().Select(l => l.name + "=" + l.text))
			: "no screen";
		return events.gamestate + " | " + shown + " | timer " + timer.text
			+ " | disc " + disk.transform.rotation.eulerAngles.y.ToString("0.0", CultureInfo.InvariantCulture)
			+ " | blades " + dummy.GetComponentsInChildren<Prick>().Length
			+ " | music " + (music.clip ? music.clip.name : "none") + (music.isPlaying ? " playing" : " silent");
	}

	static void LoadingScene(eEXTERNAL_Build_Type build)
	{
		new GameObject("ExternalInterfaceHandler").AddComponent<ExternalInterfaceHandler>().BuildType = build;
		new GameObject("LoadingScreen").AddComponent<LoadingScreen>();
	}

	static void GameplayScene()
	{
		events = Make<EventManager>("EventManager");
		Make<LevelManager>("LevelManager");
		string levels = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "LevelInformation.xml"));
		Set(Make<UnBMXmlParser>("UnBMXmlParser"), "xmlFile", new TextAsset(levels));
		SoundManager sound = Make<SoundManager>("SoundManager");
		Set(sound, "asBGM", music = sound.gameObject.AddComponent<AudioSource>());
		Set(sound, "asSFX", sound.gameObject.AddComponent<AudioSource>());
		Blank(sound, "bgmMenu", "bgmGame", "sfxFire", "sfxSpark", "sfxGreen", "sfxRed");

		GameObject arena = new GameObject("Arena");
		GameObject globe = Child("GLOBE", arena);
		globe.AddComponent<MeshRenderer>();
		RotaRevolution spin = globe.AddComponent<RotaRevolution>();
		spin.RotationSpeed = 20;
		spin.target = arena.transform;
		disk = Child("DISK", arena);
		disk.AddComponent<MeshRenderer>();
		disk.AddComponent<GlobeHandler>().Epicentre = arena.transform;
		dummy = Child("Dummy", arena);
		dummy.AddComponent<GlobeHandler>().Epicentre = arena.transform;
		timer = Child("Timer", arena).AddComponent<TextMesh>();

		GameObject sword = Prefab("Sword");
		sword.AddComponent<MeshRenderer>();
		Prick prick = sword.AddComponent<Prick>();
		Blank(prick, "matHandle", "matSword", "matGlow");
		prick.tCounter = Child("tCounter", sword);
		prick.tCounter.AddComponent<TextMesh>();
		GameObject spark = Prefab("Spark");
		spark.AddComponent<ParticleSystem>();
		spark.AddComponent<SparkHandler>();
		SwordManager swords = Make<SwordManager>("SwordManager");
		swords.DISK = disk;
		swords.Dummy = dummy;
		Set(swords, "Sword", sword);
		Set(swords, "spark", spark);

		ScreenManager screens = Make<ScreenManager>("ScreenManager");
		Set(screens, "screens", new[] {
			Screen<MenuGUIItemsManager>("GUIMENU_android", "btnPlay btnSFX btnNoSFX btnLeader btnChLevel btnChPlay btnSettings",
				"butSFX=btnSFX butnoSFX=btnNoSFX butSettings=btnSettings btnChPlay=btnChPlay"),
			Screen<GameplayGUIItemsManager>("GUIGAME_android", "btnHome", "guiLevel guiDart txtTimer lblTimer"),
			Screen<GameWinGUIItemsManager>("GUIWIN_android", "btnPlay btnSFX btnNoSFX btnLeader btnShare btnRating btnNoAds btnHome btnSettings",
				"butSFX=btnSFX butnoSFX=btnNoSFX butAds=btnNoAds butSettings=btnSettings guiLevel"),
			Screen<GameFailGUIItemsManager>("GUIFAIL_android", "btnReplay btnSFX btnNoSFX btnChLevel btnChPlay btnLeader btnRating btnNoAds btnHome btnSettings",
				"butSFX=btnSFX butnoSFX=btnNoSFX butAds=btnNoAds butSettings=btnSettings btnChPlay=btnChPlay btnChLevel=btnChLevel guiLevel"),
			Screen<SettingsGUIItemsManager>("GUISETTINGS_android", "SoundOn SoundOff OptOutOn OptOutOff PrivacyPolicy btnHome btnBack",
				"_SoundOn=SoundOn _SoundOff=SoundOff _OptOutOn=OptOutOn _OptOutOff=OptOutOff"),
		});

		GameManager game = Make<GameManager>("GameManager");
		game.SCM = screens;
		Set(game, "Arena", arena);
		game.DISK = disk;
		game.Dummy = dummy;
		game.GLOBE = globe;
		game.meshTimer = timer;
		Blank(game, "winGlobe", "failGlobe", "gameGlobe");
	}

	// A screen prefab: its script, a GUIItem child a button, and its fields set to the children they
	// name ("field=child", or a label "field" of the same name); the level chooser goes with btnChLevel.
	static GameObject Screen<T>(string name, string buttons, string fields) where T : GUIItemsManager
	{
		GameObject screen = Prefab(name);
		T manager = screen.AddComponent<T>();
		var children = buttons.Split(' ').ToDictionary(b => b, b => Child(b, screen));
		foreach (GameObject button in children.Values)
			button.AddComponent<GUIItem>();
		foreach (string[] pair in fields.Split(' ').Select(f => f.Split('=')))
		{
			FieldInfo field = Field(manager, pair[0]);
			GameObject child;
			if (!children.TryGetValue(pair[pair.Length - 1], out child))
				child = Child(pair[0], screen);
			field.SetValue(manager, field.FieldType == typeof(GUIText) ? (object)child.AddComponent<GUIText>() : child);
		}
		if (children.ContainsKey("btnChLevel"))
		{
			GameObject label = Child("txtLevel", screen);
			label.AddComponent<GUIText>();
			screen.AddComponent<LevelInput>().txtLevel = label;
		}
		return screen;
	}

	static T Make<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	static GameObject Child(string name, GameObject parent)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	// Prefabs are inactive objects: they take no part in the scene until instantiated.
	static GameObject Prefab(string name)
	{
		GameObject prefab = new GameObject(name);
		prefab.SetActive(false);
		return prefab;
	}

	static FieldInfo Field(object target, string name)
	{
		return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
	}

	static void Set(object target, string name, object value)
	{
		Field(target, name).SetValue(target, value);
	}

	// Blank placeholders for missing art: materials and audio clips named as the fields.
	static void Blank(object target, params string[] names)
	{
		foreach (string name in names)
		{
			var asset = (UnityEngine.Object)Activator.CreateInstance(Field(target, name).FieldType);
			asset.name = name;
			Set(target, name, asset);
		}
	}
}
