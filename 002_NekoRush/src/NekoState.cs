/*
 * RsState subclass that adds nothing to the base state.
 */
using RushLib;

namespace NekoRush
{
    public class NekoState: RsState
    {
        public NekoState ()
        {
        }
    }
}
