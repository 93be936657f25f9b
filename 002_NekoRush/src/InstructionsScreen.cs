/*
 * A full-screen instructions state shows one background frame cut from a level sprite sheet. The
 * frame is pinned to the screen rather than the camera and stretched to the screen size. Releasing
 * Circle, R or L switches to the main menu.
 */
using RushLib;

namespace NekoRush
{
	public class InstructionsScreen : NekoState
	{
		private RsSprite background;

		public InstructionsScreen() : base()
		{
			background = new RsSprite(960, 544, "/Application/gameart/levelassets/modern_set_01.png");

			RsAnimation backAnimation = new RsAnimation(background);
			backAnimation.AddFrame(1001, 831, 960, 544, 0);

			background.AddAnimation("idle", backAnimation);
			background.PlayAnimation("idle");

			background.X = 0;
			background.Y = 0;
			background.UsesCamera = false;

			// Resizing after setup stretches the 960x544 frame to whatever size the screen has.
			background.Width = RsEngine.Get().ScreenWidth;
			background.Height = RsEngine.Get().ScreenHeight;

			this.AddEntity(background);
		}

		protected override void Update(int milliseconds)
		{
			base.Update(milliseconds);

			if (RsEngine.Get().Input.CircleReleased || 
				RsEngine.Get().Input.RReleased ||
				RsEngine.Get().Input.LReleased)
			{
				RsEngine.Get().State.ChangeState(new MainMenuState());
			}
		}

	}
}
