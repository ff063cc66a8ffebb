/*
 * Keeps the app's chosen language in a private "Localization" shared-preferences file under the
 * key "CurrentLocale", and applies it to the Java default locale and the resource configuration.
 * The base class calls the protected overrides. GetCurrentLocale returns null until
 * SetCurrentLocale has stored a value. LoadLocale re-applies the stored language to a given
 * context and branches on the running Android API level.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.Configuration;

namespace Torritix.MineLia.Mobile.Services
{

    public class ApplicationLocale:ApplicationLocaleBase
    {

        private ISharedPreferences localization;

        public ApplicationLocale(IServiceFactory parent):
            base(parent) {
            localization = TorritixApp.Context.GetSharedPreferences("Localization", FileCreationMode.Private);
        }

        protected override string GetCurrentLocale()
        {
            return localization.GetString("CurrentLocale", null);
        }

        protected override void SetCurrentLocale(string language)
        {
            // Commit writes the preference synchronously before the locale is switched, so a later
            // GetCurrentLocale already sees the new value.
            ISharedPreferencesEditor editor = localization.Edit();
            editor.PutString("CurrentLocale", language);
            editor.Commit();

            Java.Util.Locale newLocale = new Java.Util.Locale(language);
            Java.Util.Locale.Default = newLocale;
            Android.Content.Res.Configuration config = new Android.Content.Res.Configuration();
            config.Locale = newLocale;


            // Only TorritixApp.Context's resources get the new configuration here; LoadLocale does
            // the same for a context passed to it.
            TorritixApp.Context.Resources.UpdateConfiguration(config, TorritixApp.Context.Resources.DisplayMetrics);
        }

        protected override string StringInLocale(string key)
        {
            // The key is treated as a decimal resource id. If parsing or the lookup fails, the key
            // itself is returned, so "123" yields the text of resource 123 while "title" comes
            // back as "title".
            string result = key;

            try {
                result = TorritixApp.Context.Resources.GetString(Int32.Parse(key));
            } catch(Exception) {
                
            }

            return result;
        }

        protected override string GetSystemLocale()
        {
            // Returns the language code, such as "en".
            return Java.Util.Locale.Default.Language;
        }

        public void LoadLocale(Context context)
        {
            Java.Util.Locale myLocale = new Java.Util.Locale(CurrentLocale);
            Java.Util.Locale.Default = myLocale;
            Android.Content.Res.Configuration config = context.Resources.Configuration;

            // From API level N the configuration is updated through SetLocale; older levels assign
            // the Locale field directly.
            if((int)Build.VERSION.SdkInt >= (int)Android.OS.BuildVersionCodes.N) {
                config.SetLocale(myLocale);
            }
            else {
                config.Locale = myLocale;
            }

            // From JellyBeanMr1 on, the passed context's resources are updated; below that level
            // the application context's resources are used instead.
            if((int)Build.VERSION.SdkInt >= (int)(Android.OS.BuildVersionCodes.JellyBeanMr1)) {
                context.Resources.UpdateConfiguration(config, context.Resources.DisplayMetrics);
            }
            else {
                TorritixApp.Context.Resources.UpdateConfiguration(config, TorritixApp.Context.Resources.DisplayMetrics);
            }
        }
    }
}
