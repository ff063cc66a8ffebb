/*
 * Shows the detail screen for a single issue. On creation it takes the view model of the router's
 * current non-modal entry and finishes at once unless that is an IssueViewModel; otherwise an
 * IssueView binds the layout to it. Once the options menu exists, the action bar menu gets a share
 * link and the cover path. On destroy the IssueView is disposed and the model is cleared,
 * releasing its event handlers.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.FenmeLio.Utils;
using Torritix.MineLia.Mobile.ViewModels;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    [Activity(Label = "IssueDetailActivity", Theme = "@style/TorriTix.Theme.Light", ScreenOrientation = ScreenOrientation.Portrait)]
    public class IssueDetailActivity : ModelBaseActionBarActivity<IssueViewModel>, IMWNavigationPage
    {
        private IssueView issueView;

        public Screens Screen
        {
            get { return Screens.IssueDetail; }
        }

        public IViewModel NavModel
        {
            get;
            private set;
        }

        protected override int ContentViewId
        {
            get { return Resource.Layout.activity_issue_detail; }
        }

        public IssueDetailActivity() : base()
        {
            // Set in the constructor so the menu object already exists when OnCreateOptionsMenu
            // later calls SetShareContent.
            ActionBarMenu = new NoSearchActionBarMenu(this);
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            // The "as" cast gives null for any other view model type, which takes the Finish
            // branch below.
            Model = AppRouter.CurrentNonModal.ViewModel as IssueViewModel;
            if (Model == null)
            {
                this.Finish();
            }
            else {
                issueView = new IssueView(this);
                issueView.SetModel(Model);
            }
        }

        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            var result = base.OnCreateOptionsMenu(menu);
            // The share item exists only once the menu is created.
            if (Model != null)
            {
                SetShareContent();
            }
            return result;
        }

        private void SetShareContent()
        {
            // The configured format is filled with the branded app code as its first argument.
            string url = string.Format(Factory.Configuration.GetConfig().ShareUrls.ShareAppUrlFormat, Model.Factory.BrandedApps.App.Code);
            string coverImagePath = Factory.Storage.GetIssueItemPath(Model.Issue, IssueFileItemTypes.CoverImage, 1);
            ActionBarMenu.SetShareContent( url, coverImagePath);
        }

        protected override void OnDestroy()
        {
            if (issueView != null)
            {
                issueView.Dispose();
            }
            // Nulled after disposal so a second OnDestroy or a late menu call does not reach a
            // disposed view.
            issueView = null;
            Model = null;
            base.OnDestroy();
        }
    }
}
