/*
 * The right-hand 256×423 building piece, cut from x 1024 of the modern set sheet with a YOffset of
 * 45. Init registers three CollisionNode rectangles for it.
 */
using RushLib;

namespace NekoRush
{
    public class ModernHouse02_Part02 : LevelObject
    {
        public ModernHouse02_Part02() : base(256, 423, "/Application/gameart/levelassets/modern_set_01.png")
        {
        }

        protected override void Init()
        {
            base.Init();

            YOffset = 45;

            RsAnimation evening = new RsAnimation(this);
            // Directly follows Part01's column at x 768.
            evening.AddFrame(1024, 0, 256, 423, 0);
            this.AddAnimation("idle", evening);
            PlayAnimation("idle");

            CollisionNode topLeft = new CollisionNode(0, 1, 234, 25);
            CollisionNode middleLeft = new CollisionNode(0, 207, 244, 25);
            CollisionNode bottomLeft = new CollisionNode(75, 131, 122, 25);


            collisionNodes.Add(topLeft);
            collisionNodes.Add(bottomLeft);
            collisionNodes.Add(middleLeft);
        }

    }
}
