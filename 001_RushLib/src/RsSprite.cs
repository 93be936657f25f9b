using Sce.PlayStation.Core;

namespace RushLib
{
    /// <summary>
    /// RSSprite.cs
    /// This class is the base for all sprites that use the sprite renderer.
    /// ex/ this would not be used for text sprites
    /// This is also a simpler class, allowing you to trim down the usage amount even more if free
    /// code space is needed
    /// </summary>

    public class RsSprite : RsEntity
    {
        //Had to make the image public. Otherwise I'd have wrappers for image stuff which got annoying
        public RsImage Image { get; set; }

		public RsSprite(string tex) : base(0,0)
        {
            Image = new RsImage(tex, 0, 0);

            // The base constructor ran with 0,0, so Collidable stays false even though a size is
            // set here.
            CollisionWidth = Image.TextureWidth;
            CollisionHeight = Image.TextureHeight;

            Width = Image.TextureWidth;
            Height = Image.TextureHeight;
        }

        public RsSprite(int width, int height, string tex = null) : base(width, height)
        {
            if (tex != null)
            {
                Image = new RsImage(tex, 0, 0);
            }

            // Image stays null when tex is null, so animation, Flip and UsesCamera members will
            // throw then.
            CollisionWidth = width;
            CollisionHeight = height;

            Width = width;
            Height = height;
        }

        public void AddAnimation(string name, RsAnimation anim)
        {
            Image.AddAnimation(name, anim);
        }

        public void PlayAnimation(string name)
        {
            Image.PlayAnimation(name, false);
			OnAnimationChange(name);
        }

        protected virtual void OnAnimationChange(string name)
        {

        }

        public bool Flip {
            get {
                return Image.Flip;
            }
            set {
                Image.Flip = value;
            }
        }
        /// <summary>
        /// Hides the base UsesCamera, so writes through an RsIObject reference do not reach the
        /// image.
        /// </summary>
        public bool UsesCamera {
            get {
                return Image.UsesCamera;
            }
            set {
                Image.UsesCamera = value;
            }
        }

        protected override void Init()
        {
            base.Init();
        }

        protected override void Update(int milliseconds)
        {
            base.Update(milliseconds);

            if (Image != null)
            {
                    Image.ExecuteUpdate(milliseconds);
                    // Runs after the base update so the image gets this update's tweened position
                    // and scale.
                    Image.SetTransformData(X, Y, Width, Height, ZDepth, ScaleX, ScaleY, Rotation);
            }
        }

        protected override void Render()
        {
            // Visible is also checked by ExecuteRender before this is called.
            if (Visible && Image != null)
            {
                    Image.ExecuteRender();
            }
        }
    }
}
