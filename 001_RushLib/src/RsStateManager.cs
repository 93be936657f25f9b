using System.Collections.Generic;

namespace RushLib
{
	/// <summary>
	/// RSStateManager.cs
	/// This class is essential to the paradigm of the state manager. It should be overridden and put into
	/// init to be created. From this class you can push,pop, and change states. It calls all the necessary updates
	/// and render states as well on its various states it has inside. This greatly simplifies the code necessary to
	/// implement a state system. You can push and pop states if you are working with an overlay type system
	/// or you can entirely change states which would just be from a menu to the game state, or vice versa
	/// if you entirely remove the game state when switching to menu, or from gameplay to victory or game over.
	/// </summary>

	public class RsStateManager : RsIObject
    {
        private List<RsState> states = new List<RsState>();

		//Debugging variables to simulate loading
		private RsState LoaderState = null;
		private RsState UIState = null;

		public RsStateManager()
        {
		}

        public void PushState(RsState state)
        {
            states.Add(state);
        }

        public void ChangeState(RsState state)
        {
            // Popped states are removed only, not disposed.
            while (states.Count > 0)
            {
                PopState();
            }

			//Remove the texture used by the loader state since it is unique to that state
			RsEngine.Get().TextureManager.RemoveTexture ("/Application/gameart/mainmenu/background.png");

            PushState(state);
        }

        public void PopState()
        {
            if (states.Count > 0)
            {
                states.RemoveAt(states.Count - 1);
            }
        }

        protected override void Update(int milliseconds)
        {
            // Every stacked state updates, not just the top, so overlays do not pause the states
            // beneath them.
            for (int i = 0; i < states.Count; ++i)
            {
                states[i].ExecuteUpdate(milliseconds);
            }

			//Stuff for simulated loader screen
			if (LoaderState != null)
			{
				LoaderState.ExecuteUpdate(milliseconds);
			}

			if (UIState != null)
			{
				UIState.ExecuteUpdate(milliseconds);
			}
		}

		protected sealed override void UpdatePostStep()
		{

		}

		protected override void PostUpdate()
		{
			for (int i = 0; i < states.Count; ++i)
			{
				states[i].ExecutePostUpdate();
			}

			//Stuff for simulated loader screen
			if (LoaderState != null)
			{
				LoaderState.ExecutePostUpdate ();
			}

			if (UIState != null)
			{
				UIState.ExecutePostUpdate();
			}
		}

		protected override void Render()
		{
			for (int i = 0; i < states.Count; ++i)
			{
				// Drawn in stack order, so later pushed states appear over earlier ones.
				states[i].ExecuteRender();
			}

			//Stuff for simulated loader screen
			if (LoaderState != null)
			{
				LoaderState.ExecuteRender ();
			}

			if (UIState != null)
			{
				UIState.ExecuteRender();
			}
		}
    }
}
