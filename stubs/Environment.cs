// Stand-in for the console runtime's Sce.PlayStation.Core.Environment: the "quit" command on
// standard input closes the program, as closing it on the console would.
namespace Sce.PlayStation.Core.Environment
{
	public static class SystemEvents
	{
		public static void CheckEvents()
		{
			if (Sce.PlayStation.Core.Input.ConsoleInput.QuitRequested)
			{
				System.Environment.Exit(0);
			}
		}
	}
}
