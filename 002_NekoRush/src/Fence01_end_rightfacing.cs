/*
 * Defines a fence end cap with the 103×101 frame at sheet x 221, y 1125, drawn unflipped. This is
 * the same frame that Fence01_end_leftfacing mirrors, with the same YOffset of 400 and ZDepth of
 * 4.
 */
using RushLib;
using Sce.PlayStation.Core.Audio;

namespace NekoRush
{
	public class Fence01_end_rightfacing : LevelObject
	{

		public Fence01_end_rightfacing()
			: base (103, 101, "/Application/gameart/levelassets/modern_set_01.png")
		{
		}

		protected override void Init ()
		{
			base.Init ();
			YOffset = 400;
			RsAnimation idle = new RsAnimation(this);
			idle.AddFrame(221, 1125, 103, 101, 0);
			AddAnimation("idle", idle);
			PlayAnimation ("idle");
			Flip = false;
			ZDepth = 4;
		}
		
	}
}
