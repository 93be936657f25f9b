/*
 * Ground strip entity: Init creates five 256x180 tiles at x 0, 256, 512, 768 and 1024,
 * bottom-aligned to the screen, adds each to the parent state and keeps them in tiles. Each Update
 * moves every tile one pixel left and wraps a tile that is fully off the left edge to the screen's
 * right edge.
 */
using RushLib;
using System.Collections.Generic;


namespace NekoRush
{
	public class LevelTerrainGenerator: RsEntity
	{
		private RsState parentState;
		private List<RsSprite> tiles = new List<RsSprite>();
		
		
		/// <summary>
		/// State must be non-null, because Init calls AddEntity on it directly.
		/// </summary>
		public LevelTerrainGenerator (RsState state): base(0, 0)
		{
			parentState = state;
		}
		
		protected override void Init ()
		{
			base.Init ();
			
			RsSprite sprite = new RsSprite(256, 180, "/Application/gameart/testlevel/ground_tile_001.png");
			sprite.X = 0;
			sprite.Y = RsEngine.Get().ImageRenderer.Context.Screen.Height - sprite.Height;
			
			parentState.AddEntity(sprite);
			tiles.Add(sprite);
			
			sprite = new RsSprite(256, 180, "/Application/gameart/testlevel/ground_tile_001.png");
			sprite.X = 256;
			sprite.Y = RsEngine.Get().ImageRenderer.Context.Screen.Height - sprite.Height;
			
			parentState.AddEntity(sprite);
			tiles.Add(sprite);
			
			sprite = new RsSprite(256, 180, "/Application/gameart/testlevel/ground_tile_001.png");
			sprite.X = 512;
			sprite.Y = RsEngine.Get().ImageRenderer.Context.Screen.Height - sprite.Height;
			
			parentState.AddEntity(sprite);
			tiles.Add(sprite);
			
			sprite = new RsSprite(256, 180, "/Application/gameart/testlevel/ground_tile_001.png");
			sprite.X = 768;
			sprite.Y = RsEngine.Get().ImageRenderer.Context.Screen.Height - sprite.Height;
			
			parentState.AddEntity(sprite);
			tiles.Add(sprite);
			
			sprite = new RsSprite(256, 180, "/Application/gameart/testlevel/ground_tile_001.png");
			sprite.X = 1024;
			sprite.Y = RsEngine.Get().ImageRenderer.Context.Screen.Height - sprite.Height;
			
			parentState.AddEntity(sprite);
			tiles.Add(sprite);
		}
		
		protected override void Update (int milliseconds)
		{
			base.Update (milliseconds);
			
			foreach (RsSprite sprite in tiles) {
				// One pixel per call, independent of milliseconds.
				sprite.X -= 1;
				
				// Wraps only once fully off-screen: X = -256 gives 0, which is not below zero,
				// while -257 wraps.
				if (sprite.X + sprite.Width < 0)
				{
					sprite.X = RsEngine.Get().ImageRenderer.Context.Screen.Width;
				}
			}
		}
	}
}
