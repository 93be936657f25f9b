/*
 * The right-hand 256×212 building piece, cut from (1024, 430) of the modern set sheet with a
 * YOffset of 256. Init registers three CollisionNode rectangles for it.
 */
using RushLib;

namespace NekoRush
{
    public class ModernHouse03_Part02 : LevelObject
    {
        public ModernHouse03_Part02() : base(256, 212, "/Application/gameart/levelassets/modern_set_01.png")
        {
        }

        protected override void Init()
        {
            base.Init();

            YOffset = 256;

            RsAnimation eveningBase = new RsAnimation(this);
            // Same row as Part01, one 256 px column further right.
            eveningBase.AddFrame(1024, 430, 256, 212, 0);
            this.AddAnimation("idle", eveningBase);
            PlayAnimation("idle");

            CollisionNode topRight = new CollisionNode(0, 0, 118, 25);
            CollisionNode middle = new CollisionNode(122, 15, 122, 25);
            CollisionNode bottomLeft = new CollisionNode(0, 98, 18, 25);

            collisionNodes.Add(topRight);
            collisionNodes.Add(middle);
            collisionNodes.Add(bottomLeft);
        }
    }
}
