/*
 * A start-of-level banner locks player input while a panel slides in from the right carrying GET
 * READY, holds, and slides out. The same sequence then runs with GO, after which input is
 * unlocked. Each slide moves 15 px per update until the text's X reaches 300, then waits the hold
 * time, then keeps sliding until the panel clears the left edge.
 */
using RushLib;

namespace NekoRush
{
	public class StartLevelScreen : RsEntity
	{
		private RsString str_GetReady;
		private RsString str_Go;
		private RsSprite backPanel = new RsSprite("/Application/gameart/cats_menu_hud.png");

		private int getReadyTimerLeaveTimer = 1000;
		private bool getReadyArrived = false;
		private bool getReadyHandled = false;

		private int goTimerLeaveTimer = 500;
		private bool goArrived = false;

		private bool Done { get; set; }

		private Player player;

		public StartLevelScreen(Player player) : base(0,0)
		{
			this.player = player;
		}

		protected override void Init()
		{
			base.Init();

			this.str_GetReady = new RsString("GET READY");
			// The text starts 150 px right of the panel and keeps that offset because both move
			// together. On a 960-wide screen, GET READY needs 54 updates ((1110-300)/15) to
			// arrive, which leaves the panel at X 150.
			this.str_GetReady.X = RsEngine.Get().ScreenWidth + 150;
			this.str_GetReady.Y = 200;
			this.str_GetReady.TextColor = RsColor.FromByteValues(80, 90, 90, 255);
			this.str_GetReady.UsesCamera = false;

			this.str_Go = new RsString("GO");
			this.str_Go.X = RsEngine.Get().ScreenWidth + 150;
			this.str_Go.Y = 200;
			this.str_Go.TextColor = RsColor.FromByteValues(80, 90, 90, 255);
			this.str_Go.UsesCamera = false;

			this.player.LockInput = true;

			RsAnimation backAnimation = new RsAnimation(backPanel);
			backAnimation.AddFrame(206, 496, 291, 190, 0);
			backPanel.Width = 420;
			backPanel.Height = 231;
			backPanel.AddAnimation("back", backAnimation);
			backPanel.PlayAnimation("back");

			backPanel.X = RsEngine.Get().ScreenWidth;
			backPanel.Y = 110;
			backPanel.UsesCamera = false;
		}

		protected override void Update(int milliseconds)
		{
			base.Update(milliseconds);

			if (!this.Done)
			{
				//getReady update
				if (!getReadyHandled)
				{
					if (!getReadyArrived)
					{
						this.backPanel.X -= 15;
						this.str_GetReady.X -= 15;
					}

					if (this.str_GetReady.X <= 300)
					{
						getReadyArrived = true;
						this.getReadyTimerLeaveTimer -= milliseconds;

						if (this.getReadyTimerLeaveTimer <= 0)
						{
							this.str_GetReady.X -= 15;
							this.backPanel.X -= 15;

							// The exit ends once the panel's right edge passes 0. From X 150,
							// reaching -420 takes 38 more updates. Resetting X to the screen width
							// lines the panel up for GO, whose text still sits 150 px further
							// right.
							if (this.backPanel.X <= (0-this.backPanel.Width))
							{
								backPanel.X = RsEngine.Get().ScreenWidth;
								getReadyHandled = true;
							}
						}
					}


				}

				//go update
				if (getReadyHandled)
				{
					if (!goArrived)
					{
						this.backPanel.X -= 15;
						this.str_Go.X -= 15;
					}

					if (this.str_Go.X <= 300)
					{
						goArrived = true;
						this.goTimerLeaveTimer -= milliseconds;

						if (this.goTimerLeaveTimer <= 0)
						{
							this.backPanel.X -= 15;
							this.str_Go.X -= 15;

							if (this.backPanel.X <= (0 - this.backPanel.Width))
							{
								this.Done = true;
								// Input is unlocked only here, so the player stays locked until
								// both banners have gone.
								this.player.LockInput = false;
							}
						}
					}
				}


				
			}

			// The panel keeps updating every frame even after Done is set, while Render draws
			// nothing once Done is set.
			backPanel.ExecuteUpdate(milliseconds);
		}

		protected override void Render()
		{
			base.Render();

			if (!this.Done)
			{
				this.str_GetReady.ExecuteRender();
				this.str_Go.ExecuteRender();

				this.backPanel.ExecuteRender();
			}
		}

	}
}
