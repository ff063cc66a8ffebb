/*
 * Draws a custom button entirely in code. The drawing is looked up from PaintCodeFactory by the
 * Code string, and it is passed a background and tint colour chosen by the pressed state. The
 * colours, Code and a checkable flag are read from XML attributes when the view is inflated.
 * Non-checkable buttons follow touch down, up and cancel to toggle IsPressed. Checkable ones
 * change only when code sets IsPressed.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Torritix.MineLia.Mobile.ViewModels;
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    /// <summary>
    /// Exposes the class to Java under this name, so XML layouts can refer to it by that name.
    /// </summary>
    [Register("torritix.minelia.mobile.presentation.PaintCodeButton")]
    public class PaintCodeButton : View
    {
        private Color tintColor;
        private bool isPressed;

        public Color BackgroundColor { get; set; }

        public Color BackgroundColorPressed { get; set; }

        public Color TintColor { get { return tintColor; } set { tintColor = value; } }

        public Color TintColorPressed { get; set; }

        public string Code { get; set; }

        /// <summary>
        /// The setter invalidates the view, so the next OnDraw picks the other colour pair.
        /// </summary>
        public bool IsPressed
        {
            get
            {
                return isPressed;
            }
            set
            {
                isPressed = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// When true, touches leave IsPressed alone, so the button holds whatever state code
        /// assigns it.
        /// </summary>
        private bool Checkable { get; set; }

        /// <summary>
        /// This constructor skips Initialize, so Code stays null until assigned; drawing before
        /// then makes GetDrawing throw.
        /// </summary>
        public PaintCodeButton(Context context) : base(context)
        {
        }

        public PaintCodeButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(attrs);
        }

        public PaintCodeButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(attrs);
        }

        // Used by ButtonElement.
        public PaintCodeButton(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        // Retrieve the attributes from the xml file and apply them to this instance
        private void Initialize(IAttributeSet attrs)
        {
            if (attrs != null)
            {
                // Colour attributes that are missing fall back to 0, a fully transparent ARGB
                // colour.
                Android.Content.Res.TypedArray a = this.Context.ObtainStyledAttributes(attrs, Resource.Styleable.ColorStyleable, 0, 0);

                BackgroundColor = a.GetColor(Resource.Styleable.ColorStyleable_backgroundColor, 0);
                BackgroundColorPressed = a.GetColor(Resource.Styleable.ColorStyleable_backgroundColorPressed, 0);
                TintColor = a.GetColor(Resource.Styleable.ColorStyleable_tintColor, 0);

                // Without its own pressed tint, the button keeps the same tint when pressed.
                if (a.HasValue(Resource.Styleable.ColorStyleable_tintColorPressed))
                {
                    TintColorPressed = a.GetColor(Resource.Styleable.ColorStyleable_tintColorPressed, 0);
                }
                else
                    TintColorPressed = TintColor;

                // Reads the code and checkable flag from a second styleable set applied to the
                // same attributes.
                a = this.Context.ObtainStyledAttributes(attrs, Resource.Styleable.PaintCodeButton, 0, 0);
                Code = a.GetString(Resource.Styleable.PaintCodeButton_code);
                Checkable = a.GetBoolean(Resource.Styleable.PaintCodeButton_checkable, false);
            }
        }

        /// <summary>
        /// Other actions, such as Move, leave the state unchanged; base.OnTouchEvent is always
        /// called so click handling still happens.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            if (!Checkable)
                switch (e.Action)
                {
                    case MotionEventActions.Down:
                        IsPressed = true;
                        break;
                    case MotionEventActions.Up:
                        IsPressed = false;
                        break;
                    case MotionEventActions.Cancel:
                        IsPressed = false;
                        break;
                }

            return base.OnTouchEvent(e);
        }

        protected override void OnDraw(Canvas canvas)
        {
            canvas.Save();
            var size = new System.Drawing.SizeF(Width, Height);
            PaintCodeDrawing drawing = PaintCodeFactory.GetDrawing(Code);
            // Example: while pressed the drawing gets BackgroundColorPressed and TintColorPressed,
            // otherwise BackgroundColor and TintColor.
            var background = isPressed ? BackgroundColorPressed : BackgroundColor;
            var tint = isPressed ? TintColorPressed : TintColor;
            drawing.Draw(canvas, background, tint, size);
        }
    }
}
