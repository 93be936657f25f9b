/*
 * Builds an endless run of level segments as a random state machine. The constructor seeds the
 * level with ten fixed segments. Each BuildAndAddToLevel call builds the segments for the current
 * lastSegmentState, then rolls the next state from a table chosen by that state. CreateChunk
 * builds only while the level's segment queue holds fewer than five, so repeated calls just top
 * the queue up; MenuCreateChunk does the same with plain tree segments. The builders pick random
 * ground tiles and place trees, cats, pandas and roof raccoons at fixed offsets, some with chances
 * that grow with the player's RunningTimer.
 */
using System;
using RushLib;

namespace NekoRush
{
	public class ContinuousLevelGenerator
	{
		/// <summary>
		/// Added to every roof raccoon's YOffset, so each raccoon sits 25 further along Y than the
		/// roof value its builder names; e.g. 240 - Height + 25 puts YOffset + Height at 265.
		/// </summary>
		private const int RACOON_OFFSET_Y = 25;
		
		/// <summary>
		/// Holds the state that the next BuildAndAddToLevel call will build, and the transition
		/// methods overwrite it after each build; starting at EMPTY makes the first generated chunk
		/// a plain segment.
		/// </summary>
		private ContinuousLevelSegmentState lastSegmentState = ContinuousLevelSegmentState.EMPTY;

		private ContinuousGameLevel level;
		
		public ContinuousLevelGenerator(ContinuousGameLevel levelRef)
		{
			level = levelRef;
			// Seeding runs in the constructor, so segments are queued before any CreateChunk call.
			// Ten are added, above the threshold of five that CreateChunk checks, so generation
			// starts only once the queue has dropped below five.
			Init();
		}
		
		private void Init()
		{
			// The fixed opening is four plain grassy segments, then three with a cat, then three
			// more plain ones, each fetched from the factory by type.
			level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_03));
			level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_03));
			level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_03));
			level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_03));
			level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_03_CAT));
			level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_03_CAT));
			level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_03_CAT));
			level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_03));
			level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_03));
			level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_03));
		}
		
		public void BuildAndAddToLevel()
		{
			// Each case builds the segments for the current state and only then rolls the state
			// for the next call, so a state chosen now takes effect one call later. GARBAGE_CANS
			// and POOL build the same plain segment as EMPTY and differ only in which transition
			// table follows.
			switch (lastSegmentState)
			{
				case ContinuousLevelSegmentState.EMPTY:
					CreateEmpty(ContinuousLevelSegmentState.EMPTY);
					TransitionFromEmpty();
					break;
				case ContinuousLevelSegmentState.EMPTY_WITH_CAT:
					CreateEmpty(ContinuousLevelSegmentState.EMPTY_WITH_CAT);
					TransitionFromEmptyWithCat();
					break;
				case ContinuousLevelSegmentState.EMPTY_WITH_ENEMY:
					CreateEmpty(ContinuousLevelSegmentState.EMPTY_WITH_ENEMY);
					TransitionFromEmptyWithEnemy();
					break;
				case ContinuousLevelSegmentState.EMPTY_2XLENGTH:
					CreateEmpty(ContinuousLevelSegmentState.EMPTY_2XLENGTH);
					TransitionFromEmpty2XLength();
					break;
				case ContinuousLevelSegmentState.GARBAGE_CANS:
					CreateEmpty(ContinuousLevelSegmentState.EMPTY);
					TransitionFromEmptyGarbageCans();
					break;
				case ContinuousLevelSegmentState.MODERN_HOUSE_1:
					CreateModernHouse1();
					TransitionFromEmptyModernHouse1();
					break;
				case ContinuousLevelSegmentState.MODERN_HOUSE_2:
					CreateModernHouse2();
					TransitionFromEmptyModernHouse2();
					break;
				case ContinuousLevelSegmentState.MODERN_HOUSE_3:
					CreateModernHouse3();
					TransitionFromEmptyModernHouse3();
					break;
				case ContinuousLevelSegmentState.POOL:
					CreateEmpty(ContinuousLevelSegmentState.EMPTY);
					TransitionFromEmptyPool();
					break;
				default:
					// Reached only for an enum value that none of the cases above lists.
					throw new Exception("impossible case situation");
			}
		}
		
		private void TransitionFromEmpty()
		{
			// Cumulative thresholds on one roll give: double length 20%, cat 20%, enemy 25%,
			// garbage cans 15%, and modern house 3 for the rest, 20%. E.g. a roll of .5 fails the
			// first two checks and lands on EMPTY_WITH_ENEMY.
			double dice = RsMath.Random.NextDouble();
			
			if (dice < .2)
			{
				lastSegmentState = ContinuousLevelSegmentState.EMPTY_2XLENGTH;
				// Choosing a double-length stretch also resets Obstacle_BulletHanglider with .3f;
				// the house 3 branch uses .1f, and the other branches leave it untouched.
				level.Obstacle_BulletHanglider.Reset(.3f);
				return;
			}
			if (dice < .4)
			{
				lastSegmentState = ContinuousLevelSegmentState.EMPTY_WITH_CAT;
				return;
			}
			if (dice < .65) 
			{
				lastSegmentState = ContinuousLevelSegmentState.EMPTY_WITH_ENEMY;
				return;
			}
			if (dice < .8)
			{
				lastSegmentState = ContinuousLevelSegmentState.GARBAGE_CANS;
				return;
			}
			if (dice <= 1)
			{
				lastSegmentState = ContinuousLevelSegmentState.MODERN_HOUSE_3;
				level.Obstacle_BulletHanglider.Reset(.1f);
				return;
			}
		}
		
		private void TransitionFromEmptyWithCat()
		{
			// Same outcomes as TransitionFromEmpty with shifted odds after a cat: double length
			// 10%, cat 15%, enemy 30%, garbage cans 20%, house 3 25%.
			double dice = RsMath.Random.NextDouble();
			
			if (dice < .1)
			{
				lastSegmentState = ContinuousLevelSegmentState.EMPTY_2XLENGTH;
				level.Obstacle_BulletHanglider.Reset(.3f);
				return;
			}
			if (dice < .25)
			{
				lastSegmentState = ContinuousLevelSegmentState.EMPTY_WITH_CAT;
				return;
			}
			if (dice < .55) 
			{
				lastSegmentState = ContinuousLevelSegmentState.EMPTY_WITH_ENEMY;
				return;
			}
			if (dice < .75)
			{
				lastSegmentState = ContinuousLevelSegmentState.GARBAGE_CANS;
				return;
			}
			if (dice <= 1)
			{
				lastSegmentState = ContinuousLevelSegmentState.MODERN_HOUSE_3;
				level.Obstacle_BulletHanglider.Reset(.1f);
				return;
			}
		}
		
		private void TransitionFromEmptyWithEnemy()
		{
			// After an enemy, a second enemy is rare: double length 20%, cat 20%, enemy 5%,
			// garbage cans 25%, house 3 30%. Here the house 3 branch leaves
			// Obstacle_BulletHanglider alone.
			double dice = RsMath.Random.NextDouble();
			
			if (dice < .2)
			{
				lastSegmentState = ContinuousLevelSegmentState.EMPTY_2XLENGTH;
				level.Obstacle_BulletHanglider.Reset(.3f);
				return;
			}
			if (dice < .4)
			{
				lastSegmentState = ContinuousLevelSegmentState.EMPTY_WITH_CAT;
				// The reset value grows with the player's RunningTimer relative to
				// Player.RUNNING_TIMER, divided by 3; e.g. at half the timer it is .1 + .5 / 3 ≈
				// .27. The float cast keeps the quotient fractional.
				level.Obstacle_BulletHanglider.Reset(.1f + level.Player.RunningTimer / (float)Player.RUNNING_TIMER / 3);
				return;
			}
			if (dice < .45) 
			{
				lastSegmentState = ContinuousLevelSegmentState.EMPTY_WITH_ENEMY;
				return;
			}
			if (dice < .7)
			{
				lastSegmentState = ContinuousLevelSegmentState.GARBAGE_CANS;
				return;
			}
			if (dice <= 1)
			{
				lastSegmentState = ContinuousLevelSegmentState.MODERN_HOUSE_3;
				return;
			}
		}
		
		private void TransitionFromEmpty2XLength()
		{
			// A double-length stretch never follows itself, and this is the only table that leads
			// to POOL: cat 20%, enemy 45%, garbage cans 10%, house 3 15%, pool 10%.
			double dice = RsMath.Random.NextDouble();
			
			if (dice < .2)
			{
				lastSegmentState = ContinuousLevelSegmentState.EMPTY_WITH_CAT;
				return;
			}
			if (dice < .65) 
			{
				lastSegmentState = ContinuousLevelSegmentState.EMPTY_WITH_ENEMY;
				return;
			}
			if (dice < .75)
			{
				lastSegmentState = ContinuousLevelSegmentState.GARBAGE_CANS;
				return;
			}
			if (dice < .9)
			{
				lastSegmentState = ContinuousLevelSegmentState.MODERN_HOUSE_3;
				return;
			}
			if (dice <= 1)
			{
				lastSegmentState = ContinuousLevelSegmentState.POOL;
				return;
			}	
		}
		
		private void TransitionFromEmptyGarbageCans()
		{
			// Garbage cans lead mostly to houses: cat 10%, enemy 10%, garbage cans 5%, house 3
			// 10%, house 2 30%, house 1 35%. Houses 1 and 2 are reachable only from here and from
			// TransitionFromEmptyModernHouse3.
			double dice = RsMath.Random.NextDouble();
			
			if (dice < .1)
			{
				lastSegmentState = ContinuousLevelSegmentState.EMPTY_WITH_CAT;
				return;
			}
			if (dice < .2)
			{
				lastSegmentState = ContinuousLevelSegmentState.EMPTY_WITH_ENEMY;
				return;
			}
			if (dice < .25)
			{
				lastSegmentState = ContinuousLevelSegmentState.GARBAGE_CANS;
				return;
			}
			if (dice < .35)
			{
				lastSegmentState = ContinuousLevelSegmentState.MODERN_HOUSE_3;
				return;
			}
			if (dice < .65)
			{
				lastSegmentState = ContinuousLevelSegmentState.MODERN_HOUSE_2;
				return;
			}
			if (dice <= 1)
			{
				lastSegmentState = ContinuousLevelSegmentState.MODERN_HOUSE_1;
				return;
			}
		}
		
		private void TransitionFromEmptyModernHouse1()
		{
			// After house 1 the odds are cat 10%, double length 60%, plain empty 30%; every
			// outcome then resets Obstacle_BulletHanglider with .3f.
			double dice = RsMath.Random.NextDouble();
			
			if (dice < .1)
			{
				lastSegmentState = ContinuousLevelSegmentState.EMPTY_WITH_CAT;
			}
			else if (dice < .7)
			{
				lastSegmentState = ContinuousLevelSegmentState.EMPTY_2XLENGTH;
			}
			else
			{
				lastSegmentState = ContinuousLevelSegmentState.EMPTY;
			}
			
			level.Obstacle_BulletHanglider.Reset(.3f);
		}
		
		private void TransitionFromEmptyModernHouse2()
		{
			double dice = RsMath.Random.NextDouble();
			
			if (dice < .1)
			{
				lastSegmentState = ContinuousLevelSegmentState.EMPTY_WITH_CAT;
			}
			else if (dice < .7)
			{
				lastSegmentState = ContinuousLevelSegmentState.EMPTY_2XLENGTH;
				// The double-length outcome returns early with a RunningTimer-scaled reset, halved
				// this time, so half the timer gives .1 + .5 / 2 = .35. The other two outcomes
				// fall through to the fixed .3f below.
				level.Obstacle_BulletHanglider.Reset(.1f + level.Player.RunningTimer / (float)Player.RUNNING_TIMER / 2);
				return;
			}
			else
			{
				lastSegmentState = ContinuousLevelSegmentState.EMPTY;
			}
			
			level.Obstacle_BulletHanglider.Reset(.3f);
		}
		
		private void TransitionFromEmptyModernHouse3()
		{
			// After house 3 the odds are cat 10%, enemy 10%, empty 25%, house 2 30%, house 1 25%,
			// and every outcome is followed by a .3f reset.
			double dice = RsMath.Random.NextDouble();
			
			if (dice < .1)
			{
				lastSegmentState = ContinuousLevelSegmentState.EMPTY_WITH_CAT;
			}
			else if (dice < .2)
			{
				lastSegmentState = ContinuousLevelSegmentState.EMPTY_WITH_ENEMY;
			}
			else if (dice < .45)
			{
				lastSegmentState = ContinuousLevelSegmentState.EMPTY;
			}
			else if (dice < .75)
			{
				lastSegmentState = ContinuousLevelSegmentState.MODERN_HOUSE_2;
			}
			else
			{
				lastSegmentState = ContinuousLevelSegmentState.MODERN_HOUSE_1;
			}
			
			level.Obstacle_BulletHanglider.Reset(.3f);
		}
		
		private void TransitionFromEmptyPool()
		{
			// After a pool the odds are cat 10%, double length 60%, empty 30%, with no reset of
			// Obstacle_BulletHanglider.
			double dice = RsMath.Random.NextDouble();
			
			if (dice < .1)
			{
				lastSegmentState = ContinuousLevelSegmentState.EMPTY_WITH_CAT;
				return;
			}
			if (dice < .7)
			{
				lastSegmentState = ContinuousLevelSegmentState.EMPTY_2XLENGTH;
				return;
			}
			else
			{
				lastSegmentState = ContinuousLevelSegmentState.EMPTY;
				return;
			}
		}
		
		
		
		/// <summary>
		/// Builds one segment, or two for EMPTY_2XLENGTH, and uses type only to decide the extras;
		/// passing EMPTY gives trees on random ground and nothing else.
		/// </summary>
		private void CreateEmpty(ContinuousLevelSegmentState type)
		{
			// create base
			LevelSegment segment = new LevelSegment();
			segment.Ground = GroundTileFactory.GetGroundTile(RsMath.RandomEnumValue<GroundTileType>());
	
			// Two independent rolls: 40% for trees at X 0 and 160, and 15% for one at X 80. All
			// three appear 6% of the time (.4 × .15) and none 51% (.6 × .85).
			if (RsMath.ProbabilityRoll(.4f))
			{
				LevelObject t1 = new Tree01();
				t1.XOffset = 0;
				segment.AddLevelObject(t1);
				
				LevelObject t2 = new Tree01();
				t2.XOffset = 160;
				segment.AddLevelObject(t2);
			}
			
			if (RsMath.ProbabilityRoll(.15f))
			{
				LevelObject t3 = new Tree01();
				t3.XOffset = 80;
				segment.AddLevelObject(t3);
			}
			
			if (type == ContinuousLevelSegmentState.EMPTY_WITH_CAT)
			{
				FollowCat cat = FollowCatFactory.GetFollowCat();
				cat.StartX = 40;	
				// Works out to 463 - Height, so the cat's bottom edge starts at Y 463.
				cat.StartY = 500 - cat.Height + 13 - 50;
				segment.AddFollowCat(cat);
			}
			
			if (type == ContinuousLevelSegmentState.EMPTY_WITH_ENEMY)
			{
				Obstacle panda = new Panda();
				panda.XOffset = 40;
				// The panda's bottom edge sits at Y 485 whatever its height.
				panda.YOffset = 485 - panda.Height;
				segment.AddObstacle(panda);
			}
			
			level.AddSegment(segment);

			// x2 length
			if (type == ContinuousLevelSegmentState.EMPTY_2XLENGTH)
			{
				// The second half of a double-length stretch repeats the tree rolls on its own
				// random ground but never carries a cat or a panda.
				LevelSegment segmentB = new LevelSegment();
				segmentB.Ground = GroundTileFactory.GetGroundTile(RsMath.RandomEnumValue<GroundTileType>());
		
				if (RsMath.ProbabilityRoll(.4f))
				{
					LevelObject t1 = new Tree01();
					t1.XOffset = 0;
					segmentB.AddLevelObject(t1);
					
					LevelObject t2 = new Tree01();
					t2.XOffset = 160;
					segmentB.AddLevelObject(t2);
				}
				
				if (RsMath.ProbabilityRoll(.15f))
				{
					LevelObject t3 = new Tree01();
					t3.XOffset = 80;
					segmentB.AddLevelObject(t3);
				}
				
				level.AddSegment(segmentB);
			}	
		}
		
		/// <summary>
		/// Adds three consecutive segments, one per house part. Parts 1 and 2 each roll
		/// independently, 30% apiece, for a roof raccoon and a follow cat, while part 3 carries
		/// only the house piece.
		/// </summary>
		private void CreateModernHouse1()
		{
			// base
			LevelSegment segmentA = new LevelSegment();
			
			segmentA.Ground = GroundTileFactory.GetGroundTile(RsMath.RandomEnumValue<GroundTileType>());
	
			segmentA.AddLevelObject(new ModernHouse01_Part01());

			// Racoons
			if (RsMath.ProbabilityRoll(.3f))
			{
				RoofRacoon racoon1 = new RoofRacoon();
				racoon1.XOffset = 80;
				racoon1.YOffset = 240 - racoon1.Height + RACOON_OFFSET_Y;
				segmentA.AddObstacle(racoon1);
			}		

			// Cats
			if (RsMath.ProbabilityRoll(.3f))
			{
				FollowCat cat = FollowCatFactory.GetFollowCat();
				cat.StartX = 180;
				cat.StartY = 235 - cat.Height;
				segmentA.AddFollowCat(cat);
			}
			
			level.AddSegment(segmentA);
			
			// B
			LevelSegment segmentB = new LevelSegment();
			
			segmentB.Ground = GroundTileFactory.GetGroundTile(RsMath.RandomEnumValue<GroundTileType>());
			
			segmentB.AddLevelObject(new ModernHouse01_Part02());
			
			// Racoons
			if (RsMath.ProbabilityRoll(.3f))
			{
				RoofRacoon racoon1 = new RoofRacoon();
				racoon1.XOffset = 90;
				racoon1.YOffset = 88 - racoon1.Height + RACOON_OFFSET_Y;
				segmentB.AddObstacle(racoon1);
			}		

			// Cats
			if (RsMath.ProbabilityRoll(.3f))
			{
				FollowCat cat = FollowCatFactory.GetFollowCat();
				cat.StartX = 150;
				cat.StartY = 80 - cat.Height;
				segmentB.AddFollowCat(cat);
			}
			
			level.AddSegment(segmentB);

			// C
			LevelSegment segmentC = new LevelSegment();
			
			segmentC.Ground = GroundTileFactory.GetGroundTile(RsMath.RandomEnumValue<GroundTileType>());
			
			segmentC.AddLevelObject(new ModernHouse01_Part03());

			level.AddSegment(segmentC);
		}
		
		/// <summary>
		/// Adds two segments for house 2. The raccoon chance is .1 plus half the RunningTimer
		/// fraction, e.g. .35 at half of Player.RUNNING_TIMER, while cats stay at 30%.
		/// </summary>
		private void CreateModernHouse2()
		{
			// base
			LevelSegment segmentA = new LevelSegment();
			
			segmentA.Ground = GroundTileFactory.GetGroundTile(RsMath.RandomEnumValue<GroundTileType>());
	
			segmentA.AddLevelObject(new ModernHouse02_Part01());
			
			// Racoons
			if (RsMath.ProbabilityRoll(.1f + level.Player.RunningTimer / (float)Player.RUNNING_TIMER / 2))
			{
				RoofRacoon racoon1 = new RoofRacoon();
				racoon1.XOffset = 90;
				racoon1.YOffset = 248 - racoon1.Height + RACOON_OFFSET_Y;
				segmentA.AddObstacle(racoon1);
			}		

			// Cats
			if (RsMath.ProbabilityRoll(.3f))
			{
				FollowCat cat = FollowCatFactory.GetFollowCat();
				cat.StartX = 180;
				cat.StartY = 245 - cat.Height;
				segmentA.AddFollowCat(cat);
			}
			
			level.AddSegment(segmentA);
			
			// B
			LevelSegment segmentB = new LevelSegment();
			
			segmentB.Ground = GroundTileFactory.GetGroundTile(RsMath.RandomEnumValue<GroundTileType>());
			
			segmentB.AddLevelObject(new ModernHouse02_Part02());
			
			// Racoons
			if (RsMath.ProbabilityRoll(.1f + level.Player.RunningTimer / (float)Player.RUNNING_TIMER / 2))
			{
				RoofRacoon racoon1 = new RoofRacoon();
				racoon1.XOffset = 90;
				racoon1.YOffset = 45 - racoon1.Height + RACOON_OFFSET_Y;
				segmentB.AddObstacle(racoon1);
			}		

			// Cats
			if (RsMath.ProbabilityRoll(.3f))
			{
				FollowCat cat = FollowCatFactory.GetFollowCat();
				cat.StartX = 140;
				cat.StartY = 48 - cat.Height;
				segmentB.AddFollowCat(cat);
			}
			
			level.AddSegment(segmentB);
		}
		
		/// <summary>
		/// Adds two segments for house 3. Only the first can get a raccoon (with the same
		/// RunningTimer-scaled chance as house 2) or a cat; the second is the bare house part.
		/// </summary>
		private void CreateModernHouse3()
		{
			// base
			LevelSegment segmentA = new LevelSegment();
			
			segmentA.Ground = GroundTileFactory.GetGroundTile(RsMath.RandomEnumValue<GroundTileType>());
			
			segmentA.AddLevelObject(new ModernHouse03_Part01());
			
			// Racoons
			if (RsMath.ProbabilityRoll(.1f + level.Player.RunningTimer / (float)Player.RUNNING_TIMER / 2))
			{
				RoofRacoon racoon1 = new RoofRacoon();
				racoon1.XOffset = 90;
				racoon1.YOffset = 250 - racoon1.Height + RACOON_OFFSET_Y;
				segmentA.AddObstacle(racoon1);
			}		

			// Cats
			if (RsMath.ProbabilityRoll(.3f))
			{
				FollowCat cat = FollowCatFactory.GetFollowCat();
				cat.StartX = 144;
				cat.StartY = 253 - cat.Height;
				segmentA.AddFollowCat(cat);
			}
			
			level.AddSegment(segmentA);
			
			// B
			LevelSegment segmentB = new LevelSegment();
			segmentB.Ground = GroundTileFactory.GetGroundTile(RsMath.RandomEnumValue<GroundTileType>());
			segmentB.AddLevelObject(new ModernHouse03_Part02());
			level.AddSegment(segmentB);
		}
		
		public void CreateChunk()
		{
			// Adds one state's worth of segments, one to three, per call, and only while fewer
			// than five are queued; with four queued, a house 1 build leaves seven.
			if (level.GetLevelSegmentQueueCount() < 5)
			{
				BuildAndAddToLevel();
			}
		}
		
		public void MenuCreateChunk()
		{
			// Uses the same queue threshold, but always builds a single tree segment like
			// CreateEmpty with EMPTY, with no state change, cats or obstacles.
			if (level.GetLevelSegmentQueueCount() < 5)
			{
				// create base
				LevelSegment segment = new LevelSegment();
				segment.Ground = GroundTileFactory.GetGroundTile(RsMath.RandomEnumValue<GroundTileType>());
		
				if (RsMath.ProbabilityRoll(.4f))
				{
					LevelObject t1 = new Tree01();
					t1.XOffset = 0;
					segment.AddLevelObject(t1);
					
					LevelObject t2 = new Tree01();
					t2.XOffset = 160;
					segment.AddLevelObject(t2);
				}
				
				if (RsMath.ProbabilityRoll(.15f))
				{
					LevelObject t3 = new Tree01();
					t3.XOffset = 80;
					segment.AddLevelObject(t3);
				}
				
				level.AddSegment(segment);
			}
		}

		private void CreateNeighborhoodChunk()
		{

		}
		
		/// <summary>
		/// Picks a prebuilt factory sequence by tenths of one roll, using inclusive upper bounds;
		/// each band maps to a fixed list of one to four segment types.
		/// </summary>
		private void CreateModernNeighborhoodChunk()
		{
			// E.g. a roll of .25 passes the first two checks and adds the three-part modern house
			// 1 ending in a fence segment.
			double random = RsMath.Random.NextDouble();
			
			if (random <= .1)
			{
				level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_HOUSE_MODERN_03_PART01));
				level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_HOUSE_MODERN_03_PART02));
				return;
			}
			if (random <= .2)
			{
				level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_03_CAT));
				level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_03_CAT));
				return;
			}
			if (random <= .3)
			{
				level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_HOUSE_MODERN_01_PART01));
				level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_HOUSE_MODERN_01_PART02));
				level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_HOUSE_MODERN_01_PART03_FENCE01_LEFT));
				return;
			}
			if (random <= .4)
			{
				level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_MODERN_TREES_01));
				level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_HOUSE_MODERN_01_PART01));
				level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_HOUSE_MODERN_01_PART02));
				level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_HOUSE_MODERN_01_PART03));
				return;
			}
			if (random <= .5)
			{
				level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_MODERN_TREES_02));
				level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_MODERN_TREES_03));
				return;
			}
			if (random <= .6)
			{
				level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_02));
				level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_01));
				return;
			}	
			if (random <= .7)
			{
				level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_03_TEST_OBSTACLE));
				return;
			}		
			if (random <= .8)
			{
				level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_03_TEST_OBSTACLE));
				return;
			}
			if (random <= .9)
			{
				level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_MODERN_TREES_02));
				return;
			}
			if (random <= 1)
			{
				level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_MODERN_TREES_01));
				level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_HOUSE_MODERN_03_PART01));
				level.AddSegment(LevelSegmentFactory.GetSegment(LevelSegmentType.NEIGHBORHOOD_GRASSY_HOUSE_MODERN_03_PART02));
				return;
			}
		}
	}
}
