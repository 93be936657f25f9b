/*
 * Draws the run's counters: two text labels showing cat and treat counts as "X n", each beside an
 * icon cut from the same sprite sheet, all with the camera turned off. Init places everything, and
 * Update and Render forward to each child through ExecuteUpdate and ExecuteRender. SetCatCount and
 * SetTreatCount only change the label text, and a debugMode flag adds a texture-memory readout.
 */
using System;
using RushLib;

namespace NekoRush
{
	public class ContinuousLevelHUD : RsEntity
	{
		private RsString debug_TextureMemoryUsage;
		/// <summary>
		/// Starts false and nothing here sets it. DebugInit creates debug_TextureMemoryUsage only
		/// when the flag is true, and the debug update and render read that field under the same
		/// flag.
		/// </summary>
		private bool debugMode = false;
		private ContinuousGameLevel gameStateRef;
		private RsString Cats;
		private RsString Treats;
		private RsSprite icon_Cat;
		private RsSprite icon_Treats;
		
		public ContinuousLevelHUD(ContinuousGameLevel gameState) : base(0, 0)
		{
			gameStateRef = gameState;
			// The labels are created in the constructor, not in Init, so SetCatCount and
			// SetTreatCount have a target as soon as the HUD exists.
			Cats = new RsString("X 0");
			Treats = new RsString("X 0");
		}

		public void SetCatCount(int cats)
		{
			Cats.SetText("X " + cats);
		}

		public void SetTreatCount( int treats)
		{
			Treats.SetText("X " + treats); 
		}
		
		protected override void Init()
		{
			base.Init();
			
			if (debugMode)
			{
				DebugInit();
			}
			
			Cats.X = 100;
			Cats.Y = 20;
			Cats.ScaleX = 2;
			Cats.ScaleY = 2;
			Cats.UsesCamera = false;
			
			// The Treats label sits 160 to the right of Cats, at X 260, and copies its Y and 2x
			// scale; its icon below is placed relative to it, at X 185.
			Treats.X = Cats.X + 160;
			Treats.Y = Cats.Y;
			Treats.ScaleX = Cats.ScaleX;
			Treats.ScaleY = Cats.ScaleY;
			Treats.UsesCamera = false;
			
			// Both icons use cats_menu_hud.png with one frame cut by source rectangle: the cat at
			// (51, 650), 39x27, drawn at 2x, and the treat at (0, 621), 49x56, at 1x.
			icon_Cat = new RsSprite(39, 27, "/Application/gameart/cats_menu_hud.png");
			RsAnimation catAnim = new RsAnimation(icon_Cat);
			catAnim.AddFrame(51, 650, 39, 27, 0);
			icon_Cat.AddAnimation("idle", catAnim);
			icon_Cat.PlayAnimation("idle");
			
			icon_Cat.X = 45;
			icon_Cat.Y = 32;
			icon_Cat.ScaleX = 2;
			icon_Cat.ScaleY = 2;
			icon_Cat.UsesCamera = false;
			
			icon_Treats = new RsSprite(49, 56, "/Application/gameart/cats_menu_hud.png");
			RsAnimation treatAnim = new RsAnimation(icon_Treats);
			treatAnim.AddFrame(0, 621, 49, 56, 0);
			icon_Treats.AddAnimation("idle2", treatAnim);
			icon_Treats.PlayAnimation("idle2");
			
			icon_Treats.X = Treats.X - 75;
			icon_Treats.Y = 10;
			icon_Treats.ScaleX = 1f;
			icon_Treats.ScaleY = 1f;	
			icon_Treats.UsesCamera = false;
		}
		
		protected override void Update(int milliseconds)
		{
			base.Update(milliseconds);
			
			if (debugMode)
			{
				DebugModeUpdate(milliseconds);
			}
			
			Cats.ExecuteUpdate(milliseconds);
			icon_Cat.ExecuteUpdate(milliseconds);
			icon_Treats.ExecuteUpdate(milliseconds);
			Treats.ExecuteUpdate(milliseconds);
		}
		
		protected override void Render()
		{
			base.Render();
			
			if (debugMode)
			{
				DebugModeRender();
			}
			
			Cats.ExecuteRender();
			icon_Treats.ExecuteRender();
			Treats.ExecuteRender();
			icon_Cat.ExecuteRender();
		}
		
		private void DebugInit()
		{
			debug_TextureMemoryUsage = new RsString("Texture Memory : ");
			debug_TextureMemoryUsage.X = RsEngine.Get().ScreenWidth - 300;
			debug_TextureMemoryUsage.Y = RsEngine.Get().ScreenHeight - 30;
			debug_TextureMemoryUsage.UsesCamera = false;
			debug_TextureMemoryUsage.ZDepth = .01f;
		}	
		
		private void DebugModeUpdate(int milliseconds)
		{
			debug_TextureMemoryUsage.SetText("Texture Memory : " + RsEngine.Get().TextureManager.GetTotalUsedTextureMemory("Default"));
			debug_TextureMemoryUsage.ExecuteUpdate(milliseconds);
		}
		
		private void DebugModeRender()
		{
			debug_TextureMemoryUsage.ExecuteRender();
		}
	}
}
