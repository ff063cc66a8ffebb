/*
 * Resolves which locale the app uses and looks up translated strings, leaving storage of the
 * chosen locale, string lookup and system locale detection to subclasses. The current locale falls
 * back to the configured default, and the default falls back to the system locale. Changing the
 * locale stores it and raises OnLanguageChanged with the old and new language entries. When the
 * configuration sets GenerateTranslationsDict, each looked-up key is also recorded per locale in
 * the LocalizedItem table that the constructor creates.
 */
using Torritix.MineLia.Mobile.Domain;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torritix.MineLia.Mobile.Services
{
    public abstract class ApplicationLocaleBase : IApplicationLocale
    {
        protected IServiceFactory factory;
        protected TorritixConfiguration config;
        /// <summary>
        /// Expected to return null when no locale has been stored, which makes CurrentLocale fall
        /// back to DefaultLocale.
        /// </summary>
        protected abstract string GetCurrentLocale();
        protected abstract void SetCurrentLocale(string locale);

        /// <summary>
        /// StringForKey treats a result equal to the key as a missing translation.
        /// </summary>
        protected abstract string StringInLocale(string key);

        protected abstract string GetSystemLocale();

        /// <summary>
        /// The configuration is read once here and kept in config; every later lookup uses that
        /// object.
        /// </summary>
        public ApplicationLocaleBase(IServiceFactory parent)
        {
            factory = parent;
            config = factory.Configuration.GetConfig();

            CreateDatabase();
        }

        /// <summary>
        /// Makes sure the LocalizedItem table exists before StringForKey inserts into it.
        /// </summary>
        private void CreateDatabase()
        {
            using (var conn = new SQLiteConnection(factory.DatabasePath))
            {
                conn.CreateTable<LocalizedItem>();
            }
        }

        public string DefaultLocale
        {
            get
            {
                if (config.Localization.DefaultLocale != null)
                    return config.Localization.DefaultLocale;

                return SystemLocale;
            }
        }

        public string CurrentLocale
        {
            get
            {
                var currentLocale = GetCurrentLocale();
                if (currentLocale == null)
                    currentLocale = DefaultLocale;

                return currentLocale;
            }
            set
            {
                var currentLocale = GetCurrentLocale();
                // Compares against the raw stored value, not CurrentLocale: with nothing stored
                // and a default of "en", setting "en" still stores it and raises the event, with
                // "en" as both source and destination.
                if (currentLocale != value)
                {
                    // Read before SetCurrentLocale so it describes the old locale; Find gives null
                    // when no entry has that code, so the event may carry null entries.
                    var source = this.config.Localization.AvailableLocales.Find(p => p.Code == CurrentLocale);
                    var destination = this.config.Localization.AvailableLocales.Find(p => p.Code == value);
                    SetCurrentLocale(value);
                    if (OnLanguageChanged != null)
                    {
                        OnLanguageChanged(this, new LanguageChangedEventArgs(source, destination));
                    }
                }
            }
        }

        public event EventHandler<LanguageChangedEventArgs> OnLanguageChanged;

        public string StringForKey(string key)
        {
            var translationString = StringInLocale(key);
            if (config.GenerateTranslationsDict)
            {

                
                
                // An unchanged key means the subclass found no translation.
                if (key == translationString)
                {
                    Console.WriteLine("Not Translated {0}", key);
                }
                

                SQLiteAsyncConnection conn = new SQLiteAsyncConnection(factory.DatabasePath);

                // The insert runs only when the count is zero, so each locale and key pair is
                // recorded once; the queries are not awaited and the translation is returned
                // straight away.
                var task1 = conn.ExecuteScalarAsync<int>("select count(*) from Localizeditem where Language=? and Original=?", CurrentLocale, key)
                    .ContinueWith(p =>
                    {
                        if (p.Result == 0)
                        {
                            // Translated is true only when the lookup gave back something other
                            // than the key.
                            var task2 = conn.InsertAsync(new LocalizedItem() { Language = CurrentLocale, Original = key, Translation = translationString, Translated = translationString != key });
                            task2.ContinueWith(res =>
                            {
                                if (res.IsFaulted)
                                {
                                    Console.WriteLine(res.Exception.Message);
                                }
                            });
                        }
                    });

            }

            return translationString;
        }

        public List<LanguageSetting> AvailableLanguages
        {
            get
            {
                return this.config.Localization.AvailableLocales;
            }
        }

        public string SystemLocale
        {
            get { return GetSystemLocale(); }
        }
    }
}
