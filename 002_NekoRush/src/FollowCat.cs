/*
 * Drives a companion cat through a behavior state machine run on each update. IDLE loops the idle
 * animation. FOLLOWING steers toward FollowTarget with a swaying X offset and copies the player's
 * jumps. The two damage modes first knock the cat into the air, then send it running off the right
 * edge until it marks itself not alive. A jump is picked up by overlapping the PlayerJumpSquare
 * from GetJumpSquares, and the cat keeps rising for as long as that square's JumpTime allows.
 */
using Sce.PlayStation.Core;

using RushLib;
using System;

namespace NekoRush
{
    public abstract class FollowCat : NekoSprite
    {
        /// <summary>
        /// The sway offset moves by this step each FOLLOWING update and turns around only after
        /// passing the limit, so it swings between -15 and 15. For example, ascending from 14 it
        /// reaches 15, exceeds 14 and starts descending.
        /// </summary>
        const float FOLLOW_X_VARIANCE_STEP = 1f;
        const float FOLLOW_X_VARIANCE_LIMIT = 14f;

        public FollowCatBehavior Behavior { get; set; }
        public FollowCatManager CatManager { get; set; }
        public float StartX { get; set; }
        public float StartY { get; set; }

        /// <summary>
        /// Set from outside. Each FOLLOWING update adds the current sway offset to its X before
        /// steering, so the offset builds on whatever value the caller left here.
        /// </summary>
        public RushLib.RsVector2 FollowTarget = RushLib.RsVector2.Zero;
        private float followTargetXVariance = 0f;
        private bool followTargetXVarianceAscending = false;

        public Player PlayerRef { get; set; }

        private RushLib.RsVector2 damageDirectionVector = RushLib.RsVector2.Zero;

        public bool IsOnGround { get; set; }

        /// <summary>
        /// jSquareReference is the square being followed now and is cleared when its time runs out.
        /// lastJumpSquare remembers the last square taken, so one square cannot start a second
        /// jump.
        /// </summary>
        private PlayerJumpSquare jSquareReference = null;
        private PlayerJumpSquare lastJumpSquare = null;
        private int jumpTimer = 0;

        public FollowCat(int width, int height, string texPath)
            : base(width, height, texPath)
        {

        }

        /// <summary>
        /// Starts the knockback with an upward push of 8 and a sideways push drawn from [0, 5) or
        /// (-5, 0] at even odds. Update then decays the upward part.
        /// </summary>
        public void ChangeStateToDamaged()
        {
            this.Behavior = FollowCatBehavior.DAMAGE_MODE_FORCE_IMPACT;
            this.damageDirectionVector.Y = -8;

            if (RushLib.RsMath.ProbabilityRoll(0.5f))
            {
                this.damageDirectionVector.X = (float)(RushLib.RsMath.Random.NextDouble() * 5);
            }
            else
            {
                this.damageDirectionVector.X = (float)(RushLib.RsMath.Random.NextDouble() * -5);
            }
        }

        protected override void Init()
        {
            base.Init();
            this.ZDepth = 5f;
            this.Behavior = FollowCatBehavior.IDLE;
            // Random starting sway in [-14, 14).
            this.followTargetXVariance = (float)(-FOLLOW_X_VARIANCE_LIMIT + (RushLib.RsMath.Random.NextDouble()*28));
        }

        protected override void Update(int milliseconds)
        {
            base.Update(milliseconds);

            switch(this.Behavior)
            {
                case FollowCatBehavior.IDLE:
                    this.PlayAnimation(FollowCatAnimations.ANIM_IDLE);
                    break;

                case FollowCatBehavior.FOLLOWING:
                    if(this.followTargetXVarianceAscending)
                    {
                        this.followTargetXVariance += FOLLOW_X_VARIANCE_STEP;
                        if (this.followTargetXVariance > FOLLOW_X_VARIANCE_LIMIT)
                        {
                            this.followTargetXVarianceAscending = false;
                        }
                    }
                    else
                    {
                        this.followTargetXVariance -= FOLLOW_X_VARIANCE_STEP;
                        if (this.followTargetXVariance < -FOLLOW_X_VARIANCE_LIMIT)
                        {
                            this.followTargetXVarianceAscending = true;
                        }
                    }

                    this.FollowTarget.X += this.followTargetXVariance;
                    RushLib.RsVector2 wantVector = RushLib.RsVector2.Zero;
                    wantVector.X = this.X;
                    wantVector.Y = this.Y;
                    // Only the X of this direction sets horizontal speed here; its Y later sets
                    // the lift during a jump.
                    wantVector = RushLib.RsMath.GetDirectionVector(wantVector, this.FollowTarget);
                    this.VelocityX = wantVector.X * 2;

                    if(this.X < 10)
                    {
                        this.X = 10;
                        this.VelocityX = 0;
                    }

                    if (this.PlayerRef.GetJumpSquares() != null)
                    {
                        // A square is taken only once, and only if the cat overlaps it at that
                        // moment, so a cat elsewhere misses that jump.
                        if(this.lastJumpSquare != this.PlayerRef.GetJumpSquares())
                        {
                            if (this.Overlaps(this.PlayerRef.GetJumpSquares()))
                            {
                                this.jumpTimer = 0;
                                this.jSquareReference = this.PlayerRef.GetJumpSquares();
                                this.lastJumpSquare = this.jSquareReference;
                                this.IsOnGround = false;
                            }
                        }
                    }

                    if (jSquareReference != null)
                    {
                        this.jumpTimer += milliseconds;

                        // JumpTime keeps growing while the player holds jump, so the cat rises as
                        // long as the player does. If the target is not above, the previous
                        // acceleration is left unchanged.
                        if (this.jumpTimer < jSquareReference.JumpTime)
                        {
                            if (wantVector.Y < 0)
                            {
                                this.AccelerationY = wantVector.Y * 4;
                            }
                        }
                        else
                        {
                            jSquareReference = null;
                        }
                    }
                    else
                    {
                        this.AccelerationY = ContinuousGameLevel.GRAVITY;
                    }

                    // IsOnGround is only cleared here, so the running animation waits for other
                    // code to set it back.
                    if (this.jSquareReference != null || IsOnGround == false)
                    {
                        this.PlayAnimation(FollowCatAnimations.ANIM_JUMPING);
                    }
                    else
                    {
                        this.PlayAnimation(FollowCatAnimations.ANIM_RUNNING);
                    }
                       

                    break;

                case FollowCatBehavior.DAMAGE_MODE_FORCE_IMPACT:
                    this.PlayAnimation(FollowCatAnimations.ANIM_DAMAGED);
                    // Ends the knockback once the cat's Y passes a quarter of its height above the
                    // ground plane, then snaps it to stand on the ground.
                    if(this.Y > ContinuousGameLevel.GROUND_PLANE_Y-(this.Height/4))
                    {
                        this.Behavior = FollowCatBehavior.DAMAGE_MODE_RUNNING_AWAY;
                        this.AccelerationY = 0;
                        this.Y = ContinuousGameLevel.GROUND_PLANE_Y - this.Height;
                    }
                    else
                    {
                        // The upward push shrinks by 0.22 per update and turns positive after 37
                        // updates (8 / 0.22 ≈ 36.4). After that, the downward acceleration grows
                        // by 0.5 per update until landing.
                        if(this.damageDirectionVector.Y < 0)
                        {
                            this.AccelerationY = this.damageDirectionVector.Y;
                            this.AccelerationX = this.damageDirectionVector.X;

                            this.damageDirectionVector.Y += .22f;
                        }
                        else
                        {
                            this.AccelerationY += .5f;
                        }
                    }
                    break;

                case FollowCatBehavior.DAMAGE_MODE_RUNNING_AWAY:
                    this.PlayAnimation(FollowCatAnimations.ANIM_RUNNING);
                    this.VelocityX = 12;

                    // Past the right edge plus a 10-unit margin, the cat marks itself not alive.
                    if(this.X > RushLib.RsEngine.Get().ScreenWidth+this.Width+10)
                    {
                        this.Alive = false;
                    }
                    break;
            }
        }

        protected override void PostUpdate()
        {
            base.PostUpdate();
        }

        protected override void Render()
        {
            base.Render();
        }
    }
}
