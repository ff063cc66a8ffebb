/*
 * Defines a plain View subclass whose three constructors, covering creation from code and from
 * XML, all call Initialize, which has an empty body.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class PaintCodeViews : View
    {
        public PaintCodeViews(Context context) : base(context)
        {
            this.Initialize();
        }

        public PaintCodeViews(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            this.Initialize();
        }

        public PaintCodeViews(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            this.Initialize();
        }

        private void Initialize()
        {
            
        }
    }
}
