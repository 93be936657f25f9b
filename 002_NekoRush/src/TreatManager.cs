/*
 * Spawns treats, scrolls them left with the player's scroll speed, and counts a catch when one
 * overlaps the player. A random timer schedules a new cluster every 2000 ms, and while a cluster
 * is active its treats enter from off-screen at one height, spaced by distance scrolled. Dead
 * treats stay in the set until Cleanup runs on that 2000 ms tick. Update needs levelRef.Player to
 * be set at construction, because playerRef is copied once.
 */
using System;
using System.Collections.Generic;
using RushLib;
using Sce.PlayStation.Core;

namespace NekoRush
{
    /// <summary>
    /// Treat manager handles the spawning of Treats and their launching in space at a particular Y level.
    /// 
    /// Some Treats are random and don't require specifying a level.
    /// </summary>
    public class TreatManager : RsEntity
    {
        /// <summary>
        /// Milliseconds between random cluster schedulings.
        /// </summary>
        private const int TREAT_RANDOM_TIMER = 2000;
        /// <summary>
        /// Spacing between cluster treats in scrolled units: Update subtracts ScrollVelocity from
        /// the counter, not milliseconds.
        /// </summary>
        private const int TREAT_CLUSTER_INTERVAL = 65;
        /// <summary>
        /// Base cluster duration in milliseconds, multiplied by timeMultiplier.
        /// </summary>
        private const int TREAT_CLUSTER_TIME = 500;
        private ContinuousGameLevel levelRef;
        private HashSet<Treat> treats = new HashSet<Treat>();
        /// <summary>
        /// Starts full, so the first random cluster is scheduled after 2000 ms.
        /// </summary>
        private int treat_randomTimer = TREAT_RANDOM_TIMER;
        private Player playerRef;

        //Cluster Creation
        private int treatClusterY;
        /// <summary>
        /// Both counters start at 0, so the first Update enters the cluster branch once and only
        /// counts down, spawning nothing.
        /// </summary>
        private int treatClusterTimer;
        private int treatClusterInterval;

        public TreatManager(ContinuousGameLevel levelRef)
            : base(0, 0)
        {
            this.levelRef = levelRef;
            this.playerRef = levelRef.Player;
        }

        /// <summary>
        /// New style of random Treat spawning
        /// </summary>
        public void AddRandomTreat()
        {
            Treat obj = new Treat();
            obj.X = RsEngine.Get().ScreenWidth + 10;
            // Just right of the screen edge at a random Y in [0, 800).
            obj.Y = RsMath.Random.Next(0, 800);

            this.treats.Add(obj);
        }

        /// <summary>
        /// Old style of Treat spawning
        /// </summary>
        public void AddTreat(int y)
        {
            Treat obj = new Treat();
            //Spawn them outside the camera offscreen
            if (RsEngine.Get().Camera.Zoom <= 1.0f)
            {
                // When zoomed out, the visible width is ScreenWidth / Zoom; for example, a
                // 960-wide screen at zoom 0.5 gives 1920 + 10 = 1930.
                obj.X = (RsEngine.Get().ScreenWidth * (1.0f / RsEngine.Get().Camera.Zoom)) + 10.0f;
            }
            else
            {
                obj.X = RsEngine.Get().ScreenWidth + 10;
            }
            obj.Y = y;

            this.treats.Add(obj);
        }

        public void AddTreat(int x, int y)
        {
            Treat obj = new Treat();
            obj.X = x;
            obj.Y = y;

            this.treats.Add(obj);
        }

        /// <summary>
        /// Tells the manager to add a cluster of treats at the given height
        /// </summary>
        public void AddTreatCluster(int y, int timeMultiplier = 1)
        {
            this.treatClusterY = y;
            // Multiplier 3 gives 1500 ms. A new call replaces the height and duration of a running
            // cluster but keeps its interval counter.
            this.treatClusterTimer = TREAT_CLUSTER_TIME * timeMultiplier;
        }

        public void AddTreatBonusToPlayer(int val = 15)
        {
            for (int i = 0; i < val; i++)
            {
                // Next(-5, 5) gives -5 to 4, so the bonus treats appear on the player, within
                // reach of the overlap check in Update.
                AddTreat((int)this.playerRef.X + RsMath.Random.Next(-5, 5), (int)this.playerRef.Y + RsMath.Random.Next(-5, 5));
            }
        }

        protected override void Update(int milliseconds)
        {
            base.Update(milliseconds);

            if (treatClusterTimer >= 0)
            {
                // At ScrollVelocity 10 the interval goes 65→55…→-5 over 7 updates and the 8th
                // spawns a treat. A speed under 1 truncates to 0, so the counter never drops and
                // no more cluster treats appear.
                if (treatClusterInterval < 0)
                {
                    this.AddTreat(this.treatClusterY);
                    this.treatClusterInterval = TREAT_CLUSTER_INTERVAL;
                }
                else
                {
                    this.treatClusterInterval -= (int)levelRef.Player.ScrollVelocity;
                }
                this.treatClusterTimer -= milliseconds;
            }

            foreach (Treat t in treats)
            {
                // Dead treats are skipped here but still looped over until Cleanup removes them.
                if (t.Alive)
                {
                    t.X -= playerRef.ScrollVelocity;
                    t.ExecuteUpdate(milliseconds);

                    //Check Player Collision
                    if (!t.Caught)
                    {
                        if (t.Overlaps(playerRef))
                        {
                            t.Caught = true;
                            playerRef.IncrementTreatCount();

                            RsEngine.Get().Sound.SFX.PlaySound("/Application/gameart/sound/treat.wav");
                        }
                    }
                }

                // Any treat more than 150 px past the left edge is marked dead, caught or not.
                if (t.X < -150)
                {
                    t.Alive = false;
                }
            }

            treat_randomTimer -= milliseconds;
            if (treat_randomTimer <= 0)
            {
                int yAxis = RsMath.Random.Next(100, 400);
                int timeMultiplier;

                // Random.Next excludes its upper bound, so Next(1, 2) is always 1 and Next(1, 5)
                // gives 1 to 4.
                if (RsMath.ProbabilityRoll(0.8f))
                {
                    timeMultiplier = RsMath.Random.Next(1, 2);
                }
                else
                {
                    timeMultiplier = RsMath.Random.Next(1, 5);
                }

                if (RsMath.ProbabilityRoll(0.5f))
                {
                    this.AddTreatCluster(yAxis, timeMultiplier);
                }
                else
                {
                    this.AddTreatCluster(yAxis, timeMultiplier);
                }
                //Reset
                treat_randomTimer = TREAT_RANDOM_TIMER;

                // This is the only place dead treats are removed, so pruning happens at most once
                // every 2000 ms.
                Cleanup();
            }

        }

        private void Cleanup()
        {
            treats.RemoveWhere(s => !s.Alive);
        }

        protected override void Render()
        {
            base.Render();

            foreach (Treat t in treats)
            {
                t.ExecuteRender();
            }
        }
    }
}
