/*
 * Implements the in-level HUD. It draws the cat and treat counters in screen space, plus a
 * LevelProgressBar built from the level's PlayerBackendData. The level pushes new numbers in
 * through SetCatCount and SetTreatCount, which only rewrite text. The HUD calls ExecuteUpdate and
 * ExecuteRender on its children from its own Update and Render.
 */
using System;
using RushLib;

namespace NekoRush
{
	public class IngameHUD : RsEntity
	{
		private RsString debug_TextureMemoryUsage;
		/// <summary>
		/// When this is true, Init creates the texture-memory text that Update and Render then use.
		/// Turning it on only after Init has run would leave that text null.
		/// </summary>
		private bool debugMode = false;
		
		private LevelProgressBar progressBar;
		private ContinuousGameLevel gameStateRef;
		
		private RsString Cats;
		private RsString Treats;
		
		public IngameHUD (ContinuousGameLevel gameState) : base (0, 0)
		{
			gameStateRef = gameState;
			// Built in the constructor, so gameState must already have its PlayerBackendData in
			// place.
			progressBar = new LevelProgressBar(gameStateRef.PlayerBackendData);
			
			// Both counters show "X 0" until the level calls the setters.
			Cats = new RsString("X 0");
			Treats = new RsString("X 0");
		}
		
		public void SetCatCount(int cats)
		{
			// For example, 12 cats gives the text "X 12".
			Cats.SetText("X " + cats.ToString());
		}
		
		public void SetTreatCount(int treats)
		{
			Treats.SetText("X " + treats.ToString());
		}
		
		protected override void Init ()
		{
			base.Init ();
			
			if(debugMode)
			{
				DebugInit();
			}
			
			Cats.X = 50;
			Cats.Y = 10;
			Cats.ScaleX = 2;
			Cats.ScaleY = 2;
			Cats.UsesCamera = false;
			
			// Treats sits 100 pixels to the right of Cats, on the same row and at the same scale.
			Treats.X = Cats.X + 100;
			Treats.Y = Cats.Y;
			Treats.ScaleX = Cats.ScaleX;
			Treats.ScaleY = Cats.ScaleY;
			Treats.UsesCamera = false;
		}
		
		
		protected override void Update (int milliseconds)
		{
			base.Update (milliseconds);
			
			if(debugMode)
			{
				DebugModeUpdate(milliseconds);
			}
			
			progressBar.ExecuteUpdate(milliseconds);
			Cats.ExecuteUpdate(milliseconds);
			Treats.ExecuteUpdate(milliseconds);
		}
		
		protected override void Render ()
		{
			base.Render ();
			
			if(debugMode)
			{
				DebugModeRender();
			}
			
			progressBar.ExecuteRender();
			Cats.ExecuteRender();
			Treats.ExecuteRender();
		}
		
		private void DebugInit()
		{
			debug_TextureMemoryUsage = new RsString("Texture Memory : ");
			debug_TextureMemoryUsage.X = RsEngine.Get().ScreenWidth - 300;
			debug_TextureMemoryUsage.Y = RsEngine.Get().ScreenHeight - 30;
			debug_TextureMemoryUsage.UsesCamera = false;
			debug_TextureMemoryUsage.ZDepth = 0.01f;
		}
		
		private void DebugModeUpdate(int milliseconds)
		{
			debug_TextureMemoryUsage.SetText ("Texture Memory : " + RsEngine.Get().TextureManager.GetTotalUsedTextureMemory("Default"));
			debug_TextureMemoryUsage.ExecuteUpdate(milliseconds);
		}
		
		private void DebugModeRender()
		{
			debug_TextureMemoryUsage.ExecuteRender();
		}
	}
}
