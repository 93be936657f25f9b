using RushLib;
using Sce.PlayStation.Core;
using System.Timers;

namespace NekoRush
{
    public class Splash : NekoState
    {
        private RsSprite background;
        /// <summary>
        /// Single-shot timer set to 5000 ms. Elapsed runs on a pool thread, so it only sets
        /// timerExpired, and the next Update on the game loop ends the splash.
        /// </summary>
        private Timer timer = new Timer(5000); //Wait 5 seconds for logo animation
        private volatile bool timerExpired = false;

        public Splash()
        {
            background = new RsSprite(512, 302, "/Application/gameart/splash.png");
            RsAnimation bgAnimation = new RsAnimation(background);
            bgAnimation.AddFrame(0, 0, 512, 302, 0);
            background.AddAnimation("idle", bgAnimation);
            background.PlayAnimation("idle");

            base.AddEntity(background);
        }

        protected override void Init()
        {
            base.Init();
            RsEngine.Get().RenderSettings.ClearScreenColor = new RsColor(0f,0f,0f,0f);
            background.X = RsEngine.Get().ScreenWidth / 2 - background.Width / 2;
            background.Y = 100;

            timer.Enabled = true;
            // Handler is attached after Enabled is set to true. The 5 second delay leaves time
            // before it can fire.
            timer.Elapsed += (sender, e) => timerExpired = true;
            timer.AutoReset = false;
            timer.Start();
        }

        private void OnTimerExpire(object sender, ElapsedEventArgs e)
        {
            background.Visible = false;
            RsEngine.Get().RenderSettings.ClearScreenColor = new RsColor(0f, 0f, 0f, 0f);
            // Called from Update, so the state change happens on the update loop.
            RsEngine.Get().State.ChangeState(new MainMenuState());
        }

        protected override void Update(int milliseconds)
        {
            base.Update(milliseconds);

            if (timerExpired)
            {
                OnTimerExpire(timer, null);
            }
            else if (RsEngine.Get().Input.CirclePressed)
            {
                // Skips the splash. The timer is stopped first so it cannot fire for a splash
                // that is gone.
                timer.Stop();
                timer = null;
                RsEngine.Get().State.ChangeState(new MainMenuState());
            }
        }
    }
}
