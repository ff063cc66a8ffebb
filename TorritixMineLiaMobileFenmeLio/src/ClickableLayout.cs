/*
 * A LinearLayout that fills its background with SelectedColor while a finger is down and resets it
 * to transparent on release or cancel, giving press feedback to its children. SelectedColor comes
 * from the ColorStyleable SelectedColor attribute when the view is inflated from XML. The
 * code-only constructors skip Init, so SelectedColor stays at its default unless it is set.
 */
using System;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    [Register("torritix.minelia.mobile.presentation.ClickableLayout")]
    public class ClickableLayout : LinearLayout
    {
        private bool isPressed;

        public Color SelectedColor { get; set; }

        public ClickableLayout(Android.Content.Context context)
            : base(context)
        {
        }

        public ClickableLayout(Android.Content.Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Init(attrs);
        }

        public ClickableLayout(Android.Content.Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            Init(attrs);
        }

        public ClickableLayout(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        private void Init(IAttributeSet attrs)
        {
            var typedArray = Context.ObtainStyledAttributes(attrs, Resource.Styleable.ColorStyleable, 0, 0);
            // Without the attribute the fallback is transparent, so pressing shows no visible
            // change.
            SelectedColor = typedArray.GetColor(Resource.Styleable.ColorStyleable_SelectedColor, (int)Color.Transparent);
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // Move and other actions are not handled, so the highlight stays on while the finger
            // drags.
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    isPressed = true;
                    this.SetBackgroundColor(SelectedColor);
                    this.Invalidate();
                    break;
                case MotionEventActions.Up:
                    isPressed = false;
                    this.SetBackgroundColor(Color.Transparent);
                    this.Invalidate();
                    break;
                case MotionEventActions.Cancel:
                    isPressed = false;
                    this.SetBackgroundColor(Color.Transparent);
                    this.Invalidate();
                    break;
            }
            // The background is changed first, and then the event goes to the base class, which
            // decides whether it is consumed.
            return base.OnTouchEvent(e);
        }
    }
}
