/*
 * Draws a screen-space level progress bar made of a border, a bar and a marker, all using one
 * debug texture. Each Update moves the marker along the 700 px bar according to how much of the
 * level distance has been covered. The child sprites are updated and rendered by hand rather than
 * added as entities.
 */
using RushLib;

namespace NekoRush
{
    public class LevelProgressBar : RsEntity
    {
        RsSprite border;
        RsSprite bar;
        RsSprite marker;
        private const int MARKER_X_START = 160;

        // data
        private PlayerData playerData;

        // variables
        private int markerOffset;


        public LevelProgressBar(PlayerData data) : base(0, 0)
        {
            border = new RsSprite("/Application/gameart/debug/pinkeh.png");
            bar = new RsSprite("/Application/gameart/debug/pinkeh.png");
            marker = new RsSprite("/Application/gameart/debug/pinkeh.png");

            this.playerData = data;
        }

        protected override void Init()
        {
            base.Init();

            border.X = 150;
            border.Y = 5;
            border.Width = 700;
            border.Height = 10;
            border.UsesCamera = false;

            bar.X = 150;
            bar.Y = 5;
            bar.Width = 700;
            bar.Height = 10;
            bar.UsesCamera = false;

            marker.X = MARKER_X_START;
            marker.Y = 5;
            marker.Width = 20;
            marker.Height = 20;
            marker.UsesCamera = false;
        }

        protected override void OnPositionChange(float x, float y)
        {
            base.OnPositionChange(x, y);
        }

        protected override void Update(int milliseconds)
        {
            base.Update(milliseconds);

            // Example: 500 of 2000 covered gives 0.25 × 700 = 175, so the marker sits at 160 + 175
            // = 335.
            markerOffset = (int) ((float) this.playerData.CurrentLevelDistance / (float) this.playerData.TotalLevelDistance * this.bar.Width);
            marker.X = MARKER_X_START + markerOffset;
            
            // The bar ends at 150 + 700 = 850, so the marker is hidden and killed once its offset
            // passes 690.
            if (marker.X > this.bar.X + this.bar.Width)
            {
                marker.Visible = false;
                marker.Alive = false;
            }

            // The child sprites are not added to any layer, so they are only updated and drawn
            // through these explicit calls.
            border.ExecuteUpdate(milliseconds);
            bar.ExecuteUpdate(milliseconds);
            marker.ExecuteUpdate(milliseconds);
        }

        protected override void Render()
        {
            base.Render();

            border.ExecuteRender();
            bar.ExecuteRender();
            marker.ExecuteRender();
        }
    }
}
