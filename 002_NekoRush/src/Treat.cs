/*
 * A collectible treat sprite with a one-frame idle animation from the HUD sheet; its collision box
 * is shifted -40 and grown by 80, reaching 40 past each side.
 */
using RushLib;

namespace NekoRush
{
	public class Treat : RsSprite
	{
		private RsAnimation idle;

		public bool Caught
		{
			get { return caught; }
			set 
			{ 
				// Any assignment starts a move toward (100, -50) whose callback sets Alive false;
				// the sprite also stops using the camera.
				SetPositionTarget(new RsVector2(100, -50), 10, delegate{this.Alive = false;});
				X+= 10;
				UsesCamera = false;
				caught = value; 
			}
		}
		private bool caught;

		public Treat() : base("/Application/gameart/cats_menu_hud.png")
		{
			Width = 29;
			Height = 29;
		}
		
		protected override void Init()
		{
			base.Init();

			idle = new RsAnimation(this);
			idle.AddFrame(92, 645, 29, 29, 0);
			AddAnimation("idle", idle);
			PlayAnimation("idle");
			
			ZDepth = 0.5f;
			
			CollisionOffsetX = -40;
			CollisionOffsetY = -40;
			CollisionWidth += 80f;
			CollisionHeight += 80f;
		}
	}
}
