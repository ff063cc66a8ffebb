/*
 * Web view model whose address points at the branded app's publisher page. The constructor builds
 * the base address once, from the configured format and the app code. Url then appends the current
 * title when the app has several titles.
 */
using System;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.ViewModels
{
    public class PublisherInfoViewModel : WebViewModel
    {
        private string publisherUrlFormat;
        private IServiceFactory factory;
        public PublisherInfoViewModel(IServiceFactory factory)
        {
            this.factory = factory;
            string publisherId = "1";
            string publisherName = "";
            // If reading the branded app throws, the error is logged and the code "1" is used.
            try
            {
                BrandedApp app = factory.BrandedApps.App;
                publisherId = app.Code;
                publisherName = app.Id;
            }
            catch (Exception e)
            {
                factory.Loger.LogExceptionAsync("PUBLISHER_NOT_FOUND", e);
                Console.WriteLine("Publisher not found, fix me");
            }
            var configuration = factory.Configuration.GetConfig();
            
            publisherUrlFormat = configuration.PublisherUrlFormat.FormatWith(publisherId);
        }

        public override string Url
        {
            get
            {
                if (ViewModelFactory.IsMultiTitle && factory.Preferences.CurrentTitle > 0)
                {
                    // With a current title of 5, the result is the base address followed by "/5".
                    // A title of 0 or less keeps the base address.
                    return string.Format("{0}/{1}", publisherUrlFormat, this.factory.Preferences.CurrentTitle);
                }
                else
                {
                    return publisherUrlFormat;
                }
            }
        }
    }
}
