/*
 * Generic callback that receives one item of type T and returns nothing.
 */
namespace Torritix.MineLia.Mobile.FenmeLio
{
    public delegate void RequestItemDownload<T>(T item);

}
