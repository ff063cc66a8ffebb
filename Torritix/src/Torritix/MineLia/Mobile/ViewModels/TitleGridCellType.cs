/*
 * Cell size for a title in the grid: big, medium or small.
 */
namespace Torritix.MineLia.Mobile.ViewModels
{
    public enum TitleGridCellType
    {
        Big,
        Medium,
        Small
    }
}
