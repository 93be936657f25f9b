using RushLib;
using Sce.PlayStation.Core;
using System.Collections.Generic;

namespace NekoRush
{
	/// <summary>
	/// Scenery placed in a segment; it collides through its collision nodes, not through its own
	/// sprite bounds.
	/// </summary>
	public abstract class LevelObject : RsSprite
	{
		protected Vector2 offset;

		protected List<CollisionNode> collisionNodes = new List<CollisionNode>();
		private ContinuousGameLevel parent;
		public ContinuousGameLevel Parent
		{
			get { return parent; }
			set { parent = value; }
		}

		private float xOffset;
		public float XOffset
		{
			get { return xOffset; }
			set { xOffset = value; }
		}

		private float yOffset;
		public float YOffset
		{
			get { return yOffset; }
			set { yOffset = value; }
		}

		public LevelObject(int width, int height, string tex)
			:base(width, height, tex)
		{
			Parent = GlobalHooks.CurrentLevelHook;
		}

		protected override void Init()
		{
			base.Init();
		}

		/// <summary>
		/// The side argument is ignored and every node only pushes the sprite up (TOP), so the sprite's
		/// bottom side lands on it; an object with no nodes never collides.
		/// </summary>
		public override void Collide(RsEntity sprite, RsAABBSide side = RsAABBSide.TOP, RsCollisionCallback callback = null)
		{
			foreach (var item in collisionNodes)
			{
				sprite.Collide(item, RsAABBSide.TOP, callback);
			}
		}

		protected override void Update(int milliseconds)
		{
			base.Update(milliseconds);
			// Nodes follow the object by their fixed offsets, and they are placed before any node
			// updates.
			foreach (var item in collisionNodes)
			{
				item.X = this.X + item.Offset.X;
				item.Y = this.Y + item.Offset.Y;
			}

			foreach (var item in collisionNodes)
			{
				item.ExecuteUpdate(milliseconds);
			}

		}

		protected override void Render()
		{
			base.Render();
			foreach (var item in collisionNodes)
			{
				item.ExecuteRender();
			}
		}
	}
}
