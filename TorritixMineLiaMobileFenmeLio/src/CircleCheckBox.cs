/*
 * Round check mark view: a filled circle with a stroked tick drawn over it, both scaled to the
 * view's size. Its visibility follows the checked state, and a touch-down toggles that state.
 * Color changes do not trigger a redraw and only appear on the next draw.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Torritix.MineLia.Mobile.FenmeLio;
using Torritix.MineLia.Mobile.ViewModels;
using Torritix.MineLia.Mobile.FenmeLio.Utils;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    [Register("torritix.minelia.mobile.presentation.CircleCheckBox")]
    public class CircleCheckBox : View, ICheckable
    {
        
        private Color circleColor = Color.Blue;
		public Color CircleColor
		{
			get { return circleColor;}
			set { circleColor = value; }
		}

  		private Color overlayColor = Color.White;
		public Color OverlayColor
		{
			get { return overlayColor;}
			set { overlayColor = value; }
		}

        // state flag
        bool ischecked;
        /// <summary>
        /// Setting the flag also sets Visibility through ToViewState, so the view's visibility
        /// always follows the checked state.
        /// </summary>
        public bool Checked
        {
            get { return ischecked; }
            set { ischecked = value;
                this.Visibility = this.ischecked.ToViewState();
            }
        }

        public CircleCheckBox (Context context) : base (context)
        {
            SetBackgroundColor(Color.Transparent);
        }

        public CircleCheckBox(Context context, IAttributeSet attrs) : base (context, attrs)
        {
            SetBackgroundColor(Color.Transparent);          
        }

        public CircleCheckBox(Context context, IAttributeSet attrs, int defStyle)
            : base (context, attrs, defStyle)
        {
            SetBackgroundColor(Color.Transparent);
        }

        public CircleCheckBox(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            SetBackgroundColor(Color.Transparent);
        }
		
		public override bool OnTouchEvent(MotionEvent e)
		{
			// Only the press toggles; move and up events pass to the base handler unchanged.
			if (e.Action == MotionEventActions.Down)
			{
				Toggle();
			}
			return base.OnTouchEvent(e);
		}
        
        protected override void OnDraw(Android.Graphics.Canvas canvas)
        {
            base.OnDraw (canvas);

            canvas.Save ();

			//draw circle
			var paintFill = new Paint
			{
		        Color = CircleColor,
		        AntiAlias = true
		    };
		   paintFill.SetStyle(Paint.Style.Fill);
			// Center and radius use integer division: a view 25 pixels wide gets center x 12 and
			// radius 12. The radius depends on the width only.
			canvas.DrawCircle(Width / 2, Height / 2, Width / 2, paintFill);
			
			//draw check
			paintFill = new Paint
			{
		        Color = OverlayColor,
		        AntiAlias = true,
				StrokeWidth = 3
		    };
		   paintFill.SetStyle(Paint.Style.Stroke);
			
			Path path = new Path();
			// The tick runs from the left middle down to about 42% across and 69% down, then up to
			// about 73% across and 31% down. Its 3-pixel stroke does not scale with the view.
			path.MoveTo(0.27136f * Width, 0.50958f * Height);
			path.LineTo(0.41862f * Width, 0.69166f * Height);
			path.LineTo(0.72864f * Width, 0.30834f * Height);
			
			
	        canvas.DrawPath(path, paintFill);
        }
		
		public void Toggle()
        {
            Checked = !Checked;
        }
	}
}
