/*
 * Static helper exposing BuildCat, which takes a sprite and a CatTypes value.
 */
using RushLib;

namespace NekoRush
{
    public static class CatBuilder
    {
        public static void BuildCat (RsSprite sprite, CatTypes type)
        {
        }
    }
}
