/*
 * Defines a straight fence piece: a 256×101 frame from the modern set sheet, shown as a
 * single-frame idle animation, with a YOffset of 400 and a ZDepth of 4.
 */
using RushLib;
using Sce.PlayStation.Core.Audio;

namespace NekoRush
{
	public class Fence01 : LevelObject
	{

		public Fence01()
			: base (256, 101, "/Application/gameart/levelassets/modern_set_01.png")
		{
		}

		protected override void Init ()
		{
			base.Init ();
			YOffset = 400;
			RsAnimation idle = new RsAnimation(this);
			idle.AddFrame(221, 1024, 256, 101, 0);
			AddAnimation("idle", idle);
			PlayAnimation ("idle");
			
			ZDepth = 4;
		}
		
	}
}
