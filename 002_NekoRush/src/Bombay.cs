/*
 * Defines a follow cat whose frames come from the top row (y 0) of the shared cats/HUD sheet. Init
 * registers idle (sleeping), running, jumping and damaged animations under the FollowCatAnimations
 * keys and starts on idle. After base setup the sprite is flipped and moved 6 px down.
 */
using RushLib;

namespace NekoRush
{
    public class Bombay: FollowCat
    {
        private const int FRAME_WIDTH = 86;
        private const int Y_START_OFFSET = 0;
        private const int X_START_OFFSET_SLEEPING = 527;

        /// <summary>
        /// Each frame is 86 px wide and 40 px high, and Width and Height below take these values.
        /// </summary>
        public Bombay() : base(FRAME_WIDTH, 40, "/Application/gameart/cats_menu_hud.png")
        {
        }

        protected override void Init()
        {
            base.Init();

            Flip = true;
            Y += 6;

            // sleeping                                                           
            RsAnimation sleepAnimation = new RsAnimation(this);
            // Sleep frames are 74 px wide, unlike the 86 px run frames.
            sleepAnimation.AddFrame(X_START_OFFSET_SLEEPING, Y_START_OFFSET, 74, Height, 250);
            // The second sleep frame starts right after the first, at 527 + 74 = 601.
            sleepAnimation.AddFrame(X_START_OFFSET_SLEEPING + 74, Y_START_OFFSET, 74, Height, 250);
            this.AddAnimation(FollowCatAnimations.ANIM_IDLE, sleepAnimation);
            PlayAnimation(FollowCatAnimations.ANIM_IDLE);

            // running
            RsAnimation runAnimation = new RsAnimation(this);
            // The four run frames sit side by side at x 0, 86, 172 and 258.
            runAnimation.AddFrame(0, Y_START_OFFSET, Width, Height, 83);
            runAnimation.AddFrame(Width, Y_START_OFFSET, Width, Height, 83);
            runAnimation.AddFrame(Width * 2, Y_START_OFFSET, Width, Height, 83);
            runAnimation.AddFrame(Width * 3, Y_START_OFFSET, Width, Height, 83);
            this.AddAnimation(FollowCatAnimations.ANIM_RUNNING, runAnimation);

            // jumping
            RsAnimation jumpAnimation = new RsAnimation(this);
            // Jumping and damage each reuse only the first run frame, so the pose does not change.
            jumpAnimation.AddFrame(0, Y_START_OFFSET, Width, Height, 83);
            this.AddAnimation(FollowCatAnimations.ANIM_JUMPING, jumpAnimation);

            // damage
            RsAnimation damageAnimation = new RsAnimation(this);
            damageAnimation.AddFrame(0, Y_START_OFFSET, Width, Height, 83);
            this.AddAnimation(FollowCatAnimations.ANIM_DAMAGED, damageAnimation);
        }
    }
}
