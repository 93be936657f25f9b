/*
 * Defines the last house slice: the sheet frame at x 512, YOffset -40, and one 25-high
 * CollisionNode at y 278, the same y as part 02's full-width node.
 */
using RushLib;
using Sce.PlayStation.Core.Audio;

namespace NekoRush
{
	public class ModernHouse01_Part03 : LevelObject
	{
		public ModernHouse01_Part03()
			:base(256, 512, "/Application/gameart/levelassets/modern_set_01.png")
		{
		}

		protected override void Init ()
		{
			base.Init ();
			YOffset = -40;
			RsAnimation idle = new RsAnimation(this);
			idle.AddFrame(512, 0, 256, 512, 0);
			AddAnimation("idle", idle);
			PlayAnimation ("idle");
			
			CollisionNode nodeOne = new CollisionNode(0, 278, 242, 25);
			
			this.collisionNodes.Add(nodeOne);
		}
		
	}
}
