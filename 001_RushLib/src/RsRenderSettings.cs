/*
 * Holds the screen clear color, which defaults to green with zero alpha.
 */
namespace RushLib
{
	public class RsRenderSettings
	{
		public RsColor	ClearScreenColor { get; set; }

		public RsRenderSettings()
		{
			ClearScreenColor = new RsColor(0, 1, 0, 0);
		}
	}
}
