/*
 * Provides a touchable screen element and a text label built on it. Each update, the element
 * converts the current touch to screen coordinates and fires its touch or release callback when
 * the point lies inside X, Y, Width and Height. The label draws one font-texture image per
 * character and sets Width and Height to the measured text, so hit tests use the size from the
 * last render.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

namespace RushLib
{
	public class RsAbstractGUIElement : RsEntity
	{
		float screenX;
		float screenY;

		public RsAbstractGUIElement () : base(0, 0)
		{
		}

		protected override void Init ()
		{
			base.Init ();
			// Opting out of the camera matches the screen-space touch point that Update compares
			// against.
			UsesCamera = false;
		}

		protected override void Update (int milliseconds)
		{
			base.Update (milliseconds);
			
			TouchData t = RsEngine.Get().Input.Touch;
			screenX = t.X;
			screenY = t.Y;
			RsMath.ConvertNormalizedCoordinatesToScreenCoordinates(ref screenX, ref screenY);
			
			// A release inside the box calls OnRelease and a touch reported Down inside it calls
			// OnTouch; both can't fire in one update because the status holds one value.
			if(t.Status == TouchStatus.Up)
			{
				if(RsMath.DoesPointIntersectRectangle(screenX, screenY, X, Y, Width, Height))
				{
					OnRelease();
				}
			}
			
			if(t.Status == TouchStatus.Down)
			{
				if(RsMath.DoesPointIntersectRectangle(screenX, screenY, X, Y, Width, Height))
				{
					OnTouch();
				}
			}
		}

		public void SetOnTouchCallback(RSGUIElementCallback cb)
		{
			onTouchCallback = cb;	
		}

		public void SetOnReleaseCallback(RSGUIElementCallback cb)
		{
			onReleaseCallback = cb;	
		}
		
		protected virtual void OnTouch()
		{
			if(onTouchCallback != null)
			{
				onTouchCallback();
			}
		}
		
		protected virtual void OnRelease()
		{
			if(onReleaseCallback != null)
			{
				onReleaseCallback();
			}
		}
		
		private RSGUIElementCallback onTouchCallback;
		private RSGUIElementCallback onReleaseCallback;
	}

	public class RsString : RsAbstractGUIElement
	{
		private string text;
		public RsColor TextColor;
		
		private float stringWidth;
		public float StringWidth {
			get {
				return stringWidth;
			}
			set {
				stringWidth = value;
			}
		}
		
		private float stringHeight;
		public float StringHeight {
			get {
				return stringHeight;
			}
			set {
				stringHeight = value;
			}
		}


		public RsString (string text)
		{
			TextColor.R = 1.0f;
			TextColor.G = 1.0f;
			TextColor.B = 1.0f;
			TextColor.A = 1.0f;
			this.text = text;
		}

		public void SetText(string text)
		{
			this.text = text;
		}


		protected override void Render ()
		{
			float offset = 0;
			StringWidth = 0;
			StringHeight = 0;
			char[] chars = text.ToCharArray();
			for(int i=0; i<chars.Length; i++)
			{
				char c = chars[i];
				RsCharacterInfo ci = RsEngine.Get().FontSystem.GetCharCoordinates(c);
				
				float u = ci.Width;
				float v = ci.Height;
				
				// A new image is made for each character on every render, aimed at the font
				// texture, and then given that glyph's UV rectangle.
				RsImage im = new RsImage(RsEngine.Get().FontSystem.FontName, 0, 0);
				im.X = X + offset;
				im.Y = Y;
				im.Width = (int)(ci.Width * ScaleX);
				im.Height = (int)(ci.Height * ScaleY);
				im.Color = TextColor;
				im.ZDepth = ZDepth;
				im.ExecuteUpdate(0);
				im.UsesCamera = UsesCamera;
				im.UV = ci.UVs;
				im.ExecuteRender();
				
				// Glyph advance and total width use ScaleX, and height uses ScaleY.
				offset += ci.Width * ScaleX;
				// Example: glyphs 8 and 10 wide at ScaleX 2 draw at X and X + 16, ending with
				// StringWidth and Width at 36.
				StringWidth += ci.Width * ScaleX;
				// Height follows the tallest scaled glyph; empty text leaves Width and Height
				// untouched while both measurements reset to zero.
				if(ci.Height * ScaleY > StringHeight)
				{
					StringHeight = ci.Height * ScaleY;
					Height = (int)StringHeight;
				}
				Width = (int)StringWidth;
			}
		}
	}
}
