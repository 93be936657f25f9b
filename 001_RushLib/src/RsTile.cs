/*
 * Builds a grid of animated tiles from a tile set and a 2D array of tile indexes, then updates,
 * draws and collides every filled cell row by row. Each tile plays the "default" animation it gets
 * from its constructor. For custom tile types made by an injection callback, it gets that
 * animation from SetupUnconstructedTile instead.
 */
using System;

namespace RushLib
{
	public class RsTile : RsSprite
	{
		public RsTile(
			string texture, 
			int x, 
			int y, 
			int width, 
			int height, 
			RsAnimation animInfo) : base(width, height, texture)
		{
			animInfo.SetParent(this.Image);
			this.AddAnimation("default", animInfo);
			this.X = x;
			this.Y = y;
		}

        /// <summary>
        /// Leaves the tile with a placeholder texture name and no animation until
        /// SetupUnconstructedTile is called.
        /// </summary>
        internal RsTile() : base("nothing")
        {
        }

        /// <summary>
        /// Sets the tile up as the public constructor does: tile size, and animInfo as its
        /// "default" animation.
        /// </summary>
        internal void SetupUnconstructedTile(string texture, int x, int y, int width, int height, RsAnimation animInfo)
        {
            Image = new RsImage(texture, 0, 0);
            animInfo.SetParent(this.Image);
            this.AddAnimation("default", animInfo);

            this.CollisionWidth = width;
            this.CollisionHeight = height;

            this.Width = width;
            this.Height = height;
            this.X = x;
            this.Y = y;
        }

		protected override void Init()
		{
			base.Init();

			// Needs the "default" animation that the public constructor or SetupUnconstructedTile
			// adds.
			this.PlayAnimation("default");
		}

		protected override void Update (int milliseconds)
		{
			base.Update (milliseconds);
		}
	}

	public class RsGenericTilemap<T> : RsEntity where T : RsTile
    {
		protected   T[,]		map;
		protected   RsTileSet	tileSet;
		private     float		initZDepth;

        // last argument is an injection delegate that allows for a custom RsTile or derived type to be injected as a tile
        // This is so that the custom derived type's construction can be used in the tileset
		public RsGenericTilemap(RsTileSet tileSet, int[,] tileIndex, float zDepth = 2, TileCreationInjection tileInjectionCallback = null) : base(0,0)
		{
			this.initZDepth	= zDepth;
			this.tileSet 	= tileSet;
			// tileIndex is read as [row, column], so the map has the same shape and rows run along
			// Y.
			this.map     	= new T[tileIndex.GetLength(0), tileIndex.GetLength(1)];


			// Fill map loop
			for (int y = 0; y < tileIndex.GetLength(0); y++)
			{
				for (int x = 0; x < tileIndex.GetLength(1); x++)
				{
					// A value of 0 leaves a cell empty, as does any value not below tileSet.Count,
					// so tile set entry 0 is never placed.
					if (tileIndex[y,x] != 0 && tileIndex[y,x] < tileSet.Count)
					{
                        RsTile newTile;

                        // The tile at row y, column x sits at pixel (x * TileWidth, y *
                        // TileHeight): cell [2, 3] with 32-pixel tiles lands at (96, 64).
                        if(tileInjectionCallback == null)
                            newTile = new RsTile(tileSet.ImagePath, x*tileSet.TileWidth, y*tileSet.TileHeight, tileSet.TileWidth, tileSet.TileHeight, tileSet.GetTileAnimation(tileIndex[y,x]));
                        else
                        {
                            newTile = tileInjectionCallback();
                            newTile.SetupUnconstructedTile(tileSet.ImagePath, x * tileSet.TileWidth, y * tileSet.TileHeight, tileSet.TileWidth, tileSet.TileHeight, tileSet.GetTileAnimation(tileIndex[y, x]));
                        }

						newTile.Collidable  = tileSet.GetTileDefinition(tileIndex[y,x]).Collidable;
						// The as cast stores null for a tile that is not a T, so a map of a
						// derived type needs an injection callback that returns that type.
						map[y,x] = newTile as T;
					}
				}
			}
		}

		public T[,] GetCollection()
		{
			return map;
		}

		protected override void Init()
		{
			base.Init ();

			for (int y = 0; y < map.GetLength(0); y++)
			{
				for (int x = 0; x < map.GetLength(1); x++)
				{
					// Depth is applied here, not in the constructor, and empty cells are skipped
					// in this and in every other grid walk.
					if (map[y,x] != null)
						map[y,x].ZDepth = initZDepth;
				}
			}
		}

		protected override void Update (int milliseconds)
		{
			base.Update (milliseconds);
			
			for (int y = 0; y < map.GetLength(0); y++)
			{
				for (int x = 0; x < map.GetLength(1); x++)
				{
					if (map[y,x] != null)
						map[y,x].ExecuteUpdate(milliseconds);
				}
			}
		}
		
		protected override void Render ()
		{
			base.Render ();

			for (int y = 0; y < map.GetLength(0); y++)
			{
				for (int x = 0; x < map.GetLength(1); x++)
				{
					if (map[y,x] != null)
						map[y,x].ExecuteRender();
				}
			}
		}

		public override void Collide(RsEntity sprite, RsAABBSide side = RsAABBSide.NULL, RsCollisionCallback callback = null)
		{
			for (int y = 0; y < map.GetLength(0); y++)
			{
				for (int x = 0; x < map.GetLength(1); x++)
				{
					// The sprite is tested against each filled cell in turn, so the side and
					// callback apply to each tile separately.
					if (map[y,x] != null)
						sprite.Collide(map[y,x], side, callback);
				}
			}
		}
	}

	/// <summary>
	/// Plain map of RsTile with no injection callback, so every placed tile is built by the public
	/// RsTile constructor.
	/// </summary>
	public class RsTileMap : RsGenericTilemap<RsTile>
	{
		public RsTileMap(RsTileSet tileSet, int[,] tileIndex, float zDepth = 2) : base(tileSet, tileIndex, zDepth)
		{

		}
	}
}
