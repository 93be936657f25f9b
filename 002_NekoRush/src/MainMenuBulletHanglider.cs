/*
 * Menu-only sprite that plays the same eight-frame glide strip as BulletHanglider, using 76 as the
 * last frame argument throughout, with no movement or collision.
 */
using System.Timers;
using RushLib;
using Sce.PlayStation.Core;
namespace NekoRush
{
    public class MainMenuBulletHanglider : RsSprite
    {
        public MainMenuBulletHanglider()
            : base(100, 148, "/Application/gameart/cats_menu_hud.png")
        {

        }

        protected override void Init()
        {
            base.Init();

            RsAnimation anim = new RsAnimation(this);
            // Frames step 100 pixels along one row at y 180 of the sheet, each 100x148 to match
            // the size passed to the base constructor.
            anim.AddFrame(0, 180, 100, 148, 76);
            anim.AddFrame(100, 180, 100, 148, 76);
            anim.AddFrame(200, 180, 100, 148, 76);
            anim.AddFrame(300, 180, 100, 148, 76);
            anim.AddFrame(400, 180, 100, 148, 76);
            anim.AddFrame(500, 180, 100, 148, 76);
            anim.AddFrame(600, 180, 100, 148, 76);
            anim.AddFrame(700, 180, 100, 148, 76);
            base.AddAnimation("default", anim);
            base.PlayAnimation("default");
        }
    }
}
