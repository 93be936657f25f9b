/*
 * Shows a vertical list of text options on a background panel and lets the player move a wrapping
 * highlight and pick one. AddItem keeps each label and its callback at the same index in two
 * lists. Each Update lays the labels out again against the panel, then reads pad input to move or
 * confirm; confirming runs the callback at the current index. Render draws the panel, then the
 * labels.
 */
using System;
using System.Collections.Generic;

namespace RushLib
{
	public class RsListMenu : RsAbstractGUIElement
	{
		public float	VerticalPadding		{ get; set; }
		public float	XOffset				{ get; set; }
		public float	ItemSpacing			{ get; set; }
		public RsPanel	BackgroundPanel		{ get; set; }

		public string	MenuMoveSoundPath	{ get; set; }
		public string	MenuSelectSoundPath { get; set; }

		private List<RsString>				optionStrings	= new List<RsString>();
		private List<RsListMenuCallback>	optionCallbacks = new List<RsListMenuCallback>();
		private int							currentPosition = 0;

		private RsColor						textIdleColor		= new RsColor(1,0,1,1);
		private RsColor						textSelectedColor	= new RsColor(1,1,1,1);

		public RsListMenu(string backgroundPanelTexture, int subRectX = 0, int subRectY = 0, int subRectWidth = 0, int subRectHeight = 0)
		{
			VerticalPadding = 30;
			ItemSpacing		= 35;
			BackgroundPanel = new RsPanel(backgroundPanelTexture);
			BackgroundPanel.ZDepth = 5;
			// A subrectangle is applied only when both its width and height are nonzero, and Width
			// and Height are copied after it, so the menu takes the cropped size.
			if (subRectWidth != 0 && subRectHeight != 0)
			{
				BackgroundPanel.SetSubrectangle(subRectX, subRectY, subRectWidth, subRectHeight);
			}
			Width  = BackgroundPanel.Width;
			Height = BackgroundPanel.Height;
			
		}

		public void SetTextIdleColor(RsColor color)
		{
			textIdleColor = color;
		}

		public void SetTextSelectedColor(RsColor color)
		{
			textSelectedColor = color;
		}

		public void AddItem(string text, RsListMenuCallback callback)
		{
			RsString newString	   = new RsString(text);
			
			// Touching a label starts a scale toward 1.2; the completion action passed with it
			// resets the scale to 1 and runs the same callback that pad selection uses.
			newString.SetOnTouchCallback(
				() =>
				{
					newString.SetScaleTarget(
						new RsVector2(1.2f, 1.2f),
						0.01f,
						() =>
						{
							newString.ScaleX = 1.0f;
							newString.ScaleY = 1.0f;
							callback();
						});
				});

			optionStrings.Add(newString);
			optionCallbacks.Add(callback);
		}

		protected override void OnZDepthChange(float z)
		{
			base.OnZDepthChange (z);
			BackgroundPanel.ZDepth = z;

			foreach(RsString optionString in optionStrings)
			{
				optionString.ZDepth = z - 0.01f;
			}
		}

		protected override void OnScaleChange(float x, float y)
		{
			base.OnScaleChange (x, y);

			BackgroundPanel.ScaleX = x;
			BackgroundPanel.ScaleY = y;
		}

		protected override void Update(int milliseconds)
		{
			base.Update(milliseconds);

			AlignOptionStrings();

			BackgroundPanel.ExecuteUpdate(milliseconds);

			RsInput input = RsEngine.Get().Input;

			// Up from item 0 wraps to the last item, and down from the last item wraps back to 0;
			// moving and selecting expect at least one item.
			if (input.DPadUpReleased)
			{
				currentPosition--;
				if (currentPosition < 0)
					currentPosition = optionStrings.Count - 1;

				if (MenuMoveSoundPath != null)
					RsEngine.Get().Sound.SFX.PlaySound(MenuMoveSoundPath);
			}

			if (input.DPadDownReleased || input.LReleased)
			{
				currentPosition++;
				if (currentPosition >= optionStrings.Count)
					currentPosition = 0;

				if (MenuMoveSoundPath != null)
					RsEngine.Get().Sound.SFX.PlaySound(MenuMoveSoundPath);
			}

			if (input.CrossReleased || 
			    input.StartReleased || 
			    input.RReleased)
			{
				optionCallbacks[currentPosition]();

				if (MenuSelectSoundPath != null)
					RsEngine.Get().Sound.SFX.PlaySound(MenuSelectSoundPath);
			}
		}

		protected override void OnPositionChange(float x, float y)
		{
			base.OnPositionChange (x, y);

			BackgroundPanel.X = x;
			BackgroundPanel.Y = y;

			AlignOptionStrings();
		}

		private void AlignOptionStrings()
		{
			int count = 0;

			foreach(RsString optionString in optionStrings)
			{
				// Centres each label on the panel, then shifts it by XOffset: panel X 100, panel
				// width 200 and a label 60 wide give 100 + 100 - 30 = 170. Rows step down by
				// ItemSpacing after VerticalPadding, so with the default values row 2 sits at
				// panel Y + 30 + 70.
				optionString.X = BackgroundPanel.X + BackgroundPanel.Width/2 - optionString.StringWidth / 2f + XOffset;
				optionString.Y = BackgroundPanel.Y + VerticalPadding + (count * ItemSpacing);

				// Scale and color are set again on every pass, so only the item at currentPosition
				// shows at 1.5 scale in the selected color.
				if (count == currentPosition)
				{
					optionString.ScaleX   = 1.5f;
					optionString.ScaleY   = 1.5f;
					optionString.TextColor = textSelectedColor;
				}
				else
				{
					optionString.ScaleX = 1;
					optionString.ScaleY = 1;
					optionString.TextColor  = textIdleColor;
				}

				optionString.ExecuteUpdate(1);
				count++;
			}
		}

		protected override void Render()
		{
			base.Render ();

			BackgroundPanel.ExecuteRender();

			foreach(RsString optionString in optionStrings)
			{
				optionString.ExecuteRender();
			}
		}
	}
}
