/*
 * Starts an asynchronous scene load in a coroutine and, once per frame until the load finishes,
 * shows its progress in a fill bar and a percentage label.
 */
using UnityEngine;
using System.Collections;

public class LoadingProgress : MonoBehaviour
{

	public UISprite ProgressBar;
	public UILabel PercentageText;
	private float _loadingProgress;

	// Use this for initialization
	void Start ()
	{		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void LoadLevelWithProgress(string LevelName)
	{
		StartCoroutine(DisplayLoadingScreen(LevelName));
	}

	IEnumerator DisplayLoadingScreen(string level)
	{
		AsyncOperation async = Application.LoadLevelAsync(level);	
		while (!async.isDone) 
		{
			_loadingProgress = async.progress;
			ProgressBar.fillAmount = _loadingProgress;
			// A progress of 0.456 becomes 45.6, which rounds to 46 and is shown as "Loading 46%".
			PercentageText.text = "Loading " + Mathf.Round(_loadingProgress * 100) + "%";
			Debug.Log(Mathf.Round(_loadingProgress * 100));
			yield return null;
		}
	}
}
