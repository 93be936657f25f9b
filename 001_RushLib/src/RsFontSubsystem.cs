/*
 * Builds a glyph atlas from a font, registers its texture with the texture manager under one fixed
 * name, and answers per-character size and UV queries from that atlas. The default constructor
 * uses the 20-point regular system font and loads the texture. The other takes the caller's font
 * and replaces the entry, so the newest font owns the name.
 */
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Graphics;

namespace RushLib
{
    public class RsFontSubsystem
    {

        public Texture2D FontTexture;
        private RsFontMap fontMap;
        private Font font;
        public string FontName;

        public float GetCharWidth(char c)
        {
            return fontMap.CharSet[c].PixelSize.X;
        }

        public float GetCharHeight(char c)
        {
            return fontMap.CharSet[c].PixelSize.Y;
        }

        public RsCharacterInfo GetCharCoordinates(char c)
        {

            // Point00 becomes the top corner and Point11 the bottom corner of the returned UV set.
            RsFontMap.CharData temp = fontMap.CharSet[c];
            return new RsCharacterInfo(new RsUVSet()
            {
                TopX = temp.UV.Point00.X,
                TopY = temp.UV.Point00.Y,
                BottomX = temp.UV.Point11.X,
                BottomY = temp.UV.Point11.Y
            }, temp.PixelSize.X, temp.PixelSize.Y);

        }

        public RsFontSubsystem(RsTextureManager texManager)
        {

            font = new Font(FontAlias.System, 20, FontStyle.Regular);

            fontMap = new RsFontMap(font, 1024);

            FontName = "FontTexture";
            texManager.LoadTexture(FontName, fontMap.Texture, "Default");

        }

        public RsFontSubsystem(RsTextureManager texManager, Font font)
        {

            this.font = font;
            fontMap = new RsFontMap(font, 1024);

            FontName = "FontTexture";
            texManager.ReplaceTexture(FontName, fontMap.Texture, "Default");

        }

    }
}
