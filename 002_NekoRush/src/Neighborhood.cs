/*
 * Builds an endlessly scrolling ground strip from a row of 256 by 128 tile sprites at Y 420. Each
 * update ForegroundGenerator shifts the tiles left by the player's ScrollVelocity and replaces any
 * tile that has left the screen. The replacement is picked at random from the source rectangles a
 * subclass registered and placed after the last tile. Subclasses must set texturePath and call
 * AddTile before Init, which builds the first five tiles.
 */
using Sce.PlayStation.Core;
using RushLib;
using System;

using System.Collections.Generic;

namespace NekoRush
{
    public abstract class ForegroundGenerator : RsEntity
    {
        private const int GROUND_TILE_Y = 420;

        private ContinuousGameLevel parentState;

        protected string texturePath;      

        private List<RushLib.RsRectangle> groundTilesSet = new List<RushLib.RsRectangle>();
        private List<RushLib.RsSprite> groundTiles = new List<RushLib.RsSprite>();

        public ForegroundGenerator(ContinuousGameLevel parentState)
            : base(0, 0)
        {
            this.parentState = parentState;
        }

        protected override void Update(int milliseconds)
        {
            base.Update(milliseconds);
            // Tiles are moved before they are updated, so each update and render sees the scrolled
            // positions.
            this.ProcessForeground(milliseconds, this.parentState.Player.ScrollVelocity);

            foreach(RushLib.RsSprite sprite in this.groundTiles)
            {
                sprite.ExecuteUpdate(milliseconds);
            }
        }

        protected override void Render()
        {
            base.Render();
            foreach (RushLib.RsSprite sprite in this.groundTiles)
            {
                sprite.ExecuteRender();
            }
        }

        protected void AddTile(RushLib.RsRectangle tile)
        {
            this.groundTilesSet.Add(tile);
        }

        private RushLib.RsSprite GetGroundTile(bool attachToEnd)
        {
            // Uniform index from 0 to Count - 1. The sprite size is fixed at 256 by 128 whatever
            // the rectangle holds.
            int index = RushLib.RsMath.Random.Next(this.groundTilesSet.Count);

            RushLib.RsSprite newTile = new RushLib.RsSprite(256, 128, this.texturePath);
            RushLib.RsAnimation tileAnimation = new RsAnimation(newTile);

            RushLib.RsRectangle rect = this.groundTilesSet[index];
            tileAnimation.AddFrame(rect.X, rect.Y, rect.Width, rect.Height, 0);

            newTile.AddAnimation("tile", tileAnimation);
            newTile.PlayAnimation("tile");

            if(attachToEnd)
            {
                // Needs a tile already in the list. In ProcessForeground the tiles left after the
                // removal cover this.
                newTile.X = this.groundTiles[this.groundTiles.Count - 1].X + this.groundTiles[this.groundTiles.Count - 1].Width;
                newTile.Y = GROUND_TILE_Y;
            }
            else
            {
                newTile.X = RushLib.RsEngine.Get().ScreenWidth+newTile.Width;
                newTile.Y = GROUND_TILE_Y;
            }

            return newTile;
        }

        protected override void Init()
        {
            base.Init();

            // GetGroundTile indexes this list, so the constructor must fill it first.
            if(this.groundTilesSet.Count == 0)
            {
                throw new System.Exception("No tile loaded before init fired");
            }

            // Five tiles laid edge to edge from X 0 cover 0 to 1280. The X set inside
            // GetGroundTile is overwritten here.
            RushLib.RsSprite newTile01 = this.GetGroundTile(false);
            newTile01.X = 0;

            RushLib.RsSprite newTile02 = this.GetGroundTile(false);
            newTile02.X = newTile01.X + newTile01.Width;

            RushLib.RsSprite newTile03 = this.GetGroundTile(false);
            newTile03.X = newTile02.X + newTile02.Width;

            RushLib.RsSprite newTile04 = this.GetGroundTile(false);
            newTile04.X = newTile03.X + newTile03.Width;

            RushLib.RsSprite newTile05 = this.GetGroundTile(false);
            newTile05.X = newTile04.X + newTile04.Width;

            this.groundTiles.Add(newTile01);
            this.groundTiles.Add(newTile02);
            this.groundTiles.Add(newTile03);
            this.groundTiles.Add(newTile04);
            this.groundTiles.Add(newTile05);
        }

        protected virtual void ProcessForeground(int milliseconds, float playerVelocityX)
        {
            foreach(RushLib.RsSprite sprite in this.groundTiles)
            {
                sprite.X -= playerVelocityX;
            }

            // Walking backwards keeps RemoveAt from shifting tiles not yet checked, and each
            // replacement goes to the end, past the current index. For example, at speed 4.5 a
            // tile at -254 moves to -258.5, which is at most -256, so it is replaced by one at the
            // last tile's X + 256.
            for (int i = this.groundTiles.Count-1; i >= 0; i--)
            {
                if (this.groundTiles[i].X <= -this.groundTiles[i].Width)
                {
                    this.groundTiles.RemoveAt(i);
                    this.groundTiles.Add(this.GetGroundTile(true));
                }
            }
        }
    }

    public class Neighborhood : ForegroundGenerator
    {
        private const string PATH = "/Application/gameart/testlevel/foreground_neighborhood.png";

        private readonly RushLib.RsRectangle GROUND_TILE_01 = new RushLib.RsRectangle(0, 0, 256, 128);
        private readonly RushLib.RsRectangle GROUND_TILE_02 = new RushLib.RsRectangle(256, 0, 256, 128);
        private readonly RushLib.RsRectangle GROUND_TILE_03 = new RushLib.RsRectangle(512, 0, 256, 128);

        public Neighborhood(ContinuousGameLevel parentState)
            : base(parentState)
        {
            // Set before the tiles are registered and before Init, because GetGroundTile loads
            // every sprite from this path.
            this.texturePath = Neighborhood.PATH;
            this.AddTile(GROUND_TILE_01);
            this.AddTile(GROUND_TILE_02);
            this.AddTile(GROUND_TILE_03);
        }

        protected override void Init()
        {
            base.Init();
        }

        protected override void ProcessForeground(int milliseconds, float playerVelocityX)
        {
            base.ProcessForeground(milliseconds, playerVelocityX);
        }
    }
}
