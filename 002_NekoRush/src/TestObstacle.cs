/*
 * A 50×50 breakable obstacle with a debug texture that deals 3 damage.
 */
using RushLib;

namespace NekoRush
{
	/// <summary>
	/// Obstacle
	/// </summary>
	public class TestObstacle : Obstacle
	{
		public TestObstacle():base(50, 50, "/Application/gameart/debug/pinkeh.png")
		{
			DamageValue = 3;
			Breakable = true;
		}
	}
}
