/*
 * Axis-aligned rectangle with an overlap test that rejects only on a clear gap, so rectangles that
 * merely touch still count as overlapping.
 */
namespace RushLib
{
	public class RsAABB
	{
		public float X = 0;
		public float Y = 0;
		
		public float Width = 0;
		public float Height = 0;

		public bool Overlaps(RsAABB other)
	    {
	        if (X > other.X + other.Width)
			{
				return false;
			}
			
			if (X + Width < other.X)
			{
				return false;
			}
			
			if (Y > other.Y + other.Height)
			{
				return false;
			}
			
			if (Y + Height < other.Y)
			{
				return false;
			}
			return true;
	    }
	}
}
