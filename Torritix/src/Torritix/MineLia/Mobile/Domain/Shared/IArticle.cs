namespace Torritix.MineLia.Mobile.Domain.Shared
{
	/// <summary>
	/// Marker for the articles of an issue.
	/// </summary>
	public interface IArticle
	{
	}
}
