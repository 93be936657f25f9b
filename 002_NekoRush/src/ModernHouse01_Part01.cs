/*
 * Defines the first of three 256×512 house slices, taken from the top-left of the modern set sheet
 * and raised by a YOffset of -40. Four CollisionNode rectangles, each 25 high, are added to
 * collisionNodes.
 */
using RushLib;
using Sce.PlayStation.Core.Audio;

namespace NekoRush
{
	public class ModernHouse01_Part01 : LevelObject
	{
		public ModernHouse01_Part01()
			:base(256, 512, "/Application/gameart/levelassets/modern_set_01.png")
		{
		}

		protected override void Init ()
		{
			base.Init ();
			YOffset = -40;
			RsAnimation idle = new RsAnimation(this);
			idle.AddFrame(0, 0, 256, 512, 0);
			AddAnimation("idle", idle);
			PlayAnimation ("idle");
			
			// Parts 02 and 03 use the next 256-pixel columns of the same sheet row, at x 256 and x
			// 512.
			CollisionNode nodeOne = new CollisionNode(17, 128, 240, 25);
			CollisionNode nodeTwo = new CollisionNode(39, 216, 144, 25);
			CollisionNode nodeThree = new CollisionNode(4, 278, 253, 25);
			CollisionNode nodeFour = new CollisionNode(31, 392, 156, 25);
			
			this.collisionNodes.Add(nodeOne);
			this.collisionNodes.Add(nodeTwo);
			this.collisionNodes.Add(nodeThree);
			this.collisionNodes.Add(nodeFour);
		}
		
	}
}
