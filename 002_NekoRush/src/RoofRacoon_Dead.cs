/*
 * A death-effect sprite spins, arcs up and to the right, then falls away, leaving particle bursts
 * behind. Init plays a hit sound, fires a first burst from an emitter added to the level's
 * Emitters list, and starts phase one. Update re-emits at the sprite's position every 200 ms and
 * runs the two phases until Y passes 1800, where Alive is cleared.
 */
using System;
using RushLib;

namespace NekoRush
{
	/// <summary>
	/// 41 wide by 58 tall
	/// </summary>
	public class RoofRacoon_Dead : NekoSprite
	{
		private RsWaterfallExplosionEmitter emitter;

		bool justDiedStep1 = false;
		bool justDiedStep2 = false;

		private ContinuousGameLevel level;

		int emitterTimer = 200;

		private float rotVal;

		public RoofRacoon_Dead(float x, float y, ContinuousGameLevel levelRef) : 
			base(41, 58, "/Application/gameart/levelassets/modern_set_01.png")
		{
			level = levelRef;
			this.X = x;
			this.Y = y;
		}

		protected override void Init()
		{
			base.Init();

			RsAnimation deathAnimation = new RsAnimation(this);
			deathAnimation.AddFrame(393, 1274, 41, 58, 0);
			this.AddAnimation("death", deathAnimation);

			PlayAnimation("death");

			ScaleX = 1.9f;
			ScaleY = 1.9f;


			RsEngine.Get().Sound.SFX.PlaySound("/Application/gameart/sound/hit.wav");
			emitter = new RushLib.RsWaterfallExplosionEmitter(25f, 2,2500, X, Y);
			emitter.AddSpritePath("/Application/gameart/levelassets/modern_set_01.png", 434, 1297, 9, 11);
			emitter.AddSpritePath("/Application/gameart/levelassets/modern_set_01.png",433, 1313, 7, 9);
			emitter.ScaleX = 2;
			emitter.ScaleY = 2;
			emitter.Emit();

			this.level.Emitters.Add(emitter);

			justDiedStep1 = true;
			VelocityY = -10;

			// Spin per update is a random value from 0 to 0.1, applied per frame regardless of
			// elapsed time.
			rotVal = (float)(RsMath.Random.NextDouble())*0.1f;
		}

		protected override void Update(int milliseconds)
		{
			base.Update(milliseconds);

			this.Rotation += rotVal;

			emitterTimer -= milliseconds;
			// Once Y reaches 1200, the timer stays negative and no more bursts are emitted.
			if (emitterTimer < 0)
			{
				if (this.Y < 1200.0f)
				{
					emitter.X = X;
					emitter.Y = Y;
					emitter.Emit();

					emitterTimer = 200;
				}
			}


			// X moves 8 per update, not per millisecond, so horizontal speed follows the frame
			// rate.
			if (justDiedStep1)
			{
				VelocityY = -10.0f;
				X += 8;
				if (Y < 400)
				{
					justDiedStep1 = false;
					justDiedStep2 = true;
				}
			}
			if (justDiedStep2)
			{
				VelocityY += 0.2f;
				X += 8;
				if (Y > 1800)
				{
					this.justDiedStep1 = false;
					this.justDiedStep2 = false;
					this.Alive = false;
				}
			}
		}
	}
}
