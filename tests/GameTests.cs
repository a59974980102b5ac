/*
 * Drives the example's scenes through Program.Handle and Program.Frames, then checks Program.View,
 * PlayerPrefs and captured console output. All tests share static state: the Program fields,
 * Host's scene and object lists, and the PlayerPrefs file on disk, which outlives a run. Tests
 * therefore set or delete the keys they depend on before starting, and the assembly attribute
 * turns off parallel runs.
 */
using System;
using System.IO;
using RacingGameKit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs the scenes that the example builds, with the engine stand-in's frames.
public class GameTests
{
	/// <summary>
	/// A leftover LevelCleared would open a map window, so removing it makes the menu start on
	/// MainWindow.
	/// </summary>
	static void Begin()
	{
		PlayerPrefs.DeleteKey("LevelCleared");
		Program.Begin();
	}

	/// <summary>
	/// Does the same as one turn of Program.Main but without Host.Try, so an exception from a line
	/// fails the test.
	/// </summary>
	static void Click(params string[] lines)
	{
		foreach (var line in lines)
		{
			Program.Handle(line);
			Program.Frames(Program.FramesPerLine);
		}
	}

	/// <summary>
	/// Captures what the example and the stub's Debug.Log print, and puts the old writer back even
	/// if the action throws.
	/// </summary>
	static string Output(Action action)
	{
		var writer = new StringWriter();
		var console = Console.Out;
		Console.SetOut(writer);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return writer.ToString();
	}

	/// <summary>
	/// Map and level are set before Begin because race set-up reads them. The race scene is then
	/// built directly, with no loading window, and one frame sends its Awake and Start. The scene
	/// is Map1 whatever the map is, since both names share BuildRace.
	/// </summary>
	static void LoadRace(int map, int level)
	{
		PlayerPrefs.SetInt("Map", map);
		LoadXMLDataNew.ActualLevel = level;
		Program.Begin();
		Host.LoadScene("Map1");
		Program.Frames(1);
	}

	[Fact]
	public void MenuStartShowsNameLoadsAdAndLogsScreen()
	{
		PlayerPrefs.SetString("PlayerName", "Ace");
		var output = Output(Begin);
		Assert.Equal("Menu: MainWindow MusicOn SoundOn Music; name: Ace", Program.View());
		Assert.Contains("Ad: interstitial loaded", output);
		Assert.Contains("Analytics: screen MainMenu", output);
	}

	[Fact]
	public void MenuStartOpensClearedMapWindowOnceAndNamesDriverByDefault()
	{
		PlayerPrefs.DeleteKey("PlayerName");
		for (int map = 0; map < 2; map++)
		{
			PlayerPrefs.SetInt("LevelCleared", map);
			Program.Begin();
			// LevelCleared 0 opens MapSelection0 and 1 opens MapSelection1, and each start deletes
			// the key.
			Assert.StartsWith("Menu: MapSelection" + map + " Music", Program.View());
			Assert.EndsWith("name: Driver", Program.View());
			Assert.False(PlayerPrefs.HasKey("LevelCleared"));
		}
	}

	[Fact]
	public void WindowButtonsOpenTheirWindowsAndTweenPiecesIn()
	{
		Begin();
		Program.Handle("ShowOptions");
		// One 0.1-second frame leaves the tween partway, strictly inside the bounds below; twenty
		// more frames, 2 seconds, finish it.
		Program.Frames(1);
		Assert.InRange(Program.Menu.OptionsButtonBackground.localPosition.x, -1550f, -1f);
		Program.Frames(Program.FramesPerLine);
		Assert.Equal(0f, Program.Menu.OptionsButtonBackground.localPosition.x);
		Assert.Equal(2f, Program.Menu.OptionsMapBar.localPosition.x);
		Assert.StartsWith("Menu: OptionsWindow Music", Program.View());
		Click("Audio");
		Assert.StartsWith("Menu: AudioWindow Music", Program.View());
		Assert.Equal(426.1003f, Program.Menu.AudioMapBar.localPosition.y);
		Click("BackToMenu", "Game");
		Assert.StartsWith("Menu: GameWindow Music", Program.View());
		Click("BackToMenu", "BackToMenu");
		Assert.StartsWith("Menu: MainWindow Music", Program.View());
		Assert.Equal(655f, Program.Menu.IconBackground.localPosition.x);
		// An ad is shown and the next one loaded, so the load is the last thing printed.
		var output = Output(() => Click("QuickRace"));
		Assert.Contains("Ad: interstitial shown", output);
		Assert.EndsWith("Ad: interstitial loaded", output.Trim());
		Assert.StartsWith("Menu: SelectionWindow Music", Program.View());
		Assert.Equal(390f, Program.Menu.SelectionMap2.localPosition.x);
		Click("Map0");
		Assert.Equal(0, PlayerPrefs.GetInt("Map"));
		Assert.StartsWith("Menu: MapSelection0 Music", Program.View());
		Click("BackToMenu", "Map1");
		Assert.Equal(1, PlayerPrefs.GetInt("Map"));
		Assert.StartsWith("Menu: MapSelection1 Music", Program.View());
		Click("BackToMenu", "BackToMenu", "ShowSelection");
		Assert.StartsWith("Menu: SelectionWindow Music", Program.View());
	}

	[Fact]
	public void EscapeStepsBackOncePerPressThenOpensQuitWindow()
	{
		Begin();
		// One Escape steps back from AudioWindow to OptionsWindow and the next to MainWindow; on
		// MainWindow, Escape opens QuitWindow.
		Click("ShowOptions", "Audio", "Escape");
		Assert.StartsWith("Menu: OptionsWindow Music", Program.View());
		Click("Escape");
		Assert.StartsWith("Menu: MainWindow Music", Program.View());
		Click("Escape");
		Assert.StartsWith("Menu: QuitWindow Music", Program.View());
	}

	[Fact]
	public void QuitWindowCancelsWithAnAdOrQuits()
	{
		Begin();
		Click("Escape");
		var output = Output(() => Click("CancelQuit"));
		Assert.Contains("Ad: interstitial shown", output);
		Assert.StartsWith("Menu: MainWindow Music", Program.View());
		Click("QuitGame");
		Assert.True(Host.Quitting);
	}

	[Fact]
	public void DriverNameIsStoredAndShown()
	{
		Begin();
		Click("DriverName");
		Assert.StartsWith("Menu: EditNameWindow Music", Program.View());
		// Name writes the label text directly, and DriverOk then stores it.
		Click("Name Max", "DriverOk");
		Assert.Equal("Max", PlayerPrefs.GetString("PlayerName"));
		Assert.Equal("Menu: MainWindow MusicOn SoundOn Music; name: Max", Program.View());
	}

	[Fact]
	public void MusicAndSoundSwitchesStoreTheirKeys()
	{
		Begin();
		// With DisableMusic absent and music on, BackgroundMusicOn leaves the key absent. After
		// both switches are off, the same click stores 1 and shows MusicOn and Music again.
		PlayerPrefs.DeleteKey("DisableMusic");
		Click("BackgroundMusicOn");
		Assert.False(PlayerPrefs.HasKey("DisableMusic"));
		Click("TurnMusicOff", "TurnSoundOff");
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.StartsWith("Menu: MainWindow MusicOff SoundOff;", Program.View());
		Click("BackgroundMusicOn");
		Assert.Equal(1, PlayerPrefs.GetInt("DisableMusic"));
		Assert.StartsWith("Menu: MainWindow MusicOn SoundOff Music;", Program.View());
		Click("TurnMusicOff", "TurnMusicOn", "TurnSoundOn");
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Assert.StartsWith("Menu: MainWindow MusicOn SoundOn Music;", Program.View());
		Click("SoundEffectsOff");
		Assert.Equal(0, PlayerPrefs.GetInt("DisableSounds"));
		Click("SoundEffectsOn");
		Assert.Equal(1, PlayerPrefs.GetInt("DisableSounds"));
	}

	[Fact]
	public void StoreLinksOpenTheirPages()
	{
		Begin();
		var output = Output(() => Click("RateUs", "MoreGames"));
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", output);
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=", output);
	}

	[Fact]
	public void ControlsChoiceStoresControllType()
	{
		Begin();
		Click("ShowOptions", "Game");
		// Item i and toggle i each store ControllType i+1, so Brake Tilt_Steer and Tilt Steer both
		// give 2. The key is deleted first so the value comes from that one choice.
		string[] items = { "Brake Button_Steer", "Brake Tilt_Steer", "Brake Wheel_Steer" };
		string[] toggles = { "Button Steer", "Tilt Steer", "Wheel Steer" };
		for (int i = 0; i < 3; i++)
		{
			PlayerPrefs.DeleteKey("ControllType");
			Click("Popup " + items[i]);
			Assert.Equal(i + 1, PlayerPrefs.GetInt("ControllType"));
			PlayerPrefs.DeleteKey("ControllType");
			Click("Toggle " + toggles[i]);
			Assert.Equal(i + 1, PlayerPrefs.GetInt("ControllType"));
		}
	}

	[Fact]
	public void ControlsChoiceLeavesControllTypeForOtherItemsAndToggleOff()
	{
		Begin();
		Click("Toggle Tilt Steer", "Popup Brake Other_Steer");
		Assert.Equal(2, PlayerPrefs.GetInt("ControllType"));
		// Handle only turns toggles on, so turning one off is done by hand here; like an item
		// outside the three, it leaves 2.
		Program.Toggles[0].value = false;
		UIToggle.current = Program.Toggles[0];
		Program.Controls.OnValueChange();
		Assert.Equal(2, PlayerPrefs.GetInt("ControllType"));
	}

	[Fact]
	public void OpenLevelButtonLoadsItsMap()
	{
		Begin();
		// Map1 opens MapSelection1, whose first button is Levels[3] with MapName Map2, so Level 1
		// loads scene Map2.
		Click("QuickRace", "Map1");
		var output = Output(() => Click("Level 1"));
		Assert.Contains("Ad: interstitial shown", output);
		Assert.Equal(1, LoadXMLDataNew.ActualLevel);
		Assert.Equal("Map2", Host.Scene);
	}

	[Fact]
	public void LevelButtonsLockWithoutTheirKeyAndLockedOnesLoadNothing()
	{
		// Map0's buttons read keys named Map1 Level n: level 1 opens without a key, level 2 is
		// locked while its key is absent, and level 3 opens with its key.
		PlayerPrefs.DeleteKey("Map1 Level 2");
		PlayerPrefs.SetInt("Map1 Level 3", 1);
		Begin();
		Click("QuickRace", "Map0");
		Assert.True(Program.Levels[0].gameObject.GetComponent<UIButton>().isEnabled);
		Assert.False(Program.Levels[1].gameObject.GetComponent<UIButton>().isEnabled);
		Assert.True(Program.Levels[2].gameObject.GetComponent<UIButton>().isEnabled);
		Click("Level 2");
		Assert.Equal("Menu", Host.Scene);
		Assert.StartsWith("Menu: MapSelection0 Music", Program.View());
	}

	[Fact]
	public void LoadingBarFollowsProgress()
	{
		Begin();
		Click("QuickRace", "Map0");
		// Handle is called without Frames, so each Host.Frame below is one 0.25 step of the load.
		Program.Handle("Level 1");
		Assert.StartsWith("Menu: LoadingWindow Music", Program.View());
		Host.Frame();
		Assert.Equal(0.25f, Program.Loading.ProgressBar.fillAmount);
		Assert.Equal("Loading 25%", Program.Loading.PercentageText.text);
		Host.Frame();
		Assert.Equal("Loading 50%", Program.Loading.PercentageText.text);
	}

	[Fact]
	public void RaceIsSetUpFromTheLevelData()
	{
		LoadRace(1, 1);
		Assert.StartsWith("Map1: players 5, laps 3, LapKnockout;", Program.View());
	}

	[Fact]
	public void RaceSetUpRules()
	{
		LoadRace(0, 2);
		Assert.StartsWith("Map1: players 6, laps 3, Circuit;", Program.View());
		// Map 2 leaves the manager's defaults: zero players, zero laps, and Circuit.
		LoadRace(2, 1);
		Assert.StartsWith("Map1: players 0, laps 0, Circuit;", Program.View());
		PlayerPrefs.SetInt("Map", 0);
		LoadXMLDataNew.ActualLevel = 4;
		// The IndexOutOfRangeException reaches the test unwrapped because Host.Call invokes with
		// DoNotWrapExceptions.
		Assert.Throws<IndexOutOfRangeException>(() => Program.Race.gameObject.SendMessage("Awake"));
	}

	[Fact]
	public void RaceControlsFollowControllTypeAndMusic()
	{
		PlayerPrefs.SetInt("ControllType", 2);
		PlayerPrefs.SetInt("Music", 0);
		LoadRace(0, 1);
		// After the template is switched away, one frame later it is BrakeTilt_Steer again, so
		// ControllType 2 is reapplied during frames and not only at set-up.
		Program.Drive.SwitchTemplate(TouchDriveManager.eControlTemplate.BrakeButton_Steer);
		Program.Frames(1);
		Assert.EndsWith("controls BrakeTilt_Steer, sensitivity 2; listener off", Program.View());
	}

	[Fact]
	public void RaceControlsKeepSceneValueWithoutControllTypeAndListenWithMusic()
	{
		PlayerPrefs.DeleteKey("ControllType");
		PlayerPrefs.SetInt("Music", 1);
		LoadRace(0, 1);
		// Without ControllType, the scene's BrakeWheelSteer stays; both Music 1 and a missing
		// Music key leave the listener on.
		Assert.EndsWith("controls BrakeWheel_Steer, sensitivity 0; listener on", Program.View());
		PlayerPrefs.DeleteKey("Music");
		LoadRace(0, 1);
		Assert.EndsWith("listener on", Program.View());
	}
}
