/*
 * Defines a tree: a 110×250 frame at sheet x 0, y 1024, with a YOffset of 220 and a ZDepth of 9,
 * above the fences' ZDepth of 4. MainMenuState scatters it on random segments.
 */
using RushLib;
using Sce.PlayStation.Core.Audio;

namespace NekoRush
{
	public class Tree01 : LevelObject
	{

		public Tree01()
			: base (110, 250, "/Application/gameart/levelassets/modern_set_01.png")
		{
		}

		protected override void Init ()
		{
			base.Init ();
			YOffset = 220;
			RsAnimation idle = new RsAnimation(this);
			idle.AddFrame(0, 1024, 110, 250, 0);
			AddAnimation("idle", idle);
			PlayAnimation ("idle");
			
			ZDepth = 9;
		}
		
	}
}
