/*
 * A 256×423 single-frame building piece cut from x 768 of the modern set sheet, drawn with a
 * YOffset of 45. Init registers three CollisionNode rectangles for it.
 */
using RushLib;

namespace NekoRush
{
    public class ModernHouse02_Part01 : LevelObject
    {
        public ModernHouse02_Part01() : base(256, 423, "/Application/gameart/levelassets/modern_set_01.png")
        {
        }

        protected override void Init()
        {
            base.Init();

            YOffset = 45;

            RsAnimation evening = new RsAnimation(this);
            // Part02 takes the next 256 px column, at x 1024.
            evening.AddFrame(768, 0, 256, 423, 0);
            this.AddAnimation("idle", evening);
            PlayAnimation("idle");

            CollisionNode topLeft = new CollisionNode(34, 1, 223, 25);
            CollisionNode middleLeft = new CollisionNode(5, 207, 252, 25);
            CollisionNode bottomLeft = new CollisionNode(46, 328, 107, 25);

            collisionNodes.Add(topLeft);
            collisionNodes.Add(middleLeft);
            collisionNodes.Add(bottomLeft);
        }

    }
}
