/*
 * Runs the main menu. A title logo tweens in, and its callback then tweens the list menu into
 * place. Two hang-gliders and a day sky are shown, and an endless strip of random ground segments
 * scrolls underneath. The constructor builds everything; Init adds the entities and fills, then
 * lays out, the segments. Each Update moves the visible segments left, moves the front segment to
 * the back of the strip once it is far enough off-screen, and tops the spare queue back up to 8.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RushLib;
using Sce.PlayStation.Core.Audio;

namespace NekoRush
{
	public class MainMenuState : NekoState
	{
		
		private RsListMenu menu;
		private DayTimeBlueSky sky;
		
		private MainMenuBulletHanglider bullet = new MainMenuBulletHanglider();
		private MainMenuBulletHanglider panda = new MainMenuBulletHanglider();
		
		private RsSprite titleLogo;
		
		/// <summary>
		/// Spare segments waiting to be shown. currentSegmentQueue holds the visible ones in
		/// left-to-right order, and lastAddedSegment is the rightmost, which the next segment is
		/// placed after.
		/// </summary>
		private Queue<LevelSegment> levelSegmentQueue = new Queue<LevelSegment>();
		private Queue<LevelSegment> currentSegmentQueue = new Queue<LevelSegment>();
		private LevelSegment lastAddedSegment;
		
		public MainMenuState()
		{
			GlobalHooks.CurrentLevelHook = null;
			
			RsEngine.Get().RenderSettings.ClearScreenColor = RsColor.FromByteValues(33, 154, 228, 255);
			RsEngine.Get().Camera.Reset();
			// Amount the camera is lifted: ScreenHeight - 544, capped at 200. A 720-pixel screen
			// gives 176; a 960-pixel screen gives 416, capped to 200.
			float menuStart = RsEngine.Get().ScreenHeight - 544;
			
			if(menuStart > 200) menuStart = 200;
			
			RsEngine.Get().Camera.Y -= menuStart;
			RsEngine.Get().Sound.Music.Play("/Application/gameart/sound/menuMusic.mp3", true, false);
			
			titleLogo = new RsSprite(328, 244, "/Application/gameart/cats_menu_hud.png");
			RsAnimation idleAnim = new RsAnimation(titleLogo);
			idleAnim.AddFrame(849, 848, 164, 122, 0);
			titleLogo.AddAnimation("idle", idleAnim);
			titleLogo.PlayAnimation("idle");
			titleLogo.X = RsEngine.Get().ScreenWidth;
			titleLogo.Y = 30;
			titleLogo.UsesCamera = false;
			float targetX = (RsEngine.Get().ScreenWidth / 2) - (titleLogo.Width / 2);
			// This equals ((H - 180) + logo height) / 2. For a 544-pixel screen and a 244-pixel
			// logo, (364 + 244) / 2 = 304. It becomes the menu's final Y.
			float titleFinal = RsEngine.Get().ScreenHeight - 180 - ((RsEngine.Get().ScreenHeight - 180) - titleLogo.Height) /2;
			
			// menu is assigned further down in this constructor. The lambda reads the field when
			// the logo tween finishes, not when it is created.
			titleLogo.SetPositionTarget(new RsVector2(targetX, 10), 20, new RsTweenCallback(() => {
			
				menu.SetPositionTarget(new RsVector2((RsEngine.Get().ScreenWidth / 2) - (menu.Width / 2), titleFinal), 20, null);
			}));
			
			sky = new DayTimeBlueSky(null);
			sky.CloudScale = 2.0f;
			sky.CloudTimerModifier = 0.8f;
			sky.CloudSpeedModifier = 0.2f;
			sky.CloudYModifier = 100;
			
			bullet.X = -100;
			bullet.Y = 10;
			bullet.ScaleX = 2.0f;
			bullet.ScaleY = 2.0f;
			bullet.Flip = true;
			bullet.ZDepth = 8;
			bullet.SetPositionTarget(new RsVector2(150, 210), 5, null);
			
			panda.X = RsEngine.Get().ScreenWidth + 100;
			panda.Y = 10;
			panda.ScaleX = 2.0f;
			panda.ScaleY = 2.0f;
			panda.ZDepth = 8;
			panda.SetPositionTarget(new RsVector2(RsEngine.Get().ScreenWidth - 120, 210), 5, null);
			
			menu = new RsListMenu("/Application/gameart/cats_menu_hud.png", 206, 496, 291, 190);
			menu.MenuMoveSoundPath = "/Application/gameart/sound/menumove.wav";
			menu.MenuSelectSoundPath = "/Application/gameart/sound/menuselect.wav";
			// The menu waits off to the right at x 1500 until the logo callback tweens it to the
			// centre.
			menu.X = 1500;
			menu.Y = titleFinal;
			menu.VerticalPadding = 30.0f;
			menu.ItemSpacing += 20.0f;
			menu.SetTextIdleColor(RsColor.FromByteValues(80, 90, 90, 255));
			menu.SetTextSelectedColor(RsColor.FromByteValues(227, 150, 86, 255));
			menu.AddItem("Play Game", () => {
				
				RsEngine.Get().State.ChangeState(new ContinuousGameLevel());
				
			});
			
			menu.AddItem("High Score", () => {
			
				RsEngine.Get().State.ChangeState(new ImmortalityRoom());
				
			});
			
			menu.AddItem("Instructions", () => {
				
				RsEngine.Get().State.ChangeState(new InstructionsScreen());
				
			});
		}

		protected override void Init ()
		{
			base.Init ();
			this.AddEntity(menu);
			this.AddEntity(titleLogo);
			
			this.AddEntity(sky);
			this.AddEntity(bullet);
			this.AddEntity(panda);
			
			KeepQueueFull();
			SetupSegments();
		}
		
		protected override void Update (int milliseconds)
		{
			base.Update (milliseconds);
			this.sky.ProcessBackground(milliseconds, 20);
			
			this.HandleSegmentMovement(milliseconds);
			
			this.KeepQueueFull();
		}
		
		private void KeepQueueFull()
		{
			// Keeps 8 spare segments ready, so that SetupSegments and every recycle in
			// HandleSegmentMovement have a segment to dequeue.
			while(levelSegmentQueue.Count < 8)
			{
				LevelSegment seg = new LevelSegment();
				seg.Ground = GroundTileFactory.GetGroundTile(RsMath.RandomEnumValue<GroundTileType>());
			
				seg.ExecuteUpdate(0);
				
				// Two independent rolls. With 40% chance there are trees at offsets 0 and 160;
				// with 15% chance there is one at 80. Both can hit, giving three trees.
				if(RsMath.ProbabilityRoll(0.4f))
				{
					LevelObject obj = new Tree01();
					obj.XOffset = 0;
					seg.AddLevelObject(obj);
					
					LevelObject obj2 = new Tree01();
					obj2.XOffset = 160;
					seg.AddLevelObject(obj2);
				}
				if(RsMath.ProbabilityRoll(0.15f))
				{
					LevelObject obj = new Tree01();
					obj.XOffset = 80;
					seg.AddLevelObject(obj);
				}
				
				seg.ZDepth = 15;
				levelSegmentQueue.Enqueue(seg);	
			}
			
		}

		protected override void Render ()
		{
			base.Render ();
			
			// The segments are not added as entities, so they are drawn here explicitly.
			foreach(LevelSegment seg in currentSegmentQueue)
			{
				seg.ExecuteRender();
			}
		}
		
		public void AddSegment(LevelSegment seg)
		{
			levelSegmentQueue.Enqueue(seg);
		}
		
		private void SetupSegments()
		{
			// Needs the 8 spares that Init's KeepQueueFull call provides. Seven are taken, leaving
			// one until Update refills the queue.
			if(levelSegmentQueue.Count < 8)
			{
				throw new Exception("Level segment queue has less than 5 objects");
			}
			// Seven segments are laid out from x 0 in steps of roughly one segment width.
			LevelSegment one = levelSegmentQueue.Dequeue ();
			one.X = 0;
			currentSegmentQueue.Enqueue(one);
			
			LevelSegment two = levelSegmentQueue.Dequeue ();
			two.X = 256;
			currentSegmentQueue.Enqueue(two);
			
			LevelSegment three = levelSegmentQueue.Dequeue ();
			three.X = 512;
			currentSegmentQueue.Enqueue(three);
			
			LevelSegment four = levelSegmentQueue.Dequeue ();
			four.X = 768;
			currentSegmentQueue.Enqueue(four);
			
			LevelSegment five = levelSegmentQueue.Dequeue ();
			five.X = 1024;
			currentSegmentQueue.Enqueue(five);
			
			LevelSegment six = levelSegmentQueue.Dequeue ();
			six.X = 1280;
			currentSegmentQueue.Enqueue(six);
			
			LevelSegment seven = levelSegmentQueue.Dequeue ();
			seven.X = 1534;
			currentSegmentQueue.Enqueue(seven);
			
			lastAddedSegment = seven;
		}
		
		private void HandleSegmentMovement(int milliseconds)
		{
			foreach(LevelSegment seg in currentSegmentQueue)
			{
				seg.X -= 10;
				seg.ExecuteUpdate(milliseconds);
			}
			
			// The front segment is dropped once X ≤ -2 × Width (-512 for a 256-wide segment). At
			// most one segment is recycled per update.
			if(currentSegmentQueue.Peek().X <= -currentSegmentQueue.Peek().Width * 2)
			{
				currentSegmentQueue.Dequeue();
				
				LevelSegment next = levelSegmentQueue.Dequeue();
				// The new segment is placed directly after the current rightmost one, using its
				// position after this update's 10-pixel move, so no gap opens.
				next.X = lastAddedSegment.X + lastAddedSegment.Width;
				lastAddedSegment = next;
				lastAddedSegment.ExecuteUpdate(milliseconds);
				currentSegmentQueue.Enqueue(next);
			}
		}

		
	}
}
