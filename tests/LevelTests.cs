/*
 * Plays the endless level through Game's frame driver, with RsMath.Random on a fixed seed so the
 * generated segments repeat from run to run. Helpers start a level and wait out the GET READY
 * lock, wait for cats to join, drop an obstacle just ahead of the player, and force the generator
 * into a chosen state through its private lastSegmentState. Tests then queue button commands and
 * run frames, then assert on the player's position, state, cats and score, and on what the
 * generator builds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RushLib;
using Sce.PlayStation.Core.Input;
using Xunit;

namespace NekoRush.Tests
{
	public class LevelTests
	{
		private const float GROUND_Y = 427f;

		/// <summary>
		/// A level on a fixed random seed, run until GET READY and GO have passed.
		/// </summary>
		private static ContinuousGameLevel StartLevel(bool waitForGo = true)
		{
			RsMath.Random = new Random(5);
			ContinuousGameLevel level = Game.Open(new ContinuousGameLevel());
			// Runs at most 400 frames while input is locked; with waitForGo false it runs none.
			for (int i = 0; waitForGo && i < 400 && level.Player.LockInput; i++)
			{
				Game.Frames(1);
			}
			// With waitForGo true the lock must be off by now. With false the level has had only
			// Open's one frame, and the lock must still be on.
			Assert.NotEqual(waitForGo, level.Player.LockInput);
			return level;
		}

		/// <summary>
		/// The start segments hold three sleeping cats on the ground, in the player's path.
		/// </summary>
		private static void RunUntilCats(ContinuousGameLevel level, int cats)
		{
			for (int i = 0; i < 400 && level.Player.CatManagerRef.GetCatCount() < cats; i++)
			{
				Game.Frames(1);
			}
			Assert.Equal(cats, level.Player.CatManagerRef.GetCatCount());
		}

		/// <summary>
		/// Puts an obstacle into the segment under the player, where it meets the player next frame.
		/// </summary>
		private static void PlaceObstacle(ContinuousGameLevel level, Obstacle obstacle)
		{
			Player player = level.Player;
			// The first segment whose right edge lies past the player is the one under it.
			LevelSegment segment = Game.Segments(level).First(s => s.X + s.Width > player.X);
			// The offset is measured from the segment's X less one frame's ScrollVelocity. With
			// player X 200, segment X 100 and velocity 8, it is 220 - 92 = 128.
			obstacle.XOffset = player.X + 20 - (segment.X - player.ScrollVelocity);
			obstacle.YOffset = ContinuousGameLevel.GROUND_PLANE_Y - obstacle.Height;
			segment.AddObstacle(obstacle);
			Game.Frames(1);
		}

		/// <summary>
		/// Builds the chunk for the given generator state and returns the state it goes on to.
		/// </summary>
		private static ContinuousLevelSegmentState Build(ContinuousLevelGenerator generator, ContinuousLevelSegmentState state)
		{
			System.Reflection.FieldInfo last = typeof(ContinuousLevelGenerator).GetField("lastSegmentState", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			// The state is written before BuildAndAddToLevel and read back after it, so the return
			// value is the state the generator chose to follow.
			last.SetValue(generator, state);
			generator.BuildAndAddToLevel();
			return (ContinuousLevelSegmentState)last.GetValue(generator);
		}

		[Fact]
		public void StartScreenHoldsInputUntilGoThenCrossJumpsAndLands()
		{
			RsMath.Random = new Random(5);
			Player player = Game.Open(new ContinuousGameLevel()).Player;
			// 60 frames still falls under the GET READY lock, so this cross press must leave the
			// player on the ground.
			Game.Frames(60);
			Game.Press("cross");
			Assert.Equal(GROUND_Y, player.Y);

			// StartLevel opens a new level, so the player is fetched again from the top state.
			StartLevel();
			player = ((ContinuousGameLevel)Game.Top()).Player;
			Game.Press("cross");
			Assert.False(player.IsOnGround);
			Assert.True(player.Y < GROUND_Y);
			Game.Frames(20);
			Assert.True(player.IsOnGround);
			Assert.Equal(GROUND_Y, player.Y);

			// Held for 18 frames, the jump keeps pushing up while held, for at most JUMP_TIME.
			ConsoleInput.Enqueue("cross 18");
			float top = GROUND_Y;
			for (int i = 0; i < 80; i++)
			{
				Game.Frames(1);
				top = Math.Min(top, player.Y);
			}
			Assert.True(top < GROUND_Y - 100, "held jump peaked at y " + top);
			Assert.True(player.IsOnGround);

			// A second held press in mid-air is a second full jump.
			ConsoleInput.Enqueue("cross 20");
			// cross 20 holds for 20 polls and releases on the 21st, so the first press is over
			// when Y is sampled after 30 frames.
			Game.Frames(30);
			float second = player.Y;
			ConsoleInput.Enqueue("cross 18");
			for (int i = 0; i < 30; i++)
			{
				Game.Frames(1);
				top = Math.Min(top, player.Y);
			}
			Assert.True(top < second - 50, "double jump rose from y " + second + " to " + top);
		}

		[Fact]
		public void CircleDashesForHalfASecond()
		{
			Player player = StartLevel().Player;
			Game.Press("circle");
			Assert.Equal(PlayerState.DASHING, player.State);
			Assert.Equal(Player.SCROLL_VELOCITY_DASHING, player.ScrollVelocity);
			// Press adds 2 frames, so 37 frames of 16 ms (592 ms) have passed, more than the half
			// second of the dash.
			Game.Frames(35);
			Assert.Equal(PlayerState.RUNNING, player.State);
			Assert.True(player.ScrollVelocity < Player.SCROLL_VELOCITY_DASHING);
		}

		[Fact]
		public void SleepingCatsFollowAndATreatScoresOnePointEach()
		{
			ContinuousGameLevel level = StartLevel();
			RunUntilCats(level, 3);
			Assert.All(level.Player.CatManagerRef.GetCollection(), cat => Assert.Equal(FollowCatBehavior.FOLLOWING, cat.Behavior));

			int before = level.Player.TreatCount;
			// The treat is placed at the player's own position, so the next frame collects it.
			level.TreatMgr.AddTreat((int)level.Player.X, (int)level.Player.Y);
			Game.Frames(1);
			Assert.Equal(before + 3, level.Player.TreatCount);
		}

		[Fact]
		public void HitsTakeCatsAwayAndAHitWithNoCatsEndsTheRun()
		{
			ContinuousGameLevel level = StartLevel();
			Player player = level.Player;
			RunUntilCats(level, 3);

			PlaceObstacle(level, new TestObstacle());
			Assert.Equal(0, player.CatManagerRef.GetCatCount());
			Assert.True(player.DamageTimer > 0);
			Assert.False(player.GameOver);

			// These 60 frames let the hit's camera shake end; its angles must be back at zero
			// before the second hit.
			Game.Frames(60);
			Assert.Equal((0f, 0f), (Game.Engine.Camera.ShakeRotX, Game.Engine.Camera.ShakeRotY));
			PlaceObstacle(level, new TestObstacle());
			Assert.True(player.GameOver);
			// The end screen is an entity on the level's default layer and must appear within 400
			// frames.
			for (int i = 0; i < 400 && Game.Entities<EndLevelScreen>(level).Count == 0; i++)
			{
				Game.Frames(1);
			}
			Assert.Single(Game.Entities<EndLevelScreen>(level));
		}

		[Fact]
		public void PlayerLandsOnAHouseRoof()
		{
			// StartLevel(false) leaves the GET READY lock on, so no button press moves the player
			// here.
			ContinuousGameLevel level = StartLevel(false);
			Player player = level.Player;
			LevelSegment segment = Game.Segments(level).First(s => s.X > player.X + 60);
			segment.AddLevelObject(new ModernHouse01_Part03());
			Game.Frames(10);
			// Y 100 is above the ledge, so the next 30 frames drop the player onto it, at 278 - 40
			// - 41 = 197.
			player.Y = 100;
			Game.Frames(30);
			// The roof's ledge is at 278 in the house sprite, which sits 40 above the segment.
			Assert.Equal(278 - 40 - 41, player.Y);
			Assert.True(player.IsOnGround);
		}

		[Fact]
		public void EndScreenSavesOnlyABetterScoreThenRestartsOrLeaves()
		{
			const string scoreFile = "/Documents/score.nr";
			// Two passes: a stored best of 50 that this run does not beat, and a best of 0 that it
			// does.
			foreach (int best in new[] { 50, 0 })
			{
				ContinuousGameLevel level = StartLevel(false);
				// Both the file and GlobalHooks.HighScore are set, so the asserts see only what
				// this run's end screen writes; the asserts expect this run to score 2.
				File.WriteAllText(scoreFile, best.ToString());
				GlobalHooks.HighScore = best;
				level.Player.CatManagerRef.AddCat(new Bombay());
				level.Player.CatManagerRef.AddCat(new OrangeCat());
				level.Player.IncrementTreatCount();

				level.TriggerEndLevel();
				Game.Frames(40);
				Assert.Equal(Math.Max(best, 2).ToString(), File.ReadAllText(scoreFile));
				Assert.Equal(Math.Max(best, 2), GlobalHooks.HighScore);

				// The first cross and the 70 frames after it move the end screen on. The second
				// press then chooses: cross starts a different level instance, circle goes to the
				// main menu.
				Game.Press("cross");
				Game.Frames(70);
				Game.Press(best > 0 ? "cross" : "circle");
				if (best > 0)
				{
					Assert.NotSame(level, Assert.IsType<ContinuousGameLevel>(Game.Top()));
				}
				else
				{
					Assert.IsType<MainMenuState>(Game.Top());
				}
			}
		}

		/// <summary>
		/// The cat rolled for a house's second part waits on that part's roof.
		/// </summary>
		[Fact]
		public void HouseCatsWaitOnTheirOwnPartsRoof()
		{
			RsMath.Random = new Random(3);
			// The level is never opened, so only the generator fills its segment queue.
			ContinuousGameLevel level = new ContinuousGameLevel();
			ContinuousLevelGenerator generator = new ContinuousLevelGenerator(level);
			for (int i = 0; i < 30; i++)
			{
				Build(generator, i % 2 == 0 ? ContinuousLevelSegmentState.MODERN_HOUSE_1 : ContinuousLevelSegmentState.MODERN_HOUSE_2);
			}
			List<float> roofs = new List<float>();
			foreach (LevelSegment segment in (Queue<LevelSegment>)Game.Private(typeof(ContinuousGameLevel), "levelSegmentQueue", level))
			{
				List<LevelObject> parts = (List<LevelObject>)Game.Private(typeof(LevelSegment), "levelObjects", segment);
				// Only segments holding a house's second part count: 80 is the ModernHouse01 roof,
				// 48 the ModernHouse02 roof, and -1 skips the rest.
				float roof = parts.Any(part => part is ModernHouse01_Part02) ? 80 : parts.Any(part => part is ModernHouse02_Part02) ? 48 : -1;
				if (roof < 0)
				{
					continue;
				}
				foreach (FollowCat cat in (List<FollowCat>)Game.Private(typeof(LevelSegment), "catNodes", segment))
				{
					// StartY puts the cat's bottom edge on the roof: a roof at 80 and a cat 30
					// high give a StartY of 50.
					Assert.Equal(roof - cat.Height, cat.StartY);
					roofs.Add(roof);
				}
			}
			Assert.Contains(80f, roofs);
			Assert.Contains(48f, roofs);
		}

		/// <summary>
		/// After a double-length empty stretch the generator may go on to a pool, and never to
		/// another double-length stretch.
		/// </summary>
		[Fact]
		public void GeneratorLeavesADoubleLengthStretchByItsOwnTransition()
		{
			RsMath.Random = new Random(3);
			ContinuousLevelGenerator generator = new ContinuousLevelGenerator(new ContinuousGameLevel());
			HashSet<ContinuousLevelSegmentState> next = new HashSet<ContinuousLevelSegmentState>();
			for (int i = 0; i < 200; i++)
			{
				// Each pass forces the same state and records the one chosen next; 200 passes give
				// the seeded random choice room to reach POOL.
				next.Add(Build(generator, ContinuousLevelSegmentState.EMPTY_2XLENGTH));
			}
			Assert.Contains(ContinuousLevelSegmentState.POOL, next);
			Assert.DoesNotContain(ContinuousLevelSegmentState.EMPTY_2XLENGTH, next);
		}
	}
}
