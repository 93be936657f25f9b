/*
 * Defines the middle house slice: the sheet frame at x 256, YOffset -40, and two 25-high
 * CollisionNode rectangles. The second of these spans the full 256 width at y 278.
 */
using RushLib;
using Sce.PlayStation.Core.Audio;

namespace NekoRush
{
	public class ModernHouse01_Part02 : LevelObject
	{
		public ModernHouse01_Part02()
			:base(256, 512, "/Application/gameart/levelassets/modern_set_01.png")
		{
		}

		protected override void Init ()
		{
			base.Init ();
			YOffset = -40;
			RsAnimation idle = new RsAnimation(this);
			idle.AddFrame(256, 0, 256, 512, 0);
			AddAnimation("idle", idle);
			PlayAnimation ("idle");
			
			CollisionNode nodeOne = new CollisionNode(0, 128, 170, 25);
			CollisionNode nodeTwo = new CollisionNode(0, 278, 256, 25);

			
			this.collisionNodes.Add(nodeOne);
			this.collisionNodes.Add(nodeTwo);
		}
		
	}
}
