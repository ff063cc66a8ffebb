namespace ValvoLin.Utilities.Extensions
{
	/// <summary>
	/// String helpers of the Extensions namespace; ProductsServiceLocal imports it statically and
	/// uses none yet.
	/// </summary>
	public static class StringExtensions
	{
	}
}
