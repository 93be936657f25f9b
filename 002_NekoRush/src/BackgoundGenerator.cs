/*
 * Abstract scrolling-background entity anchored at (0, 0): Init adds its private sky layer to the
 * parent level, and each Update passes elapsed milliseconds and the player's ScrollVelocity to
 * ProcessBackground, which subclasses override. A null parent skips both steps.
 */
using RushLib;
using System.Collections.Generic;

namespace NekoRush
{
	public abstract class BackgoundGenerator: RsEntity
	{
		private ContinuousGameLevel parentState;
		
		protected string texturePath;
		private RsLayer skyLayer = new RsLayer();
		
		protected List<RsSprite> layer0 = new List<RsSprite>();
		
		public BackgoundGenerator (ContinuousGameLevel parentState): base(0, 0)
		{
			this.parentState = parentState;
		}

		protected override void Init ()
		{
			base.Init ();
			
			if (parentState != null)
			{
				parentState.AddLayer(skyLayer);
			}
		}

		protected override void Update (int milliseconds)
		{
			base.Update (milliseconds);
			
			if (parentState != null)
			{
				ProcessBackground (milliseconds, parentState.Player.ScrollVelocity);
			}
		}
		
		protected void AddGroundTile(RsSprite sprite)
		{
			
		}
		
		public virtual void ProcessBackground (int milliseconds, float playerVelocityX)
		{
			
		}
	}
}
