/*
 * Holds the player's current cat count and the level distances, with no logic of its own.
 */
namespace NekoRush
{
	public class PlayerData
	{
		public int CurrentCatCount { get; set; }
		public int TotalLevelDistance { get; set; }
		public int CurrentLevelDistance { get; set; }
	}
}
