/*
 * Debug state that builds two identical animated sprites side by side. Each frame, the gamepad
 * moves the first sprite one pixel, both sprites update, and then the first is collided against
 * the second. Render draws both.
 */
using RushLib;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;

namespace NekoRush
{
	public class CollisionTest : RsState
	{
		private RsSprite sprite1;
		private RsSprite sprite2;
		public CollisionTest()
		{
			sprite1 = new RsSprite(82, 59, "/Application/gameart/debug/pinkeh.png");
			RsAnimation anim;
			anim = new RsAnimation(sprite1);
			anim.AddFrame(0, 0, 3, 3, 100);
			sprite1.AddAnimation("run", anim);
			sprite1.PlayAnimation("run");
			sprite1.X = 100;
			sprite1.Y = 400;
			sprite1.ZDepth = 3;
			sprite1.Flip = true;

			sprite2 = new RsSprite(82, 59, "/Application/gameart/debug/pinkeh.png");
			anim = new RsAnimation(sprite2);
			anim.AddFrame(0, 0, 3, 3, 100);
			sprite2.AddAnimation("run", anim);
			sprite2.PlayAnimation("run");
			sprite2.X = 100;
			sprite2.Y = 400;
			sprite2.ZDepth = 3;
			sprite2.Flip = true;

			// Shifts the second copy so the pair starts at X 100 and X 300 on the same row.
			sprite2.X += 200;

		}

		protected override void Update(int milliseconds)
		{
			base.Update(milliseconds);
			// The equality test matches only when this one button is the whole pressed set, so
			// diagonals or any extra held button move nothing.
			if (RsEngine.Get().Input.Gamepad.Buttons == Sce.PlayStation.Core.Input.GamePadButtons.Left)
			{
				sprite1.X-=1;
			}
			if (RsEngine.Get().Input.Gamepad.Buttons == Sce.PlayStation.Core.Input.GamePadButtons.Right)
			{
				sprite1.X+=1;
			}
			if (RsEngine.Get().Input.Gamepad.Buttons == Sce.PlayStation.Core.Input.GamePadButtons.Up)
			{
				sprite1.Y-=1;
			}
			if (RsEngine.Get().Input.Gamepad.Buttons == Sce.PlayStation.Core.Input.GamePadButtons.Down)
			{
				sprite1.Y+=1;
			}

			sprite1.ExecuteUpdate(milliseconds);
			sprite2.ExecuteUpdate(milliseconds);
			// Runs after both ExecuteUpdate calls, so it tests positions already moved by this
			// frame's input.
			sprite1.Collide(sprite2);

		}

		protected override void Render()
		{
			base.Render();
			sprite1.ExecuteRender();
			sprite2.ExecuteRender();
		}
	}
}
