/*
 * A level is in play or has ended by completion or death.
 */
namespace NekoRush
{
	public enum GameLevelState
	{
		IN_PLAY,
		END_LEVEL_COMPLETE,
		END_LEVEL_DIED
	}
}
