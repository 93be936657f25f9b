/*
 * Fills the four corner vertices of a quad from its position, size, depth, scale, rotation and a
 * flip flag. With no rotation or scaling, (x, y) is the top-left corner. With either one, the
 * corners are built around the origin, scaled, rotated by rot radians and then moved, so that (x,
 * y) becomes the centre.
 */
using System;

namespace RushLib
{
	public struct RsQuad
	{
		public RsVertex TopLeft;
		public RsVertex TopRight;
		public RsVertex BottomLeft;
		public RsVertex BottomRight;

		/// <summary>
		/// Scratch copy, used only while vertices are exchanged when flip is set.
		/// </summary>
		private RsVertex SwapVertex;

		public void SetVertices(float x, float y, int width, int height, float zDepth = 0,
			float scaleX = 1.0f, float scaleY = 1.0f, float rot = 0, bool flip = false)
		{
			if (rot != 0 || scaleX != 1 || scaleY != 1)
			{
				// Half sizes are floats, so an odd width keeps its half pixel: width 5 gives -2.5
				// and 2.5.
				TopLeft.X = -(width / 2f) * scaleX;
				// temp keeps the unrotated X, because X is overwritten before the Y formula needs
				// it. For width 4, height 2 and a quarter-turn rot, the corner (-2, -1) becomes
				// (1, -2).
				float temp = TopLeft.X;
				TopLeft.Y = -(height / 2f) * scaleY;
				TopLeft.X = TopLeft.X * (float)Math.Cos(rot) - TopLeft.Y * (float)Math.Sin(rot);
				TopLeft.Y = temp * (float)Math.Sin(rot) + TopLeft.Y * (float)Math.Cos(rot);
				TopLeft.Z = zDepth;

				TopRight.X = (width / 2f) * scaleX;
				temp = TopRight.X;
				TopRight.Y = -(height / 2f) * scaleY;
				TopRight.X = TopRight.X * (float)Math.Cos(rot) - TopRight.Y * (float)Math.Sin(rot);
				TopRight.Y = temp * (float)Math.Sin(rot) + TopRight.Y * (float)Math.Cos(rot);
				TopRight.Z = zDepth;

				BottomLeft.X = -(width / 2f) * scaleX;
				temp = BottomLeft.X;
				BottomLeft.Y = (height / 2f) * scaleY;
				BottomLeft.X = BottomLeft.X * (float)Math.Cos(rot) - BottomLeft.Y * (float)Math.Sin(rot);
				BottomLeft.Y = temp * (float)Math.Sin(rot) + BottomLeft.Y * (float)Math.Cos(rot);
				BottomLeft.Z = zDepth;

				BottomRight.X = (width / 2f) * scaleX;
				temp = BottomRight.X;
				BottomRight.Y = (height / 2f) * scaleY;
				BottomRight.X = BottomRight.X * (float)Math.Cos(rot) - BottomRight.Y * (float)Math.Sin(rot);
				BottomRight.Y = temp * (float)Math.Sin(rot) + BottomRight.Y * (float)Math.Cos(rot);
				BottomRight.Z = zDepth;

				TopLeft.X += x;
				TopLeft.Y += y;

				TopRight.X += x;
				TopRight.Y += y;

				BottomLeft.X += x;
				BottomLeft.Y += y;

				BottomRight.X += x;
				BottomRight.Y += y;

				// Flip exchanges the left and right corners after rotation and translation.
				if (flip)
				{
					SwapVertex = TopLeft;
					TopLeft = TopRight;
					TopRight = SwapVertex;

					SwapVertex = BottomLeft;
					BottomLeft = BottomRight;
					BottomRight = SwapVertex;
				}
			}
			else
			{
				// Builds the same swapped layout directly: the left-named vertices take x + width
				// and the right-named ones take x.
				if (flip)
				{
					TopRight.X = x;
					TopRight.Y = y;
					TopRight.Z = zDepth;

					BottomRight.X = x;
					BottomRight.Y = y + height;
					BottomRight.Z = zDepth;

					BottomLeft.X = x + width;
					BottomLeft.Y = y + height;
					BottomLeft.Z = zDepth;

					TopLeft.X = x + width;
					TopLeft.Y = y;
					TopLeft.Z = zDepth;
				}
				else
				{
					TopLeft.X = x;
					TopLeft.Y = y;
					TopLeft.Z = zDepth;

					BottomLeft.X = x;
					BottomLeft.Y = y + height;
					BottomLeft.Z = zDepth;

					BottomRight.X = x + width;
					BottomRight.Y = y + height;
					BottomRight.Z = zDepth;

					TopRight.X = x + width;
					TopRight.Y = y;
					TopRight.Z = zDepth;
				}
			}
		}
	}
}
