/*
 * Contract for an action bar menu helper. It is bound to a menu and router through Initialize,
 * exposes the options menu view model, and accepts share content plus search submit and close
 * callbacks. Search text can also be set directly.
 */
using System;
using Android.Support.V7.Widget;
using Android.Views;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.ViewModels;
using Torritix.MineLia.Mobile.FenmeLio.Activities;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public interface IActionBarMenu
    {
        OptionsMenuViewModel OptionMenuVM { get; }
        void Initialize(IMenu menu, IRouter router);
        /// <summary>
        /// The image file path is optional and defaults to null.
        /// </summary>
        void SetShareContent(string shareText, string shareImageFilePath = null);
        /// <summary>
        /// The action receives the search view's query-submit event arguments.
        /// </summary>
        void SetSearchAction(Action<object, SearchView.QueryTextSubmitEventArgs> action);
        void SetCloseSearchAction(Action<object, SearchView.CloseEventArgs> action);
        void SetSearchText(string search);
    }
}
