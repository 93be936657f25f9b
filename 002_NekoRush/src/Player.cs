/*
 * Runs the player cat. Each update it advances a 90-second running timer that adds up to 15 to the
 * scroll speed and plays the animation for the current PlayerState. It then takes one of three
 * paths: the game-over sequence, the damage countdown, or input-driven jumping and dashing under
 * gravity. ScrollVelocity is how fast the world moves past the player, whose own X stays pinned
 * near the left of the screen. Each jump creates a PlayerJumpSquare whose JumpTime grows while
 * jump is held. CatManagerRef must be set before Init.
 */
using Sce.PlayStation.Core;
using RushLib;
using System;

namespace NekoRush
{
    public abstract class Player : NekoSprite
    {
        public const string ANIM_RUN = "run";
        public const string ANIM_JUMP = "jump";
        public const string ANIM_DAMAGE = "damage";

        public const int RUNNING_TIMER = 90000;
        /// <summary>
        /// This is the top speed added by the running timer. Update also uses it as the emitter's Y
        /// offset.
        /// </summary>
        private const float RUNNING_PENALTY = 15f;

        public const float SCROLL_VELOCITY_RUNNING_MIN = 4.5f;
        public const float SCROLL_VELOCITY_RUNNING_MAX = 30f;
        public const float SCROLL_VELOCITY_DASHING = 30.5f;

        private const int JUMP_TIME = 300;
        public const int JUMP_TIME_MINIMUM = 150;
        private const int DASH_TIME = 500;
        private const int DASH_RECHARGE_TIME = 700;
        public const int DAMAGE_TIME = 700;

        private RushLib.RsWindpushEmitter rushEmitter;

        private int treatCount;
        public int TreatCount { get { return treatCount; } }
        public void IncrementTreatCount()
        {
            // Each treat is worth one per following cat, so with three cats a treat adds 3.
            treatCount += CatManagerRef.GetCatCount();
            this.LevelReference.HUD.SetTreatCount(this.treatCount);
        }

        public int RunningTimer { get; set; }
        public float ScrollVelocity { get; private set; }
        public bool LockInput { get; set; }
        public ContinuousGameLevel LevelReference { get; set; }
        public int DamageTimer { get; set; }
        public FollowCatManager CatManagerRef { get; set; }

        private float runningTimerSpeed = 0f;
        
        private bool deathSoundPlayed = false;

        /// <summary>
        /// Set once in the constructor to 30 - 4.5 = 25.5, the speed span that the cat count
        /// scales.
        /// </summary>
        private readonly float SCROLL_VELOCITY_RUNNING_DELTA;

        private RushLib.RsInput input = RushLib.RsEngine.Get().Input;

        public PlayerState State;
        private bool gameOver = false;

        public bool GameOver
        {
            get { return this.gameOver; }
            // Any assignment, even false, gives an upward kick of -25 and a random leftward
            // acceleration in (-1, 0].
            set 
			{ 
				this.gameOver = value;
				this.AccelerationY = -25f;
				this.AccelerationX = (float)-RushLib.RsMath.Random.NextDouble();
			}
        }

        private PlayerJumpSquare currentJumpSquare = null;
        private int jumpTime = JUMP_TIME;
        public int jumpLockTime = JUMP_TIME_MINIMUM;

        private bool canJump;
        public bool CanJump
        {
            get { return this.canJump; }
            set
            {
                // Every assignment is ignored while cross is held, so holding the button cannot
                // re-arm a jump. Enabling also refills the jump and lock timers.
                if(!this.input.CrossDown)
                {
                    if (value)
                    {
                        this.jumpTime = JUMP_TIME;
                        this.jumpLockTime = JUMP_TIME_MINIMUM;
                    }

                    this.canJump = value;
                }
            }
        }

        public bool IsDescending { get; set; }

        private bool isOnGround;
        public bool IsOnGround
        {
            get { return this.isOnGround; }
            set
            {
                // Landing resets the two-jump count and re-arms jumping.
                if (value)
                {
                    numberOfJumps = 0;
                    CanJump = true;
                }

                this.isOnGround = value;
            }
        }

        public PlayerJumpSquare GetJumpSquares()
        {
            return this.currentJumpSquare;
        }
        
        /// <summary>
        /// Counts down through the death sequence: 1100 ms of zoom, then a hold down to -400, then
        /// the fly-off.
        /// </summary>
        int deathZoomTimer = 1100;
        bool gameOverCatAscending = true;

        private int dashTime = 0;
        private int dashRechargeTime = 0;

        bool endLevelHandleComplete = false;

        int numberOfJumps = 0;

        public Player(int width, int height, string texpath)
            : base(width, height, texpath)
        {
            this.SCROLL_VELOCITY_RUNNING_DELTA = SCROLL_VELOCITY_RUNNING_MAX-SCROLL_VELOCITY_RUNNING_MIN;
            this.RunningTimer = 0;
            this.CanJump = false;

            // Created at the player's position during construction. Update moves it to follow the
            // player each frame.
            this.rushEmitter = new RushLib.RsWindpushEmitter(new RushLib.RsVector2(-30.5f, -.5f),
                                                             100,
                                                             1500,
                                                             this.X,
                                                             this.Y,
                                                             40);

            this.rushEmitter.AddSpritePath("/Application/gameart/cats_menu_hud.png", 22, 680, 30, 38);
            this.rushEmitter.AddSpritePath("/Application/gameart/cats_menu_hud.png", 53, 687, 28, 26);
        }

        protected override void Init()
        {
            base.Init();
            // Shrinks the collision box by 20 on each side horizontally and by 20 off the top
            // only.
            this.CollisionOffsetX = 20f;
            this.CollisionOffsetY = 20f;

            this.CollisionWidth -= 40f;
            this.CollisionHeight -= 20f;
            
            // Reads CatManagerRef, so that must be set before Init.
            this.ScrollVelocity = GetRunningScrollVeclocity();
        }

        public void Damage()
        {
            this.DamageTimer = DAMAGE_TIME;
            this.LockInput = true;
            // The shake length reuses DASH_TIME (500).
            RushLib.RsEngine.Get().Camera.Shake(DASH_TIME, .2f);
            RushLib.RsEngine.Get().Sound.SFX.PlaySound("/Application/gameart/sound/hit.wav");
        }

        private void handleGameOver(int milliseconds)
        {
            // Game Over Time

            // Play deathnibbs meow
            if (!deathSoundPlayed)
            {
                RushLib.RsEngine.Get().Sound.SFX.PlaySound("/Application/gameart/sound/deathnibbs.wav");
                deathSoundPlayed = true;
            }

            // Zoom grows by 0.1 per update, not per millisecond, so how far it gets toward 3
            // within 1100 ms depends on the frame rate.
            if (deathZoomTimer > 0)
            {
                this.AccelerationY = 0f;
                this.VelocityY = 0f;
                this.VelocityX = 0f;

                this.deathZoomTimer -= milliseconds;

                if (RushLib.RsEngine.Get().Camera.Zoom < 3f)
                {
                    RushLib.RsEngine.Get().Camera.Zoom += 0.1f;
                }

                RushLib.RsEngine.Get().Camera.FollowTarget = this;
                RushLib.RsEngine.Get().Camera.FollowType = RsCameraFollowType.ABSOLUTE;
                RushLib.RsEngine.Get().Camera.UseFollowBounds = false;
            }
            else if (deathZoomTimer > -400)
            {
                this.AccelerationY = 0f;
                this.VelocityY = 0f;
                this.VelocityX = 0f;

                this.deathZoomTimer -= milliseconds;
            }
            else
            {
                // During the fly-off the camera eases back toward zoom 1.5 and follows linearly.
                // The cat rises at 19.5 until above Y 100, then falls under an acceleration of 1.
                // Past Y 700 the camera lets go, and past 900 the level end fires once.
                if (RushLib.RsEngine.Get().Camera.Zoom > 1.5)
                {
                    RushLib.RsEngine.Get().Camera.Zoom -= .05f;
                }

                RushLib.RsEngine.Get().Camera.LinearFollowVelocity = 10f;
                RushLib.RsEngine.Get().Camera.FollowThresholdTargetAquisitionThreshold = 12f;
                RushLib.RsEngine.Get().Camera.FollowType = RsCameraFollowType.LINEAR;

                this.VelocityMax = 19f;

                if (gameOverCatAscending)
                {
                    this.VelocityY = -19.5f;

                    if (this.Y < 100)
                    {
                        this.gameOverCatAscending = false;
                    }
                }
                else
                {
                    if (this.Y > 700)
                    {
                        RushLib.RsEngine.Get().Camera.FollowTarget = null;
                    }

                    this.AccelerationY = 1f;

                    if (this.Y > 900)
                    {
                        if (!this.endLevelHandleComplete)
                        {
                            this.LevelReference.TriggerEndLevel();
                            this.endLevelHandleComplete = true;
                        }
                    }
                }
            }
        }

        protected override void PostUpdate()
        {
            base.PostUpdate();
            this.rushEmitter.ExecutePostUpdate();
        }

        private float GetRunningScrollVeclocity()
        {
            // Speed is 4.5 + 25.5 * cats / MAX_CATS plus the timer bonus, so it ranges from 4.5 to
            // 45. With half the cats after 45 s it is 4.5 + 12.75 + 7.5 = 24.75.
            float ratio = this.CatManagerRef.GetCatCount() / (float)FollowCatManager.MAX_CATS;

            return SCROLL_VELOCITY_RUNNING_MIN+(this.SCROLL_VELOCITY_RUNNING_DELTA * ratio) + this.runningTimerSpeed;
        }

        protected override void Update(int milliseconds)
        {
            base.Update(milliseconds);
            this.rushEmitter.X = this.X + 35f;
            this.rushEmitter.Y = this.Y + RUNNING_PENALTY;

            this.rushEmitter.ExecuteUpdate(milliseconds);

            this.RunningTimer += milliseconds;
            if (this.RunningTimer >= RUNNING_TIMER)
            {
                this.RunningTimer = RUNNING_TIMER;
                this.runningTimerSpeed = RUNNING_PENALTY;
            }
            else
            {
                // The bonus is linear: at 45000 ms it is 0.5 * 15 = 7.5.
                this.runningTimerSpeed = ((float)this.RunningTimer/(float)RUNNING_TIMER) * RUNNING_PENALTY;
            }
            
            // Reflects State as left by the previous update, since the branches below may change
            // it afterwards. Only dashing leaves the emitter running.
            switch(this.State)
            {
                case PlayerState.DASHING:
                    PlayAnimation(ANIM_RUN);
                    break;

                case PlayerState.JUMPING:
                    this.rushEmitter.Stop();
                    PlayAnimation(ANIM_JUMP);
                    break;

                case PlayerState.DAMAGED:
                    this.rushEmitter.Stop();
                    PlayAnimation(ANIM_DAMAGE);
                    break;

                case PlayerState.RUNNING:
                    this.rushEmitter.Stop();
                    PlayAnimation(ANIM_RUN);
                    break;
            }
            
            if (this.GameOver)
            {
                this.State = PlayerState.DAMAGED;
                this.LockInput = true;
                this.ScrollVelocity = 0;
                this.VelocityX = 0;
                this.Collidable = false;
                this.handleGameOver(milliseconds);
            }
            else
            {
                // While damaged the world stops scrolling. With 16 ms updates, recovery comes on
                // the 44th update (700 - 44 * 16 = -4), restoring running speed and input.
                if (this.DamageTimer > 0)
                {
                    this.DamageTimer -= milliseconds;
                    this.ScrollVelocity = 0;
                    this.State = PlayerState.DAMAGED;
                    
                    if (this.DamageTimer <= 0)
                    {
                        this.ScrollVelocity = GetRunningScrollVeclocity();
                        this.LockInput = false;
                        this.State = PlayerState.RUNNING;
                    }
                }
                else
                {
                    if (!this.LockInput)
                    {
                        handleMovement(milliseconds);
                        handleJumping(milliseconds);
                        handleDashing(milliseconds);
                    }

                    // Dashing zeroes vertical motion itself, so gravity is skipped for it.
                    if (this.State != PlayerState.DASHING)
                    {
                        this.AccelerationY = ContinuousGameLevel.GRAVITY;
                    }

                    if (this.currentJumpSquare != null)
                    {
                        this.currentJumpSquare.ExecuteUpdate(milliseconds);

                        // The square is updated until its X drops below -100, then dropped.
                        if (this.currentJumpSquare.X < -100)
                        {
                            this.currentJumpSquare = null;
                        }
                    }
                }

                // Always keep the kitty on its horizontal position
                KeepPlayerInPosition();
            }
        }

        private void KeepPlayerInPosition()
        {
            // 20% of the screen is its new kitty zone
            float newx = RushLib.RsEngine.Get().ScreenWidth * 0.2f * (1f/RushLib.RsEngine.Get().Camera.Zoom);
            this.X = newx;
        }

        private void handleDashing(int milliseconds)
        {
            // A dash needs Circle or R, a finished recharge and no dash in progress. It also
            // re-arms jumping, so the player can jump out of it.
            if ((this.input.CirclePressed || this.input.RPressed) && this.dashRechargeTime <= 0 && this.State != PlayerState.DASHING)
            {
                this.State = PlayerState.DASHING;
                this.rushEmitter.Emit();
                this.dashTime = DASH_TIME;
                this.CanJump = true;
                RushLib.RsEngine.Get().Sound.SFX.PlaySound("/Application/gameart/sound/dash.wav");
            }

            // For 500 ms the scroll speed is fixed at 30.5 and the cat holds its height. After
            // that a 700 ms recharge starts and jumping is disarmed.
            if (this.State == PlayerState.DASHING)
            {
                this.ScrollVelocity = SCROLL_VELOCITY_DASHING;
                this.dashTime -= milliseconds;
                this.AccelerationY = 0f;
                this.VelocityY = 0f;
                if (this.dashTime <= 0)
                {
                    this.State = PlayerState.RUNNING;
                    this.rushEmitter.Stop();
                    this.dashRechargeTime = DASH_RECHARGE_TIME;
                    this.CanJump = false;
                }
            }
            else
            {
                this.rushEmitter.Stop();
                // Recomputed on every non-dashing update, so new cats and the timer bonus take
                // effect at once.
                this.ScrollVelocity = GetRunningScrollVeclocity();
            }

            if (this.dashRechargeTime > 0 && this.State != PlayerState.DASHING)
            {
                this.dashRechargeTime -= milliseconds;
            }
        }

        private void handleMovement(int milliseconds)
        {

        }

        private void handleJumping(int milliseconds)
        {
            bool jumping = false;

            // At most two jumps between landings, and CanJump must be re-armed before each press.
            // In this class that happens on landing or when a dash starts.
            if ((this.input.CrossPressed || this.input.LPressed) && numberOfJumps < 2 && this.CanJump)
            {
                this.CanJump = false;
                if (this.State == PlayerState.DASHING)
                {
                    // The jump ends the dash, so the recharge starts as when a dash runs out.
                    this.dashRechargeTime = DASH_RECHARGE_TIME;
                }
                this.State = PlayerState.JUMPING;
                this.jumpTime = JUMP_TIME;
                this.IsOnGround = false;
                this.IsDescending = false;
                jumping = true;
                numberOfJumps++;
                
                // The square starts 20 above the player. Its JumpTime grows below for as long as
                // the jump lasts.
                this.currentJumpSquare = new PlayerJumpSquare(this.X, this.Y-20f, this);
                RushLib.RsEngine.Get().Sound.SFX.PlaySound("/Application/gameart/sound/jump.wav");
            }

            // Letting go ends the rise early, so jump height follows how long the button is held,
            // up to 300 ms.
            if ((this.input.CrossReleased || this.input.LReleased) && this.State != PlayerState.DASHING)
            {
                this.State = PlayerState.RUNNING;
            }

            if (this.State == PlayerState.JUMPING && this.State != PlayerState.DASHING)
            {
                // Each rising update adds -2 to vertical velocity on top of gravity.
                this.VelocityY += -2f;
                this.IsOnGround = false;
                this.jumpTime -= milliseconds;
                this.jumpLockTime -= milliseconds;
                this.IsDescending = false;
                jumping = true;

                if (this.currentJumpSquare != null)
                {
                    this.currentJumpSquare.JumpTime += milliseconds;
                }

                if (this.jumpTime <= 0)
                {
                    this.State = PlayerState.RUNNING;
                }
            }

            // Any update without an active jump marks the player as descending.
            if (!jumping) // Not jumping
            {
                this.IsDescending = true;
            }
        }

        protected override void Render()
        {
            base.Render();
            // Drawn after the player so the particles sit on top.
            this.rushEmitter.ExecuteRender();
        }
    }
}
