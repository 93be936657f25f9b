/*
 * Names the player's four movement and damage states.
 */
namespace NekoRush
{
	public enum PlayerState
	{
		RUNNING,
		JUMPING,
		DASHING,
		DAMAGED
	}
}
