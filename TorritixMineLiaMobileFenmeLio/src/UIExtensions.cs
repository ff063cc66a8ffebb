/*
 * Extension helpers for views and drawing. They set text or visibility on a child found by id,
 * convert density-independent units to pixels, show a dialog fragment under one fixed tag, adapt
 * System.Drawing points and rectangles to Android Path calls and read the theme's action bar
 * height.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Support.V4.App;
using Android.Views;
using System.Drawing;
using Android.Widget;
using Android.Text;
using Android.Text.Method;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public static class UIExtensions
    {
        /// <summary>
        /// The view is looked up on the calling thread, and only the text assignment is posted to
        /// the UI thread.
        /// </summary>
        public static void SetItemText(this Activity activity, int id, String text, params object[] args)
        {
            var textView = activity.FindViewById(id);
            activity.RunOnUiThread(() =>
            {
                SetItemText(textView,text,args);
            });
        }

        public static void SetItemText(this View view, int id, String text, params object[] args)
        {
            SetItemText(view.FindViewById(id), text, args);
        }

        /// <summary>
        /// Formats only when arguments are passed: SetText("{0} issues", 5) gives "5 issues", while
        /// text with braces and no arguments is shown as is.
        /// </summary>
        public static void SetText(this TextView view, String text, params object[] args)
        {
            String t = text;
            if (args.Length > 0)
            {
                t = String.Format(text, args);
            }

            view.Text = t;
        }

        public static void SetTextSafe(this TextView view, String text, params object[] args)
        {
            if (view == null)
            {
                return;
            }
            String t = text;
            if (args.Length > 0)
            {
                t = String.Format(text, args);
            }

            view.Text = t;
        }

        /// <summary>
        /// Both id-taking overloads end here. Text is formatted before the null check, so a bad
        /// format string throws even when the view is missing; views that are not TextViews are
        /// ignored.
        /// </summary>
        private static void SetItemText(View view, String text, params object[] args)
        {
            String t = text;
            if (args.Length > 0)
            {
                t = String.Format(text, args);
            }
            if(view == null){
                return;
            }
            if (view is TextView)
            {
                (view as TextView).Text = t;
            }
        }

        /// <summary>
        /// FindViewById returns null for an unknown id, which makes this assignment throw
        /// NullReferenceException.
        /// </summary>
        public static void SetItemVisibility(this Activity activity, int id, bool isVisible)
        {
            activity.FindViewById(id).Visibility = isVisible.ToViewState();
        }

        public static void SetItemVisibility(this View view, int id, bool isVisible)
        {
            view.FindViewById(id).Visibility = isVisible.ToViewState();
        }

        /// <summary>
        /// Adding 0.5 before truncating rounds positive values to the nearest pixel: 7 dp at
        /// density 1.5 gives 10.5 + 0.5 = 11 pixels.
        /// </summary>
        public static int ConvertToPixels(this Activity context, int dpi)
        {
            float density = context.Resources.DisplayMetrics.Density;
            return (int)((float)dpi * density + 0.5f);
        }

        public static int ConvertToPixels(this Context context, int dpi)
        {
            float density = context.Resources.DisplayMetrics.Density;
            return (int)((float)dpi * density + 0.5f);
        }

        /// <summary>
        /// Any fragment already tagged "previewDialogFrag" is removed in the same transaction, so
        /// dialogs shown this way replace one another. The back stack entry lets Back undo the
        /// transaction.
        /// </summary>
        public static void ShowDialog(this Android.Support.V4.App.DialogFragment dialog, Android.Support.V4.App.FragmentManager fragmentManager)
        {
			Android.Support.V4.App.FragmentTransaction ft = fragmentManager.BeginTransaction();
			Android.Support.V4.App.Fragment prev = fragmentManager.FindFragmentByTag("previewDialogFrag");
			if (prev != null)
			{
				ft.Remove(prev);
			}
			ft.AddToBackStack(null);
			dialog.Show(ft, "previewDialogFrag");
        }


        #region Line and Curve To Extensions

        public static void MoveTo(this Android.Graphics.Path path, PointF point)
        {
            path.MoveTo(point.X, point.Y);
        }

        public static void AddLineTo(this Android.Graphics.Path path, PointF point)
        {
            path.LineTo(point.X, point.Y);
        }

        public static void AddCurveToPoint(this Android.Graphics.Path path, PointF end, PointF c1, PointF c2)
        {
            // CubicTo takes both control points before the end point, whereas this method takes
            // the end point first.
            path.CubicTo(c1.X, c1.Y, c2.X, c2.Y, end.X, end.Y);
        }

        public static void ClosePath(this Android.Graphics.Path path)
        {
            path.Close();
        }

        public static float GetMinX(this RectangleF rect)
        {
            return rect.X;
        }

        public static float GetMinY(this RectangleF rect)
        {
            return rect.Y;
        }
        #endregion

        public static int GetActionBarHeight(this Context context)
        {
            var tv = new Android.Util.TypedValue();
            int actionBarHeight = 0;
            // Gives 0 when the theme does not define actionBarSize; otherwise the dimension is
            // converted to pixels for the current display.
            if (context.Theme.ResolveAttribute(Android.Resource.Attribute.ActionBarSize, tv, true))
            {
                actionBarHeight = Android.Util.TypedValue.ComplexToDimensionPixelSize(tv.Data, context.Resources.DisplayMetrics);
            }
            return actionBarHeight;
        }
    }
}
