/*
 * Roof racoon obstacle worth 10 damage that can be broken from the ground and from the air. After
 * the inherited HasBeenHit flag turns true, its Update requests the "hit" animation. Destroy
 * replaces it with a RoofRacoon_Dead at the same position through the parent level.
 */
using RushLib;
using Sce.PlayStation.Core;

namespace NekoRush
{
    public class RoofRacoon : Obstacle
    {
        public RoofRacoon()
            : base(64, 70, "/Application/gameart/levelassets/modern_set_01.png")
        {
            this.DamageValue = 10;
            this.Breakable = true;
            this.BreakableFromAir = true;
        }

        protected override void Init()
        {
            base.Init();

            RsAnimation defaultAnimation = new RsAnimation(this);
            defaultAnimation.AddFrame(252, 1263, 65, 70, 0);
            base.AddAnimation("default", defaultAnimation);
            base.PlayAnimation("default");

            RsAnimation onHit = new RsAnimation(this);
            onHit.AddFrame(252, 1263, 65, 70, 0);
            base.AddAnimation("hit", onHit);
        }

        public override void Destroy()
        {
            base.Destroy();

            // Parent is the owning ContinuousGameLevel, which takes the dead sprite; the racoon's
            // own position is passed so the swap happens in place.
            this.Parent.AddDeadObstable(new RoofRacoon_Dead(this.X, this.Y, this.Parent));
        }

        protected override void Update(int milliseconds)
        {
            base.Update(milliseconds);

            //If we've been hit, switch animation state
            if (HasBeenHit)
            {
                // Once HasBeenHit is true, PlayAnimation("hit") is called again on every Update.
                base.PlayAnimation("hit");
            }
        }
    }
}
