/*
 * Pairs one glyph's texture UV rectangle with its pixel width and height.
 */
namespace RushLib
{
    public class RsCharacterInfo
    {

        public RsUVSet UVs;
        public float Width, Height;
        public RsCharacterInfo(RsUVSet uvs, float width, float height)
        {
            UVs = uvs;
            Width = width;
            Height = height;
        }

    }
}
