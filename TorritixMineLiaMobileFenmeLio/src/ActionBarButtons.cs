/*
 * Custom Android view that draws a vector icon chosen by a string code and swaps background and
 * tint colors while it is pressed. In the attribute-set constructors, the colors, the code, a
 * checkable flag and an optional drawable width come from XML attributes. The plain-context and
 * handle constructors leave them at their defaults. Touches set IsPressed, and its setter
 * invalidates the view so OnDraw runs again with the pressed colors. OnDraw looks up a drawing
 * through PaintCodeFactory and draws it inset from the top-left corner, and a configuration change
 * resizes the view to the action bar height.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System.Drawing;
using Color = Android.Graphics.Color;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    [Register("torritix.minelia.mobile.presentation.ActionBarButtons")]
	public class ActionBarButtons : View
	{
        public Color BackgroundColor { get; set; }
        public Color BackgroundColorPressed { get; set; }
        public Color TintColor { get; set; }
        public Color TintColorPressed { get; set; }
        public string Code { get; set; }
        public int DrawableWidth { get; set; }

        /// <summary>
        /// Backing field that OnDraw reads directly; change it through IsPressed so the view is
        /// redrawn.
        /// </summary>
        private bool isPressed;
        public bool IsPressed
        {
            get { return isPressed; }
            set
            { 
                isPressed = value;
                Invalidate();
            }
        }
        /// <summary>
        /// When true, OnTouchEvent leaves the pressed state alone.
        /// </summary>
        bool Checkable {get;set;}


        public ActionBarButtons(Context context) : base(context)
		{
		}

		public ActionBarButtons(Context context, IAttributeSet attrs) : base(context, attrs)
		{ 
            Initialize(attrs);


		}

		public ActionBarButtons(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize(attrs);
		}

        public ActionBarButtons(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Styled attributes are read only when attrs is given; a color missing from the XML
        /// becomes 0, which is fully transparent.
        /// </summary>
        private void Initialize(IAttributeSet attrs)
        {
            if (attrs != null)
            {
                TypedArray typedArray = Context.ObtainStyledAttributes(attrs, Resource.Styleable.ColorStyleable, 0, 0);
                BackgroundColor = typedArray.GetColor(Resource.Styleable.ColorStyleable_backgroundColor, 0);
                BackgroundColorPressed = typedArray.GetColor(Resource.Styleable.ColorStyleable_backgroundColorPressed, 0);
                TintColor = typedArray.GetColor(Resource.Styleable.ColorStyleable_tintColor, 0);
                // Without a pressed tint, the pressed state keeps the normal tint, so only the
                // background changes.
                if (typedArray.HasValue(Resource.Styleable.ColorStyleable_tintColorPressed))
                {
                    TintColorPressed = typedArray.GetColor(Resource.Styleable.ColorStyleable_tintColorPressed, 0);
                }
                else
                {
                    TintColorPressed = TintColor;
                }
                typedArray = Context.ObtainStyledAttributes(attrs, Resource.Styleable.PaintCodeButton, 0, 0);
                Code = typedArray.GetString(Resource.Styleable.PaintCodeButton_code);
                Checkable = typedArray.GetBoolean(Resource.Styleable.PaintCodeButton_checkable, false);
                // DrawableWidth stays 0 unless the attribute at index 2 of this styleable is
                // present, and OnDraw then falls back to a square icon as wide as it is tall.
                if (typedArray.HasValue(2))
                {
                    DrawableWidth = (int)typedArray.GetDimension(2, 1);
                }
            }
        }




        public override bool OnTouchEvent(MotionEvent e)
        {
            //https://developer.android.com/training/custom-views/custom-drawing.html#touch
            if (!Checkable)
            {
                // Down marks the view pressed and Up or Cancel clears it; other actions, such as
                // Move, keep the current state.
                if (e.Action == MotionEventActions.Down)
                {
                    IsPressed = true;
                }
                else if (e.Action == MotionEventActions.Up 
                         || e.Action == MotionEventActions.Cancel)
                {
                    IsPressed = false;
                }
            }
            // The base handler still runs after the pressed state is updated, so the view's normal
            // touch handling is kept.
            return base.OnTouchEvent(e);
        }

        //https://stackoverflow.com/questions/17971538/listen-for-orientation-changes-programmatically-when-orientation-responds-to-se
        protected override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            //https://stackoverflow.com/questions/13408200/how-can-i-change-the-margin-of-a-view-programmatically
            SetIconSize();
        }

        public void SetIconSize()
        {
            var lp = LayoutParameters;
            // Makes the view square, with each side equal to the action bar height, which can
            // change with the configuration.
            lp.Height = lp.Width = Context.GetActionBarHeight();
            LayoutParameters = lp;
        }

		protected override void OnDraw(Canvas canvas)
		{
            canvas.Save();
            float size = 0.4f;

            // Moves the origin 30% into the view on each axis; the drawing is 40% of the height,
            // so in a 100 px square view with DrawableWidth 0 the icon spans 30 to 70 on both
            // axes.
            canvas.Translate(Width * 0.3f, Height * 0.3f);
            float drawerHeight = Height * size;
            float drawerWidth = DrawableWidth > 0 ? DrawableWidth : drawerHeight;

            var sizeDrawer = new Android.Util.SizeF(drawerWidth, drawerHeight);
            // The drawing is fetched by Code on every draw, and the pressed state decides which
            // pair of colors it gets.
            PaintCodeDrawing drawer = PaintCodeFactory.GetDrawing(Code);
            var bgc = isPressed ? BackgroundColorPressed : BackgroundColor;
            var tc = isPressed ? TintColorPressed : TintColor;
            drawer.Draw(canvas, bgc, tc, sizeDrawer);
        }
	}
}
