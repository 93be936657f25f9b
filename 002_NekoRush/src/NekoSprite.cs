/*
 * Sprite subclass that sets VelocityMax to 7 after base construction.
 */
using RushLib;

namespace NekoRush
{
    public class NekoSprite: RsSprite
    {
        public NekoSprite (int width, int height, string texpath):
            base(width, height, texpath)
        {
			VelocityMax = 7;
        }
    }
}
