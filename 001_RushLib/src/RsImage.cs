using System.Collections.Generic;
using System.Linq;
using Sce.PlayStation.Core.Graphics;

namespace RushLib
{
    /// <summary>
    /// RsImage is the base unit of renderable 2D graphics within RushLib. An RsImage is an image that is drawn to a quad on
    /// the screen. You can specify every property of this quad, or use some of the provided constructors to make generating
    /// quads faster. RsImage does not render itself, an instance of the RsImageRenderer class does this for all images in the scene.
    /// </summary>
    public class RsImage : RsIObject
    {
        private RsQuad quadData;
        private RsAnimation currentAnim;
        public string TextureName;

        public RsUVSet UV;
        public RsColor Color;
        public float X, Y;
        public int Width, Height;

        /// <summary>
        /// RsImageRenderer.AddImage clamps this to at least 1 for camera images and at most 1 for
        /// overlay images, and writes the clamped value back here.
        /// </summary>
        public float ZDepth;
        private float scaleX, scaleY;
        private float rotation;

        private string currentAnimName;
        /// <summary>
        /// Rebuilt from the transform fields in the constructor and on every Update. The renderer
        /// reads its four corners.
        /// </summary>
        public RsQuad QuadData { get { return quadData; } }
        private Dictionary<string, RsAnimation> anims = new Dictionary<string, RsAnimation>();

        private bool flip;
        public bool Flip { get { return flip; } set { flip = value; } }

        private int textureWidth;
        public int TextureWidth { get { return textureWidth; } private set { textureWidth = value; } }
        private int textureHeight;
        public int TextureHeight { get { return textureHeight; } private set { textureHeight = value; } }

        /// <summary>
        /// Construct an RsImage from a texture and optional width and height arguments.
        /// </summary>
        /// <param name="tex">The texture that this image will draw. You may leave this null if you intend to generate a texture during runtime</param>
        /// <param name="width">The X-dimension that the image should be drawn at. If this is left at zero, the image will use its texture's width</param>
        /// <param name="height">The Y-dimension that the image should be drawn at. If this is left at zero, the image will use its texture's height</param>
        public RsImage(string tex = null, int width = 0, int height = 0)
        {

            if (tex != null)
            {
                Texture2D image = RsEngine.Get().TextureManager.LoadTexture(tex);
                TextureName = tex;
                TextureWidth = image.Width;
                if (width == 0)
                    width = TextureWidth;
                TextureHeight = image.Height;
                if (height == 0)
                    height = TextureHeight;

            }
            Width = width;
            Height = height;
            // Defaults: UVs span the whole texture (0 to 1), the colour is opaque white, scale is
            // 1 and depth is 5.
            UV.TopX = 0.0f;
            UV.TopY = 0.0f;
            UV.BottomX = 1.0f;
            UV.BottomY = 1.0f;

            Color.R = 1.0f;
            Color.G = 1.0f;
            Color.B = 1.0f;
            Color.A = 1.0f;

            scaleX = 1.0f;
            scaleY = 1.0f;
            ZDepth = 5;

            // Every image starts with a one-frame animation, so currentAnim is never null and
            // Update can call it unconditionally.
            currentAnim = new RsAnimation(this);
            currentAnim.AddFrame(0, 0, TextureWidth, TextureHeight, 0);

            // Builds the quad now so it holds corners before the first Update.
            quadData.SetVertices(X, Y, Width, Height, ZDepth, scaleX, scaleY, rotation, Flip);

        }

        public void AddAnimation(string name, RsAnimation anim)
        {

            // Dictionary.Add throws ArgumentException if the name is already registered.
            anims.Add(name, anim);

        }

        public void PlayAnimation(string name, bool restart = false)
        {

            // Unknown names are ignored and the current animation keeps playing.
            if (anims.ContainsKey(name))
            {
                currentAnim = anims[name];
            }

        }

        /// <summary>
        /// Only stores the values. The quad is rebuilt from them on the next Update.
        /// </summary>
        public void SetTransformData(float x, float y, int width, int height, float zDepth = 1, float scaleX = 1, float scaleY = 1, float rotation = 0)
        {

            X = x;
            Y = y;
            Width = width;
            Height = height;
            this.ZDepth = zDepth;
            this.scaleX = scaleX;
            this.scaleY = scaleY;
            this.rotation = rotation;

        }

        protected override void Update(int milliseconds)
        {

            base.Update(milliseconds);
            currentAnim.Update(milliseconds);
            // The quad is rebuilt on every update, so changes to position, size, depth, scale,
            // rotation or Flip show up on the next draw.
            quadData.SetVertices(X, Y, Width, Height, ZDepth, scaleX, scaleY, rotation, Flip);

        }

        /// <summary>
        /// Sealed and empty, so derived images cannot add a post-update step.
        /// </summary>
        protected sealed override void UpdatePostStep()
        {
        }

        /// <summary>
        /// Does not draw. It queues the image with the renderer, which draws all queued images
        /// together. Invisible images are not queued for this frame.
        /// </summary>
        protected override void Render()
        {

            if (Visible)
                RsEngine.Get().ImageRenderer.AddImage(this);

        }

    }
}
