/*
 * Holds four float edges of an area, with constructor arguments in left, right, top, bottom order.
 */
namespace RushLib
{
	public struct RsBounds
	{
		public float Left;
		public float Right;
		public float Top;
		public float Bottom;

		public RsBounds(float left, float right, float top, float bottom)
		{
			Left = left;
			Right = right;
			Top = top;
			Bottom = bottom;
		}
	}
}
