/*
 * Subclasses the platform media controller to change when it hides and to report back key presses;
 * the player activity relies on both.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Views.Animations;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    /// <summary>
    /// Media controller that stays visible: Hide is ignored, and only ForceHide or a touch hides it.
    /// Back key presses are forwarded through BackPressed.
    /// </summary>
    public class MusicMediaController : MediaController
    {

        /// <summary>
        /// Raised with the value 1 for back key events that reach the controller.
        /// </summary>
        public event EventHandler<int> BackPressed;



        public override void Show()
        {
            base.Show();
        }

        /// <summary>
        /// The platform controller calls Hide itself, for example after its show timeout, so
        /// ignoring it keeps the controls on screen.
        /// </summary>
        public override void Hide()
        {
            //do nothing
        }

        /// <summary>
        /// Calls the base Hide directly, bypassing the no-op override.
        /// </summary>
        public void ForceHide()
        {
            base.Hide();
        }

        public override void SetPrevNextListeners(View.IOnClickListener next, View.IOnClickListener prev)
        {
            base.SetPrevNextListeners(next, prev);
        }

        /// <summary>
        /// Any touch on the controller hides it and is consumed.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            base.Hide();
            return true;
        }
        
        public MusicMediaController(Context context) : base(context)
        {

        }

        public MusicMediaController(Context context, IAttributeSet attr) : base(context, attr)
        {
        }

        public MusicMediaController(Context context, Boolean useFastForward) : base(context, useFastForward)
        {
        }

        /// <summary>
        /// Reports a back key event to BackPressed and still lets the base controller handle it.
        /// </summary>
        public override bool DispatchKeyEvent(KeyEvent e)
        {
            if (e.KeyCode == Keycode.Back)
            {
                if (BackPressed != null)
                    BackPressed(this, 1);
            }
            return base.DispatchKeyEvent(e);
        }
    }
}
