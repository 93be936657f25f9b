/*
 * Sets up a Player that has only a four-frame run loop, taken from the sheet's top row in 86-wide
 * steps (0, 86, 172, 258). It starts flipped at Z depth 3.
 */
using Sce.PlayStation.Core;
using RushLib;

namespace NekoRush
{
    public class PlayerBullet : Player
    {
        const int FRAME_WIDTH = 86;

        public PlayerBullet():base(FRAME_WIDTH, 45, "/Application/gameart/cats_menu_hud.png")
        {

        }
        
        protected override void Init()
        {
            base.Init();

            RushLib.RsAnimation runAnimation = new RsAnimation(this);
            runAnimation.AddFrame(0, 0, this.Width, this.Height, 100);
            runAnimation.AddFrame(FRAME_WIDTH, 0, this.Width, this.Height, 117);
            runAnimation.AddFrame(FRAME_WIDTH * 2, 0, this.Width, this.Height, 117);
            runAnimation.AddFrame(FRAME_WIDTH * 3, 0, this.Width, this.Height, 117);
            this.AddAnimation(ANIM_RUN, runAnimation);

            this.PlayAnimation(ANIM_RUN);
            // Player's fixed screen position replaces this X on every update.
            this.X = 100f;
            this.Y = 400f;
            this.ZDepth = 3f;
            this.Flip = true;
        }
    }
}
