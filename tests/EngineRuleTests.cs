using System;
using System.Collections.Generic;
using System.IO;
using RushLib;
using Xunit;

namespace NekoRush.Tests
{
	public class EngineRuleTests
	{
		private const string HUD_TEXTURE = "/Application/gameart/cats_menu_hud.png";

		/// <summary>
		/// The collision box matches the 10 x 10 size, so each overlap below can be worked out from
		/// position plus one step of velocity.
		/// </summary>
		private static RsEntity Box(float x, float y, float velocityX, float velocityY)
		{
			RsEntity box = new RsEntity(10, 10) { X = x, Y = y, VelocityX = velocityX, VelocityY = velocityY };
			box.CollisionWidth = 10;
			box.CollisionHeight = 10;
			return box;
		}

		/// <summary>
		/// A box falling 5 onto another that it would sink 3 into is pushed up by 3 (side TOP); one
		/// moving 5 sideways into another is pushed back by 3 (side LEFT).
		/// </summary>
		[Fact]
		public void CollisionSideFilterAppliesOnlyPushesFromThatSide()
		{
			RsCollisionResolver resolver = Game.Engine.CollisionResolver;
			int hits = 0;
			RsCollisionCallback onHit = (a, b) => hits++;

			RsEntity landing = Box(0, 0, 0, 5);
			// Landing: the bottom edge after the step is 0 + 10 + 5 = 15, against the other box's
			// top at 12, an overlap of 3, so VelocityY goes from 5 to 2.
			resolver.AddCollisionTuple(new RsCollisionTuple(landing, Box(0, 12, 0, 0), RsAABBSide.TOP, onHit));
			RsEntity landingFiltered = Box(0, 0, 0, 5);
			// Same overlap, but this tuple accepts only a push from BOTTOM, so VelocityY stays 5.
			resolver.AddCollisionTuple(new RsCollisionTuple(landingFiltered, Box(0, 12, 0, 0), RsAABBSide.BOTTOM, onHit));
			RsEntity sideways = Box(0, 0, 5, 0);
			// Sideways: the right edge after the step is 0 + 10 + 5 = 15, against the left edge at
			// 12, again an overlap of 3; NULL accepts a push from any side.
			resolver.AddCollisionTuple(new RsCollisionTuple(sideways, Box(12, 0, 0, 0), RsAABBSide.NULL, onHit));
			RsEntity sidewaysFiltered = Box(0, 0, 5, 0);
			resolver.AddCollisionTuple(new RsCollisionTuple(sidewaysFiltered, Box(12, 0, 0, 0), RsAABBSide.TOP, onHit));
			// These boxes are far apart, so they don't overlap. The asserted count of 4 means the
			// callback runs for each of the four overlapping pairs, the two filtered ones
			// included, and not for this pair.
			resolver.AddCollisionTuple(new RsCollisionTuple(Box(0, 0, 0, 0), Box(50, 50, 0, 0), RsAABBSide.NULL, onHit));
			resolver.ProcessCollisions();

			Assert.Equal(2, landing.VelocityY);
			Assert.Equal(5, landingFiltered.VelocityY);
			Assert.Equal(2, sideways.VelocityX);
			Assert.Equal(5, sidewaysFiltered.VelocityX);
			Assert.Equal(4, hits);
		}

		[Fact]
		public void TextureManagerKeepsTexturesByCategory()
		{
			RsTextureManager textures = new RsTextureManager();
			Sce.PlayStation.Core.Graphics.Texture2D hud = textures.LoadTexture(HUD_TEXTURE);
			Assert.Same(hud, textures.LoadTexture(HUD_TEXTURE));
			// An unknown category makes LoadTexture throw a plain Exception; Assert.Throws needs
			// that exact type and fails on a subclass.
			Assert.Throws<Exception>(() => textures.LoadTexture(HUD_TEXTURE, "Missing"));

			textures.GenerateColorTexture(RsColor.White, "white", RsTextureManager.FONTS_GROUP);
			// The total is one 1024 x 1024 texture at 4 bytes a pixel. It reads 0 once the default
			// group is emptied, so this figure is the HUD texture alone.
			Assert.Equal(1024 * 1024 * 4, textures.GetTotalUsedTextureMemory());

			textures.EmptyTextureCategory(RsTextureManager.DEFAULT_GROUP);
			Assert.Equal(0, textures.GetTotalUsedTextureMemory());
			// Emptying the group drops the cached texture, so loading the same path again gives a
			// new Texture2D.
			Assert.NotSame(hud, textures.LoadTexture(HUD_TEXTURE));

			textures.RemoveTextureCategory(RsTextureManager.FONTS_GROUP);
			Assert.Throws<Exception>(() => textures.LoadTexture("white", RsTextureManager.FONTS_GROUP));
		}

		[Fact]
		public void TaskLoaderRunsTasksInOrderAndReportsProgress()
		{
			RsTaskLoader loader = new RsTaskLoader();
			List<string> ran = new List<string>();
			foreach (string name in new[] { "a", "b", "c", "d" })
			{
				// Each lambda captures its own name, because a foreach variable is new on every
				// pass, so the run order must come out a, b, c, d.
				loader.AddTask(() => ran.Add(name), "load " + name);
			}
			Assert.Equal(0f, loader.GetPercentageComplete());
			Assert.Equal("load a", loader.GetNextTaskName());

			loader.ExecuteNextTask();
			// Progress is a fraction from 0 to 1: one task of four done gives 0.25.
			Assert.Equal(0.25f, loader.GetPercentageComplete());
			Assert.Equal("load b", loader.GetNextTaskName());

			while (loader.HasTasks())
			{
				loader.ExecuteNextTask();
			}
			Assert.Equal(1f, loader.GetPercentageComplete());
			Assert.Equal(new[] { "a", "b", "c", "d" }, ran);
		}

		[Fact]
		public void CameraFollowsByModeWithinItsBounds()
		{
			RsCamera camera = new RsCamera();
			RsSprite target = new RsSprite(10, 10) { X = 100, Y = 50 };
			camera.FollowTarget = target;
			// With no follow type set, the camera lands exactly on the target's X and Y.
			camera.ExecuteUpdate(16);
			Assert.Equal((100f, 50f), (camera.X, camera.Y));

			camera.FollowType = RsCameraFollowType.LINEAR;
			camera.LinearFollowVelocity = 10;
			target.X = 200;
			camera.ExecuteUpdate(16);
			// LINEAR moves the camera at most LinearFollowVelocity in one update, so 100 toward
			// 200 gives 110.
			Assert.Equal((110f, 50f), (camera.X, camera.Y));

			target.X = 111;
			camera.ExecuteUpdate(16);
			// A target only 1 away, nearer than one step, leaves the camera at 110.
			Assert.Equal(110f, camera.X);

			camera.FollowType = RsCameraFollowType.LINEAR_X_ONLY;
			target.Y = 150;
			target.X = 300;
			camera.ExecuteUpdate(16);
			// X moves toward 300 by less than one full step, and Y ignores the target's move to
			// 150.
			Assert.True(camera.X > 110 && camera.X < 120);
			Assert.Equal(50f, camera.Y);

			// The view (960 x 544 at zoom 1) stays inside the bounds.
			camera.FollowType = RsCameraFollowType.ABSOLUTE;
			camera.UseFollowBounds = true;
			camera.FollowBounds = new RsBounds(0, 2000, 0, 1000);
			target.X = 10;
			target.Y = 10;
			camera.ExecuteUpdate(16);
			// The centre keeps half a view (480 x 272) from each edge. A target at 10 is held at
			// 480 and 272, and a target at 5000 is held at 2000 - 480 = 1520 and 1000 - 272 = 728.
			Assert.Equal((480f, 272f), (camera.X, camera.Y));
			target.X = 5000;
			target.Y = 5000;
			camera.ExecuteUpdate(16);
			Assert.Equal((1520f, 728f), (camera.X, camera.Y));
		}

		/// <summary>
		/// A box whose range holds the other's on an axis, or lies inside it, is pushed out the
		/// shorter way: off a narrow post sideways, and up out of a thick floor it sank into.
		/// </summary>
		[Fact]
		public void ContainedBoxesArePushedOutTheShortWay()
		{
			RsEntity post = new RsEntity(4, 40) { X = 1, Y = 8, CollisionWidth = 4, CollisionHeight = 40 };
			RsEntity onPost = Box(0, 0, 0, 5);
			RsEntity floor = new RsEntity(1000, 100) { X = -500, Y = 3, CollisionWidth = 1000, CollisionHeight = 100 };
			RsEntity inFloor = Box(0, 0, 0, 5);
			Game.Engine.CollisionResolver.AddCollisionTuple(new RsCollisionTuple(onPost, post, RsAABBSide.NULL, null));
			Game.Engine.CollisionResolver.AddCollisionTuple(new RsCollisionTuple(inFloor, floor, RsAABBSide.NULL, null));
			Game.Engine.CollisionResolver.ProcessCollisions();

			// Post: the box spans x 0 to 10 and holds the post's 1 to 5. Leaving to the right
			// takes 5, against 9 to the left, and the y overlap after the step is 15 - 8 = 7, so
			// the shortest push is +5 on X and VelocityY stays 5.
			Assert.Equal((5f, 5f), (onPost.VelocityX, onPost.VelocityY));
			// Floor: after the step the box spans y 5 to 15, inside the floor's 3 to 103. Moving
			// up needs 15 - 3 = 12, far less than 98 down or about 500 sideways, so VelocityY
			// becomes 5 - 12 = -7.
			Assert.Equal((0f, -7f), (inFloor.VelocityX, inFloor.VelocityY));
			Assert.Equal(0, RsMath.DotProduct(new RsVector2(3, 4), RsMath.GetPerpendicularEdge(new RsVector2(3, 4))));
		}

		[Fact]
		public void ScaleTweenStopsEachAxisAtItsTarget()
		{
			RsEntity entity = new RsEntity(10, 10);
			bool done = false;
			entity.SetScaleTarget(new RsVector2(1.2f, 1.5f), 0.1f, () => done = true);
			for (int i = 0; i < 10; i++)
			{
				entity.ExecuteUpdate(16);
			}
			Assert.True(done);
			// Ten updates at rate 0.1. The asserts need each axis to stop exactly on its own
			// target and the completion callback to have run.
			Assert.Equal((1.2f, 1.5f), (entity.ScaleX, entity.ScaleY));
		}

		/// <summary>
		/// An image takes its texture's size, or the size given; 4096 of them fit in one frame.
		/// </summary>
		[Fact]
		public void ImagesTakeTheirSizeAndFourThousandFitInAFrame()
		{
			RsImage whole = new RsImage(HUD_TEXTURE);
			Assert.Equal((1024, 1024), (whole.Width, whole.Height));
			Assert.Equal(1024f, whole.QuadData.BottomRight.X - whole.QuadData.TopLeft.X);
			RsImage sized = new RsImage(HUD_TEXTURE, 77, 77);
			Assert.Equal((77, 77), (sized.Width, sized.Height));

			for (int i = 0; i < 4096; i++)
			{
				// The same image is queued 4096 times. Render passes only if the renderer's vertex
				// buffer takes them all, because the stub's SetVertices throws when given more
				// vertices than the buffer was made for.
				Game.Engine.ImageRenderer.AddImage(whole);
			}
			Game.Engine.ImageRenderer.Render();
		}

		[Fact]
		public void MusicPlaysAgainAfterItWasStopped()
		{
			const string song = "/Application/gameart/sound/menuMusic.mp3";
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			// The audio stub writes its music lines to Console.Out, so capturing that writer shows
			// the play, stop, play order; the finally block puts the writer back for later tests.
			Console.SetOut(output);
			try
			{
				Game.Engine.Sound.Music.Play(song);
				Game.Engine.Sound.Music.Stop();
				Game.Engine.Sound.Music.Play(song);
			}
			finally
			{
				Console.SetOut(console);
			}
			// EndsWith ignores anything written earlier and checks only that the stop line comes
			// directly before the second play line.
			Assert.EndsWith("music stopped" + Environment.NewLine + "music " + song + Environment.NewLine, output.ToString());
		}

		/// <summary>
		/// A tile made by the map's injection callback is cut and sized from its tile set, as a
		/// tile the map makes itself is.
		/// </summary>
		[Fact]
		public void InjectedTilesAreCutFromTheTileSet()
		{
			RsTileSet tiles = new RsTileSet(32, 32, HUD_TEXTURE);
			tiles.AddTile("empty", 0, 0, 32, 32);
			tiles.AddTile("grass", 64, 0, 32, 32);
			// One row of two cells: cell [0, 1] holds tile index 1, which is grass, the second
			// tile added.
			RsGenericTilemap<RsTile> map = new RsGenericTilemap<RsTile>(tiles, new int[,] { { 0, 1 } }, 2,
				() => new RsTile(HUD_TEXTURE, 0, 0, 32, 32, tiles.GetTileAnimation(1)));
			map.ExecuteUpdate(16);

			RsTile grass = map.GetCollection()[0, 1];
			Assert.Equal((32, 32), (grass.Width, grass.Height));
			// The injected tile is cut at (0, 0), yet its UV must start at grass's x 64: 64 / 1024
			// = 0.0625 of the texture width.
			Assert.Equal(64f / 1024f, grass.Image.UV.TopX);
		}

		private static float Width(string text, float scale = 1)
		{
			RsString line = new RsString(text);
			line.ScaleX = scale;
			line.ExecuteRender();
			return line.StringWidth;
		}

		[Fact]
		public void TextWidthFollowsTextAndScale()
		{
			// The stub font gives every character the same advance (size * 3 / 5), so width grows
			// with the character count: at size 20 that is 48 for Play against 24 for Go.
			Assert.True(Width("Play") > Width("Go"));
			Assert.True(Width("Play", 1.5f) > Width("Play"));

			// All 95 characters from space to '~', the same range RsFontMap draws into its
			// texture.
			char[] printable = new char[95];
			for (int i = 0; i < printable.Length; i++)
			{
				printable[i] = (char)(' ' + i);
			}
			Assert.True(Width(new string(printable)) > 0);
		}
	}
}
