// Stand-in for the touch driving controls, which can't be had here: it draws nothing and keeps
// the template that it was switched to.
using UnityEngine;

public class TouchDriveManager : MonoBehaviour
{
	public enum eControlTemplate
	{
		BrakeButton_Steer,
		BrakeTilt_Steer,
		BrakeWheel_Steer
	}

	public eControlTemplate ControlTemplate;
	public float _SteerSensitivity;

	public void SwitchTemplate(eControlTemplate template)
	{
		ControlTemplate = template;
	}
}
