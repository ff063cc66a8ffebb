/*
 * Drawable that renders a vector drawing chosen by a code, at a square size derived from the
 * action bar height, for use as an action bar icon. It holds its context only weakly, so the size
 * falls back to 0 once the context is gone. Background and tint both start as the shared action
 * bar icon color, and the size is fixed whenever DecreaseFactor is set.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V7.View.Menu;
using System.Drawing;
using Color = Android.Graphics.Color;

namespace Torritix.MineLia.Mobile.FenmeLio
{
	public class ActionBarIcon : Drawable
	{
		private bool isPressed;
		/// <summary>
		/// Weak, so the drawable does not keep the context alive.
		/// </summary>
		private WeakReference<Context> context;
		private float decreaseFactor;

		public Color BackgroundColor { get; set; }
		public Color BackgroundColorPressed { get; set; }
		public Color TintColor { get; set; }
		public Color TintColorPressed { get; set; }
		public string Code { get; set; }

		public int Width { get; set; }
		public int Height { get; set; }

		public float DecreaseFactor
		{
			get
			{
				return decreaseFactor;
			}
			set
			{
				decreaseFactor = value;
				// Setting the factor resizes the icon at once; with a 56 px action bar and the
				// default 0.4, the icon becomes 22 px square (22.4 truncated).
				Width = Height = (int)(GetActionBarHeight() * decreaseFactor);
			}
		}

		public ActionBarIcon(Context context, string code)
		{
			this.context = new WeakReference<Context>(context);

			Color defaultColor = context.Resources.GetColor(Resource.Color.actionbarIconColor);
BackgroundColor = TintColor = defaultColor;
			Code = code;
			DecreaseFactor = 0.4f;
		}

		public override int IntrinsicWidth => Width;
		public override int IntrinsicHeight => Height;
		public override int MinimumHeight => Height;
		public override int MinimumWidth => Width;

		public int GetActionBarHeight()
		{
			Context context;
			int height = 0;
			// If the context has been collected, the height stays 0 and the icon shrinks to
			// nothing.
			if (this.context.TryGetTarget(out context))
			{
				height = context.GetActionBarHeight();
			}

			return height;
		}

		public override void Draw(Canvas canvas)
		{
			var size = new SizeF(Width, Height);
			PaintCodeDrawing drawer = PaintCodeFactory.GetDrawing(Code);
			var bgc = isPressed ? BackgroundColorPressed:BackgroundColor;
			var tc = isPressed ? TintColorPressed:TintColor;
			drawer.Draw(canvas, bgc, tc, size);
		}

		public override void SetAlpha(int alpha)
		{
		}

		public override void SetColorFilter(ColorFilter cf)
		{
		}

		public override int Opacity => 0;
	}
}
