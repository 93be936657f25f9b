using System.IO;
using System.Linq;
using RushLib;
using Xunit;

namespace NekoRush.Tests
{
	public class ScreenTests
	{
		private const string SCORE_FILE = "/Documents/score.nr";

		/// <summary>
		/// Runs what AppMain runs until the loading screen hands over to the splash screen, then
		/// skips the splash so its timer cannot change state later.
		/// </summary>
		private static void Load()
		{
			Game.Engine.State.ChangeState(new NekoState());
			Game.Engine.State.PopState();
			AppMain.Initialize();
			Game.RunUntil<Splash>(200);
			Game.Press("circle");
		}

		[Fact]
		public void LoadingCreatesTheSaveFileAndReadsTheHighScore()
		{
			File.Delete(SCORE_FILE);
			GlobalHooks.HighScore = 7;
			Load();
			Assert.Equal("0", File.ReadAllText(SCORE_FILE));
			Assert.Equal(0, GlobalHooks.HighScore);

			File.WriteAllText(SCORE_FILE, "42");
			Load();
			Assert.Equal(42, GlobalHooks.HighScore);

			File.WriteAllText(SCORE_FILE, "no score");
			Load();
			Assert.Equal(0, GlobalHooks.HighScore);
		}

		/// <summary>
		/// The splash ends on Circle, or after five seconds on a frame of the game loop, never
		/// between frames.
		/// </summary>
		[Fact]
		public void CircleSkipsTheSplashOrItEndsAfterFiveSeconds()
		{
			Game.Open(new Splash());
			Game.Press("circle");
			Assert.IsType<MainMenuState>(Game.Top());

			Game.Open(new Splash());
			System.Threading.Thread.Sleep(5500);
			Assert.IsType<Splash>(Game.Top());
			Game.RunUntil<MainMenuState>(60);
		}

		[Fact]
		public void MenuOpensTheHighlightedItem()
		{
			Game.Open(new MainMenuState());
			Game.Press("cross");
			Assert.IsType<ContinuousGameLevel>(Game.Top());

			Game.Open(new MainMenuState());
			Game.Press("down");
			Game.Press("cross");
			Assert.IsType<ImmortalityRoom>(Game.Top());

			Game.Open(new MainMenuState());
			Game.Press("down");
			Game.Press("down");
			Game.Press("cross");
			Assert.IsType<InstructionsScreen>(Game.Top());
		}

		[Fact]
		public void MenuWrapsAroundBothEnds()
		{
			Game.Open(new MainMenuState());
			Game.Press("up");
			Game.Press("cross");
			Assert.IsType<InstructionsScreen>(Game.Top());

			Game.Open(new MainMenuState());
			Game.Press("up");
			Game.Press("down");
			Game.Press("cross");
			Assert.IsType<ContinuousGameLevel>(Game.Top());
		}

		/// <summary>
		/// Once the menu has slid in, its items are centred in the panel, "High Score" on the
		/// second row (panel at y 304, rows 30 + 55 apart): a touch there opens it.
		/// </summary>
		[Fact]
		public void TouchOnAnItemOpensIt()
		{
			Game.Open(new MainMenuState());
			Game.Frames(120);
			Game.Press("touch 480 400");
			Game.RunUntil<ImmortalityRoom>(60);
		}

		[Fact]
		public void InstructionsGoBackOnCircle()
		{
			Game.Open(new InstructionsScreen());
			Game.Press("circle");
			Assert.IsType<MainMenuState>(Game.Top());
		}

		[Fact]
		public void HighScoreShowsTheBestScoreAndGoesBackOnCross()
		{
			GlobalHooks.HighScore = 37;
			ImmortalityRoom room = Game.Open(new ImmortalityRoom());
			Assert.Contains("Personal best highscore : 37", Game.Entities<RsString>(room).Select(Game.Text));

			Game.Press("cross");
			Assert.IsType<MainMenuState>(Game.Top());
		}
	}
}
