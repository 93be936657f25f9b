/*
 * Defines a follow cat drawn from row y 127 of the shared cats/HUD sheet, with 85×40 frames. Init
 * registers four-frame sleeping, five-frame running, and single-frame jumping and damage
 * animations, and starts on idle. After base setup the sprite is flipped and moved 6 px down.
 */
using RushLib;

namespace NekoRush
{
    public class OrangeCat : FollowCat
    {
        private const int FRAME_WIDTH = 85;
        private const int Y_START_OFFSET = 127;
        private const int X_START_OFFSET_SLEEPING = 425;

        public OrangeCat() : base(FRAME_WIDTH, 40, "/Application/gameart/cats_menu_hud.png")
        {
        }

        protected override void Init()
        {
            base.Init();

            Flip = true;
            Y += 6;

            // sleeping                                                     
            RsAnimation idleAnim = new RsAnimation(this);
            // The idle frames sit at x 425, 510, 595 and 680, each shown longer than the last:
            // 250, 500, 550 and 700 ms.
            idleAnim.AddFrame(X_START_OFFSET_SLEEPING, Y_START_OFFSET, Width, Height, 250);
            idleAnim.AddFrame(X_START_OFFSET_SLEEPING + Width, Y_START_OFFSET, Width, Height, 500);
            idleAnim.AddFrame(X_START_OFFSET_SLEEPING + Width * 2, Y_START_OFFSET, Width, Height, 550);
            idleAnim.AddFrame(X_START_OFFSET_SLEEPING + Width * 3, Y_START_OFFSET, Width, Height, 700);
            this.AddAnimation(FollowCatAnimations.ANIM_IDLE, idleAnim);
            PlayAnimation(FollowCatAnimations.ANIM_IDLE);

            // running
            RsAnimation runAnim = new RsAnimation(this);
            // The five run frames sit at x 0, 85, 170, 255 and 340, each shown for 83 ms.
            runAnim.AddFrame(0, Y_START_OFFSET, Width, Height, 83);
            runAnim.AddFrame(Width, Y_START_OFFSET, Width, Height, 83);
            runAnim.AddFrame(Width * 2, Y_START_OFFSET, Width, Height, 83);
            runAnim.AddFrame(Width * 3, Y_START_OFFSET, Width, Height, 83);
            runAnim.AddFrame(Width * 4, Y_START_OFFSET, Width, Height, 83);
            this.AddAnimation(FollowCatAnimations.ANIM_RUNNING, runAnim);

            // jumping
            RsAnimation jumpAnim = new RsAnimation(this);
            // Jumping and damage reuse only the first run frame.
            jumpAnim.AddFrame(0, Y_START_OFFSET, Width, Height, 83);
            this.AddAnimation(FollowCatAnimations.ANIM_JUMPING, jumpAnim);

            // damage
            RsAnimation damageAnim = new RsAnimation(this);
            damageAnim.AddFrame(0, Y_START_OFFSET, Width, Height, 83);
            this.AddAnimation(FollowCatAnimations.ANIM_DAMAGED, damageAnim);
        }
    }
}
