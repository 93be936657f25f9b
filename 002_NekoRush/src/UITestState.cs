/*
 * A state with a single 200×100 button at (100, 100); releasing it switches the engine to
 * MainMenuState. The button is built in the constructor and added as an entity only in Init.
 */
using RushLib;

namespace NekoRush
{
    public class UITestState : RsState
    {
        RsButton testButton;

        public UITestState () : base()
        {
            testButton = new RsButton("/Application/gameart/debug/pinkeh.png", "test", 0, 0);
            testButton.X = 100;
            testButton.Y = 100;
            testButton.Width = 200;
            testButton.Height = 100;

            testButton.SetOnReleaseCallback(() =>
                {
                    RsEngine.Get().State.ChangeState(new MainMenuState());
                });
        }

        protected override void Init()
        {
            base.Init();
            this.AddEntity(this.testButton);
        }
    }
}
