/*
 * Static routines that paint icon glyphs onto an Android Canvas, each scaled to the SizeF passed
 * in. Every method takes the same four arguments (canvas, backColor, tintColor, actualSize) and
 * places each point at the frame's origin plus a fixed fraction of the frame's width or height, so
 * one set of proportions serves every button size. Geometry uses System.Drawing's RectangleF,
 * SizeF and PointF, while painting goes either straight through Android Paint and Path or through
 * UIBezierPath objects whose Fill and Stroke take the canvas and a color. No state is shared
 * between methods: each call builds its own paints and paths, and order matters only inside a
 * method, where later fills and strokes land on top of earlier ones. Several methods derive a
 * stroke width from a 200-unit base height, so lines thicken in step with the button.
 */
using System;
using Android.Graphics;
using System.Drawing;
using Color = Android.Graphics.Color;
using PointF = System.Drawing.PointF;

//
//A generic iPhone to Android painting code engine
//

namespace Torritix.MineLia.Mobile.FenmeLio
{
	/// <summary>
	/// Holder for the static draw methods; it has no fields, so calls can run in any order and for
	/// any number of canvases. The colors play different roles per method: the first and the
	/// PDF-page routine flood the whole frame with backColor before drawing in tintColor, the four
	/// circle-badge routines fill a circle in tintColor and then fill their glyph path in
	/// backColor, and the rest paint only in tintColor. Both Android.Graphics and System.Drawing
	/// are imported, so Color and PointF are pinned by the aliases at the top to the Android and
	/// System.Drawing types.
	/// </summary>
	public class PaintCodeDrawings
	{
		/// <summary>
		/// Floods the frame with backColor, then strokes five horizontal rules in tintColor inside
		/// a box inset by 10% on every side, with the fifth rule cut short. The rules are built
		/// with Android Path.CubicTo directly rather than UIBezierPath, so their point order
		/// follows Android's control, control, end convention.
		/// </summary>
		public static void DrawBtnTextView(Canvas canvas, Color backColor, Color tintColor, SizeF actualSize)
		{
			// General Declarations
			SizeF baseSize = new SizeF(200, 200);
			// Ratio of the 200-unit design height to the real height. For a 40-unit-high button
			// this is 200 / 40 = 5. A zero height gives float division by zero, which yields
			// positive infinity rather than an exception.
			var resizing = 1 * baseSize.Height / actualSize.Height;
			// Dividing the 5-unit design stroke by the ratio gives 5 * height / 200. At height 40
			// this is 5 / 5 = 1; at height 0 the ratio is infinity and the thickness becomes 0.
			var thickness = 5 / resizing;

			// Local Variables
			var mainViewFrame = new RectangleF(0, 0, actualSize.Width, actualSize.Height);
			// Inset box for the rules: 10% margin on each side and 80% of each dimension. For a
			// 200x200 view this is (20, 20, 160, 160). Width and height are scaled independently,
			// so a non-square view stretches the rules horizontally.
			var textFrame = new RectangleF(new PointF(mainViewFrame.X + mainViewFrame.Width * 0.1f, mainViewFrame.Y + mainViewFrame.Height * 0.1f),
											new SizeF(mainViewFrame.Width * 0.8f, mainViewFrame.Height * 0.8f));


			// Colors
			var strokeColor = new Paint { Color = tintColor };
			// Anti-aliasing smooths the stroke edges, which matters most at the 1-unit widths
			// small buttons produce.
			strokeColor.AntiAlias = true;
			// The stroke width is in canvas units, so the value derived from the height is applied
			// as is.
			strokeColor.StrokeWidth = thickness;
			// Stroke style makes DrawPath trace only the line; the rules enclose no area, so a
			// fill style would show nothing.
			strokeColor.SetStyle(Paint.Style.Stroke);

			// Separate paint for the background so the stroke paint's width and style are not
			// shared with the fill.
			var backColor2 = new Paint { Color = backColor, AntiAlias = true };
			backColor2.SetStyle(Paint.Style.Fill);
			// Covers the whole frame from (0, 0) to (Width, Height). It is drawn before any rule
			// so the rules land on top of it.
			var rect = new RectF(0, 0, mainViewFrame.Width, mainViewFrame.Height);
			// Drawing the background first means any earlier content on this part of the canvas is
			// covered.
			canvas.DrawRect(rect, backColor2);


			// TextView
			// _755dba5e31460eac073d
			canvas.Save();

			// First rule, along the top edge of the inset box (y fraction 0.00001, effectively the
			// box's top).
			var textViewPath = new Path();
			// The rule starts 0.224% of the box width in from its left edge; in the 200x200
			// example that is x = 20.36, y = 20.0016.
			textViewPath.MoveTo(textFrame.X + 0.00224f * textFrame.Width, textFrame.Y + 0.00001f * textFrame.Height);
			// pt1 is the rule's end point at 99.762% of the box width; in the 200x200 example x =
			// 179.62.
			PointF pt1 = new PointF(textFrame.X + 0.99762f * textFrame.Width, textFrame.Y + 0.00001f * textFrame.Height);
			// pt2 is the first control point and lies beyond the box's right edge (109.755%).
			// Because it shares the rule's y value the curve stays on the horizontal line, and
			// only its parameter speed changes.
			PointF pt2 = new PointF(textFrame.X + 1.09755f * textFrame.Width, textFrame.Y + 0.00001f * textFrame.Height);
			// pt3 is the second control point and coincides with the end point, so the curve
			// arrives at pt1 with no sideways bend.
			PointF pt3 = new PointF(textFrame.X + 0.99762f * textFrame.Width, textFrame.Y + 0.00001f * textFrame.Height);
			// Android's CubicTo takes the first control, then the second control, then the end
			// point, so the arguments are passed as pt2, pt3, pt1 even though pt1 was declared
			// first. Swapping them would end the rule at the control point outside the box.
			textViewPath.CubicTo(pt2.X, pt2.Y, pt3.X, pt3.Y, pt1.X, pt1.Y);
			// The stroke paint set up above gives this rule its width and color; every rule below
			// reuses the same paint.
			canvas.DrawPath(textViewPath, strokeColor);
			canvas.Save();

			// _755dba5e31460eac073e
			var path = new Path();
			// Second rule at 26.413% of the box height; in the 200x200 example y = 20 + 0.26413 *
			// 160 = 62.26. The x fractions match the first rule.
			path.MoveTo(textFrame.X + 0.00224f * textFrame.Width, textFrame.Y + 0.26413f * textFrame.Height);
			pt1 = new PointF(textFrame.X + 0.99762f * textFrame.Width, textFrame.Y + 0.26413f * textFrame.Height);
			pt2 = new PointF(textFrame.X + 1.09755f * textFrame.Width, textFrame.Y + 0.26413f * textFrame.Height);
			pt3 = new PointF(textFrame.X + 0.99762f * textFrame.Width, textFrame.Y + 0.26413f * textFrame.Height);
			// Same argument order as the first rule: control pt2, control pt3, end pt1.
			path.CubicTo(pt2.X, pt2.Y, pt3.X, pt3.Y, pt1.X, pt1.Y);
			canvas.DrawPath(path, strokeColor);
			canvas.Save();

			// _755dba5e31460eac0740
			var path2 = new Path();
			// Third rule at 49.866% of the box height (y = 99.79 in the 200x200 example). It
			// starts exactly at the box's left edge and ends at 99.539%, slightly left of the two
			// rules above.
			path2.MoveTo(textFrame.X + 0.00000f * textFrame.Width, textFrame.Y + 0.49866f * textFrame.Height);
			pt1 = new PointF(textFrame.X + 0.99539f * textFrame.Width, textFrame.Y + 0.49866f * textFrame.Height);
			pt2 = new PointF(textFrame.X + 1.09531f * textFrame.Width, textFrame.Y + 0.49866f * textFrame.Height);
			pt3 = new PointF(textFrame.X + 0.99539f * textFrame.Width, textFrame.Y + 0.49866f * textFrame.Height);
			// All four points share y, so this segment is a straight horizontal line despite being
			// a cubic.
			path2.CubicTo(pt2.X, pt2.Y, pt3.X, pt3.Y, pt1.X, pt1.Y);
			canvas.DrawPath(path2, strokeColor);
			canvas.Save();

			// _755dba5e31460eac0741
			var path3 = new Path();
			// Fourth rule at 74.601% of the box height, y = 139.36 in the 200x200 example, with
			// the same x range as the third rule.
			path3.MoveTo(textFrame.X + 0.00000f * textFrame.Width, textFrame.Y + 0.74601f * textFrame.Height);
			pt1 = new PointF(textFrame.X + 0.99539f * textFrame.Width, textFrame.Y + 0.74601f * textFrame.Height);
			pt2 = new PointF(textFrame.X + 1.09531f * textFrame.Width, textFrame.Y + 0.74601f * textFrame.Height);
			pt3 = new PointF(textFrame.X + 0.99539f * textFrame.Width, textFrame.Y + 0.74601f * textFrame.Height);
			// Control, control, end order as in the rules above.
			path3.CubicTo(pt2.X, pt2.Y, pt3.X, pt3.Y, pt1.X, pt1.Y);
			canvas.DrawPath(path3, strokeColor);
			canvas.Save();

			// _755dba5e31460eac0742
			var path4 = new Path();
			// Fifth rule sits on the box's bottom edge (y = 180 in the 200x200 example) and ends
			// at 76.58% of the width, x = 142.53, making it visibly shorter than the other four.
			path4.MoveTo(textFrame.X + 0.00000f * textFrame.Width, textFrame.Y + 1.00000f * textFrame.Height);
			pt1 = new PointF(textFrame.X + 0.76580f * textFrame.Width, textFrame.Y + 1.00000f * textFrame.Height);
			// Its first control point is at 84.268%, again beyond the end point and on the same y,
			// so the segment stays straight.
			pt2 = new PointF(textFrame.X + 0.84268f * textFrame.Width, textFrame.Y + 1.00000f * textFrame.Height);
			pt3 = new PointF(textFrame.X + 0.76580f * textFrame.Width, textFrame.Y + 1.00000f * textFrame.Height);
			// Last rule drawn with the shared stroke paint.
			path4.CubicTo(pt2.X, pt2.Y, pt3.X, pt3.Y, pt1.X, pt1.Y);
			canvas.DrawPath(path4, strokeColor);
			canvas.Save();

		}

		/// <summary>
		/// Fills a magnifier-like outline in tintColor: one UIBezierPath with two closed subpaths,
		/// the first tracing the handle and the outer rim of a circle, the second a smaller circle
		/// with the same center. Whether the inner circle shows as a hole depends on how
		/// UIBezierPath.Fill treats nested subpaths. All points are fractions of the frame, so a
		/// non-square frame turns the circles into ellipses.
		/// </summary>
		public static void DrawBtnSearch(Canvas canvas, Color backColor, Color tintColor, SizeF actualSize)
		{
			// General Declarations

			// Local Variables
			var mainViewFrame = new RectangleF(0, 0, actualSize.Width, actualSize.Height);

			// Socialmediapath
			var socialmediapathPath = new UIBezierPath();
			// Starts at the tip of the handle near the lower-right corner (98.809%, 84.371%); the
			// path returns to exactly this point before closing.
			socialmediapathPath.MoveTo(new PointF(mainViewFrame.GetMinX() + 0.98809f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.84371f * mainViewFrame.Height));
			// Straight run along one edge of the handle toward the circle.
			socialmediapathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.79958f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.65513f * mainViewFrame.Height));
			// In UIBezierPath.AddCurveToPoint the first PointF is where the curve ends and the
			// next two are its control points, as the values show: the following AddLineTo
			// continues from (72.283%, 65.580%). This is the reverse of the Android CubicTo order
			// used in the first method.
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.72283f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.65580f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.78296f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.63856f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.75296f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.64012f * mainViewFrame.Height));
			// Short straight piece that meets the outer rim of the circle at (63.580%, 56.883%).
			socialmediapathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.63580f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.56883f * mainViewFrame.Height));
			// From here four curves run around the outer circle, centered at (35.417%, 35.417%)
			// with radius 35.417%: this one reaches the rightmost point (70.834%, 35.417%).
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.70834f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.35417f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.68128f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.50926f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.70834f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.43489f * mainViewFrame.Height));
			// Reaches the top of the outer circle at (35.417%, 0). The control points sit on the
			// vertical tangent at the start and the horizontal tangent at the end, the usual
			// quarter-circle construction.
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.35417f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.00000f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.70834f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.15858f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.54975f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.00000f * mainViewFrame.Height));
			// Reaches the leftmost point (0, 35.417%). Control offset 15.859% from the ends is
			// about 0.5523 of the 28.7% radius span, the standard cubic approximation factor
			// applied to this radius.
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.00000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.35417f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.15859f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.00000f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.00000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.15858f * mainViewFrame.Height));
			// Reaches the bottom of the outer circle at (35.417%, 70.834%).
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.35417f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.70834f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.00000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.54976f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.15859f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.70834f * mainViewFrame.Height));
			// Partial arc back toward the handle, stopping at (56.887%, 63.578%) where the
			// handle's other edge joins the rim.
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.56887f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.63578f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.43490f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.70834f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.50929f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.68127f * mainViewFrame.Height));
			// Straight run out along the handle's second edge.
			socialmediapathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.65587f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.72275f * mainViewFrame.Height));
			// Small rounded corner where the handle widens.
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.65517f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.79955f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.64021f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.75297f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.63858f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.78296f * mainViewFrame.Height));
			// Long straight run to the far end of the handle at (84.371%, 98.813%).
			socialmediapathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.84371f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.98813f * mainViewFrame.Height));
			// First half of the rounded end cap of the handle; its control point reaches 101.191%
			// of the height, slightly outside the frame.
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.95904f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.95895f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.86750f * mainViewFrame.Width, mainViewFrame.GetMinY() + 1.01191f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.91921f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.99883f * mainViewFrame.Height));
			// Second half of the cap, ending exactly at the starting point so ClosePath adds no
			// extra segment.
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.98809f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.84371f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.99887f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.91917f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 1.01191f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.86750f * mainViewFrame.Height));
			// Ends the outer subpath; the next MoveTo starts a separate closed contour.
			socialmediapathPath.ClosePath();
			// Inner circle, same center as the outer one but radius 27.083% (from 8.334% to
			// 62.5%), starting at its bottom point.
			socialmediapathPath.MoveTo(new PointF(mainViewFrame.GetMinX() + 0.35417f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.62500f * mainViewFrame.Height));
			// Runs to the inner circle's leftmost point.
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.08334f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.35417f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.20459f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.62500f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.08334f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.50375f * mainViewFrame.Height));
			// Runs to the inner circle's top point.
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.35417f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.08334f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.08334f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.20459f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.20459f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.08334f * mainViewFrame.Height));
			// The right-hand quarter is split into two curves, with the extra point at (60.291%,
			// 24.685%).
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.60291f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.24685f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.46562f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.08333f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.56135f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.15065f * mainViewFrame.Height));
			// Reaches the inner circle's rightmost point (62.5%, 35.417%).
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.62500f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.35417f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.61712f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.27975f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.62500f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.31604f * mainViewFrame.Height));
			// Returns to the bottom point, closing the inner circle.
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.35417f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.62500f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.62500f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.50376f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.50375f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.62500f * mainViewFrame.Height));
			socialmediapathPath.ClosePath();
			socialmediapathPath.MiterLimit = 4;

			// Both subpaths are painted in one Fill call with tintColor; backColor is not drawn by
			// this method.
			socialmediapathPath.Fill(canvas, tintColor);

		}

		/// <summary>
		/// Strokes a single left-pointing chevron in tintColor. Its three points span the full
		/// height of a square frame.
		/// </summary>
		public static void DrawBtnBack(Canvas canvas, Color backColor, Color tintColor, SizeF actualSize)
		{
			// General Declarations
			SizeF baseSize = new SizeF(200, 200);

			// Local Variables
			// The frame is square, with both sides taken from the height. The chevron's
			// proportions therefore ignore actualSize.Width.
			var mainViewFrame = new RectangleF(0, 0, actualSize.Height, actualSize.Height);

			// Back
			var backPath = new UIBezierPath();
			// Starts at the bottom edge, 74.652% across; with a 40x40 button this is (29.86, 40).
			backPath.MoveTo(new PointF(mainViewFrame.GetMinX() + 0.74652f * mainViewFrame.Width, mainViewFrame.GetMinY() + 1.00000f * mainViewFrame.Height));
			// The tip sits at 25.348% across and just under half the height; for 40x40 that is
			// (10.14, 19.99). The two arms are mirror images because both outer points share x =
			// 74.652%.
			backPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.25348f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.49973f * mainViewFrame.Height));
			// Ends on the top edge at (29.86, 0) for a 40x40 button. The path is left open, so
			// only the two arms are stroked.
			backPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.74652f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.00000f * mainViewFrame.Height));
			// Keeps a 5-unit stroke at the 200 base, scaled by the height. For a 40x40 button
			// this gives a 1 px line.
			backPath.LineWidth = 5 * actualSize.Height / baseSize.Height;
			// LineWidth is assigned before this call so the stroke uses the scaled width.
			backPath.Stroke(canvas, tintColor);

		}

		/// <summary>
		/// Fills one closed outline in tintColor made of three circles of radius 1/6 of the frame,
		/// centered at (5/6, 5/6), (1/6, 1/2) and (5/6, 1/6), joined by two straight bars from the
		/// left circle to the other two. It is a single contour, so no hole rule is involved.
		/// </summary>
		public static void DrawBtnShare(Canvas canvas, Color backColor, Color tintColor, SizeF actualSize)
		{
			// General Declarations

			// Local Variables
			var mainViewFrame = new RectangleF(0, 0, actualSize.Width, actualSize.Height);

			// Socialmediapath
			var socialmediapathPath = new UIBezierPath();
			// Starts at the rightmost point of the lower-right circle. Curve arguments here are
			// end point first, then the two control points.
			socialmediapathPath.MoveTo(new PointF(mainViewFrame.GetMinX() + 1.00000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.83333f * mainViewFrame.Height));
			// Quarter arc to the bottom of that circle. The control offset 0.92537 - 0.83333 =
			// 0.09204 is 0.5523 times the 1/6 radius, the usual cubic factor for a quarter circle.
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.83333f * mainViewFrame.Width, mainViewFrame.GetMinY() + 1.00000f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 1.00000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.92538f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.92537f * mainViewFrame.Width, mainViewFrame.GetMinY() + 1.00000f * mainViewFrame.Height));
			// Quarter arc to the circle's leftmost point (2/3, 5/6).
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.66667f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.83333f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.74129f * mainViewFrame.Width, mainViewFrame.GetMinY() + 1.00000f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.66667f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.92538f * mainViewFrame.Height));
			// Short arc up to where the lower bar leaves the circle at (67.046%, 79.846%).
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.67046f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.79846f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.66667f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.82137f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.66804f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.80975f * mainViewFrame.Height));
			// Outer edge of the lower bar, running up and left to the left circle at (29.175%,
			// 60.913%).
			socialmediapathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.29175f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.60913f * mainViewFrame.Height));
			// Arc around the bottom of the left circle to (1/6, 2/3).
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.16667f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.66667f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.26117f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.64408f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.21675f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.66667f * mainViewFrame.Height));
			// Arc to the left circle's leftmost point (0, 1/2).
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.00000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.50000f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.07462f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.66667f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.00000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.59204f * mainViewFrame.Height));
			// Arc to the left circle's top point (1/6, 1/3).
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.16667f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.33333f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.00000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.40796f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.07462f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.33333f * mainViewFrame.Height));
			// Arc to where the upper bar leaves the left circle at (29.171%, 39.088%).
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.29171f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.39088f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.21675f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.33333f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.26117f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.35592f * mainViewFrame.Height));
			// Outer edge of the upper bar, running up and right to the top circle.
			socialmediapathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.67042f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.20150f * mainViewFrame.Height));
			// Short arc onto the top circle, reaching its leftmost point (2/3, 1/6).
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.66667f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.16667f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.66804f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.19025f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.66667f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.17863f * mainViewFrame.Height));
			// Arc to the top circle's top point (5/6, 0).
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.83333f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.00000f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.66667f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.07463f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.74129f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.00000f * mainViewFrame.Height));
			// Arc to the top circle's rightmost point (1, 1/6).
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 1.00000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.16667f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.92537f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.00000f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 1.00000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.07463f * mainViewFrame.Height));
			// Arc to the top circle's bottom point (5/6, 1/3).
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.83333f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.33333f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 1.00000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.25871f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.92537f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.33333f * mainViewFrame.Height));
			// Arc to where the upper bar's inner edge leaves the top circle.
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.70829f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.27579f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.78325f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.33333f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.73883f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.31075f * mainViewFrame.Height));
			// Inner edge of the upper bar, back down to the left circle at (32.954%, 46.513%).
			socialmediapathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.32954f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.46513f * mainViewFrame.Height));
			// The left circle's right side between the two bars is traced as two short arcs, this
			// one reaching (1/3, 1/2).
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.33333f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.50000f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.33196f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.47642f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.33333f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.48804f * mainViewFrame.Height));
			// Second short arc, reaching the lower bar's inner edge at (32.954%, 53.487%).
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.32954f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.53487f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.33333f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.51196f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.33196f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.52358f * mainViewFrame.Height));
			// Inner edge of the lower bar, down to the lower-right circle at (70.829%, 72.421%).
			socialmediapathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.70829f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.72421f * mainViewFrame.Height));
			// Arc to the top of the lower-right circle (5/6, 2/3).
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.83333f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.66667f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.73883f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.68921f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.78325f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.66667f * mainViewFrame.Height));
			// Arc back to the starting point (1, 5/6), completing the contour before ClosePath.
			socialmediapathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 1.00000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.83333f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 0.92537f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.66667f * mainViewFrame.Height),
											   new PointF(mainViewFrame.GetMinX() + 1.00000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.74129f * mainViewFrame.Height));
			socialmediapathPath.ClosePath();
			socialmediapathPath.MiterLimit = 4;

			// The whole outline is painted in one Fill with tintColor.
			socialmediapathPath.Fill(canvas, tintColor);

		}

		/// <summary>
		/// Strokes a check mark as a two-segment polyline in tintColor. Unlike the other methods it
		/// builds no frame rectangle and multiplies the fractions straight into actualSize, so the
		/// origin is always the canvas's (0, 0). For a 100x100 view the points are (27.1, 51.0),
		/// (41.9, 69.2) and (72.9, 30.8).
		/// </summary>
		public static void DrawBtnMark(Canvas canvas, Color backColor, Color tintColor, SizeF actualSize)
		{

			// Path
			var strokeColor = new Paint { Color = tintColor };
			strokeColor.AntiAlias = true;
			// A fixed 3-unit stroke; it does not scale with actualSize, so the mark looks
			// relatively thicker on small buttons and thinner on large ones.
			strokeColor.StrokeWidth = 3;
			// Stroke style so the open polyline is drawn as a line rather than filled.
			strokeColor.SetStyle(Paint.Style.Stroke);

			// Plain Android Path, so LineTo is used directly; no curves are needed for the two
			// straight strokes.
			var path = new Path();
			// Left end of the short arm at 27.136% across and 50.958% down.
			path.MoveTo(.27136f * actualSize.Width, .50958f * actualSize.Height);
			// The corner of the mark at (41.862%, 69.166%), the lowest point.
			path.LineTo(.41862f * actualSize.Width, .69166f * actualSize.Height);
			// Right end of the long arm at (72.864%, 30.834%), the highest point.
			path.LineTo(.72864f * actualSize.Width, .30834f * actualSize.Height);
			// Drawing the open path with the stroke paint; no closing segment is added, so only
			// the two arms appear.
			canvas.DrawPath(path, strokeColor);
		}

		/// <summary>
		/// Fills one closed contour in tintColor that forms a ring with a detailed inner edge. The
		/// path runs once around an outer circle, steps inward by a short straight connector at the
		/// lower right, traces the inner edge (a figure outline rising from the bottom, then an
		/// inner circle), and steps back out to the start. Because the ring is a single contour
		/// joined by connectors, its hollow center does not rely on any fill rule.
		/// </summary>
		public static void DrawBtnMale(Canvas canvas, Color backColor, Color tintColor, SizeF actualSize)
		{
			// General Declarations

			// Local Variables
			var mainViewFrame = new RectangleF(0, 0, actualSize.Width, actualSize.Height);

			// MALE
			var maleuserPath = new UIBezierPath();
			// Starts on the outer circle at its lower-right diagonal. The circle is centered near
			// (50%, 49.75%) with radius about 37.5%: 0.76517 - 0.5 = 0.26517, which is 0.375 times
			// cos 45°.
			maleuserPath.MoveTo(new PointF(mainViewFrame.GetMinX() + 0.76517f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.76443f * mainViewFrame.Height));
			// First of four curves around the outer circle, ending at the upper-right diagonal;
			// the control points at 91.161% bulge out to the circle's rightmost side. As
			// elsewhere, the end point comes first.
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.76517f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.23057f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.91161f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.61701f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.91161f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.37799f * mainViewFrame.Height));
			// Across the top of the outer circle to the upper-left diagonal.
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.23483f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.23057f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.61872f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.08314f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.38128f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.08314f * mainViewFrame.Height));
			// Down the left side of the outer circle to the lower-left diagonal.
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.23483f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.76443f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.08839f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.37799f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.08839f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.61701f * mainViewFrame.Height));
			// Along the bottom back to the starting point, completing the outer loop.
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.76517f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.76443f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.38128f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.91186f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.61872f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.91186f * mainViewFrame.Height));
			// Connector inward to the inner circle's lower-right diagonal (73.865%, 73.774%); the
			// matching connector at the end of the path returns along the same line, so the ring
			// appears unbroken.
			maleuserPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.73865f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.73774f * mainViewFrame.Height));
			// From here the curves trace one side of the figure's lower body toward the center.
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.72721f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.74874f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.73490f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.74151f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.73109f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.74518f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.71220f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.74007f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.72424f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.75147f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.72499f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.74869f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.65940f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.71627f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.69870f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.73097f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.68765f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.72665f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.60868f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.69306f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.63472f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.70721f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.62584f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.70452f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.57400f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.66343f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.58676f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.67842f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.57400f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.66343f * mainViewFrame.Height));
			// A run of short straight segments up one side of the neck, from (57.125%, 59.3%) to
			// (60.418%, 51.606%).
			maleuserPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.57125f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.59300f * mainViewFrame.Height));
			maleuserPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.58472f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.57831f * mainViewFrame.Height));
			maleuserPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.59709f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.56335f * mainViewFrame.Height));
			maleuserPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.60398f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.53932f * mainViewFrame.Height));
			maleuserPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.60418f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.51606f * mainViewFrame.Height));
			// The head outline begins here and runs across the top to the other side of the neck;
			// it rises to about 23% of the height.
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.62083f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.51278f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.60418f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.51606f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.61474f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.51891f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.62851f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.49153f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.62691f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.50665f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.62851f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.49153f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.63186f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.46227f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.62851f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.49153f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.63421f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.47373f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.61911f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.44570f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.62951f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.45081f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.61911f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.44570f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.63468f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.38189f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.61911f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.44570f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.63233f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.41314f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.63298f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.31811f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.63703f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.35064f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.63298f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.31811f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.61453f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.28195f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.63298f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.31811f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.62884f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.29781f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.59037f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.26213f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.60918f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.27603f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.59717f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.26464f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.56748f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.26073f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.57897f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.25792f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.56748f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.26073f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.55938f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.24796f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.56748f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.26073f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.56586f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.25398f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.54544f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.24031f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.55610f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.24491f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.55018f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.24349f * mainViewFrame.Height));
			// The highest part of the head outline, near (50.364%, 23.057%).
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.50364f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.23057f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.53307f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.23202f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.50474f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.23028f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.44781f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.23832f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.50268f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.23081f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.47171f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.23165f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.40801f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.25726f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.42390f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.24499f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.40801f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.25726f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.37912f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.28925f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.40801f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.25726f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.38929f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.27339f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.36732f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.32070f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.36895f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.30511f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.36732f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.32070f * mainViewFrame.Height));
			// Descending the far side of the head outline.
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.36732f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.37989f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.36732f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.32070f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.36437f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.34864f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.37912f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.44570f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.37027f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.41114f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.37912f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.44570f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.36738f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.46071f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.37912f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.44570f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.37033f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.44925f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.36630f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.47261f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.36619f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.46533f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.36653f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.46600f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.36732f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.49153f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.36598f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.48239f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.36732f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.49153f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.38075f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.51405f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.36732f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.49153f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.37353f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.50768f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.39620f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.51702f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.38797f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.52042f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.39620f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.51702f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.39813f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.54209f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.39620f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.51702f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.39519f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.53111f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.41267f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.57543f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.40108f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.55306f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.41267f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.57543f * mainViewFrame.Height));
			// Straight segments down the other side of the neck, mirroring the ones near x 57%.
			maleuserPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.42875f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.59300f * mainViewFrame.Height));
			// The neck base on this side sits at 42.5% across, matching the 57.4% point on the
			// other side about the center.
			maleuserPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.42500f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.66343f * mainViewFrame.Height));
			// Lower body on this side, curving out to the inner circle.
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.39186f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.69306f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.42500f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.66343f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.41692f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.68065f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.29134f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.73774f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.37009f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.70384f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.30962f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.72830f * mainViewFrame.Height));
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.27324f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.74915f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.28238f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.74236f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.27378f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.74964f * mainViewFrame.Height));
			// Reaches the inner circle's lower-left diagonal (26.135%, 73.774%).
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.26135f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.73774f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.26921f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.74546f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.26524f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.74166f * mainViewFrame.Height));
			// Up the left side of the inner circle to its upper-left diagonal; the inner circle
			// has radius about 33.75%, since 0.73865 - 0.5 = 0.23865 = 0.3375 * cos 45°.
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.26135f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.25726f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.12955f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.60506f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.12955f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.38994f * mainViewFrame.Height));
			// Across the top of the inner circle.
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.73865f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.25726f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.39315f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.12458f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.60685f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.12458f * mainViewFrame.Height));
			// Down the right side of the inner circle, back to (73.865%, 73.774%) where the inward
			// connector arrived.
			maleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.73865f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.73774f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.87045f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.38994f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.87045f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.60506f * mainViewFrame.Height));
			// Connector back out to the starting point on the outer circle, so ClosePath adds no
			// extra edge.
			maleuserPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.76517f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.76443f * mainViewFrame.Height));
			maleuserPath.ClosePath();

			// One Fill with tintColor paints the ring and the figure together.
			maleuserPath.Fill(canvas, tintColor);

		}

		/// <summary>
		/// Same construction as the method above: an outer circle, a short inward connector at the
		/// lower right, an inner edge holding a figure outline and an inner circle, and a connector
		/// back out, filled as one contour in tintColor. The circles are slightly flatter here
		/// (outer ring from 23.410% to 76.090% of the height rather than 23.057% to 76.443%), and
		/// the figure outline differs.
		/// </summary>
		public static void DrawBtnFemale(Canvas canvas, Color backColor, Color tintColor, SizeF actualSize)
		{
			// General Declarations

			// Local Variables
			var mainViewFrame = new RectangleF(0, 0, actualSize.Width, actualSize.Height);

			// Female
			var femaleuserPath = new UIBezierPath();
			// Starts on the outer circle at its lower-right diagonal, at the same x as the other
			// ring but at y 76.090%.
			femaleuserPath.MoveTo(new PointF(mainViewFrame.GetMinX() + 0.76517f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.76090f * mainViewFrame.Height));
			// Four curves around the outer circle, end point first in each call.
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.76517f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.23410f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.91161f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.61543f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.91161f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.37957f * mainViewFrame.Height));
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.23483f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.23410f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.61872f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.08863f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.38128f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.08863f * mainViewFrame.Height));
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.23483f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.76090f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.08839f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.37957f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.08839f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.61543f * mainViewFrame.Height));
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.76517f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.76090f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.38128f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.90637f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.61872f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.90637f * mainViewFrame.Height));
			// Connector inward to the inner circle's lower-right diagonal (73.865%, 73.456%).
			femaleuserPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.73865f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.73456f * mainViewFrame.Height));
			// Lower body on the right side of the figure, curving toward the center.
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.72721f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.74541f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.73490f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.73828f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.73109f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.74190f * mainViewFrame.Height));
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.71220f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.73685f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.72424f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.74810f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.72499f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.74537f * mainViewFrame.Height));
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.65940f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.71337f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.69870f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.72788f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.68765f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.72361f * mainViewFrame.Height));
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.60868f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.69047f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.63472f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.70443f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.62979f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.70335f * mainViewFrame.Height));
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.57497f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.66184f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.58758f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.67759f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.57497f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.66184f * mainViewFrame.Height));
			// Three straight segments run across at about 63% of the height, from (57.133%,
			// 63.391%) to (63.976%, 62.43%), before the outline curves outward again.
			femaleuserPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.57133f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.63391f * mainViewFrame.Height));
			femaleuserPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.60833f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.63108f * mainViewFrame.Height));
			femaleuserPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.63976f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.62430f * mainViewFrame.Height));
			// A wider outline on this side, reaching out to about 68.3% across before rising.
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.66525f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.61392f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.63976f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.62430f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.65443f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.61999f * mainViewFrame.Height));
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.68270f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.59856f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.67606f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.60785f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.68054f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.60594f * mainViewFrame.Height));
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.67387f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.58440f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.68485f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.59118f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.67751f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.59233f * mainViewFrame.Height));
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.66803f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.56638f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.67022f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.57647f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.66868f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.56941f * mainViewFrame.Height));
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.66551f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.53733f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.66738f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.56336f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.66544f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.55627f * mainViewFrame.Height));
			// A long curve up the outer side of the figure, from about 53.7% to 41.2% of the
			// height.
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.66428f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.41191f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.66563f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.50510f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.66697f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.45178f * mainViewFrame.Height));
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.65322f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.31481f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.66001f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.34862f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.65322f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.31481f * mainViewFrame.Height));
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.61457f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.26333f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.65322f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.31481f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.63980f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.28039f * mainViewFrame.Height));
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.58895f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.25029f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.60620f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.25768f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.59840f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.25188f * mainViewFrame.Height));
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.55428f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.24936f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.57455f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.24787f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.55456f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.24962f * mainViewFrame.Height));
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.54162f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.23809f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.55100f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.24635f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.54636f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.24123f * mainViewFrame.Height));
			// Near the top of the figure outline, at about 23% of the height.
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.50545f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.23187f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.52925f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.22990f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.50656f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.23159f * mainViewFrame.Height));
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.47442f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.23408f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.50484f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.23203f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.49034f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.23146f * mainViewFrame.Height));
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.44781f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.24175f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.46535f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.23557f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.45649f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.23936f * mainViewFrame.Height));
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.40801f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.26044f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.42390f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.24834f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.40801f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.26044f * mainViewFrame.Height));
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.37912f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.29201f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.40801f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.26044f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.38929f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.27636f * mainViewFrame.Height));
			// The far side of the figure outline, descending on the left.
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.36099f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.32638f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.36895f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.30766f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.36099f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.32638f * mainViewFrame.Height));
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.35006f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.36274f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.36099f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.32638f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.35501f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.34180f * mainViewFrame.Height));
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.34088f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.41622f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.34512f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.38369f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.34088f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.41622f * mainViewFrame.Height));
			// Two straight segments down the left side, from (33.984%, 50.093%) to (33.506%,
			// 56.741%).
			femaleuserPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.33984f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.50093f * mainViewFrame.Height));
			femaleuserPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.33506f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.56741f * mainViewFrame.Height));
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.33018f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.58333f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.33506f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.56741f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.33436f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.57527f * mainViewFrame.Height));
			// The outline's leftmost excursion, at 31.653% across.
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.31833f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.59962f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.32600f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.59138f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.31653f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.59223f * mainViewFrame.Height));
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.33812f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.61489f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.32013f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.60702f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.32565f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.60793f * mainViewFrame.Height));
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.36839f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.62621f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.34643f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.61953f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.35754f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.62234f * mainViewFrame.Height));
			// Returns inward to (42.915%, 63.352%), roughly mirroring the 57.133% point on the
			// other side.
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.42915f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.63352f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.39550f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.63591f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.42915f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.63352f * mainViewFrame.Height));
			// Straight step down to the base of this side of the figure.
			femaleuserPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.42618f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.66019f * mainViewFrame.Height));
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.39186f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.69047f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.42618f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.66019f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.41692f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.67823f * mainViewFrame.Height));
			// Lower body on the left, curving out to the inner circle.
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.29134f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.73456f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.37009f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.70111f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.30962f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.72524f * mainViewFrame.Height));
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.27324f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.74581f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.28238f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.73912f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.27378f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.74630f * mainViewFrame.Height));
			// Reaches the inner circle's lower-left diagonal (26.135%, 73.456%).
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.26135f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.73456f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.26921f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.74218f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.26524f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.73842f * mainViewFrame.Height));
			// Up the left side of the inner circle.
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.26135f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.26044f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.12955f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.60363f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.12955f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.39137f * mainViewFrame.Height));
			// Across the top of the inner circle at 26.044% of the height.
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.73865f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.26044f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.39315f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.12952f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.60685f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.12952f * mainViewFrame.Height));
			// Down the right side of the inner circle back to where the inward connector arrived.
			femaleuserPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.73865f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.73456f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.87045f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.39137f * mainViewFrame.Height),
										  new PointF(mainViewFrame.GetMinX() + 0.87045f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.60363f * mainViewFrame.Height));
			// Connector back out to the start on the outer circle.
			femaleuserPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.76517f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.76090f * mainViewFrame.Height));
			femaleuserPath.ClosePath();

			// The ring and the figure are painted together in tintColor.
			femaleuserPath.Fill(canvas, tintColor);

		}

		/// <summary>
		/// Draws a bin-like icon entirely with strokes in tintColor inside a rounded-off
		/// sub-rectangle: three vertical lines, a right and a left half of the body that mirror
		/// each other, a lid line across the top and a handle above it. The parts are independent
		/// paths drawn one after another, so later strokes overlap earlier ones where they meet.
		/// </summary>
		public static void DrawBtnDelete(Canvas canvas, Color backColor, Color tintColor, SizeF actualSize)
		{
			// General declarations
			var binLineColor = Color.Gray;

			// Local variables
			SizeF baseSize = new SizeF(200, 200);
			// Same scaling as the first method: 200 divided by the real height, so a 100-unit view
			// gives 2.
			var resizing = 1 * baseSize.Height / actualSize.Height;
			// 5 / ratio, i.e. 5 * height / 200: 2.5 for a 100-unit view, 1 for 40, and 0 when the
			// height is 0 and the ratio becomes infinity.
			var thickness = 5 / resizing;

			// The full view; only its size feeds the sub-rectangle below.
			var mainViewFrame = new RectangleF(0, 0, actualSize.Width, actualSize.Height);
			// Sub-rectangle holding the icon. Floor(x + 0.5) rounds a non-negative value to the
			// nearest whole unit, and the small offsets nudge edges off whole units. For a 100x100
			// view: X = floor(20.5) = 20, Y = floor(16.844) + 0.31 = 16.31, width = floor(81.5) -
			// 20 = 61, height = floor(86.156) - 16 + 0.38 = 70.38, giving (20, 16.31, 61, 70.38).
			var bin = new RectangleF(mainViewFrame.GetMinX() + (float)Math.Floor((mainViewFrame.Width * .20000f) + .5f), mainViewFrame.GetMinY() + (float)Math.Floor((mainViewFrame.Height * .16654f) + .19f) + .31f, (float)Math.Floor((mainViewFrame.Width * .81000f) + .5f) - (float)Math.Floor((mainViewFrame.Width * .20000f) + .5f), (float)Math.Floor((mainViewFrame.Height * .86346f) - 0.19f) - (float)Math.Floor((mainViewFrame.Height * .16654f) + .19f) + .38f);


			// Bin line 1
			var binLine1Path = new UIBezierPath();
			// First vertical line at 29.098% of the bin width; in the 100x100 example x = 20 +
			// 17.75 = 37.75, from y about 24.99.
			binLine1Path.MoveTo(new PointF(bin.GetMinX() + .29098f * bin.Width, bin.GetMinY() + 0.12334f * bin.Height));
			// It runs down to 94.122% of the bin height (y about 82.55 in the example), slightly
			// shorter than the other two lines, which reach 94.84%.
			binLine1Path.AddLineTo(new PointF(bin.GetMinX() + .29098f * bin.Width, bin.GetMinY() + 0.94122f * bin.Height));
			// Going back to the start makes the path double back on itself, so it encloses no
			// area; the visible line comes from the stroke.
			binLine1Path.AddLineTo(new PointF(bin.GetMinX() + .29098f * bin.Width, bin.GetMinY() + 0.12334f * bin.Height));
			binLine1Path.ClosePath();
			// binLineColor holds Color.Gray. The fill is applied before the stroke, so the tint
			// stroke is drawn on top.
			binLine1Path.Fill(canvas, binLineColor);
			// LineWidth is set after Fill and before Stroke, so only the stroke uses the scaled
			// width.
			binLine1Path.LineWidth = thickness;
			binLine1Path.Stroke(canvas, tintColor);


			// Bin line 2
			var binLine2Path = new UIBezierPath();
			// Second line at 50.41% of the bin width, x = 50.75 in the example, 13 units right of
			// the first.
			binLine2Path.MoveTo(new PointF(bin.GetMinX() + .50410f * bin.Width, bin.GetMinY() + .12334f * bin.Height));
			binLine2Path.AddLineTo(new PointF(bin.GetMinX() + .50410f * bin.Width, bin.GetMinY() + .94840f * bin.Height));
			binLine2Path.AddLineTo(new PointF(bin.GetMinX() + .50410f * bin.Width, bin.GetMinY() + .12334f * bin.Height));
			binLine2Path.ClosePath();
			// Gray fill first, then the tint stroke, as with the first line.
			binLine2Path.Fill(canvas, binLineColor);
			binLine2Path.LineWidth = thickness;
			binLine2Path.Stroke(canvas, tintColor);

			// Bin line 3
			var binLine3Path = new UIBezierPath();
			// Third line at 70.902%, x = 63.25 in the example, keeping the same 13-unit spacing.
			binLine3Path.MoveTo(new PointF(bin.GetMinX() + .70902f * bin.Width, bin.GetMinY() + .12334f * bin.Height));
			binLine3Path.AddLineTo(new PointF(bin.GetMinX() + .70902f * bin.Width, bin.GetMinY() + .94840f * bin.Height));
			binLine3Path.AddLineTo(new PointF(bin.GetMinX() + .70902f * bin.Width, bin.GetMinY() + .12334f * bin.Height));
			binLine3Path.ClosePath();
			binLine3Path.Fill(canvas, binLineColor);
			binLine3Path.LineWidth = thickness;
			binLine3Path.Stroke(canvas, tintColor);


			// Bin Body
			var binBody = new UIBezierPath();
			// Right half of the body, left open: it starts at the bottom just left of center, runs
			// right along the bottom edge, rounds the corner, climbs the slanted side and returns
			// left along the top.
			binBody.MoveTo(new PointF(bin.GetMinX() + .49180f * bin.Width, bin.GetMinY() + 1.00000f * bin.Height));
			// Bottom edge of the right half, ending at 74.59% across.
			binBody.AddLineTo(new PointF(bin.GetMinX() + .74590f * bin.Width, bin.GetMinY() + 1.00000f * bin.Height));
			// Rounded lower-right corner; as elsewhere, the first point is the curve's end and the
			// next two are its control points.
			binBody.AddCurveToPoint(new PointF(bin.GetMinX() + .79508f * bin.Width, bin.GetMinY() + .97996f * bin.Height),
									new PointF(bin.GetMinX() + .74590f * bin.Width, bin.GetMinY() + 1.00000f * bin.Height),
									new PointF(bin.GetMinX() + .77737f * bin.Width, bin.GetMinY() + .99364f * bin.Height));
			// Finishes the corner at (81.675%, 94.526%); the second control point equals the end
			// point.
			binBody.AddCurveToPoint(new PointF(bin.GetMinX() + .81675f * bin.Width, bin.GetMinY() + .94526f * bin.Height),
									new PointF(bin.GetMinX() + .81279f * bin.Width, bin.GetMinY() + .96627f * bin.Height),
									new PointF(bin.GetMinX() + .81675f * bin.Width, bin.GetMinY() + .94526f * bin.Height));
			// Slanted side: x grows from 81.675% at the bottom to 90.164% at the top, so the body
			// widens upward.
			binBody.AddLineTo(new PointF(bin.GetMinX() + .90164f * bin.Width, bin.GetMinY() + .06457f * bin.Height));
			// Top edge of the right half, back to 49.18% across at the lid height 6.457%. No
			// ClosePath follows, so the stroke leaves the center open and the left half supplies
			// the rest.
			binBody.AddLineTo(new PointF(bin.GetMinX() + .49180f * bin.Width, bin.GetMinY() + .06457f * bin.Height));
			// Round joins soften the corners where the straight runs meet, including the sharp
			// top-right corner.
			binBody.LineJoinStyle = Paint.Join.Round;
			binBody.LineWidth = thickness;
			binBody.Stroke(canvas, tintColor);


			// Bin Border
			var binBorder = new UIBezierPath();
			// Left half of the body, the mirror of the right half. Each pair of x fractions adds
			// to 0.99181 (0.74590 + 0.24591, 0.90164 + 0.09017), so the halves mirror about x =
			// 49.59% of the bin width, and their center ends overlap slightly (49.18% versus
			// 50.001%).
			binBorder.MoveTo(new PointF(bin.GetMinX() + .50001f * bin.Width, bin.GetMinY() + 1.00000f * bin.Height));
			binBorder.AddLineTo(new PointF(bin.GetMinX() + .24591f * bin.Width, bin.GetMinY() + 1.00000f * bin.Height));
			binBorder.AddCurveToPoint(new PointF(bin.GetMinX() + .19673f * bin.Width, bin.GetMinY() + .97996f * bin.Height),
									 new PointF(bin.GetMinX() + .24591f * bin.Width, bin.GetMinY() + 1.00000f * bin.Height),
									 new PointF(bin.GetMinX() + .21444f * bin.Width, bin.GetMinY() + .99364f * bin.Height));
			binBorder.AddCurveToPoint(new PointF(bin.GetMinX() + .17506f * bin.Width, bin.GetMinY() + .94526f * bin.Height),
									 new PointF(bin.GetMinX() + .17902f * bin.Width, bin.GetMinY() + .96627f * bin.Height),
									 new PointF(bin.GetMinX() + .17506f * bin.Width, bin.GetMinY() + .94526f * bin.Height));
			// Slanted left side, reaching 9.017% across at the top.
			binBorder.AddLineTo(new PointF(bin.GetMinX() + .09017f * bin.Width, bin.GetMinY() + .06457f * bin.Height));
			binBorder.AddLineTo(new PointF(bin.GetMinX() + .50001f * bin.Width, bin.GetMinY() + .06457f * bin.Height));
			// Same round joins and width as the right half, so the two halves match.
			binBorder.LineJoinStyle = Paint.Join.Round;
			binBorder.LineWidth = thickness;
			binBorder.Stroke(canvas, tintColor);


			// Bin cap
			var binCapPath = new UIBezierPath();
			// Lid line across the full bin width at the same height (6.457%) as the tops of the
			// two body halves.
			binCapPath.MoveTo(new PointF(bin.GetMinX() + 0.00000f * bin.Width, bin.GetMinY() + .06457f * bin.Height));
			binCapPath.AddLineTo(new PointF(bin.GetMinX() + 1.00000f * bin.Width, bin.GetMinY() + 0.06457f * bin.Height));
			// Doubles back to the start, so, as with the inner lines, the gray fill covers no area
			// and the stroke provides the line.
			binCapPath.AddLineTo(new PointF(bin.GetMinX() + 0.00000f * bin.Width, bin.GetMinY() + 0.06457f * bin.Height));
			binCapPath.ClosePath();
			binCapPath.Fill(canvas, binLineColor);
			binCapPath.LineWidth = thickness;
			binCapPath.Stroke(canvas, tintColor);

			// Bin cap 2
			var binCapPath2 = new UIBezierPath();
			// Handle above the lid, symmetric about the center: 39.344% + 60.656% = 100%.
			binCapPath2.MoveTo(new PointF(bin.GetMinX() + .39344f * bin.Width, bin.GetMinY() + .06457f * bin.Height));
			// Left post of the handle rises from the lid line to 2.87% of the bin height.
			binCapPath2.AddLineTo(new PointF(bin.GetMinX() + .39344f * bin.Width, bin.GetMinY() + .02870f * bin.Height));
			binCapPath2.AddCurveToPoint(new PointF(bin.GetMinX() + .40196f * bin.Width, bin.GetMinY() + 0.00859f * bin.Height),
										new PointF(bin.GetMinX() + .39344f * bin.Width, bin.GetMinY() + .02870f * bin.Height),
										new PointF(bin.GetMinX() + .39377f * bin.Width, bin.GetMinY() + .01577f * bin.Height));
			// Rounded corner up to the handle's top edge, which lies on the bin rectangle's top (y
			// fraction 0).
			binCapPath2.AddCurveToPoint(new PointF(bin.GetMinX() + .42623f * bin.Width, bin.GetMinY() + 0.00000f * bin.Height),
										new PointF(bin.GetMinX() + .41016f * bin.Width, bin.GetMinY() + .00142f * bin.Height),
										new PointF(bin.GetMinX() + .42623f * bin.Width, bin.GetMinY() + 0.00000f * bin.Height));
			// Top edge of the handle, from 42.623% to 57.377% across.
			binCapPath2.AddLineTo(new PointF(bin.GetMinX() + .57377f * bin.Width, bin.GetMinY() + 0.00000f * bin.Height));
			binCapPath2.AddCurveToPoint(new PointF(bin.GetMinX() + .59706f * bin.Width, bin.GetMinY() + .01039f * bin.Height),
										new PointF(bin.GetMinX() + .57377f * bin.Width, bin.GetMinY() + 0.00000f * bin.Height),
										new PointF(bin.GetMinX() + .58887f * bin.Width, bin.GetMinY() + .00321f * bin.Height));
			binCapPath2.AddCurveToPoint(new PointF(bin.GetMinX() + .60656f * bin.Width, bin.GetMinY() + .02870f * bin.Height),
										new PointF(bin.GetMinX() + .60526f * bin.Width, bin.GetMinY() + .01756f * bin.Height),
										new PointF(bin.GetMinX() + .60656f * bin.Width, bin.GetMinY() + .02870f * bin.Height));
			// Right post down to the lid line, mirroring the left post.
			binCapPath2.AddLineTo(new PointF(bin.GetMinX() + .60656f * bin.Width, bin.GetMinY() + .06457f * bin.Height));
			// Back along the lid line to the start; ClosePath then closes a loop that is already
			// back at its starting point.
			binCapPath2.AddLineTo(new PointF(bin.GetMinX() + .39344f * bin.Width, bin.GetMinY() + .06457f * bin.Height));
			binCapPath2.ClosePath();
			binCapPath2.LineWidth = thickness;
			// The handle is only stroked, with no gray fill beforehand.
			binCapPath2.Stroke(canvas, tintColor);
		}
		
		/// <summary>
		/// Badge drawing: first fills a circle in tintColor spanning 10% to 90% of each dimension,
		/// rounded to whole units, then fills a glyph path in backColor on top of it. The circle's
		/// edges use floor(x + 0.5), so a 45-unit view gives left 5, right 41 and width 36. The
		/// glyph path repeats a larger circle (5% to 95%) as its first subpath and adds the glyph
		/// outline as a second subpath.
		/// </summary>
		public static void DrawBtnTwitter(Canvas canvas, Color backColor, Color tintColor, SizeF actualSize)
		{
			// General Declarations

			// Local Variables
			var mainViewFrame = new RectangleF(0, 0, actualSize.Width, actualSize.Height);

			// Circle
			UIBezierPath.FromOval(new RectangleF(mainViewFrame.GetMinX() + (float)Math.Floor(mainViewFrame.Width * .10000f + .50f), mainViewFrame.GetMinY() + (float)Math.Floor(mainViewFrame.Height * .10000f + .50f), (float)Math.Floor(mainViewFrame.Width * .90000f + .50f) - (float)Math.Floor(mainViewFrame.Width * .10000f + .50f), (float)Math.Floor(mainViewFrame.Height * .90000f + .50f) - (float)Math.Floor(mainViewFrame.Height * .10000f + .50f))).Fill(canvas, tintColor);


			// Twitter Group
			var twitterGroupPath = new UIBezierPath();
			// Outer subpath: a circle inset 5% (radius 45% of the frame), larger than the 40% tint
			// circle filled just before.
			twitterGroupPath.MoveTo(new PointF(mainViewFrame.GetMinX() + 0.50000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.05000f * mainViewFrame.Height));
			// Control points at 25.145% come from 50% - 45% * 0.5523 ≈ 25.15%, the usual
			// four-curve circle approximation. As elsewhere, end point first, then the two
			// controls.
			twitterGroupPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.05000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.50000f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.25145f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.05000f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.05000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.25147f * mainViewFrame.Height));
			// Second quarter, down the left side to the bottom point (50%, 95%).
			twitterGroupPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.50000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.95000f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.05000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.74854f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.25145f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.95000f * mainViewFrame.Height));
			// Third quarter, to the rightmost point (95%, 50%).
			twitterGroupPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.95000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.50000f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.74853f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.95000f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.95000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.74854f * mainViewFrame.Height));
			// Fourth quarter, back up to the top point where the subpath started.
			twitterGroupPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.50000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.05000f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.95000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.25147f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.74853f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.05000f * mainViewFrame.Height));
			// Closes the outer circle before the glyph subpath begins.
			twitterGroupPath.ClosePath();
			// Glyph subpath; it starts near the right middle at (68.301%, 41.864%) and runs
			// leftward and down first.
			twitterGroupPath.MoveTo(new PointF(mainViewFrame.GetMinX() + 0.68301f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.41864f * mainViewFrame.Height));
			twitterGroupPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.68326f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.43012f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.68320f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.42245f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.68326f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.42627f * mainViewFrame.Height));
			// The glyph's lower body sweeps from the right down to (43.109%, 68.23%).
			twitterGroupPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.43109f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.68230f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.68326f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.54724f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.59411f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.68230f * mainViewFrame.Height));
			twitterGroupPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.29525f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.64246f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.38105f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.68230f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.33447f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.66762f * mainViewFrame.Height));
			// A tail that turns back up near the lower left at about 29.5% across.
			twitterGroupPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.31638f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.64371f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.30217f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.64330f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.30922f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.64371f * mainViewFrame.Height));
			twitterGroupPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.42646f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.60576f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.35791f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.64371f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.39613f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.62954f * mainViewFrame.Height));
			twitterGroupPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.34366f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.54422f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.38768f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.60506f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.35494f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.57942f * mainViewFrame.Height));
			twitterGroupPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.36034f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.54582f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.34908f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.54524f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.35463f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.54582f * mainViewFrame.Height));
			twitterGroupPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.38368f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.54270f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.36841f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.54582f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.37625f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.54473f * mainViewFrame.Height));
			// Upper-left part of the glyph, stepping up in stages to about 34.7% of the height.
			twitterGroupPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.31258f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.45579f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.34315f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.53456f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.31258f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.49874f * mainViewFrame.Height));
			twitterGroupPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.31260f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.45468f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.31258f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.45541f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.31258f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.45505f * mainViewFrame.Height));
			twitterGroupPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.35274f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.46577f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.32454f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.46132f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.33822f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.46530f * mainViewFrame.Height));
			twitterGroupPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.31332f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.39199f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.32895f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.44987f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.31332f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.42275f * mainViewFrame.Height));
			twitterGroupPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.32531f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.34744f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.31332f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.37575f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.31768f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.36054f * mainViewFrame.Height));
			// Crosses to the middle of the glyph at about 50.8% across.
			twitterGroupPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.50799f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.44005f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.36901f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.40107f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.43433f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.43634f * mainViewFrame.Height));
			twitterGroupPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.50570f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.41984f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.50647f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.43356f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.50570f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.42679f * mainViewFrame.Height));
			// The glyph's upper right, reaching up to 33.122% of the height.
			twitterGroupPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.59432f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.33122f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.50570f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.37090f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.54538f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.33122f * mainViewFrame.Height));
			twitterGroupPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.65901f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.35921f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.61981f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.33122f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.64285f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.34198f * mainViewFrame.Height));
			// A pointed tip that reaches out to 71.53% across.
			twitterGroupPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.71530f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.33770f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.67920f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.35523f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.69818f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.34786f * mainViewFrame.Height));
			twitterGroupPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.67633f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.38673f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.70867f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.35839f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.69463f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.37577f * mainViewFrame.Height));
			// A second tip at 72.724% across, after which the outline returns to its start.
			twitterGroupPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.72724f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.37278f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.69426f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.38458f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.71134f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.37983f * mainViewFrame.Height));
			// Back to the glyph's starting point, so ClosePath adds nothing.
			twitterGroupPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.68301f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.41864f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.71537f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.39054f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.70033f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.40616f * mainViewFrame.Height));
			twitterGroupPath.ClosePath();
			twitterGroupPath.MiterLimit = 4;

			// Both subpaths are filled in backColor in one call, after the tint circle, so they
			// are drawn on top of it. Which parts end up backColor and which let the tint circle
			// show through depends on how UIBezierPath.Fill handles the nested subpaths.
			twitterGroupPath.Fill(canvas, backColor);

		}

		/// <summary>
		/// Same badge layout as above: a tintColor circle from 10% to 90% rounded to whole units,
		/// then one path filled in backColor that holds a 5%-inset circle and a straight-edged
		/// glyph as a second subpath.
		/// </summary>
		public static void DrawBtnFacebook(Canvas canvas, Color backColor, Color tintColor, SizeF actualSize)
		{
			// General Declarations

			// Local Variables
			var mainViewFrame = new RectangleF(0, 0, actualSize.Width, actualSize.Height);

			// Circle
			UIBezierPath.FromOval(new RectangleF(mainViewFrame.GetMinX() + (float)Math.Floor(mainViewFrame.Width * .10000f + .50f), mainViewFrame.GetMinY() + (float)Math.Floor(mainViewFrame.Height * .10000f + .50f), (float)Math.Floor(mainViewFrame.Width * .90000f + .50f) - (float)Math.Floor(mainViewFrame.Width * .10000f + .50f), (float)Math.Floor(mainViewFrame.Height * .90000f + .50f) - (float)Math.Floor(mainViewFrame.Height * .10000f + .50f))).Fill(canvas, tintColor);


			// Path
			var pathPath = new UIBezierPath();
			// Outer circle of radius 45%; control points at about 25.15% from the edges give the
			// cubic approximation of each quarter.
			pathPath.MoveTo(new PointF(mainViewFrame.GetMinX() + 0.50000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.05000f * mainViewFrame.Height));
			pathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.05000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.50000f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.25149f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.05000f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.05000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.25149f * mainViewFrame.Height));
			pathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.50000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.95000f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.05000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.74851f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.25149f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.95000f * mainViewFrame.Height));
			pathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.95000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.50000f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.74851f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.95000f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.95000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.74851f * mainViewFrame.Height));
			// The last quarter uses 25.143% for one control where the others use 25.149%, a small
			// asymmetry that has no visible effect at icon sizes.
			pathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.50000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.05000f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.95000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.25143f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.74851f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.05000f * mainViewFrame.Height));
			// Closes the outer circle; the next MoveTo starts the glyph.
			pathPath.ClosePath();
			// Glyph subpath, mostly straight edges: a stem between x 44.133% and 54.258% that
			// reaches down to 77%, a crossbar from 37.383% to about 62.6% between heights 40.7%
			// and 50%, and an upper part that curves round to the top at 23%.
			pathPath.MoveTo(new PointF(mainViewFrame.GetMinX() + 0.61633f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.49994f * mainViewFrame.Height));
			pathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.54258f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.50000f * mainViewFrame.Height));
			// The stem's right edge runs down to the bottom of the glyph at 77% of the height.
			pathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.54252f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.77000f * mainViewFrame.Height));
			pathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.44133f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.77000f * mainViewFrame.Height));
			pathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.44133f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.50000f * mainViewFrame.Height));
			// The crossbar's left end at 37.383% across.
			pathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.37383f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.50000f * mainViewFrame.Height));
			pathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.37383f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.40696f * mainViewFrame.Height));
			pathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.44133f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.40691f * mainViewFrame.Height));
			// The stem rises to 35.212% before curving to the top.
			pathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.44122f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.35212f * mainViewFrame.Height));
			// Rounded corner from the stem up to the glyph's top edge at (55.119%, 23%).
			pathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.55119f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.23000f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.44122f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.27618f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.46181f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.23000f * mainViewFrame.Height));
			// Top edge out to 62.566% across, then down the right side to 32.309%.
			pathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.62566f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.23000f * mainViewFrame.Height));
			pathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.62566f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.32309f * mainViewFrame.Height));
			pathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.57909f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.32309f * mainViewFrame.Height));
			// A smaller inner curve back to the stem's inner edge at 54.258% across.
			pathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.54258f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.36033f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.54427f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.32309f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.54258f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.33609f * mainViewFrame.Height));
			pathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.54247f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.40691f * mainViewFrame.Height));
			// The crossbar's right side reaches 62.617% across; the last segment slants slightly
			// inward to 61.633% on the way back down.
			pathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.62617f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.40691f * mainViewFrame.Height));
			pathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.61633f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.49994f * mainViewFrame.Height));
			pathPath.ClosePath();
			pathPath.MiterLimit = 4;

			// One Fill in backColor on top of the tint circle; how the glyph and ring interact
			// follows UIBezierPath.Fill's handling of nested subpaths.
			pathPath.Fill(canvas, backColor);

		}

		/// <summary>
		/// Same badge layout again, with a glyph made of three closed subpaths after the outer
		/// circle: a vertical bar, a small circle above it, and a two-stemmed arch shape to the
		/// right. The circle computation casts each product to double before Math.Floor; Math.Floor
		/// has no float overload, so the other methods reach the same double version through
		/// implicit conversion and the results match.
		/// </summary>
		public static void DrawBtnLinkedIn(Canvas canvas, Color backColor, Color tintColor, SizeF actualSize)
		{
			// General Declarations

			// Local Variables
			var mainViewFrame = new RectangleF(0, 0, actualSize.Width, actualSize.Height);

			// Circle
			UIBezierPath.FromOval(new RectangleF(mainViewFrame.GetMinX() + (float)Math.Floor((double)(mainViewFrame.Width * .10000f + .50f)), mainViewFrame.GetMinY() + (float)Math.Floor((double)(mainViewFrame.Height * .10000f + .50f)), (float)Math.Floor((double)(mainViewFrame.Width * .90000f + .50f)) - (float)Math.Floor((double)(mainViewFrame.Width * .10000f + .50f)), (float)Math.Floor((double)(mainViewFrame.Height * .90000f + .50f)) - (float)Math.Floor((double)(mainViewFrame.Height * .10000f + .50f)))).Fill(canvas, tintColor);


			// Path
			var pathPath = new UIBezierPath();
			// Outer circle inset 5%, identical to the one in the method above.
			pathPath.MoveTo(new PointF(mainViewFrame.GetMinX() + 0.50000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.05000f * mainViewFrame.Height));
			pathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.05000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.50000f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.25149f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.05000f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.05000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.25149f * mainViewFrame.Height));
			pathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.50000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.95000f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.05000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.74851f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.25149f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.95000f * mainViewFrame.Height));
			pathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.95000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.50000f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.74851f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.95000f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.95000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.74851f * mainViewFrame.Height));
			pathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.50000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.05000f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.95000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.25143f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.74851f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.05000f * mainViewFrame.Height));
			pathPath.ClosePath();
			// Left bar: a rectangle from x 27.5% to 38.75% and y 32.422% to 71.797%, closed back
			// at its start.
			pathPath.MoveTo(new PointF(mainViewFrame.GetMinX() + 0.38750f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.71797f * mainViewFrame.Height));
			pathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.27500f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.71797f * mainViewFrame.Height));
			pathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.27500f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.32422f * mainViewFrame.Height));
			pathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.38750f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.32422f * mainViewFrame.Height));
			pathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.38750f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.71797f * mainViewFrame.Height));
			pathPath.ClosePath();
			// Small circle above the bar, centered at (33.474%, 24.732%) with radius about 5.28%,
			// matching the bar's width of 11.25% to within a few hundredths.
			pathPath.MoveTo(new PointF(mainViewFrame.GetMinX() + 0.33474f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.30009f * mainViewFrame.Height));
			pathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.28203f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.24732f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.30560f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.30009f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.28203f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.27646f * mainViewFrame.Height));
			pathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.33474f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.19456f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.28203f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.21819f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.30566f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.19456f * mainViewFrame.Height));
			pathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.38750f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.24732f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.36388f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.19462f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.38750f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.21824f * mainViewFrame.Height));
			pathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.33474f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.30009f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.38750f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.27646f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.36388f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.30009f * mainViewFrame.Height));
			pathPath.ClosePath();
			// Right-hand shape: two stems of 11.25% width joined by an arch, starting at the
			// bottom right.
			pathPath.MoveTo(new PointF(mainViewFrame.GetMinX() + 0.78125f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.71797f * mainViewFrame.Height));
			pathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.66875f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.71797f * mainViewFrame.Height));
			pathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.66875f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.47452f * mainViewFrame.Height));
			// Inner arch curve, dipping down from the right stem to 42.603% of the height.
			pathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.62555f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.42603f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.66875f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.44600f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.66059f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.42603f * mainViewFrame.Height));
			pathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.55625f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.47452f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.56744f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.42603f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.55625f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.47452f * mainViewFrame.Height));
			// The inner stem's right edge, down to the baseline at 71.797%.
			pathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.55625f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.71797f * mainViewFrame.Height));
			pathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.44375f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.71797f * mainViewFrame.Height));
			// The left stem runs the full height from 32.422% to 71.797%, the same range as the
			// left bar.
			pathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.44375f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.32422f * mainViewFrame.Height));
			pathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.55625f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.32422f * mainViewFrame.Height));
			pathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.55625f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.36185f * mainViewFrame.Height));
			// Outer arch curve over the top, reaching 32.428%.
			pathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.66875f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.32428f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.57234f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.34953f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.61250f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.32428f * mainViewFrame.Height));
			pathPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.78125f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.47795f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.70520f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.32428f * mainViewFrame.Height),
									new PointF(mainViewFrame.GetMinX() + 0.78125f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.34610f * mainViewFrame.Height));
			// Down the right side to the baseline, closing the shape.
			pathPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.78125f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.71797f * mainViewFrame.Height));
			pathPath.ClosePath();
			pathPath.MiterLimit = 4;

			// The outer circle and all three glyph subpaths are filled together in backColor.
			pathPath.Fill(canvas, backColor);

		}

		/// <summary>
		/// Badge layout with three separate backColor fills after the tintColor circle: a small
		/// closed loop in the upper middle, a second closed loop lower down, and a final path
		/// holding the 5%-inset circle, a large glyph outline and a plus sign. Each Fill is its own
		/// call, so the first two loops are drawn independently of the last path's subpaths.
		/// </summary>
		public static void DrawBtnGooglePlus(Canvas canvas, Color backColor, Color tintColor, SizeF actualSize)
		{
			// General Declarations

			// Local Variables
			var mainViewFrame = new RectangleF(0, 0, actualSize.Width, actualSize.Height);

			// Circle
			UIBezierPath.FromOval(new RectangleF(mainViewFrame.GetMinX() + (float)Math.Floor(mainViewFrame.Width * .10000f + .50f), mainViewFrame.GetMinY() + (float)Math.Floor(mainViewFrame.Height * .10000f + .50f), (float)Math.Floor(mainViewFrame.Width * .90000f + .50f) - (float)Math.Floor(mainViewFrame.Width * .10000f + .50f), (float)Math.Floor(mainViewFrame.Height * .90000f + .50f) - (float)Math.Floor(mainViewFrame.Height * .10000f + .50f))).Fill(canvas, tintColor);


			// Path 3
			var path3Path = new UIBezierPath();
			// Small closed loop spanning roughly 32.8% to 51.6% across and 20% to 44.7% down; as
			// elsewhere, end point first, then controls.
			path3Path.MoveTo(new PointF(mainViewFrame.GetMinX() + 0.51642f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.35957f * mainViewFrame.Height));
			path3Path.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.40769f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.20041f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.51642f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.29728f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.47929f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.20041f * mainViewFrame.Height));
			path3Path.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.34722f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.22896f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.38518f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.20041f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.36106f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.21165f * mainViewFrame.Height));
			path3Path.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.32826f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.29300f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.33252f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.24715f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.32826f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.27044f * mainViewFrame.Height));
			path3Path.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.43616f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.44692f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.32826f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.35092f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.36189f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.44692f * mainViewFrame.Height));
			path3Path.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.49484f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.42274f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.45772f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.44692f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.48096f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.43660f * mainViewFrame.Height));
			path3Path.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.51642f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.35957f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.51469f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.40278f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.51642f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.37516f * mainViewFrame.Height));
			// Closes the loop back at (51.642%, 35.957%).
			path3Path.ClosePath();
			path3Path.MiterLimit = 4;

			// Filled in backColor on top of the tint circle.
			path3Path.Fill(canvas, backColor);


			// Google Plus
			var googlePlusPath = new UIBezierPath();
			// Second closed loop, lower down, spanning about 28.5% to 56.4% across and 58.6% to
			// 79.5% down.
			googlePlusPath.MoveTo(new PointF(mainViewFrame.GetMinX() + 0.46979f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.58708f * mainViewFrame.Height));
			googlePlusPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.44996f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.58622f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.46291f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.58622f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.45859f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.58622f * mainViewFrame.Height));
			googlePlusPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.35932f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.60011f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.44218f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.58622f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.39555f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.58792f * mainViewFrame.Height));
			googlePlusPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.28511f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.68917f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.34034f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.60699f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.28511f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.62777f * mainViewFrame.Height));
			googlePlusPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.43702f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.79477f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.28511f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.75060f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.34467f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.79477f * mainViewFrame.Height));
			googlePlusPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.56393f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.70133f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.51990f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.79477f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.56393f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.75489f * mainViewFrame.Height));
			googlePlusPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.46979f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.58708f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.56393f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.65709f * mainViewFrame.Height),
											new PointF(mainViewFrame.GetMinX() + 0.53544f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.63381f * mainViewFrame.Height));
			googlePlusPath.ClosePath();
			googlePlusPath.MiterLimit = 4;

			// Filled in backColor, independent of the loop above.
			googlePlusPath.Fill(canvas, backColor);


			// Google plus border
			var googlePlusBorderPath = new UIBezierPath();
			// Outer circle inset 5%, the first subpath of the last path.
			googlePlusBorderPath.MoveTo(new PointF(mainViewFrame.GetMinX() + 0.50000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.05000f * mainViewFrame.Height));
			googlePlusBorderPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.05000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.50000f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.25147f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.05000f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.05000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.25147f * mainViewFrame.Height));
			googlePlusBorderPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.50000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.95000f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.05000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.74853f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.25147f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.95000f * mainViewFrame.Height));
			googlePlusBorderPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.95000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.50000f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.74853f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.95000f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.95000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.74853f * mainViewFrame.Height));
			googlePlusBorderPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.50000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.05000f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.95000f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.25147f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.74853f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.05000f * mainViewFrame.Height));
			googlePlusBorderPath.ClosePath();
			// Large glyph outline, starting at its bottom at (39.517%, 83.21%).
			googlePlusBorderPath.MoveTo(new PointF(mainViewFrame.GetMinX() + 0.39517f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.83210f * mainViewFrame.Height));
			googlePlusBorderPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.20933f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.70822f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.26980f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.83210f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.20933f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.77237f * mainViewFrame.Height));
			googlePlusBorderPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.27587f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.60257f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.20933f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.67705f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.22486f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.63291f * mainViewFrame.Height));
			googlePlusBorderPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.44101f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.56266f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.32944f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.56965f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.40209f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.56534f * mainViewFrame.Height));
			googlePlusBorderPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.41508f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.50379f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.42887f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.54709f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.41508f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.53063f * mainViewFrame.Height));
			googlePlusBorderPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.42368f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.47001f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.41508f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.48909f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.41941f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.48042f * mainViewFrame.Height));
			googlePlusBorderPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.39604f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.47174f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.41416f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.47090f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.40470f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.47174f * mainViewFrame.Height));
			googlePlusBorderPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.25259f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.33571f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.30445f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.47174f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.25259f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.40326f * mainViewFrame.Height));
			googlePlusBorderPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.30787f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.21965f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.25259f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.29591f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.27071f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.25170f * mainViewFrame.Height));
			googlePlusBorderPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.47125f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.16789f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.35717f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.17894f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.42453f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.16789f * mainViewFrame.Height));
			// A straight top edge out to 64.156% across, followed by a slanted step back to
			// 58.535%.
			googlePlusBorderPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.64156f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.16789f * mainViewFrame.Height));
			googlePlusBorderPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.58535f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.20321f * mainViewFrame.Height));
			googlePlusBorderPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.53179f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.20321f * mainViewFrame.Height));
			googlePlusBorderPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.59310f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.32017f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.55166f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.21965f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.59310f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.25430f * mainViewFrame.Height));
			googlePlusBorderPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.52056f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.44317f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.59310f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.38422f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.55685f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.41462f * mainViewFrame.Height));
			googlePlusBorderPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.49632f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.48563f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.50930f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.45442f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.49632f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.46654f * mainViewFrame.Height));
			googlePlusBorderPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.51878f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.52289f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.49632f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.50464f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.50930f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.51503f * mainViewFrame.Height));
			// A short straight piece inside the lower part before the outline curves round the
			// bottom.
			googlePlusBorderPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.54993f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.54709f * mainViewFrame.Height));
			googlePlusBorderPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.62254f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.66841f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.58797f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.57913f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.62255f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.60858f * mainViewFrame.Height));
			googlePlusBorderPath.AddCurveToPoint(new PointF(mainViewFrame.GetMinX() + 0.39517f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.83210f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.62253f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.74985f * mainViewFrame.Height),
												 new PointF(mainViewFrame.GetMinX() + 0.54383f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.83210f * mainViewFrame.Height));
			// Closes the glyph outline; the plus sign follows as its own subpath.
			googlePlusBorderPath.ClosePath();
			// Plus sign made of twelve straight segments: a horizontal bar from x 63.895% to
			// 85.511% between y 44.617% and 48.941%, crossed by a vertical bar from x 72.544% to
			// 76.82% between y 35.956% and 57.656%. Each arm extends about 8.7% beyond the
			// crossing.
			googlePlusBorderPath.MoveTo(new PointF(mainViewFrame.GetMinX() + 0.76820f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.48941f * mainViewFrame.Height));
			googlePlusBorderPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.76820f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.57656f * mainViewFrame.Height));
			googlePlusBorderPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.72544f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.57656f * mainViewFrame.Height));
			googlePlusBorderPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.72544f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.48941f * mainViewFrame.Height));
			googlePlusBorderPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.63895f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.48941f * mainViewFrame.Height));
			googlePlusBorderPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.63895f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.44617f * mainViewFrame.Height));
			googlePlusBorderPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.72544f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.44617f * mainViewFrame.Height));
			googlePlusBorderPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.72544f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.35956f * mainViewFrame.Height));
			googlePlusBorderPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.76820f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.35956f * mainViewFrame.Height));
			googlePlusBorderPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.76820f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.44617f * mainViewFrame.Height));
			googlePlusBorderPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.85511f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.44617f * mainViewFrame.Height));
			googlePlusBorderPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.85511f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.48941f * mainViewFrame.Height));
			googlePlusBorderPath.AddLineTo(new PointF(mainViewFrame.GetMinX() + 0.76820f * mainViewFrame.Width, mainViewFrame.GetMinY() + 0.48941f * mainViewFrame.Height));
			// Closes the plus sign back at its starting corner.
			googlePlusBorderPath.ClosePath();
			googlePlusBorderPath.MiterLimit = 4;

			// Fills the ring, the glyph outline and the plus sign together in backColor, after the
			// two loops above.
			googlePlusBorderPath.Fill(canvas, backColor);

		}

		/// <summary>
		/// Draws four rows, each a filled dot on the left and a horizontal stroke to its right, in
		/// tintColor, inside a sub-rectangle that nearly spans the view. The dots' rounding offsets
		/// differ row by row, which keeps each dot's center within a fraction of a unit of its
		/// line's height.
		/// </summary>
		public static void DrawBtnToc(Canvas canvas, Color backColor, Color tintColor, SizeF actualSize)
		{
			// General Declarations
			SizeF baseSize = new SizeF(200, 200);
			// Here the ratio is taken the other way round (real height over 200), so it is
			// multiplied rather than divided: 100 / 200 = 0.5 for a 100-unit view. A zero height
			// gives 0 with no infinity involved.
			var resizing = 1 * actualSize.Height / baseSize.Height;
			// 7 * ratio gives a 7-unit stroke at the 200 base and 3.5 for a 100-unit view.
			var thickness = 7 * resizing;

			// Local Variables
			var mainViewFrame = new RectangleF(0, 0, actualSize.Width, actualSize.Height);
			// Layout rectangle for all rows. For a 200x200 view: X = floor(-0.5) + 0.5 = -0.5, Y =
			// floor(11.148) + 0.75 = 11.75, width = floor(200.5) - (-1) - 0.5 = 200.5, height =
			// floor(188.154) - 11 - 0.14 = 176.86. It therefore starts half a unit left of the
			// view and extends half a unit past its right edge.
			var line_3 = new RectangleF(mainViewFrame.GetMinX() + (float)Math.Floor((double)(mainViewFrame.Width * (0 - .0025f))) + .5f, mainViewFrame.GetMinY() + (float)Math.Floor((double)(mainViewFrame.Height * .05699f - .25f)) + .75f, (float)Math.Floor((double)(mainViewFrame.Width * 1 + .5f)) - (float)Math.Floor((double)(mainViewFrame.Width * (0 - .0025f))) - .5f, (float)Math.Floor((double)(mainViewFrame.Height * .94127f - .1f)) - (float)Math.Floor((double)(mainViewFrame.Height * .05699f - .25f)) - .14f);


			// Lines 0
			var line0Path = new UIBezierPath();
			// First row's line, from 19.862% to 99.809% across at 5.937% down; in the 200x200
			// example from x 39.32 to 199.62 at y 22.25.
			line0Path.MoveTo(new PointF(line_3.GetMinX() + .19862f * line_3.Width, line_3.GetMinY() + .05937f * line_3.Height));
			// End point first, then controls at 107.835% and at the end point itself. All three
			// share the start's y, so the segment is a straight horizontal line.
			line0Path.AddCurveToPoint(new PointF(line_3.GetMinX() + .99809f * line_3.Width, line_3.GetMinY() + .05937f * line_3.Height),
										new PointF(line_3.GetMinX() + 1.07835f * line_3.Width, line_3.GetMinY() + .05937f * line_3.Height),
										new PointF(line_3.GetMinX() + .99809f * line_3.Width, line_3.GetMinY() + .05937f * line_3.Height));
			// Width set before Stroke; every row below uses the same thickness.
			line0Path.LineWidth = thickness;
			line0Path.Stroke(canvas, tintColor);


			// Circle
			UIBezierPath.FromOval(new RectangleF(line_3.GetMinX() + (float)Math.Floor((line_3.Width * .00249f)) + .5f, line_3.GetMinY() + (float)Math.Floor((double)(line_3.Height * 0 - .36f)) + .86f, (float)Math.Floor((double)(line_3.Width * .10723f)) - (float)Math.Floor((line_3.Width * .00249f)), (float)Math.Floor((double)(line_3.Height * .11874f - .36f)) - (float)Math.Floor((double)(line_3.Height * 0 - .36f)))).Fill(canvas, tintColor);


			// Lines 1
			var line1Path = new UIBezierPath();
			// The oval filled just above is the first row's dot. In the 200x200 example its X is
			// -0.5 + floor(0.4993) + 0.5 = 0, its Y is 11.75 + floor(-0.36) + 0.86 = 11.61, and
			// its width and height are both 21, so its center (10.5, 22.11) sits 0.14 above the
			// first line at 22.25. This line starts the second row at 36.107% down.
			line1Path.MoveTo(new PointF(line_3.GetMinX() + .19862f * line_3.Width, line_3.GetMinY() + .36107f * line_3.Height));
			// Same straight horizontal construction as the first row.
			line1Path.AddCurveToPoint(new PointF(line_3.GetMinX() + .99809f * line_3.Width, line_3.GetMinY() + .36107f * line_3.Height),
										new PointF(line_3.GetMinX() + 1.07835f * line_3.Width, line_3.GetMinY() + .36107f * line_3.Height),
										new PointF(line_3.GetMinX() + .99809f * line_3.Width, line_3.GetMinY() + .36107f * line_3.Height));
			// Same width as the other rows.
			line1Path.LineWidth = thickness;
			line1Path.Stroke(canvas, tintColor);


			// Circle 2
			UIBezierPath.FromOval(new RectangleF(line_3.GetMinX() + (float)Math.Floor(line_3.Width * .00000f + .5f), line_3.GetMinY() + (float)Math.Floor(line_3.Height * .30169f) + .5f, (float)Math.Floor((double)(line_3.Width * .10474f + .5f)) - (float)Math.Floor((line_3.Width * .00000f + .5f)), (float)Math.Floor(line_3.Height * .42043f) - (float)Math.Floor((line_3.Height * .30169f)))).Fill(canvas, tintColor);


			// Lines 2
			var line2Path = new UIBezierPath();
			// The dot above belongs to the second row: in the 200x200 example it is (-0.5, 65.25,
			// 21, 21), centered at y 75.75, against this row's line at 11.75 + 0.36107 * 176.86 =
			// 75.61. This line starts the third row at 64.688% down.
			line2Path.MoveTo(new PointF(line_3.GetMinX() + .19862f * line_3.Width, line_3.GetMinY() + .64688f * line_3.Height));
			// Control, control and end points share one y value, giving a straight rule.
			line2Path.AddCurveToPoint(new PointF(line_3.GetMinX() + .99809f * line_3.Width, line_3.GetMinY() + .64688f * line_3.Height),
										new PointF(line_3.GetMinX() + 1.07835f * line_3.Width, line_3.GetMinY() + .64688f * line_3.Height),
										new PointF(line_3.GetMinX() + .99809f * line_3.Width, line_3.GetMinY() + .64688f * line_3.Height));
			line2Path.LineWidth = thickness;
			line2Path.Stroke(canvas, tintColor);


			// Circle 3
			UIBezierPath.FromOval(new RectangleF(line_3.GetMinX() + (float)Math.Floor(line_3.Width * .00000f + .5f), line_3.GetMinY() + (float)Math.Floor((double)(line_3.Height * .5875f - .45f)) + .95f, (float)Math.Floor((double)(line_3.Width * .10474f + .5f)) - (float)Math.Floor((line_3.Width * .00000f + .5f)), (float)Math.Floor((double)(line_3.Height * .70625f - 0.45f)) - (float)Math.Floor((double)(line_3.Height * .5875f - .45f)))).Fill(canvas, tintColor);


			// Lines 3
			var line3Path = new UIBezierPath();
			// Fourth row's line at 94.063% down, about 29% of the height below the third, matching
			// the spacing of the rows above.
			line3Path.MoveTo(new PointF(line_3.GetMinX() + .19862f * line_3.Width, line_3.GetMinY() + .94063f * line_3.Height));
			// Straight horizontal segment as in the other rows.
			line3Path.AddCurveToPoint(new PointF(line_3.GetMinX() + .99809f * line_3.Width, line_3.GetMinY() + .94063f * line_3.Height),
										new PointF(line_3.GetMinX() + 1.07835f * line_3.Width, line_3.GetMinY() + .94063f * line_3.Height),
										new PointF(line_3.GetMinX() + .99809f * line_3.Width, line_3.GetMinY() + .94063f * line_3.Height));
			// The fourth row's dot is filled after its line, so the dot is drawn over any part of
			// the line that reaches it.
			line3Path.LineWidth = thickness;
			line3Path.Stroke(canvas, tintColor);


			// Circle 4
			UIBezierPath.FromOval(new RectangleF(line_3.GetMinX() + (float)Math.Floor(line_3.Width * .00000f + .5f), line_3.GetMinY() + (float)Math.Floor(line_3.Height * .88126f + .5f), (float)Math.Floor((double)(line_3.Width * .10474f + .5f)) - (float)Math.Floor((line_3.Width * .00000f + .5f)), (float)Math.Floor(line_3.Height * 1.00000f + .5f) - (float)Math.Floor(line_3.Height * .88126f + .5f))).Fill(canvas, tintColor);

		}
		
		
		/// <summary>
		/// Fills three equal squares in tintColor stacked down the view at 30% of its width. Their
		/// side is 80% of the height divided by three and the gaps are 10% of the height, so 3 *
		/// 0.8H/3 + 2 * 0.1H adds up to exactly the full height.
		/// </summary>
		public static void DrawBtnSettings(Canvas canvas, Color backColor, Color tintColor, SizeF actualSize)
		{
			// General Declarations

			// Local Variables
			var mainViewFrame = new RectangleF(0, 0, actualSize.Width, actualSize.Height);

			// Side of each square. For a 90-unit height: 90 * 0.8 / 3 = 24.
			var boxSize = actualSize.Height * 0.8f / 3;
			// Gap between squares: 9 for a 90-unit height.
			var margin = actualSize.Height * 0.1f;

			// Solid fill paint; the squares are filled, not outlined.
			Paint fillPaint = new Paint { Color = tintColor, AntiAlias = true };
			fillPaint.SetStyle(Paint.Style.Fill);

			// One RectF is reused and moved down for each square; each DrawRect reads the
			// rectangle's values when it is called, so later changes do not move squares already
			// drawn.
			var rect = new RectF();
			rect.Top = 0;
			// Left edge at 30% of the width: 27 for a 90-unit-wide view.
			rect.Left = actualSize.Width * 0.3f;
			// The right edge comes from boxSize, which is based on the height, so the squares stay
			// square whatever the view's width.
			rect.Right = rect.Left + boxSize;
			// First square from 0 to 24 for a 90-unit height; mainViewFrame.Top is 0, so this
			// matches the top set above.
			rect.Bottom = mainViewFrame.Top + boxSize;
			canvas.DrawRect(rect, fillPaint);
			
			// Moves down one square plus one gap: Top becomes 33 in the 90-unit example.
			rect.Top += boxSize + margin;
			// Second square spans 33 to 57.
			rect.Bottom = rect.Top + boxSize;
			canvas.DrawRect(rect, fillPaint);
			
			// Top becomes 66.
			rect.Top += boxSize + margin;
			// Third square spans 66 to 90, ending exactly at the bottom of a 90-unit view.
			rect.Bottom = rect.Top + boxSize;
			canvas.DrawRect(rect, fillPaint);

		}
		
		/// <summary>
		/// Floods the view with backColor, then strokes, in tintColor, a page-like layout: three
		/// short rules in the lower left, three rules in the upper right, an outlined rectangle in
		/// the lower right and one in the upper left. All parts are positioned inside a rounded-off
		/// page rectangle.
		/// </summary>
		public static void DrawBtnPdfView(Canvas canvas, Color backColor, Color tintColor, SizeF actualSize)
		{
			// General Declarations
			SizeF baseSize = new SizeF(200, 200);
			// 200 over the real height; 1 for a 200-unit view.
			var resizing = 1 * baseSize.Height / actualSize.Height;
			// 5 * height / 200: 5 at height 200, 1 at 40, and 0 if the height is 0.
			var thickness = 5 / resizing;

			// Local Variables
			var mainViewFrame = new RectangleF(0, 0, actualSize.Width, actualSize.Height);
			// Page rectangle. For a 200x200 view: X = floor(25.5) + 0.5 = 25.5, Y = floor(33.5) +
			// 1 = 34, width = floor(174.5) - floor(25.5) = 149, height = floor(166.5) -
			// floor(33.5) - 1 = 132, giving (25.5, 34, 149, 132), whose bottom edge is at 166.
			var page = new RectangleF(mainViewFrame.GetMinX() + (float)Math.Floor(mainViewFrame.Width * .12750f) + .5f, mainViewFrame.GetMinY() + (float)Math.Floor((double)(mainViewFrame.Height * .17000f) - .5f) + 1, (float)Math.Floor((double)(mainViewFrame.Width * .87250f)) - (float)Math.Floor(mainViewFrame.Width * .12750f), (float)Math.Floor((double)(mainViewFrame.Height * .83000f) + .5f) - (float)Math.Floor(mainViewFrame.Height * .17000f - .5f) - 1);
		
		
			// Background fill paint.
			Paint color6 = new Paint { Color = backColor, AntiAlias = true };
			color6.SetStyle(Paint.Style.Fill);
			// Covers the whole view from (0, 0), drawn before the tint strokes so they appear on
			// top.
			var rect = new RectF(0, 0, mainViewFrame.Width, mainViewFrame.Height);
			canvas.DrawRect(rect, color6);
		
			// Text 3
			var text3Path = new UIBezierPath();
			// Lowest left rule at 94.697% of the page height, from the page's left edge to 44.19%
			// across; in the 200x200 example y = 159.0, x 25.5 to 91.34.
			text3Path.MoveTo(new PointF(page.GetMinX() + .00000f * page.Width, page.GetMinY() + .94697f * page.Height));
			// End point first, then controls; all share the same y, so the segment is a straight
			// rule.
			text3Path.AddCurveToPoint(new PointF(page.GetMinX() + .44190f * page.Width, page.GetMinY() + .94697f * page.Height),
										new PointF(page.GetMinX() + .48626f * page.Width, page.GetMinY() + .94697f * page.Height),
										new PointF(page.GetMinX() + .44190f * page.Width, page.GetMinY() + .94697f * page.Height));
			text3Path.LineWidth = thickness;
			text3Path.Stroke(canvas, tintColor);
			
			
			// Text 2
			var text2Path = new UIBezierPath();
			// Middle left rule at 79.925%, 14.772% of the page height above the lowest one.
			text2Path.MoveTo(new PointF(page.GetMinX() + .00000f * page.Width, page.GetMinY() + .79925f * page.Height));
			text2Path.AddCurveToPoint(new PointF(page.GetMinX() + .44190f * page.Width, page.GetMinY() + .79925f * page.Height),
									  new PointF(page.GetMinX() + .48626f * page.Width, page.GetMinY() + .79925f * page.Height),
									  new PointF(page.GetMinX() + .44190f * page.Width, page.GetMinY() + .79925f * page.Height));
			text2Path.LineWidth = thickness;
			text2Path.Stroke(canvas, tintColor);
			
			
			// Text 1
			var text1Path = new UIBezierPath();
			// Top left rule at 65.152%, keeping the same spacing.
			text1Path.MoveTo(new PointF(page.GetMinX() + .00000f * page.Width, page.GetMinY() + .65152f * page.Height));
			text1Path.AddCurveToPoint(new PointF(page.GetMinX() + .44190f * page.Width, page.GetMinY() + .65152f * page.Height),
									  new PointF(page.GetMinX() + .48626f * page.Width, page.GetMinY() + .65152f * page.Height),
									  new PointF(page.GetMinX() + .44190f * page.Width, page.GetMinY() + .65152f * page.Height));
			text1Path.LineWidth = thickness;
			text1Path.Stroke(canvas, tintColor);
			
			
			// Image 3
			var image3Path = new UIBezierPath();
			// Lowest of the right-hand rules at 34.849%, from 55.705% to 99.894% across; its first
			// control at 104.331% lies beyond the page but on the same y, so the rule stays
			// straight.
			image3Path.MoveTo(new PointF(page.GetMinX() + .55705f * page.Width, page.GetMinY() + .34849f * page.Height));
			image3Path.AddCurveToPoint(new PointF(page.GetMinX() + .99894f * page.Width, page.GetMinY() + .34849f * page.Height),
										new PointF(page.GetMinX() + 1.04331f * page.Width, page.GetMinY() + .34849f * page.Height),
										new PointF(page.GetMinX() + .99894f * page.Width, page.GetMinY() + .34849f * page.Height));
			image3Path.LineWidth = thickness;
			image3Path.Stroke(canvas, tintColor);
			
			
			// Image 2
			var image2Path = new UIBezierPath();
			// Middle right rule at 20.076%, 14.773% above the one before.
			image2Path.MoveTo(new PointF(page.GetMinX() + .55705f * page.Width, page.GetMinY() + .20076f * page.Height));
			image2Path.AddCurveToPoint(new PointF(page.GetMinX() + .99894f * page.Width, page.GetMinY() + .20076f * page.Height),
										new PointF(page.GetMinX() + 1.04331f * page.Width, page.GetMinY() + .20076f * page.Height),
										new PointF(page.GetMinX() + .99894f * page.Width, page.GetMinY() + .20076f * page.Height));
			image2Path.LineWidth = thickness;
			image2Path.Stroke(canvas, tintColor);
			
			
			// Image 1
			var image1Path = new UIBezierPath();
			// Top right rule at 5.304% of the page height.
			image1Path.MoveTo(new PointF(page.GetMinX() + .55705f * page.Width, page.GetMinY() + .05304f * page.Height));
			image1Path.AddCurveToPoint(new PointF(page.GetMinX() + .99894f * page.Width, page.GetMinY() + .05304f * page.Height),
										new PointF(page.GetMinX() + 1.04331f * page.Width, page.GetMinY() + .05304f * page.Height),
										new PointF(page.GetMinX() + .99894f * page.Width, page.GetMinY() + .05304f * page.Height));
			image1Path.LineWidth = thickness;
			image1Path.Stroke(canvas, tintColor);
			
			
			// Image
			var imagePath = new UIBezierPath();
			// Rectangle in the lower right: x from 61.023% to 95.5%, y from 59.678% to the page's
			// bottom edge.
			imagePath.MoveTo(new PointF(page.GetMinX() + .61023f * page.Width, page.GetMinY() + 1.00000f * page.Height));
			imagePath.AddLineTo(new PointF(page.GetMinX() + .95500f * page.Width, page.GetMinY() + 1.00000f * page.Height));
			imagePath.AddLineTo(new PointF(page.GetMinX() + .95500f * page.Width, page.GetMinY() + .59678f * page.Height));
			imagePath.AddLineTo(new PointF(page.GetMinX() + .61023f * page.Width, page.GetMinY() + .59678f * page.Height));
			imagePath.AddLineTo(new PointF(page.GetMinX() + .61023f * page.Width, page.GetMinY() + 1.00000f * page.Height));
			// The fourth LineTo already returns to the start, so ClosePath adds no visible segment
			// but joins the corner.
			imagePath.ClosePath();
			imagePath.LineWidth = thickness;
			imagePath.Stroke(canvas, tintColor);
			
			
			// Page
			var pagePath = new UIBezierPath();
			// Rectangle in the upper left: x from 5.171% to 39.648%, y from the page's top edge to
			// 40.322%. It has the same size as the lower-right rectangle (34.477% by 40.322%).
			pagePath.MoveTo(new PointF(page.GetMinX() + .05171f * page.Width, page.GetMinY() + .40322f * page.Height));
			pagePath.AddLineTo(new PointF(page.GetMinX() + .39648f * page.Width, page.GetMinY() + .40322f * page.Height));
			pagePath.AddLineTo(new PointF(page.GetMinX() + .39648f * page.Width, page.GetMinY() + .00000f * page.Height));
			pagePath.AddLineTo(new PointF(page.GetMinX() + .05171f * page.Width, page.GetMinY() + .00000f * page.Height));
			pagePath.AddLineTo(new PointF(page.GetMinX() + .05171f * page.Width, page.GetMinY() + .40322f * page.Height));
			pagePath.ClosePath();
			pagePath.LineWidth = thickness;
			// Last stroke; nothing else is drawn over the page.
			pagePath.Stroke(canvas, tintColor);
		}

		/// <summary>
		/// Strokes a globe in tintColor: an outline circle, two curved lines mirrored above and
		/// below a straight horizontal middle line, a straight vertical middle line, and two curved
		/// vertical lines mirrored left and right. All parts share the scaled width and sit in a
		/// rounded-off square-ish rectangle.
		/// </summary>
		public static void DrawBtnGlobe(Canvas canvas, Color backColor, Color tintColor, SizeF actualSize)
		{
			// General Declarations
			SizeF baseSize = new SizeF(200, 200);
			// 200 over the real height, 1 at height 200.
			var resizing = 1 * baseSize.Height / actualSize.Height;
			// 5 * height / 200, the same stroke scaling as the other stroked icons.
			var thickness = 5 / resizing;

			// Local Variables
			var mainViewFrame = new RectangleF(0, 0, actualSize.Width, actualSize.Height);
			// Rectangle for the globe. For a 200x200 view: X = floor(18.5) + 0.5 = 18.5, Y =
			// floor(18.5) + 0.4 = 18.4, width = floor(178.5) - 18 = 160, height = floor(178.5) -
			// 18 + 0.2 = 160.2, so (18.5, 18.4, 160, 160.2).
			var globe = new RectangleF(mainViewFrame.GetMinX() + (float)Math.Floor((double)(mainViewFrame.Width * .09250f)) + .5f, mainViewFrame.GetMinY() + (float)Math.Floor((double)(mainViewFrame.Height * .09200f + .1f)) + .4f, (float)Math.Floor((double)(mainViewFrame.Width * .89250f)) - (float)Math.Floor((double)(mainViewFrame.Width * .09250f)), (float)Math.Floor((double)(mainViewFrame.Height * .89300f - .1f)) - (float)Math.Floor((double)(mainViewFrame.Height * .09200f + .1f)) + .2f);


			// Globe Path
			var globePath = new UIBezierPath();
			// Outline starts at the lower-right diagonal of a circle filling the rectangle: 50% +
			// 50% * cos 45° = 85.355%.
			globePath.MoveTo(new PointF(globe.GetMinX() + .85355f * globe.Width, globe.GetMinY() + .85265f * globe.Height));
			// Right side of the circle, up to the upper-right diagonal; its control points at
			// 104.882% lie outside the rectangle, as a circular arc through the diagonals
			// requires.
			globePath.AddCurveToPoint(new PointF(globe.GetMinX() + .85355f * globe.Width, globe.GetMinY() + .14629f * globe.Height),
										new PointF(globe.GetMinX() + 1.04882f * globe.Width, globe.GetMinY() + .65759f * globe.Height),
										new PointF(globe.GetMinX() + 1.04882f * globe.Width, globe.GetMinY() + .34135f * globe.Height));
			// Across the top to the upper-left diagonal, with controls at -4.876% above the
			// rectangle.
			globePath.AddCurveToPoint(new PointF(globe.GetMinX() + .14645f * globe.Width, globe.GetMinY() + .14629f * globe.Height),
										new PointF(globe.GetMinX() + .65829f * globe.Width, globe.GetMinY() + -.04876f * globe.Height),
										new PointF(globe.GetMinX() + .34171f * globe.Width, globe.GetMinY() + -.04876f * globe.Height));
			// The lower-left quarter is split into two curves, this one ending at (9.352%,
			// 79.046%).
			globePath.AddCurveToPoint(new PointF(globe.GetMinX() + .09352f * globe.Width, globe.GetMinY() + .79046f * globe.Height),
										new PointF(globe.GetMinX() + -.02921f * globe.Width, globe.GetMinY() + .32176f * globe.Height),
										new PointF(globe.GetMinX() + -.04685f * globe.Width, globe.GetMinY() + .59530f * globe.Height));
			// Second piece of the lower-left quarter, reaching the lower-left diagonal.
			globePath.AddCurveToPoint(new PointF(globe.GetMinX() + .14645f * globe.Width, globe.GetMinY() + .85265f * globe.Height),
										new PointF(globe.GetMinX() + .10920f * globe.Width, globe.GetMinY() + .81225f * globe.Height),
										new PointF(globe.GetMinX() + .12684f * globe.Width, globe.GetMinY() + .83306f * globe.Height));
			// Across the bottom, back to the start at the lower-right diagonal.
			globePath.AddCurveToPoint(new PointF(globe.GetMinX() + .85355f * globe.Width, globe.GetMinY() + .85265f * globe.Height),
										new PointF(globe.GetMinX() + .34171f * globe.Width, globe.GetMinY() + 1.04771f * globe.Height),
										new PointF(globe.GetMinX() + .65829f * globe.Width, globe.GetMinY() + 1.04771f * globe.Height));
			globePath.ClosePath();
			// Width set before Stroke so the outline uses the scaled thickness.
			globePath.LineWidth = thickness;
			globePath.Stroke(canvas, tintColor);
			
			
			// Latitude 1
			var latitude1Path = new UIBezierPath();
			// Upper curved line, from the upper-left diagonal down to 25.204% at the center and
			// back up to 83.869% across.
			latitude1Path.MoveTo(new PointF(globe.GetMinX() + .14645f * globe.Width, globe.GetMinY() + .14629f * globe.Height));
			latitude1Path.AddCurveToPoint(new PointF(globe.GetMinX() + .50008f * globe.Width, globe.GetMinY() + .25204f * globe.Height),
											new PointF(globe.GetMinX() + .14645f * globe.Width, globe.GetMinY() + .14629f * globe.Height),
											new PointF(globe.GetMinX() + .20123f * globe.Width, globe.GetMinY() + .25791f * globe.Height));
			latitude1Path.AddCurveToPoint(new PointF(globe.GetMinX() + .83869f * globe.Width, globe.GetMinY() + .14629f * globe.Height),
											new PointF(globe.GetMinX() + .79893f * globe.Width, globe.GetMinY() + .24616f * globe.Height),
											new PointF(globe.GetMinX() + .83869f * globe.Width, globe.GetMinY() + .14629f * globe.Height));
			// Same thickness as the outline.
			latitude1Path.LineWidth = thickness;
			latitude1Path.Stroke(canvas, tintColor);
			
			
			// Equator
			var equatorPath = new UIBezierPath();
			// Straight middle line from 0.419% to 100% across at 51.145% down; in the 200x200
			// example y = 18.4 + 81.93 = 100.33.
			equatorPath.MoveTo(new PointF(globe.GetMinX() + .00419f * globe.Width, globe.GetMinY() + .51145f * globe.Height));
			equatorPath.AddLineTo(new PointF(globe.GetMinX() + 1.00000f * globe.Width, globe.GetMinY() + .51145f * globe.Height));
			equatorPath.LineWidth = thickness;
			equatorPath.Stroke(canvas, tintColor);
			
			
			// Latitude 2
			var latitude2Path = new UIBezierPath();
			// Lower curved line, the mirror of the upper one about 50.364% of the height: 86.099%
			// + 14.629% and 75.524% + 25.204% both add to 100.728%.
			latitude2Path.MoveTo(new PointF(globe.GetMinX() + .14645f * globe.Width, globe.GetMinY() + .86099f * globe.Height));
			latitude2Path.AddCurveToPoint(new PointF(globe.GetMinX() + .50008f * globe.Width, globe.GetMinY() + .75524f * globe.Height),
											new PointF(globe.GetMinX() + .14645f * globe.Width, globe.GetMinY() + .86099f * globe.Height),
											new PointF(globe.GetMinX() + .20123f * globe.Width, globe.GetMinY() + .74937f * globe.Height));
			latitude2Path.AddCurveToPoint(new PointF(globe.GetMinX() + .83869f * globe.Width, globe.GetMinY() + .86099f * globe.Height),
											new PointF(globe.GetMinX() + .79893f * globe.Width, globe.GetMinY() + .76112f * globe.Height),
											new PointF(globe.GetMinX() + .83869f * globe.Width, globe.GetMinY() + .86099f * globe.Height));
			latitude2Path.LineWidth = thickness;
			latitude2Path.Stroke(canvas, tintColor);
			
			
			// Longitude 1
			var longitude1Path = new UIBezierPath();
			// Straight vertical line at 50.263% across, from the top of the rectangle to 99.689%
			// down.
			longitude1Path.MoveTo(new PointF(globe.GetMinX() + .50263f * globe.Width, globe.GetMinY() + .00000f * globe.Height));
			longitude1Path.AddLineTo(new PointF(globe.GetMinX() + .50263f * globe.Width, globe.GetMinY() + .99689f * globe.Height));
			longitude1Path.LineWidth = thickness;
			longitude1Path.Stroke(canvas, tintColor);
			
			
			// Longitude 2
			var longitude2Path = new UIBezierPath();
			// Right curved vertical line, bulging out to 77.619% across at mid-height and meeting
			// the top and bottom near the center line.
			longitude2Path.MoveTo(new PointF(globe.GetMinX() + .50264f * globe.Width, globe.GetMinY() + .00489f * globe.Height));
			longitude2Path.AddCurveToPoint(new PointF(globe.GetMinX() + .70195f * globe.Width, globe.GetMinY() + .22920f * globe.Height),
											new PointF(globe.GetMinX() + .50264f * globe.Width, globe.GetMinY() + .00489f * globe.Height),
											new PointF(globe.GetMinX() + .62561f * globe.Width, globe.GetMinY() + .09992f * globe.Height));
			longitude2Path.AddCurveToPoint(new PointF(globe.GetMinX() + .77619f * globe.Width, globe.GetMinY() + .50776f * globe.Height),
											new PointF(globe.GetMinX() + .74935f * globe.Width, globe.GetMinY() + .30947f * globe.Height),
											new PointF(globe.GetMinX() + .77619f * globe.Width, globe.GetMinY() + .41229f * globe.Height));
			longitude2Path.AddCurveToPoint(new PointF(globe.GetMinX() + .70195f * globe.Width, globe.GetMinY() + .78190f * globe.Height),
											new PointF(globe.GetMinX() + .77619f * globe.Width, globe.GetMinY() + .60304f * globe.Height),
											new PointF(globe.GetMinX() + .74922f * globe.Width, globe.GetMinY() + .69936f * globe.Height));
			longitude2Path.AddCurveToPoint(new PointF(globe.GetMinX() + .50264f * globe.Width, globe.GetMinY() + 1.00000f * globe.Height),
											new PointF(globe.GetMinX() + .62558f * globe.Width, globe.GetMinY() + .91526f * globe.Height),
											new PointF(globe.GetMinX() + .50264f * globe.Width, globe.GetMinY() + 1.00000f * globe.Height));
			// Stroked with the shared thickness.
			longitude2Path.LineWidth = thickness;
			longitude2Path.Stroke(canvas, tintColor);
			
			
			// Longitude 3
			var longitude3Path = new UIBezierPath();
			// Left curved vertical line, the mirror of the right one: 70.195% + 30.332% and
			// 77.619% + 22.908% both add to about 100.527%, i.e. they mirror about 50.26%.
			longitude3Path.MoveTo(new PointF(globe.GetMinX() + .50264f * globe.Width, globe.GetMinY() + .00192f * globe.Height));
			longitude3Path.AddCurveToPoint(new PointF(globe.GetMinX() + .30332f * globe.Width, globe.GetMinY() + .22623f * globe.Height),
											new PointF(globe.GetMinX() + .50264f * globe.Width, globe.GetMinY() + .00192f * globe.Height),
											new PointF(globe.GetMinX() + .37966f * globe.Width, globe.GetMinY() + .09695f * globe.Height));
			longitude3Path.AddCurveToPoint(new PointF(globe.GetMinX() + .22908f * globe.Width, globe.GetMinY() + .50479f * globe.Height),
											new PointF(globe.GetMinX() + .25592f * globe.Width, globe.GetMinY() + .30649f * globe.Height),
											new PointF(globe.GetMinX() + .22908f * globe.Width, globe.GetMinY() + .40932f * globe.Height));
			longitude3Path.AddCurveToPoint(new PointF(globe.GetMinX() + .30332f * globe.Width, globe.GetMinY() + .77893f * globe.Height),
											new PointF(globe.GetMinX() + .22908f * globe.Width, globe.GetMinY() + .60006f * globe.Height),
											new PointF(globe.GetMinX() + .25605f * globe.Width, globe.GetMinY() + .69639f * globe.Height));
			longitude3Path.AddCurveToPoint(new PointF(globe.GetMinX() + .50264f * globe.Width, globe.GetMinY() + .99703f * globe.Height),
											new PointF(globe.GetMinX() + .37970f * globe.Width, globe.GetMinY() + .91229f * globe.Height),
											new PointF(globe.GetMinX() + .50264f * globe.Width, globe.GetMinY() + .99703f * globe.Height));
			longitude3Path.LineWidth = thickness;
			// Last stroke of the globe.
			longitude3Path.Stroke(canvas, tintColor);
			
		}

		/// <summary>
		/// Strokes two crossing diagonals in tintColor with round caps. The lines run corner to
		/// corner of a rounded sub-rectangle that is not quite square, because its horizontal and
		/// vertical insets differ (14.5% and 13.5%).
		/// </summary>
		public static void DrawBtnClose(Canvas canvas, Color backColor, Color tintColor, SizeF actualSize)
		{
			// General Declarations
			SizeF baseSize = new SizeF(200, 200);
			// Real height over 200, multiplied below: 0.2 for a 40-unit view.
			var resizing = 1 * actualSize.Height / baseSize.Height;
			// 10 * ratio: a 10-unit stroke at the 200 base, 2 for a 40-unit view.
			var thickness = 10 * resizing;

			// Local Variables
			var mainViewFrame = new RectangleF(0, 0, actualSize.Width, actualSize.Height);
			// Rectangle for the two diagonals, with edges rounded by floor(x + 0.5). For a 200x200
			// view: X = floor(29.5) = 29, Y = floor(27.5) = 27, width = floor(174.5) - 29 = 145,
			// height = floor(173.5) - 27 = 146.
			var line_1 = new RectangleF(mainViewFrame.GetMinX() + (float)Math.Floor(mainViewFrame.Width * .14500f + .5f), mainViewFrame.GetMinY() + (float)Math.Floor(mainViewFrame.Height * .13500f + .5f), (float)Math.Floor(mainViewFrame.Width * .87000f + .5f) - (float)Math.Floor(mainViewFrame.Width * .14500f + .5f), (float)Math.Floor(mainViewFrame.Height * .86500f + .5f) - (float)Math.Floor(mainViewFrame.Height * .13500f + .5f));


			// Line 1
			var line1Path = new UIBezierPath();
			// First diagonal from the bottom-left corner to the top-right corner: (29, 173) to
			// (174, 27) in the 200x200 example.
			line1Path.MoveTo(new PointF(line_1.GetMinX() + 0.00000f * line_1.Width, line_1.GetMinY() + 1.00000f * line_1.Height));
			line1Path.AddLineTo(new PointF(line_1.GetMinX() + 1.00000f * line_1.Width, line_1.GetMinY() + 0.00000f * line_1.Height));
			// Round caps extend each end by half the stroke width in a semicircle.
			line1Path.LineCapStyle = Paint.Cap.Round;
			line1Path.LineWidth = thickness;
			// Width set before Stroke so the scaled thickness applies.
			line1Path.Stroke(canvas, tintColor);


			// Line 2
			var line2Path = new UIBezierPath();
			// Second diagonal from the bottom-right corner to the top-left corner: (174, 173) to
			// (29, 27) in the example, crossing the first at the rectangle's center.
			line2Path.MoveTo(new PointF(line_1.GetMinX() + 1.00000f * line_1.Width, line_1.GetMinY() + 1.00000f * line_1.Height));
			line2Path.AddLineTo(new PointF(line_1.GetMinX() + 0.00000f * line_1.Width, line_1.GetMinY() + 0.00000f * line_1.Height));
			line2Path.LineCapStyle = Paint.Cap.Round;
			line2Path.LineWidth = thickness;
			// Drawn after the first diagonal, so it lies on top where they cross; with one color
			// for both, the order makes no visible difference.
			line2Path.Stroke(canvas, tintColor);

		}

		
	}
}
