/*
 * On-screen panel showing the last measured update and render times, in milliseconds or in
 * stopwatch ticks. Callers bracket their work with Start/Stop pairs, and each Stop stores the
 * elapsed value. Update rewrites both labels from the stored values. The panel and labels ignore
 * the camera and follow this entity's position.
 */
using Sce.PlayStation.Core.Graphics;
using System.Diagnostics;

namespace RushLib
{
	public class RsEngineDiagnostics : RsEntity
	{
		private long updateTime = 0;
		private long renderTime = 0;
		private bool useTicks = false;
		private Stopwatch updateWatch = new Stopwatch();
		private Stopwatch renderWatch = new Stopwatch();
		private RsString updateString = new RsString("");
		private RsString renderString = new RsString("");
		private RsPanel bgPanel = new RsPanel(400, 70, new RsColor(0f,0f,0f,1f), "diagnosticPanel");
		public RsEngineDiagnostics (bool useTicks = false) : base(0,0)
		{
			this.useTicks = useTicks;
		}
		
		protected override void Init ()
		{
			base.Init ();
			bgPanel.ZDepth = 1f;
			bgPanel.UsesCamera = false;
			
			updateString.ZDepth = 0.01f;
			updateString.UsesCamera = false;
			
			renderString.ZDepth = 0.01f;
			renderString.UsesCamera = false;
			
			// Anchors the panel 5 units from the left and bottom edges. Example: with a screen
			// height of 544 and a panel height of 70, Y is 469.
			X = 5;
			Y = RsEngine.Get().ScreenHeight - bgPanel.Height - 5;
		}
		
		/// <summary>
		/// Moves the panel and both labels together. The labels are inset 5 units and sit 20 units
		/// apart vertically.
		/// </summary>
		protected override void OnPositionChange (float x, float y)
		{
			base.OnPositionChange (x, y);
			bgPanel.X = x;
			bgPanel.Y = y;
			
			updateString.X = x+5;
			updateString.Y = y+5;
			
			renderString.X = x+5;
			renderString.Y = y+25;
		}
		
		public void StartUpdateTimer()
		{
			updateWatch.Start ();
		}
		
		public void StopUpdateTimer()
		{
			updateWatch.Stop ();
			
			if (useTicks)
			{
				updateTime = updateWatch.ElapsedTicks;
			}
			else
			{
				updateTime = updateWatch.ElapsedMilliseconds;
			}
			
			// Resetting after each read makes every Start/Stop pair measure one span instead of
			// adding up across frames.
			updateWatch.Reset ();
		}
		
		public void StartRenderTimer()
		{
			renderWatch.Start ();
		}
		
		public void StopRenderTimer()
		{
			renderWatch.Stop ();
			
			if (useTicks)
			{
				renderTime = renderWatch.ElapsedTicks;
			}
			else
			{
				renderTime = renderWatch.ElapsedMilliseconds;
			}
			
			renderWatch.Reset ();
		}
		
		protected override void Update (int milliseconds)
		{
			base.Update (milliseconds);
			bgPanel.ExecuteUpdate (milliseconds);
			updateString.ExecuteUpdate (milliseconds);
			renderString.ExecuteUpdate (milliseconds);
			
			updateString.SetText ("Update : "+updateTime);
			
			renderString.SetText ("Render : "+renderTime);
		}
		
		protected override void Render ()
		{
			base.Render ();
			bgPanel.ExecuteRender ();
			updateString.ExecuteRender ();
			renderString.ExecuteRender ();
		}
	}
}
