/*
 * Times the code between a StartTime and a StopTime call with a Stopwatch and draws the result as
 * on-screen text. The result is in milliseconds, or in Stopwatch ticks when useTicks is set.
 */
using System.Diagnostics;

namespace RushLib
{
	public class RsCodeTimer : RsString
	{
		private Stopwatch watch = new Stopwatch();
		private long  lastTimerResult;
		private string name;
		private bool useTicks;

		public RsCodeTimer(string name = "Timer not named", bool useTicks = false) : base (name)
		{
			this.name = name;
			this.useTicks = useTicks;
		}

		protected override void Init()
		{
			base.Init();

			this.ZDepth = 0.001f;
			this.UsesCamera = false;
		}

		public void StartTime()
		{
			watch.Start();
		}

		public void StopTime()
		{
			watch.Stop();
			if (useTicks)
			{
				lastTimerResult = watch.ElapsedTicks;
			}
			else
			{
				lastTimerResult = watch.ElapsedMilliseconds;

			}
			// Reset clears the elapsed time, so the next StartTime measures from zero instead of
			// adding to this run.
			watch.Reset();

		}

		protected override void Render ()
		{
			base.Render ();

			SetText(name + " : " + lastTimerResult.ToString());
		}
	}
}
