using System;

namespace RushLib
{
	/// <summary>
	/// Camera position, zoom, target following and a decaying random shake.
	/// </summary>
	public class RsCamera : RsIObject
	{
		private float shakeVal;					// Current shake intensity
		private float shakeDeterioration;		// Shake intensity deterioration. This will basicly how fast the camera shake will "loose" intensity.
		private int shakeTime;					// time how long the camera should shake

		/// <summary>
		/// Linear following stops once the camera is within this distance of the target, so it does
		/// not jitter around it.
		/// </summary>
		public float FollowThresholdTargetAquisitionThreshold = 2.0f;
		
		public float X { get; set; }			// Camera Center X
		public float Y { get; set; }			// Camera Center Y
		public float Zoom { get; set; }			// Camera zoom factor
		
		public RsSprite FollowTarget { get; set; }		// Target the camera should follow if following is enabled
		public RsCameraFollowType FollowType { get; set; }	// Type of following (lerp, linear....)
		public RsBounds FollowBounds { get; set; }			// Bounds for the camera when using the Auto follow mode
		public bool UseFollowBounds { get; set; }			// Flag if the follow bounds should be used during the following.
		
		public float LinearFollowVelocity { get; set; }		// The velocity the camera moves when linear following is enablbed
		
		public float ShakeRotX { get; private set; }		// The current rotational X of the camera. This angle has to be applied to the shader
		public float ShakeRotY { get; private set; }		// The current rotational Y of the camera. This angle has to be applied to the shader
		
		public bool IsShaking { get; private set; }			// Returns true if the camera is shaking
		
		public RsCamera ()
		{
			X = 0;
			Y = 0;
			Zoom = 1;
			FollowType = RsCameraFollowType.ABSOLUTE;
			UseFollowBounds = false;
			FollowBounds = new RsBounds(0, 10000, 0, 10000);
			LinearFollowVelocity = 1.0f;
		}

        /**
         * Shakes the camera
         * Time: Time in ms how long the shake will last
         * intensity: Max shake displacement
         */ 
		public void Shake(int time, float intensity=50)
		{
			shakeVal = intensity;
			// Intensity drops by the same amount each update: time 500 and intensity 50 give 50/50
			// = 1 per update. Time below 10 divides by zero in integer math.
			shakeDeterioration = intensity / (time/10);
			shakeTime = time;

			IsShaking = true;
		}

		protected override void Update (int milliseconds)
		{
			base.Update (milliseconds);

			if(FollowTarget != null)
			{
				HandleFollow();
			}

			if(IsShaking)
			{
				// The shake ends on the update where time runs out, and that update puts the camera
				// back at rest.
				shakeTime -= milliseconds;
				if(shakeTime <= 0)
				{
					IsShaking = false;
					shakeVal = 0;
				}
				
				ShakeRotX = shakeVal;
				ShakeRotY = shakeVal;
				
				// Each axis flips sign at random with even odds, so the camera jumps between the
				// four diagonal offsets.
				if(RsMath.ProbabilityRoll(0.5f))
				{
					ShakeRotX = -ShakeRotX;
				}
				if(RsMath.ProbabilityRoll(0.5f))
				{
					ShakeRotY = -ShakeRotY;	
				}
				
				
				
				shakeVal -= shakeDeterioration;
			}
		}

		protected override sealed void UpdatePostStep ()
		{

		}
		
		private void HandleFollow()
		{

			// Only one follow type matches, so at most one of these branches moves the camera.
			if(FollowType == RsCameraFollowType.ABSOLUTE)
			{
				X = FollowTarget.X;
				Y = FollowTarget.Y;
			}

			if(FollowType == RsCameraFollowType.ABSOLUTE_X_ONLY)
			{
				X = FollowTarget.X;
			}
			
			if(FollowType == RsCameraFollowType.ABSOLUTE_Y_ONLY)
			{
				Y = FollowTarget.Y;	
			}

			RsVector2 dir;
			if(FollowType == RsCameraFollowType.LINEAR)
			{
				// Linear modes test the full 2D distance even when only one axis moves.
				if(RsMath.GetDistance(X,Y,FollowTarget.X, FollowTarget.Y) > FollowThresholdTargetAquisitionThreshold)
				{
					dir = RsMath.GetDirectionVector(X,Y,FollowTarget.X, FollowTarget.Y);	
					X += (dir.X * LinearFollowVelocity);
					Y += (dir.Y * LinearFollowVelocity);
				}
			}
			
			if(FollowType == RsCameraFollowType.LINEAR_X_ONLY)
			{
				if(RsMath.GetDistance(X,Y,FollowTarget.X, FollowTarget.Y) > FollowThresholdTargetAquisitionThreshold)
				{
					dir = RsMath.GetDirectionVector(X,Y,FollowTarget.X, FollowTarget.Y);	
					X += (dir.X * LinearFollowVelocity);
				}
			}

			if(FollowType == RsCameraFollowType.LINEAR_Y_ONLY)
			{
				if(RsMath.GetDistance(X,Y,FollowTarget.X, FollowTarget.Y) > FollowThresholdTargetAquisitionThreshold)
				{
					dir = RsMath.GetDirectionVector(X,Y,FollowTarget.X, FollowTarget.Y);	
					Y += (dir.Y * LinearFollowVelocity);
				}
			}
			
			
			
			// Clamping keeps the visible area inside the bounds: the half-view is half the screen
			// size divided by zoom, so a 960 screen at zoom 2 gives 240.
			if(UseFollowBounds)
			{
				// X
				if(X < FollowBounds.Left + RsEngine.Get().ScreenWidth * (1/Zoom)/2)
				{
					X = FollowBounds.Left + RsEngine.Get().ScreenWidth * (1/Zoom)/2;	
				}
				
				if(X > FollowBounds.Right - RsEngine.Get().ScreenWidth * (1/Zoom)/2)
				{
					X = FollowBounds.Right - RsEngine.Get().ScreenWidth * (1/Zoom)/2;	
				}
				
				// Y ! REVERSED!
				if(Y > FollowBounds.Bottom - RsEngine.Get().ScreenHeight * (1/Zoom)/2)
				{
					Y = FollowBounds.Bottom - RsEngine.Get().ScreenHeight * (1/Zoom)/2;	
				}
				
				if(Y < FollowBounds.Top + RsEngine.Get().ScreenHeight * (1/Zoom)/2)
				{
					Y = FollowBounds.Top + RsEngine.Get().ScreenHeight * (1/Zoom)/2;	
				}
			}
		}		
		
		public void Reset()
		{
			// Reset centers the camera on the screen, unlike the constructor, which starts it at
			// the origin.
			X = RsEngine.Get().ScreenWidth/2;
			Y = RsEngine.Get().ScreenHeight/2;
			Zoom = 1;
			FollowType = RsCameraFollowType.ABSOLUTE;
			UseFollowBounds = false;
			FollowBounds = new RsBounds(0, 10000, 0, 10000);
			LinearFollowVelocity = 1.0f;
			FollowTarget = null;
		}
	}
}
