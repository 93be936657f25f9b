/*
 * String keys under which follow cats register and play their animations.
 */
using RushLib;

namespace NekoRush
{
	public class FollowCatAnimations
	{
		public const string ANIM_RUNNING = "run";
		public const string ANIM_DAMAGED = "damage";
		public const string ANIM_JUMPING = "jump";
		public const string ANIM_IDLE = "idle";

		private FollowCatAnimations()
		{
		}
	}
}
