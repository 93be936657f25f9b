/*
 * A 256x192 non-collidable ground sprite showing one fixed frame cut from the modern set sheet.
 * The factory maps each GroundTileType to that frame's sheet position; the three grass tiles lie
 * side by side at Y 1855.
 */
using Sce.PlayStation.Core;
using RushLib;

namespace NekoRush
{
	public class GroundTile : RsSprite
	{
		public GroundTile(int frameRectX, int frameRectY)
			: base(LevelSegment.LEVEL_SEGMENT_WIDTH, 192, "/Application/gameart/levelassets/modern_set_01.png")
		{
			RsAnimation a = new
				RsAnimation(this);
			// A single frame as wide as a segment, so one tile covers exactly one segment.
			a.AddFrame(frameRectX, frameRectY, LevelSegment.LEVEL_SEGMENT_WIDTH, 192, 0);
			this.AddAnimation("tile", a);
			this.PlayAnimation("tile");
			this.Collidable = false;
			this.Y = ContinuousGameLevel.GROUND_PLANE_Y_ACTUAL_GRAPHICAL_GROUND_PLANE;
			this.ZDepth = 8;
		}

		protected override void Render()
		{
			base.Render();
		}
	}

	public static class GroundTileFactory
	{
		public static GroundTile GetGroundTile(GroundTileType type)
		{
			switch (type)
			{
				case GroundTileType.GRASS_01:
					return new GroundTile(0, 1855);
				case GroundTileType.GRASS_02:
					return new GroundTile(256, 1855);
				case GroundTileType.GRASS_03:
					return new GroundTile(512, 1855);
				// Any GroundTileType without a case throws, so a new tile type needs a case here.
				default:
					throw new System.Exception("Unhandled enum type");
			}
		}
	}
}
