/*
 * Runs the main menu by deactivating one window and activating another in response to button
 * handlers and the Escape key, then running a tween that slides the new window's parts in from
 * fixed far positions. Escape and BackToMenu check windows in the same order and step back one
 * level. The handlers also write player choices such as Map, Music and PlayerName to PlayerPrefs,
 * where the level and settings scripts read them later. At start, a stored LevelCleared value
 * reopens a map's level list.
 */
using UnityEngine;

public class MenuClicksHandler : MonoBehaviour 
{
	/// <summary>
	/// HelperFunctions has no fields, so one instance created at field initialization serves every
	/// call.
	/// </summary>
	private HelperFunctions _helperFunctions = new HelperFunctions();

	public GameObject OptionsWindow;
	public GameObject MainWindow;
	public GameObject SelectionWindow;
	public GameObject AudioWindow;
	public GameObject GameWindow;
	public GameObject LoadingWindow;
	public GameObject MapSelection0;
	public GameObject MapSelection1;
	public GameObject QuitWindow;
	public GameObject EditNameWindow;

	//Tween variables for each window objects.
	public Transform IconBackground;
	public Transform Logo;

	public Transform AudioButtonsBackground;
	public Transform AudioMapBar;
	public Transform AudioFlag;

	public Transform SelectionMapBar;
	public Transform SelectionMap1;
	public Transform SelectionMap2;

	public Transform OptionsButtonBackground;
	public Transform OptionsMapBar;
	/// <summary>
	/// These are on and off indicator pairs, and the Turn methods always show one object of a pair
	/// and hide the other.
	/// </summary>
	public GameObject MusicOn;
	public GameObject MusicOff;
	public GameObject SoundOn;
	public GameObject SoundOff;
	/// <summary>
	/// This object is switched on and off to start or stop the menu music, and BackgroundMusicOn
	/// checks its active state.
	/// </summary>
	public GameObject Music;

	public UILabel PlayerName;
	public UILabel NameText;

	/// <summary>
	/// Acts as a latch for Escape: Update clears it on the first handled frame of a press and sets
	/// it again when the key is released, so holding Escape moves back only one window.
	/// </summary>
	private bool AllowClicks = true;

	// Use this for initialization
	void Start () 
	{		
		AdmobAd.Instance().LoadInterstitialAd(true);

		// Screen logging runs only when an analytics instance exists.
		if(GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen("MainMenu");
		}
		
		if(PlayerPrefs.HasKey("PlayerName"))
		{
			NameText.text = PlayerPrefs.GetString("PlayerName");
		}
		else
		{
			NameText.text = "Driver";
		}

		// LevelCleared holds the map to return to after a race: 0 opens the first map's level list
		// and 1 the second. The key is then deleted so that the next menu load starts at the main
		// window, while other values leave the key and the windows untouched.
		if(PlayerPrefs.HasKey("LevelCleared"))
		{
			if(PlayerPrefs.GetInt("LevelCleared") == 0)
			{
				// Puts the main window's icon and logo at their start positions before the window
				// is hidden.
				SetDefaultsMainWindow();
				_helperFunctions.EnableDisable(MainWindow,false);
				_helperFunctions.EnableDisable(MapSelection0,true);
				PlayerPrefs.DeleteKey("LevelCleared");
			}
			else if(PlayerPrefs.GetInt("LevelCleared") == 1)
			{
				SetDefaultsMainWindow();
				_helperFunctions.EnableDisable(MainWindow,false);
				_helperFunctions.EnableDisable(MapSelection1,true);
				PlayerPrefs.DeleteKey("LevelCleared");
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// GetKey is true on every frame the key is held, so the AllowClicks latch, not the key
		// state, limits this to one step per press.
		if(Input.GetKey(KeyCode.Escape))
		{
			// if window is audio.
			if(AudioWindow.activeSelf == true && AllowClicks == true)
			{
				AllowClicks = false;
				_helperFunctions.EnableDisable(AudioWindow,false);
				_helperFunctions.EnableDisable(OptionsWindow,true);
				OptionsWindowTween();
			}  
			// if window is Game Asset.
			else if(GameWindow.activeSelf == true && AllowClicks == true )			
			{
				AllowClicks = false;
				_helperFunctions.EnableDisable(GameWindow,false);
				_helperFunctions.EnableDisable(OptionsWindow,true);
				OptionsWindowTween();
			}			 
			// if window is options then go to main window.
			else if(OptionsWindow.activeSelf == true && AllowClicks == true)
			{
				AllowClicks = false;
				_helperFunctions.EnableDisable(OptionsWindow,false);
				_helperFunctions.EnableDisable(MainWindow,true);
				MainWindowTween();
			}
			// selection window 
			else if(SelectionWindow.activeSelf == true && AllowClicks == true)
			{
				AllowClicks = false;
				_helperFunctions.EnableDisable(SelectionWindow,false);
				_helperFunctions.EnableDisable(MainWindow,true);
				MainWindowTween();
			}
			// selection map 1.
			else if(MapSelection0.activeSelf == true && AllowClicks == true)
			{
				AllowClicks = false;
				_helperFunctions.EnableDisable(MapSelection0,false);
				_helperFunctions.EnableDisable(SelectionWindow,true);
				SelectionWindowTween();
			}
			// selection map 2.
			else if(MapSelection1.activeSelf == true && AllowClicks == true)
			{
				AllowClicks = false;
				_helperFunctions.EnableDisable(MapSelection1,false);
				_helperFunctions.EnableDisable(SelectionWindow,true);
				SelectionWindowTween();
			}
			// if in main window raise exit function.
			else if(MainWindow.activeSelf == true && AllowClicks == true)
			{
				AllowClicks = false;
				SetDefaultsMainWindow();
				_helperFunctions.EnableDisable(MainWindow,false);
				_helperFunctions.EnableDisable(QuitWindow,true);
			}
		}
		
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			AllowClicks = true;
		}

	}

	/// <summary>
	/// Shows the options.
	/// </summary>
	public void ShowOptions()
	{
		Debug.Log("OptionsDisplayed");
		_helperFunctions.EnableDisable(MainWindow,false);
		_helperFunctions.EnableDisable(OptionsWindow,true);
		OptionsWindowTween();
	}

	/// <summary>
	/// Backs to menu.
	/// </summary>
	public void BackToMenu()
	{
		// Uses the same back order as the Escape handler but without the latch. With only the main
		// window or the quit window active, it does nothing.
		if(AudioWindow.activeSelf == true)
		{
			_helperFunctions.EnableDisable(AudioWindow,false);
			_helperFunctions.EnableDisable(OptionsWindow,true);
			OptionsWindowTween();
		} 
		else if(GameWindow.activeSelf == true)
		{
			_helperFunctions.EnableDisable(GameWindow,false);
			_helperFunctions.EnableDisable(OptionsWindow,true);
			OptionsWindowTween();
		}	
		else if(OptionsWindow.activeSelf == true)
		{
			_helperFunctions.EnableDisable(OptionsWindow,false);
			_helperFunctions.EnableDisable(MainWindow,true);
			MainWindowTween();
		}
		else if(SelectionWindow.activeSelf == true)
		{
			_helperFunctions.EnableDisable(SelectionWindow,false);
			_helperFunctions.EnableDisable(MainWindow,true);
			MainWindowTween();
		}
		else if(MapSelection0.activeSelf == true)
		{
			_helperFunctions.EnableDisable(MapSelection0,false);
			_helperFunctions.EnableDisable(SelectionWindow,true);
			SelectionWindowTween();
		}
		else if(MapSelection1.activeSelf == true)
		{
			_helperFunctions.EnableDisable(MapSelection1,false);
			_helperFunctions.EnableDisable(SelectionWindow,true);
			SelectionWindowTween();
		}
	}

	/// <summary>
	/// Quicks the race.
	/// </summary>
	public void QuickRace()
	{
		// Opens the selection window, shows an interstitial ad and then requests the next one.
		ShowSelection();
		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
	
	/// <summary>
	/// Audio this instance.
	/// </summary>
	public void Audio()
	{
		_helperFunctions.EnableDisable(OptionsWindow,false);
		_helperFunctions.EnableDisable(AudioWindow,true);
		AudioWindowTween();
	}
	
	/// <summary>
	/// Game this instance.
	/// </summary>
	public void Game()
	{
		// Unlike the other window switches, the game window appears without a tween.
		_helperFunctions.EnableDisable(OptionsWindow,false);
		_helperFunctions.EnableDisable(GameWindow,true);
	}

	/// <summary>
	/// Turns the music on.
	/// </summary>
	public void TurnMusicOn()
	{
		_helperFunctions.EnableDisable(MusicOff,false);
		_helperFunctions.EnableDisable(MusicOn,true);
		Music.SetActive(true);
		// ControllerSettings reads this value, and only 0 turns off the race camera's audio
		// listener.
		PlayerPrefs.SetInt("Music", 1);
	}

	/// <summary>
	/// Turns the music off.
	/// </summary>
	public void TurnMusicOff()
	{
		_helperFunctions.EnableDisable(MusicOn,false);
		_helperFunctions.EnableDisable(MusicOff,true);
		Music.SetActive(false);
		PlayerPrefs.SetInt("Music", 0);
	}

	/// <summary>
	/// Turns the sound on.
	/// </summary>
	public void TurnSoundOn()
	{
		_helperFunctions.EnableDisable(SoundOff,false);
		_helperFunctions.EnableDisable(SoundOn,true);
	}

	/// <summary>
	/// Turns the sound off.
	/// </summary>
	public void TurnSoundOff()
	{
		_helperFunctions.EnableDisable(SoundOn,false);
		_helperFunctions.EnableDisable(SoundOff,true);
	}

	/// <summary>
	/// Map 1.
	/// </summary>
	public void Map0()
	{
		// LevelManager reads Map 0 to pick the first map's level data.
		PlayerPrefs.SetInt("Map",0);
		_helperFunctions.EnableDisable(SelectionWindow,false);
		_helperFunctions.EnableDisable(MapSelection0,true);
	}
	
	/// <summary>
	/// Map 2.
	/// </summary>
	public void Map1()
	{
		// Map 1 makes LevelManager read the second map's level data.
		PlayerPrefs.SetInt("Map",1);
		_helperFunctions.EnableDisable(SelectionWindow,false);
		_helperFunctions.EnableDisable(MapSelection1,true);
	}
	
	/// <summary>
	/// Shows the selection.
	/// </summary>
	public void ShowSelection()
	{		
		_helperFunctions.EnableDisable(MainWindow,false);
		_helperFunctions.EnableDisable(SelectionWindow,true);
		SelectionWindowTween();
	}
		
	/// <summary>
	/// Maps0s the level load.
	/// </summary>
	public void Map0LevelLoad()
	{
		// Only logs the level number of a LevelLoader on this same object and changes no state.
		Debug.Log(gameObject.GetComponent<LevelLoader>().LevelNo);
	}
	
	/// <summary>
	/// Maps1s the level load.
	/// </summary>
	public void Map1LevelLoad()
	{
		// Sets the static 1-based level number that LevelManager later uses as an index into the
		// level data.
		LoadXMLDataNew.ActualLevel = gameObject.GetComponent<LevelLoader>().LevelNo;
	}
	
	/// <summary>
	/// Backgrounds the music on.
	/// </summary>
	public void BackgroundMusicOn()
	{
		// Only acts when music is off; it stores Music 1 as TurnMusicOn does, and DisableMusic 1.
		if(Music.activeSelf == false)
		{
			PlayerPrefs.SetInt("DisableMusic",1);
			PlayerPrefs.SetInt("Music", 1);
			Music.SetActive(true);
			_helperFunctions.EnableDisable(MusicOn,true);
			_helperFunctions.EnableDisable(MusicOff,false);
		}
	}

	/// <summary>
	/// Sounds the effects off.
	/// </summary>
	public void SoundEffectsOff()
	{
		PlayerPrefs.SetInt("DisableSounds",0);
	}

	/// <summary>
	/// Sounds the effects on.
	/// </summary>
	public void SoundEffectsOn()
	{
		PlayerPrefs.SetInt("DisableSounds",1);
	}

	/// <summary>
	/// Quits the game.
	/// </summary>
	public void QuitGame()
	{
		Application.Quit();
	}

	/// <summary>
	/// If want to cancel the quit window.
	/// </summary>
	public void CancelQuit()
	{
		_helperFunctions.EnableDisable(QuitWindow, false);
		_helperFunctions.EnableDisable(MainWindow, true);
		MainWindowTween();		
		// Cancelling the quit prompt shows an interstitial ad and requests another.
		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
	}

	public void RateUs()
	{
		// Opens a fixed store page address.
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.racing.game&hl=en");
	}
	
	public void MoreGames()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Games&hl=en");
	}

	/// <summary>
	/// Places the icon background at x 1138 and the logo at x -1500, keeping y and z.
	/// MainWindowTween uses the same start positions, so the main window slides in from there next
	/// time.
	/// </summary>
	public void SetDefaultsMainWindow()
	{
		IconBackground.localPosition = new Vector3(1138.0f,IconBackground.localPosition.y,IconBackground.localPosition.z);
		Logo.localPosition = new Vector3(-1500,Logo.localPosition.y, Logo.localPosition.z);
	}

	public void DriverName()
	{
		_helperFunctions.EnableDisable(MainWindow,false);
		_helperFunctions.EnableDisable(EditNameWindow,true);
	}

	public void DriverOk()
	{
		// The entered name is stored and shown at once, and Start reads it back on later launches,
		// falling back to Driver when no name is stored.
		PlayerPrefs.SetString("PlayerName",PlayerName.text);
		NameText.text = PlayerName.text;
		_helperFunctions.EnableDisable(EditNameWindow,false);
		_helperFunctions.EnableDisable(MainWindow,true);
		MainWindowTween();


	}


	/// <summary>
	/// Tween for main window.
	/// </summary>
	public void MainWindowTween()
	{
		IconBackground.localPosition = new Vector3(1138.0f,IconBackground.localPosition.y,IconBackground.localPosition.z);
		Logo.localPosition = new Vector3(-1500,Logo.localPosition.y, Logo.localPosition.z);
		// The icon slides for 1 second and the logo for 0.5 seconds to their resting positions.
		// These two-argument Vector3 targets set z to 0.
		TweenPosition.Begin(IconBackground.gameObject,1.0f, new Vector3(655.0f,537.9f));
		TweenPosition.Begin(Logo.gameObject,0.5f,new Vector3(-543.3f,318.2954f));
	}

	/// <summary>
	/// Tween for audio window.
	/// </summary>
	public void AudioWindowTween()
	{
		// Both parts are first placed at fixed far positions, the buttons at x 1549 and the bar at
		// y 730, and the two-argument Vector3 sets z to 0.
		AudioButtonsBackground.localPosition = new Vector3(1549.037f,AudioButtonsBackground.localPosition.y);
		AudioMapBar.localPosition = new Vector3(AudioMapBar.localPosition.x, 730.0f);
		// The target reads localPosition.y after the reset above, so y stays as it is while x
		// moves from 1549 to 0 over 1 second.
		TweenPosition.Begin(AudioButtonsBackground.gameObject,1.0f,new Vector3(0f,AudioButtonsBackground.localPosition.y));
		TweenPosition.Begin(AudioMapBar.gameObject,1.0f, new Vector3(AudioMapBar.localPosition.x, 426.1003f));
	}

	/// <summary>
	/// Tween for selection window.
	/// </summary>
	public void SelectionWindowTween()
	{
		// The bar drops from y 758 to 380 while the two map panels move in from x -1229 and 1129
		// to -354 and 390, all over 1 second.
		SelectionMapBar.localPosition = new Vector3(SelectionMapBar.localPosition.x,758.0f);
		SelectionMap1.localPosition = new Vector3(-1229.0f,SelectionMap1.localPosition.y);
		SelectionMap2.localPosition = new Vector3(1129.0f,SelectionMap2.localPosition.y);
		TweenPosition.Begin(SelectionMapBar.gameObject,1.0f, new Vector3(SelectionMapBar.localPosition.x,380.0f));
		TweenPosition.Begin(SelectionMap1.gameObject,1.0f, new Vector3(-354,SelectionMap1.localPosition.y));
		TweenPosition.Begin(SelectionMap2.gameObject,1.0f, new Vector3(390,SelectionMap2.localPosition.y));
	}

	/// <summary>
	/// Tween for option window.
	/// </summary>
	public void OptionsWindowTween()
	{
		// The buttons move from x -1550 to 0 and the map bar from x 1925 to 2, both over 1 second
		// with y kept.
		OptionsButtonBackground.localPosition = new Vector3(-1550.096f,OptionsButtonBackground.localPosition.y);
		OptionsMapBar.localPosition = new Vector3(1925,OptionsMapBar.localPosition.y);
		TweenPosition.Begin(OptionsButtonBackground.gameObject,1.0f, new Vector3(0.0f,OptionsButtonBackground.localPosition.y));
		TweenPosition.Begin(OptionsMapBar.gameObject,1.0f, new Vector3(2,OptionsMapBar.localPosition.y));
	}
}
