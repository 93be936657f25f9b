/*
 * A GUI button made of a background image with an optional line of text centered on it. Each
 * update copies the button's position onto the image, then recenters the text from the image and
 * string sizes; rendering submits the image and then the text, and size changes are pushed down to
 * the image.
 */
namespace RushLib
{
    public class RsButton : RsAbstractGUIElement
    {

        RsImage panel = null;
        public RsImage Panel { get { return panel; } set { panel = value; } }
        RsString text = null;
        /// <summary>
        /// Reading Text never yields null: a missing string is replaced by an empty one on first
        /// access, which covers buttons built with the first constructor.
        /// </summary>
        public RsString Text { get { if (text == null) { text = new RsString(""); } return text; } private set { text = value; } }

        public RsButton(string image, int x, int y, int width, int height)
        {
            Panel = new RsImage(image, width, height);
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public RsButton(string imagePath, string text = "", int x = 0, int y = 0)
        {

            Panel = new RsImage(imagePath);
            X = x;
            Y = y;
            Text = new RsString(text);
            Text.TextColor = new RsColor(0, 0, 0, 1);

        }

        protected override void Update(int milliseconds)
        {

            base.Update(milliseconds);

            Panel.X = X;
            Panel.Y = Y;
            Panel.ExecuteUpdate(milliseconds);

            if (Text != null)
            {
                // Centering example: X 10, panel width 100 and string width 40 give 10 + (100 -
                // 40) / 2 = 40.
                Text.X = X + (Panel.Width - Text.StringWidth) / 2f;
                Text.Y = Y + (Panel.Height - Text.StringHeight) / 2f;
                Text.ExecuteUpdate(milliseconds);
            }

        }

        protected override void Render()
        {

            base.Render();

            Panel.ExecuteRender();

            if (Text != null)
                Text.ExecuteRender();

        }

        protected override void OnSizeChange()
        {
            base.OnSizeChange();

            Panel.Width = Width;
            Panel.Height = Height;

        }


    }
}
