/*
 * Plays a panda's death after the live obstacle is destroyed. On Init it plays the hit sound,
 * fires a debris emitter at the spawn point and registers it with the level. It then moves in two
 * phases: first it rises while drifting right, then it falls under added gravity. All the while it
 * spins by a random amount and fires debris again every 75 ms. It marks itself dead once it has
 * fallen past y 1800.
 */
using System;
using RushLib;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;

namespace NekoRush
{
    public class Panda_Dead : NekoSprite
    {
        private RsWaterfallExplosionEmitter emitter;
        private ContinuousGameLevel level;

        private float rotVal;

        /// <summary>
        /// Movement phase flags; Init turns on step 1, and step 1 hands over to step 2.
        /// </summary>
        bool justDiedStep1 = false;
        bool justDiedStep2 = false;



        /// <summary>
        /// Milliseconds until the next debris burst.
        /// </summary>
        int emitterTimer = 75;

        public Panda_Dead(float x, float y, ContinuousGameLevel levelRef) : base(44, 47, "/Application/gameart/levelassets/modern_set_01.png")
        {
            this.level = levelRef;
            this.X = x;
            this.Y = y;
        }

        protected override void Init()
        {
            base.Init();

            RsAnimation defaultAnimation = new RsAnimation(this);
            defaultAnimation.AddFrame(331, 1202, 44, 47, 0);
            base.AddAnimation("death", defaultAnimation);
            base.PlayAnimation("death");
            this.ScaleX = 1.5f;
            this.ScaleY = 1.5f;

            RsEngine.Get().Sound.SFX.PlaySound("/Application/gameart/sound/hit.wav");

            // The emitter is added to level.Emitters; this class only moves it and calls Emit
            // again.
            emitter = new RsWaterfallExplosionEmitter(25.0f, 2, 2500, this.X,this.Y);
            emitter.AddSpritePath("/Application/gameart/levelassets/modern_set_01.png", 396, 1132, 17,13);
            emitter.AddSpritePath("/Application/gameart/levelassets/modern_set_01.png", 417, 1132, 19, 11);
            emitter.AddSpritePath("/Application/gameart/levelassets/modern_set_01.png", 444, 1135, 27, 26);
            emitter.AddSpritePath("/Application/gameart/levelassets/modern_set_01.png", 409, 1153, 18, 13);
            emitter.ScaleX = 2.0f;
            emitter.ScaleY = 2.0f;
            emitter.Emit();
            this.level.Emitters.Add(emitter);

            justDiedStep1 = true;
            this.VelocityY = -10.0f;

            // Random spin step in [0, 0.1), added to Rotation on each Update.
            rotVal = (float)RsMath.Random.NextDouble() * 0.1f;
        }

        protected override void Update(int milliseconds)
        {
            base.Update(milliseconds);
            base.Rotation += rotVal;

            //Emitter Values
            emitterTimer -= milliseconds;
            // At 16 ms per frame: 75→59→43→27→11→-5, so every fifth update fires a burst and
            // resets the timer; below y 1200 the timer stays negative and no more bursts fire.
            if (emitterTimer < 0)
            {
                if (this.Y < 1200)
                {
                    emitter.X = this.X;
                    emitter.Y = this.Y;
                    emitter.Emit();
                    emitterTimer = 75;
                }
            }

            // Step 1 holds VelocityY at -10 and moves 8 right per update until Y is under 400; a
            // panda spawned already above 400 moves to step 2 on its first Update.
            if (justDiedStep1)
            {
                this.VelocityY = -10.0f;
                this.X += 8.0f;
                if (this.Y < 400)
                {
                    justDiedStep1 = false;
                    justDiedStep2 = true;
                }
            }

            if (justDiedStep2)
            {
                // Starting from -10, adding 0.2 per update turns the motion downward after 50
                // updates.
                this.VelocityY += 0.2f;
                this.X += 8.0f;
                // The cutoff of 1800 lies well past the 1200 emitting limit, so bursts stop before
                // the sprite is marked dead.
                if (this.Y > 1800)
                {
                    justDiedStep1 = false;
                    justDiedStep2 = false;
                    this.Alive = false;
                }
            }
        }
    }
}
