using System;
using System.Collections.Generic;
using RushLib;
using Sce.PlayStation.Core;

namespace NekoRush
{
    /// <summary>
    /// This manager is here to avoid the pesky BulletManager->BulletHanglider->BulletManager reference
    /// </summary>
    public class BulletParashootManager : RsEntity
    {
        private HashSet<RsSprite> bullets = new HashSet<RsSprite>();

        public BulletParashootManager()
            : base(0, 0)
        {

        }

        /// <summary>
        /// Adds a bullet parashoot graphic at a random x-position on our internal bullet list.
        /// 
        /// It doesn't work like the other bullets, since this is just graphics only.
        /// </summary>
        public void AddBullet()
        {
            // Decorative only; these sprites have no collision and are never checked against the
            // player.
            RsSprite obj = new RsSprite(28,62,"/Application/gameart/cats_menu_hud.png");
            RsAnimation anim = new RsAnimation(obj);
            anim.AddFrame(0, 339, 28, 62, 0);
            obj.AddAnimation("idle", anim);
            obj.PlayAnimation("idle");

            // Starts off the top edge at a random X near the right side, then drifts into view.
            obj.X = RsMath.Random.Next(900, 1100);
            obj.Y = -300;
            obj.Alive = true;
            obj.ZDepth = 10;

            this.bullets.Add(obj);
        }

        protected override void Update(int milliseconds)
        {
            base.Update(milliseconds);

            foreach (RsSprite bullet in bullets)
            {
                bullet.Y += 0.7f;
                // Drifts at 1/24 of scroll speed, so it reads as far in the background. Reads the
                // static level REFERENCE instead of holding a player reference.
                bullet.X -= ContinuousGameLevel.REFERENCE.Player.ScrollVelocity / 24f;

                if (bullet.Y > 800)
                {
                    bullet.Alive = false;
                }

                bullet.ExecuteUpdate(milliseconds);
            }

            // Removal happens after the foreach; removing inside it would break the enumeration.
            bullets.RemoveWhere(s => !s.Alive);
        }

        protected override void Render()
        {
            base.Render();

            foreach (var bullet in bullets)
            {
                bullet.ExecuteRender();
            }
        }

        /// <summary>
        /// Sprites are owned here rather than added as child entities, so update, post-update and
        /// render are each forwarded by hand.
        /// </summary>
        protected override void PostUpdate()
        {
            base.PostUpdate();

            foreach (var bullet in bullets)
            {
                bullet.ExecutePostUpdate();
            }
        }
    }
}
