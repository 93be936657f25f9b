/*
 * Daytime sky background that sets the clear colour and keeps two cloud layers and a strip of
 * neighborhood tiles, all cut from one texture sheet. ProcessBackground, reached through the base
 * Update, scrolls each group left by a fraction of the player's velocity, spawns clouds past the
 * right edge on randomized timers, drops clouds that leave the left edge and chains a new tile
 * when one slides past -200. Update then runs every sprite's own update, and Render draws
 * clouds01, clouds02 and the tiles in that order.
 */
using System;
using RushLib;
using System.Collections.Generic;

namespace NekoRush
{
	public class DayTimeBlueSky: BackgoundGenerator
	{
		private const string SKY_PATH  = "/Application/gameart/levelassets/modern_set_01.png";
		private readonly RsRectangle CLOUD_01 = new RsRectangle(0, 1411, 160, 31);
		private readonly RsRectangle CLOUD_02 = new RsRectangle(0, 1441, 171, 36);
		private readonly RsRectangle CLOUD_03 = new RsRectangle(0, 1477, 106, 35);
		private readonly RsRectangle CLOUD_04 = new RsRectangle(0, 1512, 121, 35);
		
		/// <summary>
		/// Countdown in ms until the next clouds01 spawn; starting at 0 makes the first
		/// ProcessBackground call spawn one immediately.
		/// </summary>
		private int clouds01Counter = 0;
		private List<RsSprite> clouds01 = new List<RsSprite>();
		/// <summary>
		/// Base spawn interval; with CloudTimerModifier 1 and Next(500) added, these clouds appear
		/// every 700 to 1199 ms.
		/// </summary>
		private const int CLOUDS_TIMER_01 = 700;
		/// <summary>
		/// Clouds in clouds01 move 0.6 of the player's velocity per call, twice as fast as clouds02
		/// at 0.3.
		/// </summary>
		private const float CLOUD_PARALLAX_SCALE01 = 0.6f;
		
		private int clouds02Counter = 0;
		private List<RsSprite> clouds02 = new List<RsSprite>();
		private const int CLOUDS_TIMER_02 = 1700;
		private const float CLOUD_PARALLAX_SCALE02 = 0.3f;
		
		public float CloudTimerModifier {
			get;
			set;
		}
		
		public float CloudScale {
			get;
			set;
		}
		
		/// <summary>
		/// Tiles of the slow strip; ProcessBackground appends only while fewer than two exist, so
		/// it holds at most two.
		/// </summary>
		private HashSet<RsSprite> backGroundNeighborhood = new HashSet<RsSprite>();
		
		public float CloudSpeedModifier {
			get;
			set;
		}
		
		public float CloudYModifier {
			get;
			set;
		}
		
		public DayTimeBlueSky (ContinuousGameLevel parentState): base(parentState)
		{
			CloudTimerModifier = 1.0f;
			CloudScale = 1.0f;
			CloudSpeedModifier = 1.0f;
			CloudYModifier = 0.0f;
		}
		
		protected override void Init ()
		{
			base.Init ();
			
			RsEngine.Get().RenderSettings.ClearScreenColor = RsColor.FromByteValues(145, 224, 242, 255);
			// Seed tile at -200; the first leftward move puts it below -200 and triggers a second
			// tile appended at its right edge.
			AddBackgroundNeightborhoodTile(-200);
		}
		
		private void AddBackgroundNeightborhoodTile(int x = 1200)
		{
			RsSprite backgroundImage01 = new RsSprite(1400-13, 145, SKY_PATH);
			backgroundImage01.X = x;
			backgroundImage01.Y = 325;
			backgroundImage01.ZDepth = 80;
			
			RsAnimation idleAnimation = new RsAnimation(backgroundImage01);
	        idleAnimation.AddFrame(0, 1552, 1400, 145, 0);
	        backgroundImage01.AddAnimation("idle", idleAnimation);
	        backgroundImage01.PlayAnimation("idle");
			
			backGroundNeighborhood.Add(backgroundImage01);
		}
		
		private RsRectangle GetRandomCloud ()
		{
			// NextDouble returns a value in [0, 1), so each quarter maps to one rectangle with
			// equal chance; e.g. 0.6 gives CLOUD_03.
			float value = (float)RsMath.Random.NextDouble();
			
			if (value < 0.25f) return CLOUD_01;
			else if (value < 0.5f) return CLOUD_02;
			else if (value < 0.75f) return CLOUD_03;
			else return CLOUD_04;
		}
		
		private RsSprite GenerateCloud01()
		{
			RsRectangle frame = GetRandomCloud();
			
			RsSprite sprite = new RsSprite(frame.Width, frame.Height, SKY_PATH);
			RsAnimation idleAnimation = new RsAnimation(sprite);
	        idleAnimation.AddFrame(frame.X, frame.Y, frame.Width, frame.Height, 0);
	        sprite.AddAnimation("cloud", idleAnimation);
	        sprite.PlayAnimation("cloud");
			sprite.ZDepth = 100;
			sprite.ScaleX *= CloudScale;
			sprite.ScaleY *= CloudScale;
			sprite.X = RsEngine.Get().ScreenWidth + sprite.Width;
			sprite.Y = RsMath.Random.Next(-250, 290) + CloudYModifier;
			
			return sprite;
		}
		
		private RsSprite GenerateCloud02()
		{
			RsRectangle frame = GetRandomCloud();
			
			RsSprite sprite = new RsSprite(frame.Width, frame.Height, SKY_PATH);
			RsAnimation idleAnimation = new RsAnimation(sprite);
	        idleAnimation.AddFrame(frame.X, frame.Y, frame.Width, frame.Height, 0);
	        sprite.AddAnimation("cloud", idleAnimation);
	        sprite.PlayAnimation("cloud");
			// Dims all three colour channels to 0.92, and the Y below places this layer 100 pixels
			// lower than clouds01.
			sprite.Image.Color.B = 0.92f;
			sprite.Image.Color.R = 0.92f;
			sprite.Image.Color.G = 0.92f;
			sprite.ZDepth = 101;
			sprite.ScaleX *= CloudScale;
			sprite.ScaleY *= CloudScale;
			sprite.X = RsEngine.Get().ScreenWidth + sprite.Width;
			sprite.Y = RsMath.Random.Next(-250, 290) + 100 + CloudYModifier;
			
			return sprite;
		}
		
		protected override void Update (int milliseconds)
		{
			base.Update (milliseconds);
			
			foreach(RsSprite sprite in clouds01)
			{
				sprite.ExecuteUpdate(milliseconds);
			}
			
			foreach(RsSprite sprite in clouds02)
			{
				sprite.ExecuteUpdate(milliseconds);
			}
			
			foreach (RsSprite sprite in backGroundNeighborhood)
			{
				sprite.ExecuteUpdate(milliseconds);
			}
		}
		
		public override void ProcessBackground (int milliseconds, float playerVelocityX)
		{
			base.ProcessBackground (milliseconds, playerVelocityX);
			
			// Update the remaining clouds ...
			for (int i = clouds01.Count-1; i >= 0; i--)
			{
				// Iterating backwards lets RemoveAt drop a cloud without skipping the next one.
				// Movement is per call, not scaled by milliseconds: velocity 10 moves this layer 6
				// pixels.
				clouds01[i].X -= playerVelocityX * CloudSpeedModifier * CLOUD_PARALLAX_SCALE01;
				
				if (clouds01[i].X < -clouds01[i].Width) {
					clouds01.RemoveAt(i);
				}
			}
			
			
			// Update the milliseconds counter ...
			clouds01Counter -= milliseconds;
			
			if (clouds01Counter <= 0) 
			{
				clouds01.Add(GenerateCloud01());
				clouds01Counter = (int)(CLOUDS_TIMER_01 * CloudTimerModifier) + RsMath.Random.Next(500);
			}
			
			// Update the remaining clouds ...
			for (int i = clouds02.Count-1; i >= 0; i--)
			{
				clouds02[i].X -= playerVelocityX * CloudSpeedModifier * CLOUD_PARALLAX_SCALE02;
				
				if (clouds02[i].X < -clouds02[i].Width) {
					clouds02.RemoveAt(i);
				}
			}
			
			
			// Update the milliseconds counter ...
			clouds02Counter -= milliseconds;
			
			if (clouds02Counter <= 0) 
			{
				clouds02.Add(GenerateCloud02());
				clouds02Counter = (int)(CLOUDS_TIMER_02 * CloudTimerModifier) + RsMath.Random.Next(1000);
			}
			
			RsSprite lastSprite = null;
			foreach (RsSprite sprite in backGroundNeighborhood)
			{
				// Moves 1/24 of the velocity, so velocity 24 gives 1 pixel per call.
				sprite.X -= playerVelocityX / 24.0f;
				
				if (sprite.X < -200-sprite.Width)
				{
					sprite.Alive = false;
				}
				
				if (sprite.X < -200)
				{
					lastSprite = sprite;
				}
			}
			
			if (lastSprite != null)
			{
				// Count still includes tiles just marked dead, so the replacement is appended on
				// the call after the old tile is removed.
				if (backGroundNeighborhood.Count < 2)
				{
					AddBackgroundNeightborhoodTile((int)(lastSprite.X + lastSprite.Width));
				}
			}
			
			// Adding and removing happen after the foreach because changing a HashSet while
			// enumerating it throws.
			backGroundNeighborhood.RemoveWhere(s => !s.Alive);
		}
		
		protected override void Render ()
		{
			base.Render ();
			
			foreach(RsSprite sprite in clouds01)
			{
				sprite.ExecuteRender();
			}
			
			foreach(RsSprite sprite in clouds02)
			{
				sprite.ExecuteRender();
			}
			
			foreach (RsSprite sprite in backGroundNeighborhood)
			{
				sprite.ExecuteRender();
			}
		}
	}
}
