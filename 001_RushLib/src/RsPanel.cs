/*
 * A GUI panel that draws one sprite, built from a texture name, an existing sprite or a generated
 * solid-color texture. Each update pushes the panel's position, size, depth, scale and rotation
 * into the sprite's image before updating the sprite, and rendering forwards to the sprite, so the
 * sprite follows the panel.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace RushLib
{
    public class RsPanel : RsAbstractGUIElement
    {

        RsSprite panelCenter;

        public RsPanel(string textureName)
        {

            panelCenter = new RsSprite(textureName);
            Width = panelCenter.Width;
            Height = panelCenter.Height;

        }

        public RsPanel(RsSprite sprite)
        {

            panelCenter = sprite;
            Width = sprite.Width;
            Height = sprite.Height;

        }

        public RsPanel(int width, int height, RsColor color, string texName)
        {

            // The color texture is generated under texName first, so the sprite constructed next
            // can load it by that name; the panel's size comes from the arguments.
            RsEngine.Get().TextureManager.GenerateColorTexture(color, texName);
            panelCenter = new RsSprite(texName);
            Width = width;
            Height = height;

        }
        
        public void SetSubrectangle(int subRectX, int subRectY, int subRectWidth, int subRectHeight)
        {

			// A single frame covering the subrectangle, registered as "panel" and played, shows
			// only that region, and the panel takes on the subrectangle's size.
			RsAnimation anim = new RsAnimation(panelCenter);
            anim.AddFrame(subRectX, subRectY, subRectWidth, subRectHeight, 0);
            Width = subRectWidth;
            Height = subRectHeight;
            panelCenter.AddAnimation("panel", anim);
            panelCenter.PlayAnimation("panel");

        }

        protected override void Init()
        {

            base.Init();
            panelCenter.UsesCamera = false;

        }

        protected override void Update(int milliseconds)
        {

            base.Update(milliseconds);
            panelCenter.Image.SetTransformData(X, Y, Width, Height, this.ZDepth, ScaleX, ScaleY, Rotation);
            panelCenter.ExecuteUpdate(milliseconds);

        }

        protected override void Render()
        {

            base.Render();
            panelCenter.ExecuteRender();

        }

    }
}
