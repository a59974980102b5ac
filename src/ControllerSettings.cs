/*
 * Turns the stored ControllType preference into a steering type at start, then applies the
 * matching touch control template to the drive manager on every frame. If the preference is
 * missing or outside 1 to 3, SteeringType keeps its Inspector value. A stored Music value of 0
 * turns off the camera's audio listener.
 */
using UnityEngine;

public class ControllerSettings : MonoBehaviour
{
	/// <summary>
	/// Member order does not follow the stored numbers: preference 1 maps to BrakeButtonSteer, the
	/// second member, and 2 maps to BrakeTiltSteer, the first.
	/// </summary>
	public enum ControllType
	{
		BrakeTiltSteer,
		BrakeButtonSteer,
		BrakeWheelSteer
	}

	public ControllType SteeringType;
	public TouchDriveManager DriveManager;
	public GameObject GameCamera;

	void Awake()
	{
		
	}

	// Use this for initialization
	void Start ()
	{
		if (PlayerPrefs.GetInt("ControllType") == 1)
		{
			SteeringType = ControllType.BrakeButtonSteer;
		}
		else if (PlayerPrefs.GetInt("ControllType") == 2)
		{
			SteeringType = ControllType.BrakeTiltSteer;
		}
		else if(PlayerPrefs.GetInt("ControllType") == 3)
		{
			SteeringType = ControllType.BrakeWheelSteer;
		}

		// Disable sound; with no stored Music the music was never turned off.

		if(PlayerPrefs.GetInt("Music", 1) == 0)
		{
			GameCamera.GetComponent<AudioListener>().enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch (SteeringType)
		{
		case ControllType.BrakeButtonSteer:
			DriveManager.SwitchTemplate(TouchDriveManager.eControlTemplate.BrakeButton_Steer);
			break;
			
		case ControllType.BrakeTiltSteer:
			DriveManager.SwitchTemplate(TouchDriveManager.eControlTemplate.BrakeTilt_Steer);
			// Tilt steering also sets the steer sensitivity to 2, and this is reapplied on every
			// frame along with the template.
			DriveManager._SteerSensitivity = 2.0f;
			break;
			
		case ControllType.BrakeWheelSteer:
			DriveManager.SwitchTemplate(TouchDriveManager.eControlTemplate.BrakeWheel_Steer);
			break;
		}
	}
}
