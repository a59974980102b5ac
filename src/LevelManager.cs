/*
 * Before the race starts, loads the level table from XML and copies the player count, lap count
 * and race type for the chosen map and level into the race manager. The map comes from the Map
 * preference and the level from the static, 1-based ActualLevel.
 */
using UnityEngine;
using RacingGameKit;

public class LevelManager : MonoBehaviour
{
	public Race_Manager RaceManager;
	public LoadXMLDataNew LevelData;

	void Awake()
	{
		LevelData.InitializeDataLoader();
		if(PlayerPrefs.GetInt("Map") == 0)
		{
			// ActualLevel is 1-based, so level 3 reads index 2. A stored Map other than 0 or 1
			// leaves the race manager unchanged.
			RaceManager.RacePlayers = LevelData.XmlData.GameData.Map[0].level[LoadXMLDataNew.ActualLevel-1].TotalPlayers;
			RaceManager.RaceLaps = LevelData.XmlData.GameData.Map[0].level[LoadXMLDataNew.ActualLevel-1].Laps;
			
			// Racetype 0 gives a circuit race, and any other value gives a lap knockout race.
			if(LevelData.XmlData.GameData.Map[0].level[LoadXMLDataNew.ActualLevel-1].Racetype == 0)
			{
				RaceManager.RaceType =  RaceTypeEnum.Circuit;
			}
			else
			{
				RaceManager.RaceType = RaceTypeEnum.LapKnockout;
			}
		}
		else if (PlayerPrefs.GetInt("Map") == 1)
		{
			RaceManager.RacePlayers = LevelData.XmlData.GameData.Map[1].level[LoadXMLDataNew.ActualLevel-1].TotalPlayers;
			RaceManager.RaceLaps = LevelData.XmlData.GameData.Map[1].level[LoadXMLDataNew.ActualLevel-1].Laps;
			
			if(LevelData.XmlData.GameData.Map[1].level[LoadXMLDataNew.ActualLevel-1].Racetype == 0)
			{
				RaceManager.RaceType =  RaceTypeEnum.Circuit;
			}
			else
			{
				RaceManager.RaceType = RaceTypeEnum.LapKnockout;
			}
		}
	}

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
}
