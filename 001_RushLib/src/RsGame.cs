/*
 * Declares an empty class with no state; constructing it does nothing.
 */
namespace RushLib
{
    public class RsGame
    {
        public RsGame()
        {

        }
    }
}
