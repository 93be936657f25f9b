/*
 * Sets up a follow cat from one sheet with a two-frame idle loop that plays from the start and a
 * five-frame run. The jump and damage poses are single frames that reuse the first run frame.
 */
using Sce.PlayStation.Core;
using RushLib;

namespace NekoRush
{
    public class ScottishFold : FollowCat
    {
        const int FRAME_WIDTH = 72;
        const int Y_START_OFFSET = 86;

        const int X_START_OFFSET_SLEEPING = 496;

        public ScottishFold():base(FRAME_WIDTH, 40, "/Application/gameart/cats_menu_hud.png")
        {

        }

        protected override void Init()
        {
            base.Init();
            this.Flip = true;
            // Shifts the cat 6 lower after the base setup.
            this.Y += 6;

            // idle animation
            RushLib.RsAnimation idleAnimation = new RsAnimation(this);
            // Idle frames are 66 wide rather than 72, and the second is held twice as long (500
            // against 250).
            idleAnimation.AddFrame(X_START_OFFSET_SLEEPING, Y_START_OFFSET, 66, this.Height, 250);
            idleAnimation.AddFrame(562, Y_START_OFFSET, 66, this.Height, 500);
            this.AddAnimation(FollowCatAnimations.ANIM_IDLE, idleAnimation);
            // Matches the IDLE behavior set by FollowCat.Init, so the cat shows idle before any
            // update.
            this.PlayAnimation(FollowCatAnimations.ANIM_IDLE);

            // Run animation
            RushLib.RsAnimation runAnimation = new RsAnimation(this);
            // Run frames step along the row at x 0, 72, 144, 216 and 288, for 83 each.
            runAnimation.AddFrame(0, Y_START_OFFSET, this.Width, this.Height, 83);
            runAnimation.AddFrame(this.Width, Y_START_OFFSET, this.Width, this.Height, 83);
            runAnimation.AddFrame(this.Width*2, Y_START_OFFSET, this.Width, this.Height, 83);
            runAnimation.AddFrame(this.Width*3, Y_START_OFFSET, this.Width, this.Height, 83);
            runAnimation.AddFrame(this.Width*4, Y_START_OFFSET, this.Width, this.Height, 83);
            this.AddAnimation(FollowCatAnimations.ANIM_RUNNING, runAnimation);

            // Jump animation
            RushLib.RsAnimation jumpAnimation = new RsAnimation(this);
            jumpAnimation.AddFrame(0, Y_START_OFFSET, this.Width, this.Height, 83);
            this.AddAnimation(FollowCatAnimations.ANIM_JUMPING, jumpAnimation);

            // Damage animation
            RushLib.RsAnimation damageAnimation = new RsAnimation(this);
            damageAnimation.AddFrame(0, Y_START_OFFSET, this.Width, this.Height, 83);
            this.AddAnimation(FollowCatAnimations.ANIM_DAMAGED, damageAnimation);
        }
    }
}
