using System.Collections.Generic;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;

namespace RushLib
{
	/// <summary>
	/// Draws every printable ASCII character (space to '~') of a font into one texture, in rows no
	/// wider than the given width, and keeps each glyph's pixel size and UV rectangle.
	/// </summary>
	public class RsFontMap
	{
		private const char FIRST_CHAR = ' ';
		private const char LAST_CHAR = '~';

		public struct UVRect
		{
			public RsVector2 Point00;
			public RsVector2 Point11;
		}

		public struct CharData
		{
			public RsVector2 PixelSize;
			public UVRect UV;
		}

		public Texture2D Texture { get; private set; }
		public Dictionary<char, CharData> CharSet { get; private set; }

		public RsFontMap(Font font, int width)
		{
			CharSet = new Dictionary<char, CharData>();
			int lineHeight = font.Metrics.Height;

			// First pass: place each glyph, starting a new row when it would pass the width.
			Dictionary<char, RsRectangle> places = new Dictionary<char, RsRectangle>();
			int x = 0;
			int y = 0;
			for (char c = FIRST_CHAR; c <= LAST_CHAR; c++)
			{
				int charWidth = font.GetTextWidth(c.ToString());
				if (x + charWidth > width)
				{
					x = 0;
					y += lineHeight;
				}
				places.Add(c, new RsRectangle(x, y, charWidth, lineHeight));
				x += charWidth;
			}
			int height = y + lineHeight;

			// Second pass: draw the glyphs in white on a transparent image, so a text colour can
			// tint them.
			using (Image image = new Image(ImageMode.Rgba, new ImageSize(width, height), new ImageColor(0, 0, 0, 0)))
			{
				foreach (KeyValuePair<char, RsRectangle> place in places)
				{
					image.DrawText(place.Key.ToString(), new ImageColor(255, 255, 255, 255), font, new ImagePosition(place.Value.X, place.Value.Y));

					CharData data;
					data.PixelSize = new RsVector2(place.Value.Width, place.Value.Height);
					data.UV.Point00 = new RsVector2((float)place.Value.X / width, (float)place.Value.Y / height);
					data.UV.Point11 = new RsVector2((float)(place.Value.X + place.Value.Width) / width, (float)(place.Value.Y + place.Value.Height) / height);
					CharSet.Add(place.Key, data);
				}

				Texture = new Texture2D(width, height, false, PixelFormat.Rgba);
				Texture.SetPixels(0, image.ToBuffer());
			}
		}
	}
}
