/*
 * Saves the chosen steering scheme from a popup list or from toggles as the integer preference
 * ControllType: 1 for button, 2 for tilt and 3 for wheel steering. ControllerSettings reads it
 * when a race starts. Any value that matches no label writes nothing, so the earlier choice stays
 * stored.
 */
using UnityEngine;

public class ControllerOptions : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void OnDifficultyChange()
	{
		if (UIPopupList.current.value == "Brake Button_Steer")
		{
			PlayerPrefs.SetInt("ControllType", 1);
		}
		else if (UIPopupList.current.value == "Brake Tilt_Steer")
		{
			PlayerPrefs.SetInt("ControllType", 2);
		}
		else if (UIPopupList.current.value == "Brake Wheel_Steer")
		{
			PlayerPrefs.SetInt("ControllType", 3);
		}
	}

	public void OnValueChange()
	{
		// Toggle events also fire when a toggle switches off, and the value check keeps those
		// events from writing.
		if (UIToggle.current.gameObject.name == "Button Steer" && UIToggle.current.value == true)
		{
			PlayerPrefs.SetInt("ControllType", 1);
		}
		else if (UIToggle.current.gameObject.name == "Tilt Steer" && UIToggle.current.value == true)
		{
			PlayerPrefs.SetInt("ControllType", 2);
		}
		else if (UIToggle.current.gameObject.name == "Wheel Steer" && UIToggle.current.value == true)
		{
			PlayerPrefs.SetInt("ControllType", 3);
		}
	}

}
