/*
 * Plays frames from one texture by copying the active frame's normalized rectangle into the owning
 * RsImage's UV. AddFrame divides pixel rectangles by the owner's texture size, so the owner given
 * to the constructor must exist before frames are added. Update steps through frames on a
 * millisecond countdown, and a frame with no positive duration is held as a still.
 */
using System.Collections.Generic;

namespace RushLib
{
	public class RsAnimation
	{
		private RsFrame currentFrame;
		private List<RsFrame> frames = new List<RsFrame>();
		private int currentFrameIndex = 0;
		private RsImage parent;
		/// <summary>
		/// Milliseconds left on the current frame; it starts at zero, so the first Update on a
		/// timed frame advances at once.
		/// </summary>
		private int timer;
		
		
		public bool Loop {get; set;} // flag that tell us if the animation restarts after it reached the end
				
		public void SetParent(RsImage image)
		{
			parent = image;
			parent.UV.TopX = currentFrame.UV.TopX;
			parent.UV.TopY = currentFrame.UV.TopY;
			parent.UV.BottomX = currentFrame.UV.BottomX;
			parent.UV.BottomY = currentFrame.UV.BottomY;
		}

		public RsAnimation (RsImage owner)
		{
			parent = owner;
            Loop = true;
		}
        public RsAnimation(RsSprite owner)
        {
            parent = owner.Image;
            Loop = true;
        }

		public void AddFrame(int x, int y, int width, int height, int duration=0)
		{
			RsFrame frame = default(RsFrame);
			// Example: x 32 and width 32 on a 128-wide texture give TopX 0.25 and BottomX 0.5.
			frame.UV.TopX = ((float)x/(float)parent.TextureWidth);
			frame.UV.TopY = ((float)y/(float)parent.TextureHeight);
			frame.UV.BottomX = (((float)x+(float)width)/(float)parent.TextureWidth);
			frame.UV.BottomY = (((float)y+(float)height)/(float)parent.TextureHeight);
			frame.Duration = duration;
			frames.Add(frame);

			if(frames.Count == 1) 
            {
                currentFrame = frames[0];
            }
			
			// Pushes currentFrame, which after the first call stays the first frame, not the one
			// just added.
			if(duration <= 0)
            {
				parent.UV.TopX = currentFrame.UV.TopX;
				parent.UV.TopY = currentFrame.UV.TopY;
				parent.UV.BottomX = currentFrame.UV.BottomX;
				parent.UV.BottomY = currentFrame.UV.BottomY;
			}
		}

		// Update the animation cycle
		public virtual void Update(int milliseconds)
		{
			if(currentFrame.Duration > 0)
			{
				timer -= milliseconds;
				
				if(timer <= 0)
		        {
					if(frames.Count > 0)
					{
						currentFrameIndex ++;
						// With three frames and the index reaching 3, Loop sends it to 0;
						// otherwise it stays at 2 and keeps re-showing the last frame.
						if(currentFrameIndex >= frames.Count)
						{
							if(Loop)
							{
								currentFrameIndex = 0;
							} else {
								currentFrameIndex = frames.Count-1;
							}
						}
						
						currentFrame = frames[currentFrameIndex];
						timer = currentFrame.Duration;
						
						
						parent.UV.TopX = currentFrame.UV.TopX;
						parent.UV.TopY = currentFrame.UV.TopY;
						parent.UV.BottomX = currentFrame.UV.BottomX;
						parent.UV.BottomY = currentFrame.UV.BottomY;
		        	}
				}
			}else
			{
				// just render the animation as a still frame
				currentFrame = frames[currentFrameIndex];
				parent.UV.TopX = currentFrame.UV.TopX;
				parent.UV.TopY = currentFrame.UV.TopY;
				parent.UV.BottomX = currentFrame.UV.BottomX;
				parent.UV.BottomY = currentFrame.UV.BottomY;
			}
		}
	}
}
