/*
 * Wraps SetActive so that menu scripts show and hide their windows through one call.
 */
using UnityEngine;
using System.Collections;

public class HelperFunctions 
{
	// function to enable disable a gameobject.
	public void EnableDisable( GameObject gO, bool bValue)
	{
		gO.SetActive(bValue);
	}

	public void LoadLevelWithProgress(string levelName)
	{
	}
	
	IEnumerator DisplayLoadingScreen(string level) 
	{
		Application.LoadLevelAsync(level);
		yield return null;
	}
}
