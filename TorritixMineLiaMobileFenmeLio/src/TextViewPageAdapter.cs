/*
 * Pager adapter with one fragment per entry in the issue's TextViewIncludedPages, forwarding each
 * fragment's web-page errors and taps to the adapter's own events. GetItem creates new fragments
 * through CreateItem. InstantiateItem takes every fragment the base returns, new or restored,
 * points the shared model's Url at that page's HTML on the CDN and passes the model in. Count is
 * zero when the page list is null.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Java.Lang;
using Android.Support.V4.View;
using Android.Support.V4.App;
using Torritix.MineLia.Mobile.ViewModels;
using Torritix.MineLia.Mobile.Services.Utils;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class TextViewPageAdapter : FragmentStatePagerAdapter
    {

        public event EventHandler<WepPageErrorArgs> WebPageError;

        public event EventHandler<EventArgs> OnTapEvent;

        public TextViewPageModel model;

        public TextViewPageAdapter(BaseFragmentActivity context, TextViewPageModel model)
            : base(context.SupportFragmentManager)
        {
            this.model = model;
        }

        public override Android.Support.V4.App.Fragment GetItem(int position)
        {
            return (TextViewPageFragment)CreateItem(position);
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {

            var fragment = base.InstantiateItem(container, position);
            // Handlers are attached here as well as in CreateItem, because a fragment the state
            // adapter restores from saved state does not go through GetItem.
            if (fragment is TextViewPageFragment)
            {
                var pageFragment = fragment as TextViewPageFragment;
                // The same model object goes to every page, with Url overwritten for this position
                // just before SetModel.
                var page = this.model.Issue.TextViewIncludedPages[position];
                this.model.Url = FactoryFacade.Factory.CDN.GetPageHtmlUrl(this.model.Issue, page);
                pageFragment.SetModel(this.model);
                pageFragment
                    .OnError(p =>
                    {
                        this.WebPageError(this, p);
                    }).OnTapEvent(p =>
                    {
                        this.OnTapEvent(this, p);
                    });
            }

            return fragment;
        }

        public override int Count
        {
            get
            {
                if (model.Issue.TextViewIncludedPages == null)
                {
                    return 0;
                }
                return model.Issue.TextViewIncludedPages.Count;
            }
        }

        Java.Lang.Object CreateItem(int position)
        {
            return new TextViewPageFragment()
                .OnError(p =>
            {
                this.WebPageError(this, p);
            }).OnTapEvent(p =>
            {
                this.OnTapEvent(this, p);
            });
        }

    }
}
