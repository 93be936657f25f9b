/*
 * Adds hit, break and position-skip flags to a LevelObject. DamageValue defaults to 1, and ZDepth
 * is set to 0.1 after base init. Destroy only clears Alive.
 */
using RushLib;

namespace NekoRush
{
	/// <summary>
	/// Base class for level objects that can hurt the player
	/// </summary>
	public abstract class Obstacle : LevelObject
	{
		public bool HasBeenHit {
			get;
			set;
		}

		public bool SkipPositionUpdate {
			get;
			set;
		}

		public bool Breakable {
			get;
			set;
		}

		public bool BreakableFromAir {
			get;
			set;
		}

		/// <summary>
		/// Subclasses override the defaults in their own constructors.
		/// </summary>
		public Obstacle(int width, int height, string tex) : base(width, height, tex)
		{
			DamageValue = 1;
			SkipPositionUpdate = false;
		}

		public int DamageValue {
			get;
			protected set;
		}

		protected override void Init()
		{
			base.Init();
			ZDepth = 0.1f;
		}

		public virtual void Destroy()
		{
			Alive = false;
		}
	}
}
