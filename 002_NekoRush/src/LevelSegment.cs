/*
 * A 256-pixel-wide, non-collidable stretch of level that owns a ground tile, level objects,
 * obstacles and uncollected cats, and carries them along as it moves. Each Update places the
 * ground and the objects at the segment position plus their offsets, and does the same for
 * obstacles unless they opt out. Idle cats are instead shifted by how far the segment moved since
 * the last frame. Collide passes a sprite on to every level object, while
 * HandlePlayerObstacleCollision and CheckFollowCatOverlap resolve the player touching obstacles
 * and cats. Ground must be set before Update, Render or a ZDepth change, since all three read it.
 */
using RushLib;
using Sce.PlayStation.Core;
using System;
using System.Collections.Generic;

namespace NekoRush
{
	public class LevelSegment : RsSprite
	{
		public const int LEVEL_SEGMENT_WIDTH = 256;

		private List<LevelObject> levelObjects;

		private List<FollowCat> catNodes = new List<FollowCat>();

		private HashSet<Obstacle> obstacles = new HashSet<Obstacle>();

		/// <summary>
		/// Horizontal movement since the previous Update; Init resets the baseline, so the first
		/// delta is measured from the starting X.
		/// </summary>
		private float positionXDelta;
		private float positionXLast;

		private GroundTile ground;
		public GroundTile Ground
		{
			get { return ground; }
			set { ground = value; }
		}

		private bool endsLevel;
		public bool EndsLevel
		{
			get { return endsLevel; }
			set { endsLevel = value; }
		}

		public LevelSegment()
			: base(LevelSegment.LEVEL_SEGMENT_WIDTH, 128, null)
		{
			levelObjects = new List<LevelObject>();
		}

		protected override void Init()
		{
			base.Init();
			this.Collidable = false;
			this.positionXLast = this.X;
			this.positionXDelta = 0f;

			// Cats get absolute positions only here; afterwards Update only shifts the idle ones
			// by the segment's movement.
			foreach (var item in catNodes)
			{
				item.X = this.X + item.StartX;
				item.Y = this.Y + item.StartY;
			}
		}

		public void AttachCatManager(FollowCatManager man)
		{
			foreach (var item in this.catNodes)
			{
				item.CatManager = man;
			}
		}

		public void AddLevelObject(LevelObject thing)
		{
			levelObjects.Add(thing);
			// Objects and obstacles draw at depth 6 and cats at 5, while the ground is forced to
			// the segment's own depth by OnZDepthChange.
			thing.ZDepth = 6;
		}

		public void AddObstacle(Obstacle obs)
		{
			obstacles.Add(obs);
			obs.ZDepth = 6;
		}

		public void AddFollowCat(FollowCat cat)
		{
			catNodes.Add(cat);
			cat.ZDepth = 5;
		}

		public override void Collide(RsEntity sprite, RsAABBSide side = RsAABBSide.BOTTOM, RsCollisionCallback callback = null)
		{
			foreach (var item in this.levelObjects)
			{
				item.Collide(sprite, side, callback);
			}
		}

		protected override void OnZDepthChange(float z)
		{
			base.OnZDepthChange(z);
			this.Ground.ZDepth = z;
		}

		public void HandlePlayerObstacleCollision(Player player, FollowCatManager followCatManager)
		{
			foreach (var item in this.obstacles)
			{
				// HasBeenHit lets each obstacle hurt the player at most once; destroyed obstacles
				// are pruned in Update once they are no longer Alive.
				if (!item.HasBeenHit)
				{

					if (player.Overlaps(item))
					{
						// Checks run in this order: dashing through a breakable obstacle breaks
						// it; otherwise falling onto it while airborne breaks it if
						// BreakableFromAir; any other overlap damages the player and costs
						// DamageValue cats.
						if (item.Breakable && player.State == PlayerState.DASHING)
						{
							item.Destroy();
						}
						else if (!player.IsOnGround && player.IsDescending && item.BreakableFromAir)
						{
							item.Destroy();
						}
						else
						{
							player.Damage();
							followCatManager.RemoveCats(item.DamageValue);
							item.HasBeenHit = true;
						}
					}
				}
			}
		}

		public FollowCat CheckFollowCatOverlap(Player player)
		{
			FollowCat catToReturn = null;
			foreach (var item in this.catNodes)
			{
				if (player.Overlaps(item))
				{
					// If several cats overlap, the last one in the list wins; at most one cat is
					// collected per call.
					catToReturn = item;
				}
			}

			if (catToReturn != null)
			{
				this.catNodes.Remove(catToReturn);
				// Once removed, the segment stops updating and drawing this cat, leaving it to
				// whoever receives the return value.
				catToReturn.Behavior = FollowCatBehavior.FOLLOWING;
			}

			return catToReturn;
		}

		protected override void Update(int milliseconds)
		{
			base.Update(milliseconds);
			this.positionXDelta = this.X - this.positionXLast;
			this.Ground.X = this.X;
			this.Ground.Y = this.Y + ContinuousGameLevel.GROUND_PLANE_Y_ACTUAL_GRAPHICAL_GROUND_PLANE;
			this.Ground.ExecuteUpdate(milliseconds);
			foreach (var item in levelObjects)
			{
				item.X = this.X + item.XOffset;
				item.Y = this.Y + item.YOffset;
				item.ExecuteUpdate(milliseconds);
			}

			foreach (var item in obstacles)
			{
				// Obstacles flagged SkipPositionUpdate keep whatever position they set themselves
				// instead of being pinned to the segment.
				if (!item.SkipPositionUpdate)
				{
					item.X = this.X + item.XOffset;
					item.Y = this.Y + item.YOffset;
				}
				item.ExecuteUpdate(milliseconds);
			}

			// Pruned after the loop because a HashSet cannot change while it is enumerated.
			obstacles.RemoveWhere(s => !s.Alive);

			foreach (var item in catNodes)
			{
				if (item.Behavior == FollowCatBehavior.IDLE)
				{
					// Only idle cats ride along with the segment; cats in any other behavior are
					// left where their own update puts them.
					item.X += this.positionXDelta;
				}
				item.ExecuteUpdate(milliseconds);
			}

			this.positionXLast = this.X;
		}

		protected override void Render()
		{
			base.Render();
			this.Ground.ExecuteRender();
			foreach (var item in this.levelObjects)
			{
				item.ExecuteRender();
			}
			foreach (var item in this.catNodes)
			{
				item.ExecuteRender();
			}
			foreach (var item in obstacles)
			{
				item.ExecuteRender();
			}
		}

	}
}
