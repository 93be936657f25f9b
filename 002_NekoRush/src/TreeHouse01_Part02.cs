using RushLib;

namespace NekoRush
{
    public class TreeHouse01_Part02 : LevelObject
    {
        public TreeHouse01_Part02() : base(256, 512, "/Application/gameart/levelassets/modern_set_01.png")
        {
        }

        protected override void Init()
        {
            base.Init();

            // Matches the first half so the platforms at y 78, 234 and 340 line up.
            YOffset = -40;

            RsAnimation evening = new RsAnimation(this);
            evening.AddFrame(256, 520, 256, 512, 0);
            this.AddAnimation("idle", evening);
            PlayAnimation("idle");

            // Starts at x 0 to continue the platforms at the same heights in the first half.
            CollisionNode platform3 = new CollisionNode(0, 78, 198, 10);
            CollisionNode platform2 = new CollisionNode(0, 234, 194, 12);
            CollisionNode platform1 = new CollisionNode(0, 340, 13, 18);;

            collisionNodes.Add(platform3);
            collisionNodes.Add(platform2);
            collisionNodes.Add(platform1);
        }

    }
}
