/*
 * Defines a sprite placed at a given point that moves left each update by three times the player's
 * ScrollVelocity. JumpTime defaults to 150 and can be set.
 */
using RushLib;
using Sce.PlayStation.Core.Audio;

namespace NekoRush
{
	public class PlayerJumpSquare : RsSprite
	{	
		private Player playerRef;
		
		public int JumpTime { get; set; }
		
		public PlayerJumpSquare (float x, float y, Player player) : base (100, 100)
		{
			this.X = x;
			this.Y = y;
			this.JumpTime = 150;
			playerRef = player;
			
		}

		protected override void Update (int milliseconds)
		{
			base.Update (milliseconds);
			this.X -= playerRef.ScrollVelocity * 3;
		}
	}
	
	
	
}
