namespace Torritix.MineLia.Mobile
{
	/// <summary>
	/// A view model that loads its items after it is created (grid and title list models).
	/// </summary>
	public interface IViewModelWithInitializer : IViewModel
	{
	}
}
