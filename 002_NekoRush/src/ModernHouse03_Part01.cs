/*
 * A 256×212 single-frame building piece, cut from (768, 430) of the modern set sheet with a
 * YOffset of 256. Init registers three CollisionNode rectangles for it.
 */
using RushLib;

namespace NekoRush
{
    public class ModernHouse03_Part01 : LevelObject
    {
        public ModernHouse03_Part01() : base(256, 212, "/Application/gameart/levelassets/modern_set_01.png")
        {
        }

        protected override void Init()
        {
            base.Init();

            YOffset = 256;

            RsAnimation eveningBase = new RsAnimation(this);
            // Part02 uses the adjacent column at x 1024 in the same row.
            eveningBase.AddFrame(768, 430, 256, 212, 0);
            this.AddAnimation("idle", eveningBase);
            PlayAnimation("idle");

            CollisionNode topLeft = new CollisionNode(32, 0, 225, 25);;
            CollisionNode middle = new CollisionNode(59, 113, 91, 25);
            CollisionNode bottomLeft = new CollisionNode(167, 98, 91, 25);

            collisionNodes.Add(topLeft);
            collisionNodes.Add(middle);
            collisionNodes.Add(bottomLeft);
        }
    }
}
