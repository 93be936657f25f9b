/*
 * Runs one endless-run level as a state. It owns the player, the follow cats, the treat and
 * parashoot managers, the background, the HUD and two queues of level segments: those waiting and
 * those on screen. Init lays out the first seven waiting segments side by side and records the
 * remaining length for the progress data. Each Update scrolls the active segments left by the
 * player's scroll velocity, resolves ground, segment and obstacle contacts, and recycles the
 * leftmost segment once it has moved far enough off screen. Camera zoom eases toward a target that
 * shrinks as scroll velocity rises.
 */
using System;
using System.Collections.Generic;
using RushLib;

namespace NekoRush
{
	public class ContinuousGameLevel : NekoState
	{
		// "constants"
		public const float GRAVITY = 0.5f;
		/// <summary>
		/// Y of the invisible collision plane that Init adds and that the player and cats land on.
		/// </summary>
		public const float GROUND_PLANE_Y = 468f;
		public const float GROUND_PLANE_Y_ACTUAL_GRAPHICAL_GROUND_PLANE = 425f;

		/// <summary>
		/// Points to the most recently constructed level, because the constructor overwrites it
		/// each time.
		/// </summary>
		public static ContinuousGameLevel REFERENCE;

		// variables
		private GameLevelState state = GameLevelState.IN_PLAY;

		private ContinuousLevelGenerator generator;

		protected LevelSegmentType endLevelSegmentType;

		// background generator
		protected BackgoundGenerator backgroundGenerator;

		// entities
		public Player Player {
			get;
			set;
		}

		List<RsEntity> collisionSurfaces = new List<RsEntity>();

		// the HUD
		public ContinuousLevelHUD HUD;

		// camera zoom
		private float cameraZoomTarget = 1.0f;
		private readonly float CAMERA_ZOOM_SPEED = 0.0005f;
		private readonly float CAMERA_ZOOM_THRESHOLD = 0.001f;
		/// <summary>
		/// Scales with screen width relative to 960 px: 1.5 on a 960 px screen and 3.0 on a 1920 px
		/// screen.
		/// </summary>
		private readonly float CAMERA_ZOOM_MAX = 1.5f * (RsEngine.Get().ScreenWidth / 960f);
		private readonly float CAMERA_ZOOM_DEVIATION_MAX = 1.1f;
		/// <summary>
		/// Lower clamp for zoom in HandleCamera, 1.0 on a 960 px screen.
		/// </summary>
		private readonly float CAMERA_ZOOM_MIN = 1f * (RsEngine.Get().ScreenWidth / 960f);

		// segments
		private Queue<LevelSegment> levelSegmentQueue = new Queue<LevelSegment>();
		/// <summary>
		/// Segments currently in play, ordered from left to right, so Peek always returns the
		/// leftmost one.
		/// </summary>
		private Queue<LevelSegment> currentSegmentQueue = new Queue<LevelSegment>();
		/// <summary>
		/// The rightmost active segment. Each recycled segment is placed directly after it.
		/// </summary>
		private LevelSegment lastAddedSegment;

		// Start and EndScreen
		private StartLevelScreen startScreen;
		private EndLevelScreen endScreen;

		// collision surface
		private RsEntity collisionGroundPlane;

		// Cam reference
		private RsCamera cam = RsEngine.Get().Camera;

		// Follow cats
		private FollowCatManager followCats;

		// delay before the bullet hanglider appears
		private int bulletInitialSpawnTimer = 15000;

		// Data for Level progress & backend
		public PlayerData PlayerBackendData {
			get;
			set;
		}

		// Level objects
		#region * LevelObjects *
		// Obstacles
		public BulletHanglider Obstacle_BulletHanglider {
			get;
			set;
		}
		#endregion

		// Dead Obstacles layer
		public RsLayer deadObstacles = new RsLayer();

		// Treat Manager
		public TreatManager TreatMgr {
			get;
			private set;
		}

		// Parashoot manager
		public BulletParashootManager ParashootManager {
			get;
			private set;
		}

		// Particle emitters
		public List<RsAbstractEmitter> Emitters = new List<RsAbstractEmitter>();

		/// <summary>
		/// Player is created first because the follow cat manager, the player's back-references and
		/// the later collaborators all depend on it.
		/// </summary>
		public ContinuousGameLevel ()
		{
			// cat version
			Player = new PlayerNibbles ();

			PlayerBackendData = new PlayerData ();

			// player 
			Player.ZDepth = 5f;
			Player.Y = 200;
			Player.X = 200;

			// pass a reference of the level to the player									
			Player.LevelReference = this;

			// follow cats
			followCats = new FollowCatManager (Player, this);
			// Player and manager reference each other. The manager exists only after the player
			// does, so the player gets its reference here.
			Player.CatManagerRef = followCats;

			generator = new ContinuousLevelGenerator (this);

			// generate background
			backgroundGenerator = new DayTimeBlueSky (this);
			TreatMgr = new TreatManager (this);

			GlobalHooks.CurrentLevelHook = this;

			// Obstacles
			Obstacle_BulletHanglider = new BulletHanglider (this);

			// Bullet parashoot
			ParashootManager = new BulletParashootManager ();

			REFERENCE = this;

			this.AddLayer (this.deadObstacles);
		}

		public int GetLevelSegmentQueueCount() {
			return levelSegmentQueue.Count;
		}

		/// <summary>
		/// Adds the segment to 'levelSegmentQueue'
		/// </summary>
		/// <param name="seg">Seg.</param>
		public void AddSegment(LevelSegment seg) {
			// Each queued segment gets the cat manager before it is queued, so it is already wired
			// when HandleSegmentMovement later makes it active.
			seg.AttachCatManager(followCats);
			levelSegmentQueue.Enqueue(seg);
		}

		public void AddDeadObstable(NekoSprite spr) {
			this.deadObstacles.AddEntity(spr);
		}

		protected override void Init ()
		{
			base.Init ();

			//PLAYER
			startScreen = new StartLevelScreen (Player);

			// music
			RsEngine.Get ().Sound.Music.Play ("/Application/gameart/sound/gameMusic.mp3", true, false);

			HUD = new ContinuousLevelHUD (this);
			AddEntity (HUD);

			AddEntity (Player);

			// background
			AddEntity (this.backgroundGenerator);

			// collidable ground plane
			collisionGroundPlane = new RsEntity (RsEngine.Get ().ScreenWidth, 100);
			collisionGroundPlane.Y = GROUND_PLANE_Y;
			AddEntity (collisionGroundPlane);

			// Zoom starts at its maximum, and HandleCamera then eases it toward the speed-based
			// target.
			cam.Zoom = this.CAMERA_ZOOM_MAX;
			cam.Y += 50;
			cam.X = 0f;
			// The camera follows the player linearly but stays inside these bounds.
			cam.FollowBounds = new RsBounds (0f, 10000, -280, 525);
			cam.UseFollowBounds = true;
			cam.LinearFollowVelocity = 10f;
			cam.FollowThresholdTargetAquisitionThreshold = 12f;
			cam.FollowTarget = Player;
			cam.FollowType = RsCameraFollowType.LINEAR;

			// SetupSegments must run first, because the backend total counts only the segments
			// still waiting after the first seven are taken.
			this.SetupSegments ();
			this.SendSegmentDataToBackend ();
		}

		private void SetupSegments() {
			// Throws if fewer than five segments were queued before Init. AddSegment must have
			// filled the queue by then.
			if (this.levelSegmentQueue.Count < 5) {
				throw new Exception ("Level segment queue has less than 5 objects");
			}

			// The first seven segments are placed at fixed X positions about 256 px apart, from 0
			// up to 1534.
			LevelSegment start1 = this.levelSegmentQueue.Dequeue ();
			start1.X = 0;
			this.currentSegmentQueue.Enqueue (start1);

			LevelSegment start2 = this.levelSegmentQueue.Dequeue ();
			start2.X = 256;
			this.currentSegmentQueue.Enqueue (start2);

			LevelSegment start3 = this.levelSegmentQueue.Dequeue ();
			start3.X = 512;
			this.currentSegmentQueue.Enqueue (start3);

			LevelSegment start4 = this.levelSegmentQueue.Dequeue ();
			start4.X = 768;
			this.currentSegmentQueue.Enqueue (start4);

			LevelSegment start5 = this.levelSegmentQueue.Dequeue ();
			start5.X = 1024;
			this.currentSegmentQueue.Enqueue (start5);

			LevelSegment start6 = this.levelSegmentQueue.Dequeue ();
			start6.X = 1280;
			this.currentSegmentQueue.Enqueue (start6);

			LevelSegment start7 = this.levelSegmentQueue.Dequeue ();
			start7.X = 1534;
			this.currentSegmentQueue.Enqueue (start7);

			this.lastAddedSegment = start7;
		}

		private void SendSegmentDataToBackend() {
			// Example: 20 segments still waiting gives a total of 20 × LEVEL_SEGMENT_WIDTH.
			// LevelProgressBar divides by this total.
			this.PlayerBackendData.TotalLevelDistance = this.levelSegmentQueue.Count * LevelSegment.LEVEL_SEGMENT_WIDTH;
		}

		protected override void Update (int milliseconds)
		{
			base.Update (milliseconds);

			generator.CreateChunk ();

			// StartScreen
			startScreen.ExecuteUpdate (milliseconds);
			// Distance grows each frame by the truncated absolute scroll velocity. A velocity of
			// 7.8 adds 7, so the total depends on frame count, not on elapsed time.
			PlayerBackendData.CurrentLevelDistance += System.Math.Abs ((int) Player.ScrollVelocity);

			// player collide
			Player.Collide (collisionGroundPlane, RsAABBSide.NULL, (RsEntity entity1, RsEntity entity2) => {
				Player.IsOnGround = true;
			});

			this.deadObstacles.ClearDeadSlots();

			// particle emitters
			foreach(RsAbstractEmitter e in Emitters) {
				e.ExecuteUpdate (milliseconds);
				// Particles shift left by a third of the scroll speed, so they drift slower than
				// the segments.
				e.ShiftParticles (- Player.ScrollVelocity/3,0);
			}

			// segments
			this.HandleSegmentMovement(milliseconds);

			// cats
			foreach (FollowCat cat in followCats.GetCollection()) {
				// Follow cats land on the ground plane here. Contacts with segments are handled in
				// HandleSegmentMovement.
				cat.Collide (collisionGroundPlane, RsAABBSide.NULL, this.OnFollowCatGroundCollide);
			}

			followCats.ExecuteUpdate (milliseconds);

			// camera
			this.HandleCamera ();

			// TreatManager
			this.TreatMgr.ExecuteUpdate (milliseconds);

			// Special section
			#region Levelobject_special_stuff
			// Bullet hanglider
			if (bulletInitialSpawnTimer <= 0) {
				if (this.Obstacle_BulletHanglider != null) {
					Obstacle_BulletHanglider.ExecuteUpdate (milliseconds);
					// Only a diving hanglider hurts the player. A dashing player breaks it instead
					// of taking damage.
					if (this.Obstacle_BulletHanglider.Overlaps (Player) && this.Obstacle_BulletHanglider.State == BulletHangliderState.DIVING) {
						if (Player.State == PlayerState.DASHING) {
							this.Obstacle_BulletHanglider.Hit ();
						} else {
							// Bullet hanglider hit player while diving
							Player.Damage ();
							followCats.RemoveCats (this.Obstacle_BulletHanglider.DamageValue);
							// Leaving the DIVING state means a continued overlap on later frames
							// does not deal damage again.
							this.Obstacle_BulletHanglider.State = BulletHangliderState.DAMAGED_PLAYER;
						}
					}
				}
			} else {
				bulletInitialSpawnTimer -= milliseconds;
			}

			// Bullet parashoot
			ParashootManager.ExecuteUpdate (milliseconds);

			#endregion

		}

		// Handles the camera stuff every update loop
		private void HandleCamera() {
			if (this.state == GameLevelState.END_LEVEL_COMPLETE) {
				// no update pls
				return;
			}

			// Example at 960 px: velocity 0 gives a target of 1.5. Velocity 15 gives a factor of
			// 0.5 and a target of 1.5 − 0.55 = 0.95, so the clamp below holds zoom at 1.0.
			float velFactor = this.Player.ScrollVelocity / 30;
			this.cameraZoomTarget = this.CAMERA_ZOOM_MAX - (this.CAMERA_ZOOM_DEVIATION_MAX * velFactor);

			// update cam target
			if (System.Math.Abs (cam.Zoom - cameraZoomTarget) > CAMERA_ZOOM_THRESHOLD) {
				if (cameraZoomTarget > cam.Zoom) {
					cam.Zoom += CAMERA_ZOOM_SPEED;
				} else {
					cam.Zoom -= CAMERA_ZOOM_SPEED;
				}
			}

			if (cam.Zoom < CAMERA_ZOOM_MIN) {
				cam.Zoom = CAMERA_ZOOM_MIN;
			}
		}

		private void OnFollowCatGroundCollide(RsEntity first, RsEntity second) {
			// Assumes the first argument is a FollowCat, so this callback must only be registered
			// for cat collisions.
			FollowCat cat = (FollowCat) first;
			cat.IsOnGround = true;
		}

		private void HandleSegmentMovement(int milliseconds) {
			// Each active segment is moved, updated and tested against the player and every follow
			// cat.
			foreach (LevelSegment seg in this.currentSegmentQueue) {
				seg.X -= Player.ScrollVelocity;
				seg.ExecuteUpdate (milliseconds);

				// handle level segments' collision stuff
				seg.Collide (Player, RsAABBSide.TOP, (RsEntity entity1, RsEntity entity2) => {
					Player.IsOnGround = true;
				});

				// SEARCH FOR OVERLAPS
				FollowCat overlappingCat = seg.CheckFollowCatOverlap(Player);

				// Obstacle hits are resolved before a cat found by the overlap check is added to
				// the group.
				seg.HandlePlayerObstacleCollision (Player, followCats);

				if (overlappingCat != null) {
					followCats.AddCat (overlappingCat);
				}

				foreach (FollowCat cat in this.followCats.GetCollection()) {
					seg.Collide (cat, RsAABBSide.NULL, this.OnFollowCatGroundCollide);
				}
			}

			switch (this.state) {
			case GameLevelState.IN_PLAY:
				// With a width of 256, the leftmost segment is recycled once its X reaches −512.
				// Nothing is recycled after game over.
				if (currentSegmentQueue.Peek ().X <= - currentSegmentQueue.Peek ().Width * 2) {
					if (!Player.GameOver) {
						currentSegmentQueue.Dequeue ();
						// Queue.Dequeue throws InvalidOperationException if no segments are
						// waiting, so the queue must be kept supplied.
						LevelSegment newSegment = levelSegmentQueue.Dequeue ();
						// The new segment is placed flush against the right edge of the previous
						// rightmost segment.
						newSegment.X = lastAddedSegment.X + lastAddedSegment.Width;
						lastAddedSegment = newSegment;
						lastAddedSegment.ExecuteUpdate (milliseconds);
						currentSegmentQueue.Enqueue (newSegment);
					}
				}
				break;
			case GameLevelState.END_LEVEL_COMPLETE:
				break;
			default:
				// Only IN_PLAY and END_LEVEL_COMPLETE are accepted. Any other state throws.
				throw new Exception ("Unhandled state");
			}

		}

		protected override void PostUpdate ()
		{
			base.PostUpdate ();
			followCats.ExecutePostUpdate ();
			foreach(RsAbstractEmitter e in Emitters) {
				e.ExecutePostUpdate ();
			}
			if (Obstacle_BulletHanglider != null) {
				Obstacle_BulletHanglider.ExecutePostUpdate ();
			}
		}

		/// <summary>
		/// Starts the end level goal.
		/// </summary>
		public void TriggerEndLevel() {
			// Locks input and enters END_LEVEL_COMPLETE, which freezes camera zoom and stops
			// segment recycling. It then adds the end screen.
			Player.LockInput = true;

			state = GameLevelState.END_LEVEL_COMPLETE;

			endScreen = new EndLevelScreen ();
			endScreen.PlayerReference = Player;
			AddEntity (endScreen);
		}

		/// <summary>
		/// Setting GameOver stops segment recycling in HandleSegmentMovement.
		/// </summary>
		public void EndLevelOnNoCats() {
			Player.LockInput = true;
			Player.GameOver = true;
		}

		protected override void Render ()
		{
			// Items are drawn after the base layers in this order: start screen, segments,
			// emitters, cats, treats, hanglider, then parashoots.
			base.Render ();

			startScreen.ExecuteRender ();

			foreach (LevelSegment seg in this.currentSegmentQueue) {
				seg.ExecuteRender ();
			}

			foreach(RsAbstractEmitter e in Emitters) {
				e.ExecuteRender ();
			}

			followCats.ExecuteRender ();
			TreatMgr.ExecuteRender ();

			if (Obstacle_BulletHanglider != null) {
				Obstacle_BulletHanglider.ExecuteRender ();
			}

			ParashootManager.ExecuteRender ();
		}
	}
}
