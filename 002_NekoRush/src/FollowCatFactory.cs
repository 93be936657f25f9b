/*
 * Returns a random follow cat. A draw below 0.33 gives an OrangeCat, below 0.66 a Bombay, and
 * anything else a ScottishFold.
 */
using System;
using RushLib;

namespace NekoRush
{
    public class FollowCatFactory
    {
        public static FollowCat GetFollowCat()
        {
            float random = (float) RsMath.Random.NextDouble();
            if (random < 0.33f)
            {
                return new OrangeCat();
            }
            else if (random < 0.66f)
            {
                return new Bombay();
            } 
            else if (random <= 1f)
            {
                return new ScottishFold();
            }

            return new ScottishFold();
        }

        private FollowCatFactory()
        {
        }
    }
}
