/*
 * Keeps a shared tile image and an ordered list of tile definitions, each an animation plus a
 * collidable flag, looked up by the index they were added at.
 */
using System.Collections.Generic;


namespace RushLib
{
	public class RsTileSet
	{
		private string				textureName;
		public RsImage				Image;
		public string				ImagePath;
		public int					TileWidth	{ get; set; }
		public int					TileHeight	{ get; set; }

		private List<RsTileDefinition>	tiles		= new List<RsTileDefinition>();
		private int						indexCounter= 0;

		public RsTileSet(int tileWidth, int tileHeight, string imagePath)
		{
			TileWidth	= tileWidth;
			TileHeight	= tileHeight;
			Image		= new RsImage(imagePath, tileWidth, tileHeight);
			ImagePath	= imagePath;
			textureName = imagePath;
		}

		public void AddTile(string name, RsAnimation animInfo, bool collidable = true)
		{
			RsTileDefinition newTile = default(RsTileDefinition);

			newTile.name			= name;
			newTile.tileDefinition	= animInfo;
			newTile.Collidable		= collidable;

			indexCounter++;

			// The first tile added gets index 0, and tile maps look tiles up by this list
			// position.
			tiles.Add(newTile);
		}

		public void AddTile(string name, int uvX, int uvY, int uvWidth, int uvHeight, bool collidable = true)
		{
			// Builds a one-frame animation on the set's shared Image from the given uv rectangle.
			RsAnimation newAnim = new RsAnimation(Image);
			newAnim.AddFrame(uvX, uvY, uvWidth, uvHeight, 0);

			RsTileDefinition newTile = default(RsTileDefinition);
			newTile.name			= name;
			newTile.tileDefinition	= newAnim;
			newTile.Collidable		= collidable;

			indexCounter++;

			tiles.Add(newTile);
		}
		
		public RsAnimation GetTileAnimation(int idx)
		{
			// An index outside 0..Count-1 throws from the list indexer.
			return tiles[idx].tileDefinition;
		}

		public RsTileDefinition GetTileDefinition(int idx)
		{
			return tiles[idx];
		}

		public int Count
		{
			get
			{
				return tiles.Count;
			}
		}
	}
}
