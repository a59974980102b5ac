// Stand-in for Google Analytics, which can't be had here: it sends nothing and logs each screen.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics instance;

	void Awake()
	{
		instance = this;
	}

	public void LogScreen(string name)
	{
		Debug.Log("Analytics: screen " + name);
	}
}
