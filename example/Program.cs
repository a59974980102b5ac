// Plays the engine's part: builds the objects that the scenes would hold, runs frames, and
// passes on a player's clicks and keys, one a line of standard input.
using System;
using System.Linq;
using System.Reflection;
using RacingGameKit;
using UnityEngine;

/// <summary>
/// Set by BuildRace and cleared by BuildMenu; View reads it, along with Drive and Listener, only
/// when Menu is null.
/// </summary>
public static class Program
{
	/// <summary>
	/// Frames run after every input line. At the stub's fixed 0.1 seconds a frame, this is 2
	/// seconds of game time. A scene load gains 0.25 a frame in Host.Frame, so it ends within 4 of
	/// these frames, and each line's effects have settled before View prints.
	/// </summary>
	public const int FramesPerLine = 20;

	/// <summary>
	/// Set by BuildMenu and cleared by BuildRace. Handle and View check it for null to tell the
	/// menu from a race.
	/// </summary>
	public static MenuClicksHandler Menu;
	public static ControllerOptions Controls;
	public static UIPopupList Popup;
	public static UIToggle[] Toggles;
	public static LoadingProgress Loading;
	public static LevelLoader[] Levels;

	public static Race_Manager Race;
	public static TouchDriveManager Drive;
	public static AudioListener Listener;

	/// <summary>
	/// These are MenuClicksHandler's own public instance fields. BuildMenu makes an object for each
	/// one, and View lists the active GameObject ones in this order.
	/// </summary>
	static readonly FieldInfo[] MenuFields = typeof(MenuClicksHandler).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);

	public static void Main()
	{
		Begin();
		Console.WriteLine(View());
		string line;
		// Ends at the end of input, or once Application.Quit has set Host.Quitting.
		while (!Host.Quitting && (line = Console.ReadLine()) != null)
		{
			// Host.Try prints an exception from one line, and the loop reads the next line.
			Host.Try(() => Handle(line));
			Frames(FramesPerLine);
			Console.WriteLine(View());
		}
	}

	/// <summary>
	/// Registers the scenes, loads the menu and runs its first frames.
	/// </summary>
	public static void Begin()
	{
		// Both maps share one builder, so only Host.Scene tells them apart.
		Host.Scenes["Menu"] = BuildMenu;
		Host.Scenes["Map1"] = BuildRace;
		Host.Scenes["Map2"] = BuildRace;
		Host.LoadScene("Menu");
		// The first Host.Frame sends Awake and Start to the menu's objects, so the menu is set up
		// before the first View.
		Frames(FramesPerLine);
	}

	public static void BuildMenu()
	{
		Race = null;
		Menu = new GameObject("Menu").AddComponent<MenuClicksHandler>();
		// GameObject fields named here start active and all others start inactive, so every other
		// window stays hidden until a script activates it.
		var active = new[] { "MainWindow", "MusicOn", "SoundOn", "Music" };
		foreach (var field in MenuFields)
		{
			var gameObject = new GameObject(field.Name);
			if (field.FieldType == typeof(GameObject))
			{
				gameObject.SetActive(active.Contains(field.Name));
				field.SetValue(Menu, gameObject);
			}
			else if (field.FieldType == typeof(Transform))
			{
				// A Transform goes under the window its name starts with, and otherwise under
				// MainWindow. For example, AudioMapBar goes to AudioWindow, SelectionMap2 to
				// SelectionWindow and IconBackground to MainWindow. Window reads that field's
				// current value, so the window field must come before these fields in MenuFields,
				// or this throws.
				var window = new[] { "Audio", "Selection", "Options" }.FirstOrDefault(field.Name.StartsWith) ?? "Main";
				gameObject.transform.parent = Window(window + "Window").transform;
				field.SetValue(Menu, gameObject.transform);
			}
			else
			{
				// Every other field gets a UILabel, such as NameText, which View reads, and
				// PlayerName, which Handle writes. SetValue throws if the field can't hold one.
				field.SetValue(Menu, gameObject.AddComponent<UILabel>());
			}
		}

		Controls = Child(Menu.GameWindow, "Controls").AddComponent<ControllerOptions>();
		Popup = Child(Menu.GameWindow, "Popup").AddComponent<UIPopupList>();
		// These names must match the text of Handle's Toggle lines, because Handle finds a toggle
		// by its object's name.
		Toggles = new[] { "Button Steer", "Tilt Steer", "Wheel Steer" }.Select(name => Child(Menu.GameWindow, name).AddComponent<UIToggle>()).ToArray();

		Loading = Menu.LoadingWindow.AddComponent<LoadingProgress>();
		Loading.ProgressBar = Child(Menu.LoadingWindow, "Bar").AddComponent<UISprite>();
		Loading.PercentageText = Child(Menu.LoadingWindow, "Text").AddComponent<UILabel>();

		// There are six level buttons, three to a map. For example, i=4 gives window
		// MapSelection1, button Level 2, LevelNo 2 and MapName Map2. Handle indexes this array
		// with the same layout.
		Levels = new LevelLoader[6];
		for (int i = 0; i < Levels.Length; i++)
		{
			var button = Child(Child(Window("MapSelection" + i / 3), "Levels"), "Level " + (i % 3 + 1));
			button.AddComponent<UIButton>();
			Levels[i] = button.AddComponent<LevelLoader>();
			Levels[i].LevelNo = i % 3 + 1;
			Levels[i].MapName = "Map" + (i / 3 + 1);
			Levels[i].LoadingWindow = Menu.LoadingWindow;
		}

		new GameObject("Analytics").AddComponent<GoogleAnalytics>();
	}

	public static void BuildRace()
	{
		// BuildRace leaves the other menu fields, such as Controls and Levels, pointing at the
		// dropped objects.
		Menu = null;
		var race = new GameObject("Race");
		Race = race.AddComponent<Race_Manager>();
		var levelManager = race.AddComponent<LevelManager>();
		levelManager.RaceManager = Race;
		levelManager.LevelData = race.AddComponent<LoadXMLDataNew>();
		Drive = race.AddComponent<TouchDriveManager>();
		var camera = new GameObject("Camera");
		Listener = camera.AddComponent<AudioListener>();
		var settings = race.AddComponent<ControllerSettings>();
		settings.SteeringType = ControllerSettings.ControllType.BrakeWheelSteer;
		settings.DriveManager = Drive;
		settings.GameCamera = camera;
	}

	/// <summary>
	/// Passes on one line of input: a click, a key, a choice or typed text.
	/// </summary>
	public static void Handle(string line)
	{
		// Splits into at most two parts: Toggle Tilt Steer gives Toggle and Tilt Steer, and a
		// single word leaves rest empty.
		var words = line.Split(' ', 2);
		var rest = words.Length > 1 ? words[1] : "";
		int level;
		// In any scene, Escape is held for three frames and then released. The next Host.Frame
		// reports it once through Input.GetKeyUp, so one line makes one press.
		if (line == "Escape")
		{
			Host.Key(KeyCode.Escape, true);
			Frames(3);
			Host.Key(KeyCode.Escape, false);
		}
		else if (Menu == null)
		{
			Console.WriteLine("Nothing to click in " + Host.Scene + ": " + line);
		}
		else if (words[0] == "Level" && int.TryParse(rest, out level) && level >= 1 && level <= 3 && (Menu.MapSelection0.activeSelf || Menu.MapSelection1.activeSelf))
		{
			// If MapSelection0 is open, buttons 0 to 2 are used, otherwise 3 to 5. For example,
			// Level 2 on MapSelection1 gives index 4.
			var button = Levels[(Menu.MapSelection0.activeSelf ? 0 : 3) + level - 1].gameObject;
			if (button.GetComponent<UIButton>().isEnabled)
			{
				button.SendMessage("OnClick");
			}
			else
			{
				Console.WriteLine("Level " + level + " is locked");
			}
		}
		else if (words[0] == "Popup")
		{
			Popup.value = rest;
			UIPopupList.current = Popup;
			Controls.OnDifficultyChange();
		}
		else if (words[0] == "Toggle" && Toggles.Any(t => t.gameObject.name == rest))
		{
			// Toggles that are on, other than the chosen one, are turned off first, each with its
			// own callback, and the chosen one is turned on last. For example, with Tilt Steer on,
			// Toggle Wheel Steer calls OnValueChange for Tilt Steer off and then for Wheel Steer
			// on.
			foreach (var toggle in Toggles.Where(t => t.value && t.gameObject.name != rest).Concat(Toggles.Where(t => t.gameObject.name == rest)))
			{
				toggle.value = toggle.gameObject.name == rest;
				UIToggle.current = toggle;
				Controls.OnValueChange();
			}
		}
		else if (words[0] == "Name")
		{
			Menu.PlayerName.text = rest;
		}
		else if (typeof(MenuClicksHandler).GetMethod(line, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null)
		{
			Menu.gameObject.SendMessage(line);
		}
		else
		{
			Console.WriteLine("Nothing to click: " + line);
		}
	}

	/// <summary>
	/// Runs frames; while a scene loads, prints the loading window's text each frame.
	/// </summary>
	public static void Frames(int count)
	{
		// Host.Loading is null again from the frame on which the load ends, so that frame prints
		// nothing.
		for (int i = 0; i < count; i++)
		{
			Host.Frame();
			if (Host.Loading != null)
			{
				Console.WriteLine(Loading.PercentageText.text);
			}
		}
	}

	/// <summary>
	/// What a player sees: the open windows and the name, or the race's settings.
	/// </summary>
	public static string View()
	{
		if (Menu != null)
		{
			var open = MenuFields.Where(f => f.FieldType == typeof(GameObject)).Select(f => (GameObject)f.GetValue(Menu)).Where(o => o.activeSelf);
			return "Menu: " + string.Join(" ", open.Select(o => o.name)) + "; name: " + Menu.NameText.text;
		}
		return Host.Scene + ": players " + Race.RacePlayers + ", laps " + Race.RaceLaps + ", " + Race.RaceType
			+ "; controls " + Drive.ControlTemplate + ", sensitivity " + Drive._SteerSensitivity + "; listener " + (Listener.enabled ? "on" : "off");
	}

	static GameObject Window(string name)
	{
		// An unknown name makes GetField return null, and then this throws NullReferenceException.
		// A window field that isn't assigned yet gives null.
		return (GameObject)typeof(MenuClicksHandler).GetField(name).GetValue(Menu);
	}

	static GameObject Child(GameObject parent, string name)
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}
}
