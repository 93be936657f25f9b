using RushLib;

namespace NekoRush
{
    public class TreeHouse01_Part01 : LevelObject
    {
        public TreeHouse01_Part01() : base(256, 512, "/Application/gameart/levelassets/modern_set_01.png")
        {
        }

        protected override void Init()
        {
            base.Init();

            // A negative offset lifts this 512-high tree above the usual ground line.
            YOffset = -40;

            RsAnimation evening = new RsAnimation(this);
            evening.AddFrame(0, 520, 256, 512, 0);
            this.AddAnimation("idle", evening);
            PlayAnimation("idle");

            // Platforms sit on the right side so they reach into the second half.
            CollisionNode platform1 = new CollisionNode(179, 78, 78, 10);
            CollisionNode platform2 = new CollisionNode(171, 234, 87, 12);
            CollisionNode platform4 = new CollisionNode(22, 340, 246, 18);

            collisionNodes.Add(platform1);
            collisionNodes.Add(platform2);
            collisionNodes.Add(platform4);
        }

    }
}
