/*
 * Panda is an obstacle worth 8 damage that can be broken from the ground and from the air. Destroy
 * replaces it with a Panda_Dead at the same spot through the parent level. MainMenuPanda draws the
 * same frame with no obstacle behaviour.
 */
using RushLib;
using Sce.PlayStation.Core;

namespace NekoRush
{
    public class Panda : Obstacle
    {
        public Panda() : base(49, 63, "/Application/gameart/levelassets/modern_set_01.png")
        {
            this.DamageValue = 8;
            this.Breakable = true;
            this.BreakableFromAir = true;
        }

        protected override void Init()
        {
            base.Init();
            RsAnimation defaultAnimation = new RsAnimation(this);
            defaultAnimation.AddFrame(334, 1134, 49, 63, 0);
            base.AddAnimation("default", defaultAnimation);
            base.PlayAnimation("default");
            // Drawn at 1.5x; Panda_Dead uses the same scale, so the swap on Destroy keeps the
            // size.
            this.ScaleX = 1.5f;
            this.ScaleY = 1.5f;
        }

        public override void Destroy()
        {
            base.Destroy();

            // The parent level is passed along so that the dead panda can add its debris emitter
            // to that level's Emitters.
            this.Parent.AddDeadObstable(new Panda_Dead(this.X, this.Y, this.Parent));
        }

        protected override void Update(int milliseconds)
        {
            base.Update(milliseconds);
        }
    }

    /// <summary>
    /// Same sheet frame as Panda, but left at scale 1.
    /// </summary>
    public class MainMenuPanda : RsSprite
    {
        public MainMenuPanda()
            : base(49,63, "/Application/gameart/levelassets/modern_set_01.png")
        {

        }

        protected override void Init()
        {
            base.Init();
            RsAnimation defaultAnimation = new RsAnimation(this);
            defaultAnimation.AddFrame(334, 1134, 49, 63, 0);
            base.AddAnimation("default", defaultAnimation);
            base.PlayAnimation("default");
        }
    }
}
