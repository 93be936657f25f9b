using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Environment;
using System.Diagnostics;

namespace RushLib
{
	/// <summary>
	/// RsEngine.cs
	/// This is the core of the engine. It recieves state pushes and change orders from the state manager it owns
	/// sets up the rendering context, and  performs the "Splash screen" and state assignment
	///
	/// It also initializes the input subsystem in order to start getting input data.
	///
	/// It is a singleton in nature, and therefore the only one of these that shuold exist at a time
	/// </summary>
	public class RsEngine
	{
		private const int UPDATES_PER_SECOND = 60;
		/// <summary>
		/// 1000 / 60 gives about 16.67, truncated to a 16 millisecond step.
		/// </summary>
		private const float UPDATE_PERIOD = 1000.0f / UPDATES_PER_SECOND;

		private RsEngineDiagnostics diagnostics = null;

		public void EnableDiagnostics(bool useTicks = false)
		{
			diagnostics = new RsEngineDiagnostics(useTicks);
		}

		// Instance variable
		private static RsEngine instance = null;

		public RsImageRenderer ImageRenderer { get; private set; }
		public RsTextureManager TextureManager { get; private set; }
		public RsStateManager State { get; private set; }
		public RsCamera Camera { get; private set;}
		public RsInput Input { get; private set; }
		public RsFontSubsystem FontSystem { get; set; }
		public RsRenderSettings RenderSettings { get; private set; }
		public RsSound Sound { get; private set; }
		public RsCollisionResolver CollisionResolver { get; private set; }

		public int ScreenWidth {
			get {
				return ImageRenderer.Context.Screen.Width;
			}
		}

		public int ScreenHeight {
			get {
				return ImageRenderer.Context.Screen.Height;
			}
		}

		public static RsEngine Get()
		{
			if (instance == null)
			{
				// Created lazily on first use, with no locking.
				instance = new RsEngine();
			}

			return instance;
		}

		//Constructor
		RsEngine()
		{
			Camera = new RsCamera();
			RenderSettings = new RsRenderSettings();

			ImageRenderer = new RsImageRenderer(Camera);
			TextureManager = new RsTextureManager();
			State = new RsStateManager();

			Input = new RsInput();
			// An initial poll so input state is valid before the first frame.
			Input.PollInput();

			FontSystem = new RsFontSubsystem(TextureManager);
			Sound = new RsSound();

			CollisionResolver = new RsCollisionResolver();
		}

        private readonly Stopwatch watch = new Stopwatch();

		/// <summary>
		/// Start the engine
		/// This performs all the functions, and initial assignments needed to get the program rolling
		/// </summary>
		public void Start()
		{

			const int milliseconds = (int) UPDATE_PERIOD;
			double tickCount = 0.0f;

			// Game Loop
			while (true)
			{
				SystemEvents.CheckEvents();

				Input.PollInput();

				// Fixed step updates; leftover time carries into the next frame.
				while (tickCount > milliseconds)
				{
					Update(milliseconds);
					tickCount -= milliseconds;
				}

				Render();

				// Time measured from the previous restart, which covers update, render and event
				// handling.
				tickCount += watch.Elapsed.TotalMilliseconds;
				// Capped at two steps so a slow frame runs at most two updates instead of
				// spiralling.
				if (tickCount > milliseconds*2)
				{
					tickCount = milliseconds*2;
				}

				// Stop after Reset is redundant but harmless, then Start begins the next frame's
				// timing.
				watch.Reset();
				watch.Stop();
				watch.Start();
			}
		}

		public void Update(int milliseconds)
		{
            if (diagnostics != null)
            {
                diagnostics.StartUpdateTimer();
            }

			State.ExecuteUpdate(milliseconds);
			// Collisions queued during the updates are resolved before any position is moved in
			// the post update.
			CollisionResolver.ProcessCollisions();
			State.ExecutePostUpdate();

			// The camera updates after entities so it follows their final positions.
			Camera.ExecuteUpdate(milliseconds);

            if (diagnostics != null)
            {
                diagnostics.StopUpdateTimer();
                diagnostics.ExecuteUpdate(milliseconds);
            }
		}

		public void Render()
		{
            if (diagnostics != null)
            {
                diagnostics.StartRenderTimer();
            }

			State.ExecuteRender();
			// States queue images first; the renderer then draws them all at once.
			ImageRenderer.Render();

            if (diagnostics != null)
            {
                diagnostics.StopRenderTimer();
                diagnostics.ExecuteRender();
            }
		}
	}
}
