/*
 * Sets up the player with run, jump and damage animations from one sheet. The sprite is resized
 * whenever the damage animation starts or ends.
 */
using Sce.PlayStation.Core;

using RushLib;

namespace NekoRush
{
    public class PlayerNibbles : Player
    {
        const int FRAME_WIDTH = 85;
        const int Y_START_OFFSET = 45;

        public PlayerNibbles():base(FRAME_WIDTH, 41, "/Application/gameart/cats_menu_hud.png")
        {

        }

        override protected void OnAnimationChange(string name)
        {
            base.OnAnimationChange(name);

            // The damage frame is a 59 by 68 region, larger than the 85 by 41 run frames. The
            // sprite takes that size while it plays and returns to the run size for any other
            // animation.
            if (name == ANIM_DAMAGE)
            {
                this.Width = 59;
                this.Height = 68;
            }
            else
            {
                this.Width = FRAME_WIDTH;
                this.Height = 41;
            }
        }

        protected override void Init()
        {
            base.Init();

            // Jump animation
            RsAnimation jumpAnimation = new RsAnimation(this);
            // Jump reuses the second run frame. The frames below read this.Width and Height, which
            // still hold the run size at this point.
            jumpAnimation.AddFrame(FRAME_WIDTH, Y_START_OFFSET, this.Width, this.Height, 0);
            this.AddAnimation(ANIM_JUMP, jumpAnimation);

            RsAnimation damageAnimation = new RsAnimation(this);
            damageAnimation.AddFrame(621, 52, 59, 68, 0);
            this.AddAnimation(ANIM_DAMAGE, damageAnimation);

            // Run animation
            RsAnimation runAnimation = new RsAnimation(this);
            runAnimation.AddFrame(0, Y_START_OFFSET, this.Width, this.Height, 65);
            runAnimation.AddFrame(FRAME_WIDTH, Y_START_OFFSET, this.Width, this.Height, 75);
            runAnimation.AddFrame(170, Y_START_OFFSET, this.Width, this.Height, 100);
            runAnimation.AddFrame(255, Y_START_OFFSET, this.Width, this.Height, 75);
            runAnimation.AddFrame(340, Y_START_OFFSET, this.Width, this.Height, 60);
            this.AddAnimation(ANIM_RUN, runAnimation);

            this.PlayAnimation(ANIM_RUN);
            this.Flip = true;
        }
    }
}
