/*
 * Static helpers for activities: building alert dialogs, checking that a user is logged in,
 * converting between density-independent pixels and pixels, parsing hex colors and judging screen
 * orientation. ShowAlertDialog, which EnsureUserLogin also uses, passes through CanDisplayMessage
 * before building anything. DelayTimer adapts a .NET Action into a Java TimerTask.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;

using Java.Util;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Services.Utils;
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.FenmeLio.Utils
{
    public static class UIHelpers
    {
        private static string lastStatusShown = null;
        private static object statusLock = new object();

        static bool CanDisplayMessage(Activity activity)
        {
            return false;
        }

        /// <summary>
        /// The dialog is built inside RunOnUiThread, so callers may use this from a background
        /// thread; nothing is built unless CanDisplayMessage returns true.
        /// </summary>
        public static void ShowAlertDialog(Activity activity, string text, string title = null)
        {
            if(CanDisplayMessage(activity))
            {
                activity.RunOnUiThread(() =>
                {
                    var b = new AlertDialog.Builder(activity);
                    if (title != null)
                    {
                        b.SetTitle(title);
                    }
                    b.SetMessage(text);
                    b.SetPositiveButton("OK", (sender, args) =>
                    {
                        //nothing;
                    });
                    b.Create().Show();
                });
            }
        }           

        /// <summary>
        /// Returns the dialog unshown, with no display check and no thread switch, so the caller
        /// decides when and where to show it.
        /// </summary>
        public static AlertDialog CreateAlertDialog(Activity activity, string text, string title = null)
        {
            var b = new AlertDialog.Builder(activity);
            if (title != null)
            {
                b.SetTitle(title);
            }
            b.SetMessage(text);
            b.SetPositiveButton("OK", (sender, args) =>
            {
                //nothing;
            });
            return b.Create();
        }

        /// <summary>
        /// The activity must implement IFactoryEnabled, otherwise the cast yields null and reading
        /// Factory throws; nothing happens when an authorisation token already exists.
        /// </summary>
        public static void EnsureUserLogin(Activity activity, string message)
        {
            var factory = (activity as IFactoryEnabled).Factory;
            var userService = factory.Users;
            var config = factory.Configuration.GetConfig();

            if(userService.AuthorisationToken == null)
            {
                // Only torritix configurations try a silent login with the device identification. Every
                // other provider goes straight to the alert.
                if(config.Authentication == AuthProviders.torritix)
                {
                    var login = userService.AutoLogin(factory.Device.PhoneIdentification);
                    if(login == null)
                    {
                        ShowAlertDialog(activity, message, "Authorisation Required!");                        
                        return;
                    }
                }
                else
                {
                    ShowAlertDialog(activity, message, "Authorisation Required!");
                    return;
                }
            }
        }

        /// <summary>
        /// Multiplies by the display density and adds 0.5 before the truncating cast, so 7 at
        /// density 1.5 gives 10.5 + 0.5 = 11 instead of 10.
        /// </summary>
        public static int ConvertInPixels(this int value, Context c)
        {
            float scale = c.Resources.DisplayMetrics.Density;
            c = null;
            var result = (int)((value * scale) + 0.5f); //+0.5f to simulate Math.Round (http://stackoverflow.com/questions/9227672/dp-to-pixels-java-lang-outofmemoryerror-bitmap-size-exceeds-vm-budget )
            return result;

        }

        /// <summary>
        /// Converts pixels to device independen pixels
        /// </summary>
        /// <param name="pixelValue">Pixel value.</param>
        /// <param name="c">Context instance.</param>
        public static int ConvertPixelsToDp(float pixelValue, Context c)
        {
            // The cast truncates, so 1080 pixels at density 2.625 gives 411 instead of 411.43.
            var dp = (int)((pixelValue) / c.Resources.DisplayMetrics.Density);
            return dp;
        }

        public static Color toAndroidColor(this string hexColor)
        {
            return Color.ParseColor(hexColor);
        }

        /// <summary>
        /// Only a nine-character value such as #80FF0000 is trimmed, losing its first three
        /// characters to leave FF0000; any other length, such as #FF0000, comes back unchanged.
        /// </summary>
        public static string toUnOpacityString(this string hexColor)
        {
            string baseStr = hexColor;
            if (baseStr.Length == 9)
            {
                baseStr = baseStr.Substring(3);
            }

            return baseStr;
        }

        public static int ScreenWidth(this Context c)
        {
            return ConvertPixelsToDp(
                c.Resources.DisplayMetrics.WidthPixels,
                c
            );
        }

        public static int ScreenHeight(this Context c)
        {
            return ConvertPixelsToDp(
                c.Resources.DisplayMetrics.HeightPixels,
                c
            );
        }

        public static bool IsPortrait(this Context c)
        {
            return c.ScreenWidth() < c.ScreenHeight();
        }

        /// <summary>
        /// Both comparisons are strict, so a square screen counts as neither portrait nor
        /// landscape.
        /// </summary>
        public static bool IsLandscape(this Context c)
        {
            return c.ScreenWidth() > c.ScreenHeight();
        }


    }

    public class DelayTimer : Java.Util.TimerTask
    {
        private System.Action action;

        public DelayTimer(System.Action action)
        {
            this.action = action;
        }

        /// <summary>
        /// Runs on the java.util.Timer background thread, so an action that touches views has to
        /// post to the UI thread itself.
        /// </summary>
        public override void Run()
        {
            action();
        }
    }
}
