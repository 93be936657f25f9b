using RushLib;

namespace NekoRush
{
	/// <summary>
	/// Shows the stored best score; changes the clear colour while open and returns to the menu on
	/// Cross, Circle, R or L.
	/// </summary>
	public class ImmortalityRoom : NekoState
	{
		//658x543
		private RsSprite background;

		public ImmortalityRoom() : base()
		{

			// Clear colour chosen to fill the screen around the 658x543 background.
			RsEngine.Get().RenderSettings.ClearScreenColor =
				 RsColor.FromByteValues(187, 234, 244, 255);

			background = new RsSprite(658, 543, "/Application/gameart/levelassets/modern_set_01.png");

			RsAnimation backAnimation = new RsAnimation(background);
			backAnimation.AddFrame(1391, 194, 658, 543, 0);

			background.AddAnimation("idle", backAnimation);
			background.PlayAnimation("idle");

			this.AddEntity(this.background);

			//Data
			var bestHighscore = new RsString("Personal best highscore : " + GlobalHooks.HighScore);
			bestHighscore.X = (RsEngine.Get().ScreenWidth / 8) + 300;
			bestHighscore.Y = RsEngine.Get().ScreenHeight - 250;
			bestHighscore.ScaleX = 1.5f;
			bestHighscore.ScaleY = 1.5f;
			bestHighscore.TextColor = new RsColor(0.5, 0.5, 0.5, 1.0);

			this.AddEntity(bestHighscore);

		}

		protected override void Update(int milliseconds)
		{
			base.Update(milliseconds);

			if (RsEngine.Get().Input.CrossReleased || RsEngine.Get().Input.CircleReleased ||
				RsEngine.Get().Input.RReleased || RsEngine.Get().Input.LReleased)
			{
				RsEngine.Get().RenderSettings.ClearScreenColor = RsColor.FromByteValues(145, 224, 242, 255);
				// Restored here on the game loop, so the finaliser must not restore it again later.
				System.GC.SuppressFinalize(this);
				RsEngine.Get().State.ChangeState(new MainMenuState());
			}
		}

		/// <summary>
		/// Restores the clear colour for a room that is collected without being left through
		/// Update.
		/// </summary>
		~ImmortalityRoom()
		{
			RsEngine.Get().RenderSettings.ClearScreenColor =
				RsColor.FromByteValues(145, 224, 242, 255);
		}

	}
}
