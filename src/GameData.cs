using System;
using System.Xml;
using System.ComponentModel;
using System.Xml.Serialization;
using UnityEngine;

// Loads the xml stored inside the resource file.
public class XMLDataLoader
{
	// Filename is the file name of the xml file.
	private const string FileName = "gamedataXML";
	public TextAsset GameAsset;

	// basic structure of the xml file 
	// GameData
	// -- map [0] - level [rt,lap,tp]
	// -- map [1] - level [rt,lap,tp]
	// where rt -- race type
	// lap -- laps 
	// tp -- total
	private readonly GameData _gameData;

	/// <summary>
	/// Reads Resources/gamedataXML; if that asset is missing, GameData stays null and later lookups
	/// throw.
	/// </summary>
	public XMLDataLoader()
	{
		// Read data from the asset file.
		var asset = Resources.Load(FileName) as TextAsset;
		
		if (asset != null)
		{
			// Get the serializer to deserialize the data to GameData class.
			var serializer = new XmlSerializer(typeof (GameData));

			// Deserialize the xml data.
			var reader = XmlReader.Create(new System.IO.StringReader(asset.text));
			// The element names inside must match the property names, since no other names are
			// given.
			_gameData = serializer.Deserialize(reader) as GameData;
		}
	}

	public GameData GameData
	{
		get { return _gameData; }
	}

	void Start ()
	{	

	}
	
	void Update () 
	{

	}
}

[Serializable] // serialize the class.
[XmlRootAttribute(Namespace = "", IsNullable = false)] // set as root attribute.
[XmlType(AnonymousType = true), DesignerCategory("code")] // data type set and make it as designer code.
public class GameData
{
	/// <summary>
	/// Each repeated Map element becomes one array entry, in file order, so the index equals the
	/// Map preference.
	/// </summary>
	[XmlElement("Map")] // set the xml map as the GameDataMap class
	public GameDataMap[] Map { get; set; }
}

[XmlType(AnonymousType = true)] // set the variable as anonymous type.
public class GameDataMap // first level first map.
{
	/// <summary>
	/// Level elements are listed in order, so the first one is level 1.
	/// </summary>
	[XmlElement("level")] // set the xml map as the GameDataMap Level class
	public GameDataMapLevel[] level { get; set; }
}

[Serializable] // serialize the class.
[DesignerCategory("code")] // data type set and make it as designer code.
[XmlType(AnonymousType = true)] // set the variable as anonymous type.
public class GameDataMapLevel // second level contains 
{
	// as per the structure mentioned above the variable will contain the raceType
	// logic, Laps, Total players.
	public int Racetype { get; set; }
	public int Laps { get; set; } 
	public int TotalPlayers { get; set; }
}
