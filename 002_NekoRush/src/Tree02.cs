using RushLib;
using Sce.PlayStation.Core.Audio;

namespace NekoRush
{
	/// <summary>
	/// Tall tree; 250 + 220 and 369 + 101 both come to 470, so both trees end at the same line.
	/// </summary>
	public class Tree02 : LevelObject
	{

		public Tree02()
			: base (84, 369, "/Application/gameart/levelassets/modern_set_01.png")
		{
		}

		protected override void Init ()
		{
			base.Init ();
			YOffset = 101;
			RsAnimation idle = new RsAnimation(this);
			idle.AddFrame(130, 1024, 84, 369, 0);
			AddAnimation("idle", idle);
			PlayAnimation ("idle");
			
			ZDepth = 9;
		}
		
	}
}
