/*
 * Three states that BulletHanglider.Update switches on to pick its movement.
 */
namespace NekoRush
{
	public enum BulletHangliderState
	{
		DIVING,
		HIT,
		DAMAGED_PLAYER
	}
}
