/*
 * Test scene: Init builds three flipped, animated character sprites from horizontal frame strips
 * and places them on y 400 at x 100, 200 and 300. It adds them to this state as entities along
 * with a LevelTerrainGenerator, then zooms and shifts the camera. Update only defers to the base
 * state.
 */
using RushLib;

namespace NekoRush
{
	public class TestGameState: RsState
	{
		private RsSprite spriteBullet;
		private RsSprite spriteNibbles;
		private RsSprite spriteScottish;
		private LevelTerrainGenerator levelTerrain;
		
		
		public TestGameState()
		{
		}
		
		protected override void Init ()
		{
			base.Init ();
			
			spriteBullet = new RsSprite(82, 59, "/Application/gameart/characters/bullet.png");
			RsAnimation animationBullet = new RsAnimation(spriteBullet);
			// Frames step across the sheet by the sprite width of 82 pixels, so frame n starts at
			// x = 82 * n.
			animationBullet.AddFrame(0, 0, spriteBullet.Width, spriteBullet.Height, 100);
			animationBullet.AddFrame(82, 0, spriteBullet.Width, spriteBullet.Height, 83);
			animationBullet.AddFrame(164, 0, spriteBullet.Width, spriteBullet.Height, 117);
			animationBullet.AddFrame(246, 0, spriteBullet.Width, spriteBullet.Height, 83);
			
			spriteBullet.AddAnimation("run", animationBullet);
			spriteBullet.PlayAnimation("run");
			spriteBullet.X = 100;
			spriteBullet.Y = 400;
			// Only this sprite sets ZDepth; the others keep their default.
			spriteBullet.ZDepth = 3f;
			spriteBullet.Flip = true;
			
			AddEntity(spriteBullet);
			
			
			// Same four-frame strip layout as the bullet, 90 pixels per frame.
			spriteScottish = new RsSprite(90, 70, "/Application/gameart/characters/scottish.png");
			RsAnimation animationScottish = new RsAnimation(spriteScottish);
			animationScottish.AddFrame(0, 0, spriteScottish.Width, spriteScottish.Height, 83);
			animationScottish.AddFrame(90, 0, spriteScottish.Width, spriteScottish.Height, 83);
			animationScottish.AddFrame(180, 0, spriteScottish.Width, spriteScottish.Height, 83);
			animationScottish.AddFrame(270, 0, spriteScottish.Width, spriteScottish.Height, 83);
			
			spriteScottish.AddAnimation("run", animationScottish);
			spriteScottish.PlayAnimation("run");
			spriteScottish.X = 300;
			spriteScottish.Y = 400;
			
			spriteScottish.Flip = true;
			AddEntity(spriteScottish);
			
			spriteNibbles = new RsSprite(80, 70, "/Application/gameart/characters/nibbles.png");
			RsAnimation animationNibbles = new RsAnimation(spriteNibbles);
			// Ten 80-pixel frames run from x 0 to 720.
			animationNibbles.AddFrame(0, 0, spriteNibbles.Width, spriteNibbles.Height, 50);
			animationNibbles.AddFrame(80, 0, spriteNibbles.Width, spriteNibbles.Height, 67);
			animationNibbles.AddFrame(160, 0, spriteNibbles.Width, spriteNibbles.Height, 83);
			animationNibbles.AddFrame(240, 0, spriteNibbles.Width, spriteNibbles.Height, 67);
			animationNibbles.AddFrame(320, 0, spriteNibbles.Width, spriteNibbles.Height, 167);
			animationNibbles.AddFrame(400, 0, spriteNibbles.Width, spriteNibbles.Height, 67);
			animationNibbles.AddFrame(480, 0, spriteNibbles.Width, spriteNibbles.Height, 50);
			animationNibbles.AddFrame(560, 0, spriteNibbles.Width, spriteNibbles.Height, 33);
			animationNibbles.AddFrame(640, 0, spriteNibbles.Width, spriteNibbles.Height, 33);
			animationNibbles.AddFrame(720, 0, spriteNibbles.Width, spriteNibbles.Height, 33);
			
			spriteNibbles.AddAnimation("run", animationNibbles);
			spriteNibbles.PlayAnimation("run");
			spriteNibbles.X = 200;
			spriteNibbles.Y = 400;
			spriteNibbles.Flip = true;
			AddEntity(spriteNibbles);
			
			// Passing this state lets the generator's Init add its ground tiles here as separate
			// entities.
			levelTerrain = new LevelTerrainGenerator(this);
			AddEntity(levelTerrain);
			
			// Adjust the camera so it's more visible
			RsEngine.Get().Camera.Zoom = 1.25f;
			// X and Y are adjusted relative to their current values, so the result depends on
			// where the camera was before Init, unlike Zoom, which is set outright.
			RsEngine.Get().Camera.X -= 100;
			RsEngine.Get().Camera.Y += 55;
		}
		
		protected override void Update (int milliseconds)
		{
			base.Update (milliseconds);
		}
		
	}
}
