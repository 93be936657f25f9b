/*
 * Textureless sprite of a given size; LevelObject.Update places it at its owner plus Offset.
 */
using Sce.PlayStation.Core;
using RushLib;

namespace NekoRush
{
	public class CollisionNode : RsSprite
	{
		public Vector2 Offset;
		public CollisionNode(int offX, int offY, int width, int height)
			: base(width, height, null)
		{
			Offset.X = offX;
			Offset.Y = offY;
		}
	}

}
