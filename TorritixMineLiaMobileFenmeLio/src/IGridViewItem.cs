/*
 * Contract for a grid cell that exposes its view model and selection state and can reset or
 * refresh its appearance.
 */
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.ViewModels;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public interface IGridViewItem
    {
        IViewModel Model { get;}
        bool IsSelected { get; }
        void Reset();
        void UpdateState();
    }
}
