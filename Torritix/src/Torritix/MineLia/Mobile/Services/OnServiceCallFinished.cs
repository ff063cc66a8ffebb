/*
 * Generic callback delegate that receives a sender and typed ServiceCallFinishedEventArgs<T>.
 */
namespace Torritix.MineLia.Mobile.Services
{
    public delegate void OnServiceCallFinished<T>(object sender, ServiceCallFinishedEventArgs<T> args);
}
