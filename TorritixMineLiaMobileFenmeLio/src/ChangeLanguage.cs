/*
 * Screen that lists the available languages with the current one marked; tapping an entry switches
 * the application locale and leaves the screen. OnCreate sets each LanguageSetting's Selected flag
 * by comparing its Code with the current locale and hands the list to LanguageAdapter.
 * LanguageItemClick maps the tapped position back to that same list.
 */
using System.Collections;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services.Utils;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.ViewModels;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    [Activity(Label = "ChangeLanguage", MainLauncher = false, Theme = "@style/TorriTix.Theme.Light")]
    public class ChangeLanguage : BaseActionBarActivity
    {
        private IList languageList;
        private List<LanguageSetting> languageSettings;

        protected override int ContentViewId
        {
            get
            {
                return Resource.Layout.ChangeLanguage;
            }
        }

        public ChangeLanguage()
            : base()
        {
            // This screen has no action bar menu.
            this.ActionBarMenu = null;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            var listViewLanguageList = this.FindViewById<ListView>(Resource.Id.listViewLanguageList);

            this.languageSettings = FactoryFacade.Factory.ApplicationLocale.AvailableLanguages;
            var currentLocal = this.Factory.ApplicationLocale.CurrentLocale;
            // Items whose Code equals the current locale are marked selected, and all others are
            // cleared.
            languageSettings.ForEach(item => {
                item.Selected = currentLocal == item.Code;
                    });
            listViewLanguageList.Adapter = new LanguageAdapter(this, languageSettings);
            listViewLanguageList.ItemClick += LanguageItemClick;
        }

        private void LanguageItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The position indexes languageSettings directly, the same list the adapter shows, and
            // Pop follows once the locale is set.
            var code = languageSettings[e.Position].Code;
            FactoryFacade.Factory.ApplicationLocale.CurrentLocale = code;
            this.Pop();
        }
    }
}
