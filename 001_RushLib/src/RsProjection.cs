using System;

namespace RushLib
{
    /// <summary>
    /// Projection of a mesh on an axis.
    /// </summary>
    public struct RsProjection
    {
        /// <summary>
        /// Min and Max are dot products along the axis, with Min never above Max.
        /// </summary>
        public float Min;
        public float Max;
        public RsProjection(float min, float max)
        {
            Min = min;
            Max = max;
        }

        public bool Overlaps(RsProjection other)
        {
            // The next four cases check for overlapping areas
            if (Min <= other.Max && Min >= other.Min)
            {
                return true;
            }
            else if (Max >= other.Min && Max <= other.Max)
            {
                return true;
            }
            else if (Min >= other.Min && Max <= other.Max)
            {
                return true;
            }
            else if (other.Min >= Min && other.Max <= Max)
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Later cases overwrite earlier ones. Containment, either way round, wins and gives the
        /// smaller push out of either side; with no case matched the result stays MaxValue.
        /// </summary>
        public float GetOverlap(RsProjection other)
        {
            float o = float.MaxValue;
            if (Min <= other.Max && Min >= other.Min)
            {
                // Negative when this range's low end lies inside the other: Min 2 against 0..5
                // gives -3.
                o = Min - other.Max;
            }

            if (Max >= other.Min && Max <= other.Max)
            {
                o = Max - other.Min;
            }

            if ((Min >= other.Min && Max <= other.Max) || (other.Min >= Min && other.Max <= Max))
            {
                float o1 = Max - other.Min;
                float o2 = other.Max - Min;
                o = Math.Min(o1, o2);
            }

            return o;
        }
    }
}
