/*
 * Program entry: pushes a LoadingScreen onto the engine's state stack, then starts the engine
 * singleton.
 */
using RushLib;

namespace NekoRush
{
    public class AppMain
    {
        public static void Main (string[] args)
        {
			Initialize ();
			RsEngine engine = RsEngine.Get ();
			engine.Start();
			
        }
		public static void Initialize ()
		{
			RsEngine.Get().State.PushState(new LoadingScreen());
		}
    }
}
