/*
 * Places a dash button at the bottom-left and a jump button at the bottom-right, both 77x77. The
 * buttons are not added as entities, so this class passes its Update, PostUpdate and Render calls
 * on to them. They are built in Init, so the screen size is read at that point. Any of the three
 * passed-on calls before Init would find null buttons.
 */
using RushLib;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;

namespace NekoRush
{
    /// <summary>
    /// Class for placing dash and jump buttons on screen. Trigger and specifics are handled in ContinuousGameLevel.cs
    /// </summary>
    public class TouchControls : RsEntity
    {
        private RsButton dash;
        private RsButton jump;
        private Player playerRef;

        public TouchControls(Player player)
            : base(0, 0)
        {
            // Stored from the constructor; no method here reads it.
            this.playerRef = player;
        }

        protected override void Init()
        {
            base.Init();

            // Jump's x of ScreenWidth - 77 makes its 77-wide box end at the right edge; both
            // buttons sit at ScreenHeight - 100, which leaves 23 px beneath them.
            dash = new RsButton("/Application/gameart/cats_menu_hud.png", 0, RsEngine.Get().ScreenHeight - 100, 77, 77);
            jump = new RsButton("/Application/gameart/cats_menu_hud.png", RsEngine.Get().ScreenWidth - 77, RsEngine.Get().ScreenHeight - 100, 77, 77);

            //Animations
            RsAnimation dashAnimation = new RsAnimation(dash.Panel);
            // Both buttons use the same 77x77 region of the sheet.
            dashAnimation.AddFrame(947, 122, 77, 77, 0);
            RsAnimation jumpAnimation = new RsAnimation(jump.Panel);
            jumpAnimation.AddFrame(947, 122, 77, 77, 0);

            dash.Panel.AddAnimation("idle", dashAnimation);
            dash.Panel.PlayAnimation("idle", false);
            jump.Panel.AddAnimation("idle", jumpAnimation);
            jump.Panel.PlayAnimation("idle", false);
        }

        protected override void Update(int milliseconds)
        {
            base.Update(milliseconds);
            // Without these passed-on calls the buttons would never update, post-update or draw.
            dash.ExecuteUpdate(milliseconds);
            jump.ExecuteUpdate(milliseconds);
        }

        protected override void PostUpdate()
        {
            base.PostUpdate();
            dash.ExecutePostUpdate();
            jump.ExecutePostUpdate();
        }

        protected override void Render()
        {
            base.Render();
            dash.ExecuteRender();
            jump.ExecuteRender();
        }
    }
}
