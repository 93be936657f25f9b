/*
 * Holds an integer rectangle as an X, Y position plus width and height.
 */
namespace RushLib
{
	public struct RsRectangle
	{
		public int X;
		public int Y;
		public int Width;
		public int Height;

		public RsRectangle(int x, int y, int width, int height)
		{
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}
	}
}
