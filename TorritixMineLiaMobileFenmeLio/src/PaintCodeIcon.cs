/*
 * Offers a Drawable version of the code-drawn graphics. It draws the drawing named by Code through
 * PaintCodeFactory at its own Width and Height. By default it uses the BaseLcdBackground colour
 * for both background and tint, and a size of 45 before pixel conversion.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Torritix.MineLia.Mobile.FenmeLio;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class PaintCodeIcon : Drawable
    {
        private bool isPressed;

        public Color BackgroundColor { get; set; }

        public Color BackgroundColorPressed { get; set; }

        public Color TintColor { get; set; }

        public Color TintColorPressed { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public string Code { get; set; }

        public PaintCodeIcon(Context context, string code)
        {
            this.BackgroundColor = context.Resources.GetColor(Resource.Color.BaseLcdBackground);
            // The tint starts equal to the background colour; the pressed colours keep their
            // default value.
            this.TintColor = this.BackgroundColor;
            this.Height = context.ConvertToPixels(45);
            this.Width = context.ConvertToPixels(45);
            this.Code = code;
        }

        public override void Draw(Canvas canvas)
        {
            // The size comes from the Width and Height properties, not from the drawable's bounds.
            var size = new System.Drawing.SizeF(Width, Height);
            PaintCodeDrawing drawing = PaintCodeFactory.GetDrawing(Code);
            var background = isPressed ? BackgroundColorPressed : BackgroundColor;
            var tint = isPressed ? TintColorPressed : TintColor;
            drawing.Draw(canvas, background, tint, size);
        }

        public override void SetAlpha(int alpha)
        {
        }

        public override void SetColorFilter(ColorFilter cf)
        {
        }

        public override int Opacity
        {
            get { return 0; }
        }
    }
}
