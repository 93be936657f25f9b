/*
 * A sleeping sprite, drawn at four times scale, that switches to a one-shot fish animation a set
 * delay after being asked. The constructor builds a looping three-frame sleep animation and a
 * non-looping two-frame fish animation, then starts sleep. PlayFishy only sets a flag, and Update
 * counts down 1000 ms of frame time before playing fish.
 */
using RushLib;

namespace NekoRush
{
	/// <summary>
	/// 90 wide, 70 tall
	/// </summary>
	public class Grumps : NekoSprite
	{
		int fishyCounter = 1000;

		bool playFish = false;

		public Grumps() : base(90,70, "/Application/gameart/cats_menu_hud.png")
		{
			RsAnimation sleepAnimation = new RsAnimation(this);

			sleepAnimation.AddFrame(92, 356, 90, 70, 80);
			sleepAnimation.AddFrame(182, 356, 90, 70, 80);
			sleepAnimation.AddFrame(272, 356, 90, 70, 80);

			RsAnimation fishAnimation = new RsAnimation(this);

			fishAnimation.AddFrame(362, 356, 90, 70, 300);
			fishAnimation.AddFrame(452, 356, 90, 70, 10000000);

			fishAnimation.Loop = false;

			ScaleX = 4;
			ScaleY = 4;

			this.AddAnimation("sleep", sleepAnimation);
			this.AddAnimation("fish", fishAnimation);

			PlayAnimation("sleep");
		}

		protected override void Init()
		{
			base.Init();
		}

		public void PlaySleep()
		{
			this.PlayAnimation("sleep");
		}

		public void PlayFishy()
		{
			playFish = true;
		}

		protected override void Update(int milliseconds)
		{
			base.Update(milliseconds);

			if (this.playFish)
			{
				fishyCounter -= milliseconds;

				//PLAY FISH
				if (fishyCounter <= 0)
				{
					this.PlayAnimation("fish");

					Y += 50;

					playFish = false;
					// The counter is not reset to 1000, so a later PlayFishy waits out this large
					// value instead.
					fishyCounter = 100000000;
				}

			}
		}

		public void PlayJoy()
		{
		}
	}
}
