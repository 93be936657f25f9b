/*
 * Burst emitter. Init and Emit each create particleCount sprites from randomly chosen image paths
 * and start them at the emitter's position. The sprites get a random horizontal speed with a
 * random sign and a negated vertical speed. While emitting, each frame adds pull and spin to every
 * particle and counts down life. At zero the whole emitter is marked dead and hidden.
 */
using System;

namespace RushLib
{
	public class RsWaterfallExplosionEmitter : RsAbstractEmitter
	{
		private float force;
		private int particleCount;
		private int life;
		
		public RsWaterfallExplosionEmitter (float force, int particleCount, int lifeMillis, float x, float y)
		{
			this.force = force;
			this.particleCount = particleCount;
			this.life = lifeMillis;
			
			this.X = x;
			this.Y = y;
		}

		protected override void Init ()
		{
			base.Init ();
			
			// Paths must be added with AddSpritePath before Init runs; otherwise this throws.
			if (imagePaths.Count == 0)
			{
				throw new Exception("No image paths loaded before using emitter");
			}
			
			for(int i = 0; i < particleCount; i++)
			{
				RsParticleInfo rsp = imagePaths[RsMath.Random.Next(imagePaths.Count)];
				
				RsSprite sprite = new RsSprite(rsp.path);
				RsAnimation anim = new RsAnimation(sprite);
				anim.AddFrame(rsp.subRectX, rsp.subRectY, rsp.subRectWidth, rsp.subRectHeight, 0);
				sprite.AddAnimation("go", anim);
				sprite.PlayAnimation("go");
				
				sprite.VelocityX = RsMath.Random.Next(8);
				
				sprite.Width = rsp.subRectWidth;
				sprite.Height = rsp.subRectHeight;
				
				// Particles copy the emitter's scale when they are created, so later scale changes
				// on the emitter do not reach them.
				sprite.ScaleX = ScaleX;
				sprite.ScaleY = ScaleY;
				
				//Push the sprite out sideways randomly
				if (RsMath.ProbabilityRoll (0.5f))
				{
					sprite.VelocityX = -sprite.VelocityX;
				}
				
				//Push the sprite out upwards randomly
				sprite.VelocityY = RsMath.Random.Next(4, 12);
				sprite.VelocityY = - sprite.VelocityY;
				
				sprite.X = X;
				sprite.Y = Y;
				
				sprites.Add(sprite);
			}
		}
		
		/// <summary>
		/// Emit adds another particleCount sprites on top of those from Init, so an emitter that is
		/// initialised and then emitted holds twice as many.
		/// </summary>
		public override void Emit ()
		{
			base.Emit ();
			
			for(int i = 0; i < particleCount; i++)
			{
				RsParticleInfo rsp = imagePaths[RsMath.Random.Next(imagePaths.Count)];
				
				RsSprite sprite = new RsSprite(rsp.path);
				RsAnimation anim = new RsAnimation(sprite);
				anim.AddFrame(rsp.subRectX, rsp.subRectY, rsp.subRectWidth, rsp.subRectHeight, 0);
				sprite.AddAnimation("go", anim);
				sprite.PlayAnimation("go");
				
				sprite.VelocityX = RsMath.Random.Next(8);
				
				sprite.Width = rsp.subRectWidth;
				sprite.Height = rsp.subRectHeight;
				
				sprite.ScaleX = ScaleX;
				sprite.ScaleY = ScaleY;
				
				//Push the sprite out sideways randomly
				if (RsMath.ProbabilityRoll (0.5f))
				{
					sprite.VelocityX = -sprite.VelocityX;
				}
				
				//Push the sprite out upwards randomly
				sprite.VelocityY = RsMath.Random.Next(4, 12);
				sprite.VelocityY = - sprite.VelocityY;
				
				sprite.X = X;
				sprite.Y = Y;
				
				sprites.Add(sprite);
			}
		}
		
		protected override void Update (int milliseconds)
		{
			base.Update (milliseconds);
			
			if (canEmit)
			{
				foreach (RsSprite t in sprites)
				{
					// AccelerationY is increased rather than set, so it keeps growing every frame.
					t.AccelerationY += 0.03f;
					t.Rotation += 0.05f;
					
					t.ExecuteUpdate (milliseconds);
				}
				
				// Life counts down only while emitting. Example: 1000 ms at 16 ms frames reaches
				// -8 after 63 frames, and then the emitter is marked dead.
				life-=milliseconds;
				if (life <= 0)
				{
					Alive = false;
					Visible = false;
				}
			}
		}
		
		protected override void PostUpdate ()
		{
			base.PostUpdate ();
			if (canEmit)
			{
				foreach (RsSprite sprite in sprites)
				{
					sprite.ExecutePostUpdate();
				}
			}
		}
		
		protected override void Render ()
		{
			base.Render ();
			if (canEmit)
			{
				foreach (RsSprite sprite in sprites)
				{
					sprite.ExecuteRender();
				}
			}
		}
	}
}
