/*
 * Takes a snapshot of controller 0's buttons and of the first active touch each time PollInput
 * runs, and exposes per-button flags read from that snapshot. Every flag property tests one button
 * bit in one of three masks: Pressed reads ButtonsDown, Released reads ButtonsUp, and Down reads
 * the held Buttons mask. Nothing changes between polls, so PollInput has to run once per frame
 * before the flags are read, and repeated reads within one frame agree.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;

namespace RushLib
{
	public class RsInput
	{
		/// <summary>
		/// Returned as Touch when no finger is down; its status None lets callers test Status
		/// without checking a count.
		/// </summary>
		readonly TouchData nullTouch;
		
		public GamePadData Gamepad { get; private set; }
		public TouchData Touch { get; private set; }

		public RsInput ()
		{
			// Built once and reused by every poll that finds no touch.
			nullTouch = new TouchData();
			nullTouch.Status = Sce.PlayStation.Core.Input.TouchStatus.None;
		}
		
		public void PollInput()
		{
			Gamepad = GamePad.GetData(0);
			// Only the first touch in the list is kept; further fingers are ignored.
			var touches = Sce.PlayStation.Core.Input.Touch.GetData(0);
			if(touches.Count > 0)
			{
				Touch = touches[0];
			}else
			{
				Touch = nullTouch;
			}
		}
		
		
		// Gamepad Requests
		// ****************
		
		// Cross
		public bool CrossPressed 
		{
			 // ButtonsDown marks buttons the platform reports as newly pressed in this snapshot.
			 get { if((Gamepad.ButtonsDown & GamePadButtons.Cross) != 0) { return true; } return false; }
		}
		public bool CrossReleased 
		{
			 // ButtonsUp marks buttons reported as newly released in this snapshot.
			 get { if((Gamepad.ButtonsUp & GamePadButtons.Cross) != 0) { return true; } return false; }
		}
		public bool CrossDown
		{
			 // Buttons is the held mask, so this is true on every poll while Cross stays down.
			 get { if((Gamepad.Buttons & GamePadButtons.Cross) != 0) { return true; } return false; }
		}
		
		
		// Square
		public bool SquarePressed 
		{
			 get { if((Gamepad.ButtonsDown & GamePadButtons.Square) != 0) { return true; } return false; }
		}
		public bool SquareReleased 
		{
			 get { if((Gamepad.ButtonsUp & GamePadButtons.Square) != 0) { return true; } return false; }
		}
		public bool SquareDown
		{
			 get { if((Gamepad.Buttons & GamePadButtons.Square) != 0) { return true; } return false; }
		}
		
		
		// Triangle
		public bool TrianglePressed 
		{
			 get { if((Gamepad.ButtonsDown & GamePadButtons.Triangle) != 0) { return true; } return false; }
		}
		public bool TriangleReleased 
		{
			 get { if((Gamepad.ButtonsUp & GamePadButtons.Triangle) != 0) { return true; } return false; }
		}
		public bool TriangleDown
		{
			 get { if((Gamepad.Buttons & GamePadButtons.Triangle) != 0) { return true; } return false; }
		}
		
		
		// Circle
		public bool CirclePressed 
		{
			 get { if((Gamepad.ButtonsDown & GamePadButtons.Circle) != 0) { return true; } return false; }
		}
		public bool CircleReleased 
		{
			 get { if((Gamepad.ButtonsUp & GamePadButtons.Circle) != 0) { return true; } return false; }
		}
		public bool CircleDown
		{
			 get { if((Gamepad.Buttons & GamePadButtons.Circle) != 0) { return true; } return false; }
		}
		
		
		// L
		public bool LPressed 
		{
			 // The shoulder buttons use the L and R bits in the same three masks.
			 get { if((Gamepad.ButtonsDown & GamePadButtons.L) != 0) { return true; } return false; }
		}
		public bool LReleased 
		{
			 get { if((Gamepad.ButtonsUp & GamePadButtons.L) != 0) { return true; } return false; }
		}
		public bool LDown
		{
			 get { if((Gamepad.Buttons & GamePadButtons.L) != 0) { return true; } return false; }
		}
		
		
		// R
		public bool RPressed 
		{
			 get { if((Gamepad.ButtonsDown & GamePadButtons.R) != 0) { return true; } return false; }
		}
		public bool RReleased 
		{
			 get { if((Gamepad.ButtonsUp & GamePadButtons.R) != 0) { return true; } return false; }
		}
		public bool RDown
		{
			 get { if((Gamepad.Buttons & GamePadButtons.R) != 0) { return true; } return false; }
		}
		
		
		// Start
		public bool StartPressed 
		{
			 get { if((Gamepad.ButtonsDown & GamePadButtons.Start) != 0) { return true; } return false; }
		}
		public bool StartReleased 
		{
			 get { if((Gamepad.ButtonsUp & GamePadButtons.Start) != 0) { return true; } return false; }
		}
		public bool StartDown
		{
			 get { if((Gamepad.Buttons & GamePadButtons.Start) != 0) { return true; } return false; }
		}

		
		// DPad Up
		public bool DPadUpPressed 
		{
			 // D-pad flags map to the Up, Down, Left and Right bits of the same masks.
			 get { if((Gamepad.ButtonsDown & GamePadButtons.Up) != 0) { return true; } return false; }
		}
		public bool DPadUpReleased 
		{
			 get { if((Gamepad.ButtonsUp & GamePadButtons.Up) != 0) { return true; } return false; }
		}
		public bool DPadUpDown
		{
			 get { if((Gamepad.Buttons & GamePadButtons.Up) != 0) { return true; } return false; }
		}
		
		
		// Dpad Down
		public bool DPadDownPressed 
		{
			 get { if((Gamepad.ButtonsDown & GamePadButtons.Down) != 0) { return true; } return false; }
		}
		public bool DPadDownReleased 
		{
			 get { if((Gamepad.ButtonsUp & GamePadButtons.Down) != 0) { return true; } return false; }
		}
		/// <summary>
		/// Held mask for the Down direction; the name joins the direction and the state.
		/// </summary>
		public bool DPadDownDown
		{
			 get { if((Gamepad.Buttons & GamePadButtons.Down) != 0) { return true; } return false; }
		}
		
		// DPad Left
		public bool DPadLeftPressed 
		{
			 get { if((Gamepad.ButtonsDown & GamePadButtons.Left) != 0) { return true; } return false; }
		}
		public bool DPadLeftReleased 
		{
			 get { if((Gamepad.ButtonsUp & GamePadButtons.Left) != 0) { return true; } return false; }
		}
		public bool DPadLeftDown
		{
			 get { if((Gamepad.Buttons & GamePadButtons.Left) != 0) { return true; } return false; }
		}
		
		// DPad Right
		public bool DPadRightPressed 
		{
			 get { if((Gamepad.ButtonsDown & GamePadButtons.Right) != 0) { return true; } return false; }
		}
		public bool DPadRightReleased 
		{
			 get { if((Gamepad.ButtonsUp & GamePadButtons.Right) != 0) { return true; } return false; }
		}
		/// <summary>
		/// Each direction is tested on its own, so opposite directions are not checked against each
		/// other.
		/// </summary>
		public bool DPadRightDown
		{
			 get { if((Gamepad.Buttons & GamePadButtons.Right) != 0) { return true; } return false; }
		}
		
		
	}
}
