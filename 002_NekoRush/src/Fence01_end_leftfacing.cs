/*
 * Defines a fence end cap that uses the same 103×101 frame as Fence01_end_rightfacing, but with
 * Flip set to true so it is mirrored. YOffset is 400 and ZDepth is 4, matching the straight fence.
 */
using RushLib;
using Sce.PlayStation.Core.Audio;

namespace NekoRush
{
	public class Fence01_end_leftfacing : LevelObject
	{

		public Fence01_end_leftfacing()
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
			Flip = true;
			ZDepth = 4;
		}
		
	}
}
