/*
 * Pooled emitter. Init creates particleCount dead particles. While emitting, every TimerMax ms one
 * dead particle is revived at the emitter's position with full life. Every frame, all lifetimes
 * count down, expired particles are hidden, and live ones are pushed by windForce.X and spun. Stop
 * only halts new releases.
 */
using System;

namespace RushLib
{
	public class RsWindpushEmitter : RsAbstractEmitter
	{
		private int particleCount;
		private RsVector2 windForce;
		private int life;
		
		private int timer = 0;
		private int timerMax = 0;
		public int Timer { get { return timer; } private set { timer = value; } }
		public int TimerMax { get { return timerMax; } set { timerMax = value; } }
		
		public RsWindpushEmitter (RsVector2 force, int particleCount, int lifeMillis, float x, float y, int releaseInterval = 50)
		{
			this.windForce = force;
			this.particleCount = particleCount;
			this.TimerMax = releaseInterval;
			this.life = lifeMillis;
			
			this.X = x;
			this.Y = y;
		}
		
		protected override void Init ()
		{
			base.Init ();
			if (imagePaths.Count == 0)
			throw new Exception("No image paths loaded before using emitter");

			for(int i = 0; i < particleCount; i++)
			{
				RsParticleInfo rsp = imagePaths[RsMath.Random.Next(imagePaths.Count)];
				
				RsWindParticle sprite = new RsWindParticle(rsp.path);
				RsAnimation anim = new RsAnimation(sprite);
				anim.AddFrame(rsp.subRectX, rsp.subRectY, rsp.subRectWidth, rsp.subRectHeight, 0);
				sprite.AddAnimation("go", anim);
				sprite.PlayAnimation("go");
				
				sprite.VelocityX = RsMath.Random.Next(8);

				sprite.Width = rsp.subRectWidth;
				sprite.Height = rsp.subRectHeight;

				sprite.VelocityY = RsMath.Random.Next(-2, 2);
				sprite.VelocityY = - sprite.VelocityY;

				sprite.X = X;
				sprite.Y = Y;
				
				sprite.LifeTime = 0;
				// Particles start dead so that Update can release them one at a time.
				sprite.Alive = false;
				
				sprites.Add(sprite);
			}
		}
		
		protected override void Update (int milliseconds)
		{
			base.Update (milliseconds);
			if (canEmit)
			{
				// Timer starts at 0, so the first emitting update releases a particle at once.
				// With releaseInterval 50, later releases come every 50 ms or on the first frame
				// after that.
				Timer -= milliseconds;
				if (Timer <= 0)
				{
					// At most one particle is revived per release. If all are alive, that release
					// is skipped.
					foreach (RsWindParticle sprite in sprites)
					{
						if(!sprite.Alive)
						{
							sprite.Alive = true;
							sprite.Visible = true;
							
							sprite.LifeTime = life;
							
							sprite.X = X;
							sprite.Y = Y;
							break;
						}
					}
					Timer = TimerMax;
				}
			}
			// This loop runs even after Stop, so released particles finish their lifetime.
			foreach (RsWindParticle sprite in sprites)
			{
				sprite.LifeTime -= milliseconds;
				if (sprite.LifeTime <= 0)
				{
					sprite.Alive = false;
					sprite.Visible = false;
				}
				
				if (sprite.Alive)
				{
					// Only windForce.X is used; windForce.Y is not read here.
					sprite.VelocityX = windForce.X;
					
					sprite.Rotation += 0.05f;
					
					sprite.ExecuteUpdate (milliseconds);
				}
			}
			
		}
		
	    public override void Stop ()
		{
			base.Stop();
		}
		
		protected override void PostUpdate ()
		{
			base.PostUpdate ();
			foreach (RsSprite sprite in sprites)
			{
				sprite.ExecutePostUpdate();
			}
		}
		
		protected override void Render ()
		{
			base.Render ();
			foreach (RsSprite sprite in sprites)
			{
				sprite.ExecuteRender();
			}
		}
	}
}
