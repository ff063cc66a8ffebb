/*
 * Picks a grid adapter for a view model by its exact runtime type. The library grid model gets an
 * issues adapter and the bookmarks model gets a bookmarks adapter. Any other type, including a
 * subclass of either, yields null.
 */
namespace Torritix.MineLia.Mobile.FenmeLio
{
    using Android.App;
    using Android.Widget;
    using Torritix.MineLia.Mobile.ViewModels;
    using Torritix.MineLia.Mobile.Domain;
    using System;

    public static class AdapterFactory
    {
        public static BaseAdapter CreateAdapterFromViewModel(Activity context, IViewModel viewModelType)
        {
            // The types are compared exactly, so a derived view model does not match this branch.
            if (viewModelType.GetType().Equals(typeof(MyLibraryGridViewModel)))
            {
                return new IssuesGridViewAdapter(context, viewModelType as BaseIssueGridViewModel);
            }
            if (viewModelType.GetType().Equals(typeof(BookmarksIssueGridViewModel)))
            {
                return new BookmarksGridAdapter(context, viewModelType as BaseIssueGridViewModel);
            }
            else
            {
                return null;
            }
        }
    }
}
