/*
 * Gives an Android Path its own anti-aliased Paint. The stroke width, miter limit, join and cap
 * are exposed as properties that read and write that paint. Fill and Stroke set the colour and
 * style, then draw the path onto a canvas. FromOval builds an oval path from a System.Drawing
 * rectangle. SetBackground fills a rectangle from the origin with a colour.
 */
using Android.Graphics;
using System.Drawing;
using Color = Android.Graphics.Color;
using PathJ = Android.Graphics.Path;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class UIBezierPath : PathJ
    {
        public static UIBezierPath FromOval(RectangleF rect)
        {
            var path = new UIBezierPath();
            // Converts x, y, width and height into left, top, right and bottom: for example (10,
            // 20, 30, 40) becomes (10, 20, 40, 60).
            var rectF = new RectF(rect.X, rect.Y, rect.X + rect.Width, rect.Y + rect.Height);
            path.AddOval(rectF, PathJ.Direction.Cw);
            return path;
        }

        /// <summary>
        /// One paint serves both Fill and Stroke, so the colour and style of the last call remain,
        /// and stroke settings apply to every later draw.
        /// </summary>
        public Paint paint;
        
        public float LineWidth
        {
            get { return paint.StrokeWidth; }
            set { paint.StrokeWidth = value; }
        }
        public float MiterLimit
        {
            get { return paint.StrokeMiter; }
            set { paint.StrokeMiter = value; }
        }
        public Paint.Join LineJoinStyle
        {
            get { return paint.StrokeJoin; }
            set { paint.StrokeJoin = value; }
        }

        public Paint.Cap LineCapStyle
        {
            get { return paint.StrokeCap; }
            set { paint.StrokeCap = value; }
        }

        public UIBezierPath() : base()
        {
            paint = new Paint();
            paint.AntiAlias = true;
        }

        /// <summary>
        /// Sets the colour and Fill style on each call, because the shared paint may have been left
        /// in Stroke mode.
        /// </summary>
        public void Fill(Canvas cavnas, Color color)
        {
            paint.Color = color;
            paint.SetStyle(Paint.Style.Fill);

            cavnas.DrawPath(this, paint);
        }

        public void Stroke(Canvas cavnas, Color color)
        {
            paint.Color = color;
            paint.SetStyle(Paint.Style.Stroke);

            cavnas.DrawPath(this, paint);
        }

        /// <summary>
        /// Uses a fresh paint on each call, independent of any path, and covers the area from (0,
        /// 0) to the frame's width and height.
        /// </summary>
        public static void SetBackground(Canvas canvas, Color color, SizeF frame)
        {
            var p = new Paint { Color = color, AntiAlias = true, };
            p.SetStyle(Paint.Style.Fill);

            var rect = new RectF(0, 0, frame.Width, frame.Height);
            canvas.DrawRect(rect, p);
            var cap = Paint.Cap.Butt;
        }
    }
}
