// Stand-in for the racing kit, which can't be had here: the race manager's settings that src/
// sets. The race itself is not rebuilt.
using UnityEngine;

namespace RacingGameKit
{
	public enum RaceTypeEnum
	{
		Circuit,
		LapKnockout
	}

	public class Race_Manager : MonoBehaviour
	{
		public int RacePlayers;
		public int RaceLaps;
		public RaceTypeEnum RaceType;
	}
}
