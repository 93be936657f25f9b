/*
 * GlobalHooks holds static values shared across states, such as the HighScore that LoadingScreen
 * reads from the save file. BulletHanglider is an obstacle that dives left and down in the DIVING
 * and DAMAGED_PLAYER states. Hit moves it from DIVING to HIT, plays sounds and adds a falling
 * graphic through the level's ParashootManager. In HIT it climbs, spins and grows for 1000 ms
 * before Destroy hides it. Reset can then bring the same dead instance back at random above the
 * player, so one object is reused across many dives.
 */
using System;
using RushLib;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;


using System.Timers;


namespace NekoRush
{
    public class GlobalHooks
    {
        public static ContinuousGameLevel CurrentLevelHook;
        /// <summary>
        /// Set by the save-data task in LoadingScreen.
        /// </summary>
        public static int HighScore;
    }

    public class BulletHanglider : Obstacle
    {
        /// <summary>
        /// Milliseconds that the HIT tumble lasts before Destroy.
        /// </summary>
        private const int CRASH_COUNTER = 1000;
        private ContinuousGameLevel level;

        private BulletHangliderState state;
        public BulletHangliderState State
        {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// Reset sets this to false; nothing in this class sets it to true.
        /// </summary>
        private bool isReady = false;
        public bool IsReady
        {
            get { return isReady; }
            set { isReady = value; }
        }

        private int crashCounter = 0;

        public BulletHanglider(ContinuousGameLevel levelref)
            : base(100, 148, "/Application/gameart/cats_menu_hud.png")
        {
            this.DamageValue = 5;
            this.Breakable = true;
            // BreakableFromAir is not set here, unlike in Panda and RoofRacoon.
            this.State = BulletHangliderState.DIVING;

            this.level = levelref;
        }

        protected override void Init()
        {
            base.Init();

            RsAnimation anim = new RsAnimation(this);
            anim.AddFrame(0, 180, 100, 148, 56);
            anim.AddFrame(100, 180, 100, 148, 56);
            anim.AddFrame(200, 180, 100, 148, 56);
            anim.AddFrame(300, 180, 100, 148, 56);
            anim.AddFrame(400, 180, 100, 148, 56);
            anim.AddFrame(500, 180, 100, 148, 56);
            anim.AddFrame(600, 180, 100, 148, 56);
            anim.AddFrame(700, 180, 100, 148, 76);
            base.AddAnimation("default", anim);
            base.PlayAnimation("default");

            // Collision box of 46x72 placed inside the 100x148 sprite through negative offsets.
            base.CollisionOffsetX = -20.0f;
            base.CollisionOffsetY = -10.0f;
            base.CollisionWidth = 46.0f;
            base.CollisionHeight = 72.0f;
        }

        public void Hit()
        {
            // Only a DIVING hanglider reacts, so a second hit, or a hit after DAMAGED_PLAYER, does
            // nothing.
            if (State == BulletHangliderState.DIVING)
            {
                this.State = BulletHangliderState.HIT;
                this.crashCounter = CRASH_COUNTER;

                RsEngine.Get().Sound.SFX.PlaySound("/Application/gameart/sound/hit.wav");
                RsEngine.Get().Sound.SFX.PlaySound("/Application/gameart/sound/deathbull.wav");

                this.level.ParashootManager.AddBullet();
            }
        }

        public void Reset(float probability = 0.3f)
        {
            // Acts only on a dead instance, and then only with the given chance (0.3 by default);
            // a live one is left alone.
            if (!this.Alive && RsMath.ProbabilityRoll(probability))
            {
                this.Alive = true;
                this.Visible = true;
                this.X = 1300;

                if (level.Player.Y < 360.0f)
                {
                    // Player Y 300 gives Y in 170..249; player Y 500 takes the else branch and
                    // gives 150..259.
                    this.Y = level.Player.Y + RsMath.Random.Next(-130, -50);
                }
                else
                {
                    this.Y = level.Player.Y + RsMath.Random.Next(-350, -240);
                }

                // Scale and rotation are restored because HIT increases both.
                this.ScaleX = 0.9f;
                this.ScaleY = 0.9f;

                this.Rotation = 0.0f;

                this.IsReady = false;
                this.State = BulletHangliderState.DIVING;

                // Update(0) applies one movement step at once: X drops by ScrollVelocity + 1 and Y
                // rises by 2, while crashCounter stays as it is.
                this.Update(0);

            }
        }

        public override void Destroy()
        {
            base.Destroy();
            this.Alive = false;
            this.Visible = false;
        }

        protected override void Update(int milliseconds)
        {
            base.Update(milliseconds);
            switch (this.State)
            {
                case BulletHangliderState.DIVING:
                case BulletHangliderState.DAMAGED_PLAYER:
                    // The extra 1.0 makes it move left slightly faster than the scenery.
                    this.X -= level.Player.ScrollVelocity + 1.0f;
                    this.Y += 2.0f;
                    break;
                case BulletHangliderState.HIT:
                    this.X += 0.5f;
                    this.Y -= 7f;
                    this.Rotation += 0.5f;

                    // Growing by 0.04 per update, scale goes from 0.9 to 1.9 after 25 updates.
                    this.ScaleX += 0.04f;
                    this.ScaleY += 0.04f;

                    this.crashCounter -= milliseconds;
                    if (this.crashCounter <= 0)
                    {
                        // Destroy clears Alive and Visible, which makes the instance ready for
                        // Reset.
                        Destroy();
                    }
                    break;
                default:
                    break;
            }

            if (this.State == BulletHangliderState.DIVING || this.State == BulletHangliderState.DAMAGED_PLAYER)
            {
                // Leaving the screen clears only Alive; the HIT state ends through crashCounter
                // instead.
                if (this.X < -200.0f || this.Y > 900.0f)
                {
                    this.Alive = false;
                }
            }
        }

        protected override void Render()
        {
            base.Render();
        }
    }
}
