using Sce.PlayStation.Core;

namespace RushLib
{
    //This is the base class for all objects that belong to the game proper
    //This uses the update/render paradigm. UpdateX and Render must be overridden
    //So must LoadContent. Refer to example/case study code for implementation.

    public abstract class RsIObject
    {
        private bool usesCamera;
        public bool Alive { get; set; }
        public bool Visible { get; set; }
        public bool UsesCamera {
            get {
                return usesCamera;
            }
            set {
                usesCamera = value;
                // The hook fires from the base constructor, so overrides run before the derived
                // constructor's body.
                OnUsesCameraChange(value);
            }
        }

        private bool hasInitialized = false;

        //Constructor
        public RsIObject()
        {
            // Goes through the property so the change hook runs once for the default.
            UsesCamera = true;
        }

        public virtual void OnUsesCameraChange(bool usesCamera)
        {
        }

        //This method should be overridden and update everything theobject is doing. The entire game logic in a sense
        protected virtual void Update(int milliseconds)
        {
            // Only reached if a subclass calls Update directly; the runner methods already
            // initialise.
            if (!hasInitialized)
            {
                Init();
            }
        }

        //This method ued for rendering its respective objec
        protected virtual void Render()
        {
        }

        //This method should be overridden to load all the data needed for an object
        //It should always call the base method to make sure initial values are set
        protected virtual void Init()
        {
            Alive = true;
            Visible = true;
            // Overrides that skip the base call leave this false, so Init runs again each frame.
            hasInitialized = true;
        }

        //This is the "Runner" method. This ensures itself and its childred get this executed, it shouldn't be overridden,
        //because if you do, you have to ensure you can your children yourself
        public void ExecuteUpdate(int milliseconds)
        {
            if (!hasInitialized)
            {
                Init();
                // Set here too so it holds even when an override of Init skips the base call.
                hasInitialized = true;
            }

            if (Alive)
            {
                Update(milliseconds);
                // The post step runs right after this object's update, not after all objects.
                UpdatePostStep();
            }
        }

        //This method is run after all the other objects have been called in their update methods.
        //This allows for a system of interactions to be resolved after all updates are finished
        protected virtual void UpdatePostStep()
        {
        }

        // this is run after ALL objects have been updated.
        protected virtual void PostUpdate()
        {
        }

        // this one runs the post updates...
        public void ExecutePostUpdate()
        {
            if (!hasInitialized)
            {
                // Objects that have never been updated or rendered skip post updates.
                return;
            }

            PostUpdate();
        }

        //This is the "Runner" method. This ensures itself and its childred get this executed, it shouldn't be overridden,
        //because if you do, you have to ensure you can your children yourself
        public void ExecuteRender()
        {
            if (!hasInitialized)
            {
                Init();
                hasInitialized = true;
            }
            // Alive is not checked, so dead objects still render while Visible.
            if (Visible)
            {
                Render();
            }
        }
    }
}
