// Stand-in for the console runtime's Sce.PlayStation.Core.Imaging: images are plain RGBA buffers,
// and a font measures every glyph with a fixed advance and height taken from its size. It draws no
// glyph pixels.
using System;

namespace Sce.PlayStation.Core.Imaging
{
	public enum FontAlias { System }
	public enum FontStyle { Regular }
	public enum ImageMode { Rgba }

	public struct FontMetrics
	{
		public int Height;
	}

	public class Font
	{
		private readonly int size;

		public Font(FontAlias alias, int size, FontStyle style)
		{
			this.size = size;
		}

		public FontMetrics Metrics
		{
			get { return new FontMetrics { Height = size * 5 / 4 }; }
		}

		public int GetTextWidth(string text)
		{
			return text.Length * (size * 3 / 5);
		}
	}

	public struct ImageSize
	{
		public int Width;
		public int Height;

		public ImageSize(int width, int height)
		{
			Width = width;
			Height = height;
		}
	}

	public struct ImageColor
	{
		public int R;
		public int G;
		public int B;
		public int A;

		public ImageColor(int r, int g, int b, int a)
		{
			R = r;
			G = g;
			B = b;
			A = a;
		}
	}

	public struct ImagePosition
	{
		public int X;
		public int Y;

		public ImagePosition(int x, int y)
		{
			X = x;
			Y = y;
		}
	}

	public class Image : IDisposable
	{
		private byte[] pixels;

		public Image(ImageMode mode, ImageSize size, ImageColor color)
		{
			pixels = new byte[size.Width * size.Height * 4];
			for (int i = 0; i < pixels.Length; i += 4)
			{
				pixels[i] = (byte)color.R;
				pixels[i + 1] = (byte)color.G;
				pixels[i + 2] = (byte)color.B;
				pixels[i + 3] = (byte)color.A;
			}
		}

		/// <summary>
		/// Does nothing, so an Image given text keeps its fill colour and a font map built on it
		/// stays fully transparent; the console's Image.DrawText renders the text into the image in
		/// the given colour.
		/// </summary>
		public void DrawText(string text, ImageColor color, Font font, ImagePosition position) { }

		public byte[] ToBuffer()
		{
			return (byte[])pixels.Clone();
		}

		public void Dispose()
		{
			pixels = null;
		}
	}
}
