/*
 * Contract for an activity that exposes the concrete router type, string resource lookup and its
 * FragmentActivity context.
 */
using Android.Content;
using Android.Support.V4.App;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public interface IRouterActivity
    {
        MWRouterMonoDroid AppRouter { get; }
        string GetString(int id);
        FragmentActivity GetContext();
    }
}
