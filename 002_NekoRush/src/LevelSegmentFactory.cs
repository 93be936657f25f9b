/*
 * Builds each kind of level segment from its LevelSegmentType. Every segment starts as a new
 * LevelSegment with a GroundTile chosen from the three grass types, then gets any level objects,
 * one obstacle or one follow cat at fixed offsets. GetSegment switches to one private builder per
 * enum value and throws NotImplementedException for any value without a case. Each call returns a
 * fresh segment whose contents are placed only by offsets from the segment. Y offsets stay at zero
 * except in the cat and obstacle test segments.
 */
using System;
using RushLib;

namespace NekoRush
{
	public static class LevelSegmentFactory
	{
		/// <summary>
		/// Returns a level segment according to the specified type.
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public static LevelSegment GetSegment(LevelSegmentType type)
		{
			// A new segment type needs both a case here and a builder below, or GetSegment throws.
			switch (type)
			{
				case LevelSegmentType.NEIGHBORHOOD_GRASSY_01:
					return Create_NEIGHBORHOOD_GRASSY_01();
				case LevelSegmentType.NEIGHBORHOOD_GRASSY_02:
					return Create_NEIGHBORHOOD_GRASSY_02();
				case LevelSegmentType.NEIGHBORHOOD_GRASSY_03:
					return Create_NEIGHBORHOOD_GRASSY_03();
				case LevelSegmentType.NEIGHBORHOOD_GRASSY_03_CAT:
					return Create_NEIGHBORHOOD_GRASSY_03_CAT();
				case LevelSegmentType.NEIGHBORHOOD_GRASSY_03_TEST_OBSTACLE:
					return Create_NEIGHBORHOOD_GRASSY_03_TEST_OBSTACLE();
				case LevelSegmentType.NEIGHBORHOOD_GRASSY_HOUSE_MODERN_01_PART01:
					return Create_NEIGHBORHOOD_GRASSY_HOUSE_MODERN_01_PART01();
				case LevelSegmentType.NEIGHBORHOOD_GRASSY_HOUSE_MODERN_01_PART02:
					return Create_NEIGHBORHOOD_GRASSY_HOUSE_MODERN_01_PART02();
				case LevelSegmentType.NEIGHBORHOOD_GRASSY_HOUSE_MODERN_01_PART03:
					return Create_NEIGHBORHOOD_GRASSY_HOUSE_MODERN_01_PART03();
				case LevelSegmentType.NEIGHBORHOOD_GRASSY_MODERN_TREES_01:
					return Create_NEIGHBORHOOD_GRASSY_MODERN_TREES_01();
				case LevelSegmentType.NEIGHBORHOOD_GRASSY_MODERN_TREES_02:
					return Create_NEIGHBORHOOD_GRASSY_MODERN_TREES_02();
				case LevelSegmentType.NEIGHBORHOOD_GRASSY_MODERN_TREES_03:
					return Create_NEIGHBORHOOD_GRASSY_MODERN_TREES_03();
				case LevelSegmentType.NEIGHBORHOOD_GRASSY_HOUSE_MODERN_01_PART03_FENCE01_LEFT:
					return Create_NEIGHBORHOOD_GRASSY_HOUSE_MODERN_01_PART03_FENCE01_LEFT();
				case LevelSegmentType.NEIGHBORHOOD_GRASSY_MODERN_TREES_02_FENCE01_CENTER:
					return Create_NEIGHBORHOOD_GRASSY_MODERN_TREES_02_FENCE01_CENTER();
				case LevelSegmentType.NEIGHBORHOOD_GRASSY_MODERN_TREES_02_FENCE01_RIGHT:
					return Create_NEIGHBORHOOD_GRASSY_MODERN_TREES_02_FENCE01_RIGHT();
				case LevelSegmentType.NEIGHBORHOOD_GRASSY_HOUSE_MODERN_02_PART01:
					return Create_NEIGHBORHOOD_GRASSY_HOUSE_MODERN_02_PART01();
				case LevelSegmentType.NEIGHBORHOOD_GRASSY_HOUSE_MODERN_02_PART02:
					return Create_NEIGHBORHOOD_GRASSY_HOUSE_MODERN_02_PART02();
				case LevelSegmentType.NEIGHBORHOOD_GRASSY_HOUSE_MODERN_03_PART01:
					return Create_NEIGHBORHOOD_GRASSY_HOUSE_MODERN_03_PART01();
				case LevelSegmentType.NEIGHBORHOOD_GRASSY_HOUSE_MODERN_03_PART02:
					return Create_NEIGHBORHOOD_GRASSY_HOUSE_MODERN_03_PART02();
				case LevelSegmentType.NEIGHBORHOOD_GRASSY_TREEHOUSE_01_PART01:
					return Create_NEIGHBORHOOD_GRASSY_TREEHOUSE_01_PART01();
				case LevelSegmentType.NEIGHBORHOOD_GRASSY_TREEHOUSE_01_PART02:
					return Create_NEIGHBORHOOD_GRASSY_TREEHOUSE_01_PART02();

				default:
					throw new NotImplementedException("Enum type is not accounted for");
			}
		}

		/// <summary>
		/// Closes a fence run on the segment's right edge, with three trees at 0, 100 and 200 and a
		/// house part at its default offset. The house is added first, so it is updated, rendered
		/// and collided before the others.
		/// </summary>
		private static LevelSegment Create_NEIGHBORHOOD_GRASSY_HOUSE_MODERN_01_PART03_FENCE01_LEFT()
		{
			LevelSegment segment = new LevelSegment();
			// Ground is set before the segment is returned because LevelSegment.Update, Render and
			// OnZDepthChange all read it.
			segment.Ground = GroundTileFactory.GetGroundTile(GroundTileType.GRASS_01);
			LevelObject tree01 = new Tree01();
			tree01.XOffset = 0;
			LevelObject tree02 = new Tree01();
			tree02.XOffset = 100;
			LevelObject tree03 = new Tree01();
			tree03.XOffset = 200;
			LevelObject fence = new Fence01_end_leftfacing();
			// Computed from the built fence's own width to sit flush with the segment's right
			// edge: a 60-pixel-wide fence would get XOffset 196.
			fence.XOffset = LevelSegment.LEVEL_SEGMENT_WIDTH - fence.Width;

			segment.AddLevelObject(new ModernHouse01_Part03());
			segment.AddLevelObject(fence);
			segment.AddLevelObject(tree01);
			segment.AddLevelObject(tree02);
			segment.AddLevelObject(tree03);
			return segment;
		}

		/// <summary>
		/// The plain fence keeps XOffset 0 and spans from the left edge, with one tree at 120.
		/// </summary>
		private static LevelSegment Create_NEIGHBORHOOD_GRASSY_MODERN_TREES_02_FENCE01_CENTER()
		{
			LevelSegment segment = new LevelSegment();
			segment.Ground = GroundTileFactory.GetGroundTile(GroundTileType.GRASS_01);
			LevelObject tree01 = new Tree01();
			tree01.XOffset = 120;
			LevelObject fence = new Fence01();
			segment.AddLevelObject(fence);
			segment.AddLevelObject(tree01);
			return segment;
		}

		/// <summary>
		/// The right-facing fence end stays at XOffset 0, with one tree at 120.
		/// </summary>
		private static LevelSegment Create_NEIGHBORHOOD_GRASSY_MODERN_TREES_02_FENCE01_RIGHT()
		{
			LevelSegment segment = new LevelSegment();
			segment.Ground = GroundTileFactory.GetGroundTile(GroundTileType.GRASS_01);
			LevelObject tree01 = new Tree01();
			tree01.XOffset = 120;
			LevelObject fence = new Fence01_end_rightfacing();
			segment.AddLevelObject(fence);
			segment.AddLevelObject(tree01);
			return segment;
		}

		/// <summary>
		/// Three Tree01s at 0, 200 and 100. They are added out of X order, which only changes the
		/// order they are updated and drawn in.
		/// </summary>
		private static LevelSegment Create_NEIGHBORHOOD_GRASSY_MODERN_TREES_01()
		{
			LevelSegment segment = new LevelSegment();
			segment.Ground = GroundTileFactory.GetGroundTile(GroundTileType.GRASS_01);
			LevelObject tree01 = new Tree01();
			tree01.XOffset = 0;
			segment.AddLevelObject(tree01);
			LevelObject tree02 = new Tree01();
			tree02.XOffset = 200;
			segment.AddLevelObject(tree02);
			LevelObject tree03 = new Tree01();
			tree03.XOffset = 100;
			segment.AddLevelObject(tree03);
			return segment;
		}

		/// <summary>
		/// One Tree01 at 120, the same spot the two fence variants use.
		/// </summary>
		private static LevelSegment Create_NEIGHBORHOOD_GRASSY_MODERN_TREES_02()
		{
			LevelSegment segment = new LevelSegment();
			segment.Ground = GroundTileFactory.GetGroundTile(GroundTileType.GRASS_01);
			LevelObject tree02 = new Tree01();
			tree02.XOffset = 120;
			segment.AddLevelObject(tree02);
			return segment;
		}

		/// <summary>
		/// Three Tree02s at 0, 90 and 190, which gives gaps of 90 and then 100 pixels.
		/// </summary>
		private static LevelSegment Create_NEIGHBORHOOD_GRASSY_MODERN_TREES_03()
		{
			LevelSegment segment = new LevelSegment();
			segment.Ground = GroundTileFactory.GetGroundTile(GroundTileType.GRASS_01);
			LevelObject tree01 = new Tree02();
			tree01.XOffset = 0;
			LevelObject tree02 = new Tree02();
			tree02.XOffset = 90;
			LevelObject tree03 = new Tree02();
			tree03.XOffset = 190;
			segment.AddLevelObject(tree01);
			segment.AddLevelObject(tree02);
			segment.AddLevelObject(tree03);
			return segment;
		}

		/// <summary>
		/// A single house piece left at offset 0 on GRASS_01 ground; parts 02 and 03 below follow
		/// the same pattern.
		/// </summary>
		private static LevelSegment Create_NEIGHBORHOOD_GRASSY_HOUSE_MODERN_01_PART01()
		{
			LevelSegment segment = new LevelSegment();
			segment.Ground = GroundTileFactory.GetGroundTile(GroundTileType.GRASS_01);
			segment.AddLevelObject(new ModernHouse01_Part01());
			return segment;
		}

		private static LevelSegment Create_NEIGHBORHOOD_GRASSY_HOUSE_MODERN_01_PART02()
		{
			LevelSegment segment = new LevelSegment();
			segment.Ground = GroundTileFactory.GetGroundTile(GroundTileType.GRASS_01);
			segment.AddLevelObject(new ModernHouse01_Part02());
			return segment;
		}

		private static LevelSegment Create_NEIGHBORHOOD_GRASSY_HOUSE_MODERN_01_PART03()
		{
			LevelSegment segment = new LevelSegment();
			segment.Ground = GroundTileFactory.GetGroundTile(GroundTileType.GRASS_01);
			segment.AddLevelObject(new ModernHouse01_Part03());
			return segment;
		}

		/// <summary>
		/// Plain ground segments hold no level objects, so their Collide passes the sprite to
		/// nothing.
		/// </summary>
		private static LevelSegment Create_NEIGHBORHOOD_GRASSY_01()
		{
			LevelSegment segment = new LevelSegment {
				Ground = GroundTileFactory.GetGroundTile(GroundTileType.GRASS_01)
			};
			return segment;
		}

		private static LevelSegment Create_NEIGHBORHOOD_GRASSY_02()
		{
			LevelSegment segment = new LevelSegment {
				Ground = GroundTileFactory.GetGroundTile(GroundTileType.GRASS_02)
			};
			return segment;
		}

		private static LevelSegment Create_NEIGHBORHOOD_GRASSY_03()
		{
			LevelSegment segment = new LevelSegment {
				Ground = GroundTileFactory.GetGroundTile(GroundTileType.GRASS_03)
			};
			return segment;
		}
		/// <summary>
		/// One collectable cat placed through StartX and StartY, which LevelSegment.Init adds to
		/// the segment's position.
		/// </summary>
		private static LevelSegment Create_NEIGHBORHOOD_GRASSY_03_CAT()
		{
			LevelSegment segment = new LevelSegment
			{
				Ground = GroundTileFactory.GetGroundTile(GroundTileType.GRASS_03)
			};
			FollowCat cat = FollowCatFactory.GetFollowCat();
			cat.StartX = 40;
			// For a 60-pixel-tall cat, this gives 500 - 60 + 13 - 50 = 403.
			cat.StartY = 500 - cat.Height + 13 - 50;
			segment.AddFollowCat(cat);
			return segment;
		}

		/// <summary>
		/// One Panda obstacle 40 pixels in from the segment's left edge, positioned by XOffset and
		/// YOffset.
		/// </summary>
		private static LevelSegment Create_NEIGHBORHOOD_GRASSY_03_TEST_OBSTACLE()
		{
			LevelSegment segment = new LevelSegment
			{
				Ground = GroundTileFactory.GetGroundTile(GroundTileType.GRASS_03)
			};
			Obstacle obs = new Panda();
			obs.XOffset = 40;
			// For a 70-pixel-tall panda, this gives 500 - 70 - 15 = 415.
			obs.YOffset = 500 - obs.Height - 15;
			segment.AddObstacle(obs);
			return segment;
		}

		/// <summary>
		/// The second house puts GRASS_01 under part one and GRASS_02 under part two; the third
		/// house below uses the same pairing.
		/// </summary>
		private static LevelSegment Create_NEIGHBORHOOD_GRASSY_HOUSE_MODERN_02_PART01()
		{
			LevelSegment segment = new LevelSegment();
			segment.Ground = GroundTileFactory.GetGroundTile(GroundTileType.GRASS_01);
			segment.AddLevelObject(new ModernHouse02_Part01());
			return segment;
		}

		private static LevelSegment Create_NEIGHBORHOOD_GRASSY_HOUSE_MODERN_02_PART02()
		{
			LevelSegment segment = new LevelSegment();
			segment.Ground = GroundTileFactory.GetGroundTile(GroundTileType.GRASS_02);
			segment.AddLevelObject(new ModernHouse02_Part02());
			return segment;
		}

		private static LevelSegment Create_NEIGHBORHOOD_GRASSY_HOUSE_MODERN_03_PART01()
		{
			LevelSegment segment = new LevelSegment();
			segment.Ground = GroundTileFactory.GetGroundTile(GroundTileType.GRASS_01);
			segment.AddLevelObject(new ModernHouse03_Part01());
			return segment;
		}

		private static LevelSegment Create_NEIGHBORHOOD_GRASSY_HOUSE_MODERN_03_PART02()
		{
			LevelSegment segment = new LevelSegment();
			segment.Ground = GroundTileFactory.GetGroundTile(GroundTileType.GRASS_02);
			segment.AddLevelObject(new ModernHouse03_Part02());
			return segment;
		}

		/// <summary>
		/// Both treehouse halves sit on GRASS_02 ground, each holding one level object at offset 0.
		/// </summary>
		private static LevelSegment Create_NEIGHBORHOOD_GRASSY_TREEHOUSE_01_PART01()
		{
			LevelSegment segment = new LevelSegment();
			segment.Ground = GroundTileFactory.GetGroundTile(GroundTileType.GRASS_02);
			segment.AddLevelObject(new TreeHouse01_Part01());
			return segment;
		}

		private static LevelSegment Create_NEIGHBORHOOD_GRASSY_TREEHOUSE_01_PART02()
		{
			LevelSegment segment = new LevelSegment();
			segment.Ground = GroundTileFactory.GetGroundTile(GroundTileType.GRASS_02);
			segment.AddLevelObject(new TreeHouse01_Part02());
			return segment;
		}
	}
}
