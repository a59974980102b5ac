using UnityEngine;

public class LevelLoader : MonoBehaviour
{
	public string MapName = string.Empty;
	public int LevelNo;
	public GameObject LoadingWindow;
	public GameObject SelectionWindow;

	private HelperFunctions _helperFunctions;
	private UIButton _uiButton;

	void Awake()
	{
		_helperFunctions = new HelperFunctions();
		_uiButton = gameObject.GetComponent<UIButton>();
		// Assumes the button sits two levels below the selection window in the hierarchy.
		SelectionWindow = gameObject.transform.parent.transform.parent.transform.gameObject;
	}

	// Use this for initialization
	void Start () 
	{
		// Level 1 is always enabled; higher levels stay as placed until their unlock key is
		// checked.
		if(LevelNo > 1)
		{
			SetMissionSprites();
		}

		Debug.Log(MapName + " Level " + LevelNo);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	
	/// <summary>
	/// Raises the click event when user click the level button. Loads the level as per the numbber.
	/// </summary>
	void OnClick()
	{
		// The shown ad is followed by loading the next one so a later click has one ready.
		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
		// Must be set before the scene loads, since LevelManager reads this static in Awake.
		LoadXMLDataNew.ActualLevel = LevelNo;
		_helperFunctions.EnableDisable(SelectionWindow,false);
		_helperFunctions.EnableDisable(LoadingWindow,true);
		LoadingWindow.GetComponent<LoadingProgress>().LoadLevelWithProgress(MapName);
	}

	/// <summary>
	/// Sets the mission sprites. Handled the level unlocking.
	/// </summary>
	public void SetMissionSprites()
	{
		// A level unlocks when the key "<MapName> Level <LevelNo>" exists, whatever its value; for
		// example "Map1 Level 3".
		if(PlayerPrefs.HasKey(MapName + " Level " + LevelNo))
		{
			_uiButton.isEnabled = true;
		}
		else
		{
			_uiButton.isEnabled = false;
		}
	}
}
