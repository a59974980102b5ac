using UnityEngine;

public class LoadXMLDataNew : MonoBehaviour
{
	public XMLDataLoader XmlData;
	/// <summary>
	/// Static so the chosen level survives the scene load; defaults to level 1.
	/// </summary>
	public static int ActualLevel = 1;
	
	public void InitializeDataLoader()
	{
		XmlData = new XMLDataLoader();
	}

	void Awake()
	{
	}

	// Use this for initialization
	void Start () 
	{	

	}
	
	// Update is called once per frame
	void Update () 
	{

	}


	public void LevelInformation()
	{
	
	}

	/// <summary>
	/// Returns 0 when text is null or not a number.
	/// </summary>
	private int ParseInteger(string text)
	{
		int value = 0;
		int.TryParse(text, out value);
		return value;
	}
}
