/*
 * Runs the end-of-run screen. Init first saves the player's treat count to the score file and to
 * GlobalHooks.HighScore when it beats the stored high score, then places the text, a Grumps
 * character and a back panel just off the right edge of the screen. Update has two phases. In the
 * first, the score panel slides in, waits for Cross or L, then slides off. In the second, the
 * panel is moved back to the right edge and slides in again with the restart and menu prompts,
 * which then accept input. PlayerReference must be set before Init runs, because Init reads it
 * straight away.
 */
using System.IO;
using RushLib;

namespace NekoRush
{
	public class EndLevelScreen : RsEntity
	{
		
		private bool Done{ get; set; }
		public Player PlayerReference{ get; set; }
		
		/// <summary>
		/// Distance in pixels per Update call, not per millisecond, so the speed depends on the
		/// frame rate. On a 960-pixel screen, str_GetReady starts at 1030 and needs 30 updates to
		/// reach x 300, since 1030 - 25 × 30 = 280.
		/// </summary>
		const int MOVE_SPEED = 25;
		
		Grumps grumps = new Grumps();
		
		RsString str_GetReady;
		RsString str_Exit2;
		RsString str_FinalScore;
		RsString str_HighScore;
		RsString str_Exit;
		
		RsSprite backPanel = new RsSprite("/Application/gameart/cats_menu_hud.png");
		
		/// <summary>
		/// Latches the first Cross or L press, so the exit slide keeps going on later updates
		/// without the button being held.
		/// </summary>
		bool getReadyCrossPressed1st = false;
		/// <summary>
		/// Set once str_GetReady reaches x 300; it stops the slide-in.
		/// </summary>
		bool getReadyArrived = false;
		/// <summary>
		/// Ends phase one and hands Update over to the prompt phase.
		/// </summary>
		bool getReadyHandled = false;
		
		/// <summary>
		/// Stops the prompts sliding once str_Exit reaches x 300; input is only read after that.
		/// </summary>
		bool goArrived = false;
		
		public EndLevelScreen():base(0, 0)
		{
		}
		
		protected override void Init ()
		{
			base.Init ();
			
			
			#region HIGHSCORE
			
			// The file is written only when this run beats the in-memory high score.
			if(PlayerReference.TreatCount > GlobalHooks.HighScore)
			{
				// Both branches leave the file holding only the new count as decimal text.
				if(!File.Exists( @"/Documents/score.nr"))
				{
					StreamWriter SW;
					SW=File.CreateText( @"/Documents/score.nr");
					SW.Write(PlayerReference.TreatCount.ToString());
					SW.Close();
				}
				else{
					
					File.Delete( @"/Documents/score.nr");
					StreamWriter SW;
					SW=File.CreateText( @"/Documents/score.nr");
					SW.Write(PlayerReference.TreatCount.ToString());
					SW.Close();
				}
				
				// Updated before str_HighScore is built further down, so the displayed high score
				// already includes this run.
				GlobalHooks.HighScore = PlayerReference.TreatCount;
			}
			
			#endregion
			
			str_GetReady = new RsString("WOWZERS");
			// Every element starts off-screen to the right at a fixed offset and moves by the same
			// step each update, so the offsets keep their layout while sliding.
			str_GetReady.X = RsEngine.Get().ScreenWidth + 70;
			str_GetReady.Y = 200;
			str_GetReady.TextColor = RsColor.FromByteValues(80, 90, 90, 255);
			str_GetReady.UsesCamera = false;
			
			grumps.X = RsEngine.Get().ScreenWidth + 230;
			grumps.Y = 150;
			grumps.UsesCamera = false;
			
			str_Exit2 = new RsString("Press Dash to return to Main Menu");
			str_Exit2.X = RsEngine.Get().ScreenWidth + 70;
			str_Exit2.Y = 270;
			str_Exit2.TextColor = RsColor.FromByteValues(80, 90, 90, 255);
			str_Exit2.UsesCamera = false;
			
			str_Exit = new RsString("Press Jump to restart");
			str_Exit.X = RsEngine.Get().ScreenWidth + 70;
			str_Exit.Y = 220;
			str_Exit.TextColor = RsColor.FromByteValues(80, 90, 90, 255);
			str_Exit.UsesCamera = false;
			
			PlayerReference.LockInput = true;
			str_FinalScore = new RsString("Final score is " + PlayerReference.TreatCount);
			str_FinalScore.X = RsEngine.Get().ScreenWidth + 70;
			str_FinalScore.Y = 270;
			str_FinalScore.TextColor = RsColor.FromByteValues(80, 90, 90, 255);
			str_FinalScore.UsesCamera = false;
			
			str_HighScore = new RsString("All Time Highscore is " + GlobalHooks.HighScore);
			str_HighScore.X = RsEngine.Get().ScreenWidth + 70;
			str_HighScore.Y = 300;
			str_HighScore.TextColor = RsColor.FromByteValues(80, 90, 90, 255);
			str_HighScore.UsesCamera = false;
			
			RsAnimation back = new RsAnimation(backPanel);
			// One frame taken from the shared menu sheet. The panel's Width and Height are then
			// set to 420×231, although the frame is 291×190.
			back.AddFrame(206, 496, 291, 190, 0);
			backPanel.Width = 420;
			backPanel.Height = 231;
			backPanel.AddAnimation("back", back);
			backPanel.PlayAnimation("back");
			backPanel.X = RsEngine.Get().ScreenWidth;
			backPanel.Y = 110;
			backPanel.ZDepth = 50;
			backPanel.UsesCamera = false;
			
		}

		protected override void Update (int milliseconds)
		{
			base.Update (milliseconds);
			
			if(!Done)
			{
				if(!getReadyHandled)
				{
					if(!getReadyArrived)
					{
						// Slide-in: all phase-one elements move together until arrival.
						backPanel.X -= MOVE_SPEED;
						str_GetReady.X -= MOVE_SPEED;
						str_FinalScore.X -= MOVE_SPEED;
						str_HighScore.X -= MOVE_SPEED;
						grumps.X -= MOVE_SPEED;
					}
					
					// This check runs on every phase-one update, so after arrival PlayFishy is
					// called again each update until the phase ends.
					if(str_GetReady.X <= 300)
					{
						getReadyArrived = true;
						grumps.PlayFishy();
					}
					
					
					if(getReadyArrived)
					{
						if(RsEngine.Get().Input.CrossPressed || RsEngine.Get().Input.LPressed || getReadyCrossPressed1st)
						{
							getReadyCrossPressed1st = true;
							str_GetReady.X -= MOVE_SPEED;
							backPanel.X -= MOVE_SPEED;
							str_FinalScore.X -= MOVE_SPEED;
							str_HighScore.X -= MOVE_SPEED;
							grumps.X -= MOVE_SPEED;
							
							// The panel is fully off the left edge once X ≤ -Width (-420 here). It
							// is moved back to the right edge so phase two can reuse it.
							if(backPanel.X <= -backPanel.Width)
							{
								backPanel.X = RsEngine.Get().ScreenWidth;
								getReadyHandled = true;
							}
						}
					}
					
				}
				
				// This is not an else branch, so phase two starts in the same update in which
				// phase one ends.
				if(getReadyHandled)
				{
					if(!goArrived)
					{
						backPanel.X -= MOVE_SPEED;
						str_Exit.X -= MOVE_SPEED;
						str_Exit2.X -= MOVE_SPEED;
					}
					
					if(str_Exit.X <= 300)
					{
						goArrived = true;
						
						// Circle or a released R goes to the main menu; Cross or a released L
						// restarts the level below.
						if(RsEngine.Get().Input.CirclePressed || RsEngine.Get().Input.RReleased)
						{
							RsEngine.Get().State.ChangeState(new MainMenuState());
						}
						
						if(RsEngine.Get().Input.CrossPressed || RsEngine.Get().Input.LReleased)
						{
							RsEngine.Get().State.ChangeState(new ContinuousGameLevel());
						}
					}
					
					
				}
			}
			
			// Runs in every phase, so the panel and Grumps keep their animations going.
			backPanel.ExecuteUpdate(milliseconds);
			grumps.ExecuteUpdate(milliseconds);
			
			
		}
		
		protected override void Render ()
		{
			base.Render ();
			
			if(Done) return;
			
			str_Exit2.ExecuteRender();
			str_Exit.ExecuteRender();
			str_FinalScore.ExecuteRender();
			str_HighScore.ExecuteRender();
			backPanel.ExecuteRender();
			grumps.ExecuteRender();
			
			
		}
		
		
	}
}
