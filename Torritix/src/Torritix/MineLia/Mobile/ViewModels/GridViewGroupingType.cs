/*
 * Grid view grouping: none, publication, year, download status, ByThree, ByFour or ByFive.
 */
namespace Torritix.MineLia.Mobile.ViewModels
{
    public enum GridViewGroupingType
    {
        None,
        Publication,
        Year,
        DownloadStatus,
        ByThree,
        ByFour,
        ByFive
    }
}
