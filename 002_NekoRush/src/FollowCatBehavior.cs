/*
 * Names four follow-cat behaviors, two of them damage modes.
 */
namespace NekoRush
{
	public enum FollowCatBehavior
	{
		IDLE,
		FOLLOWING,
		DAMAGE_MODE_FORCE_IMPACT,
		DAMAGE_MODE_RUNNING_AWAY
	}
}
