using Torritix.MineLia.Mobile.Services.Utils;

namespace Torritix.MineLia.Mobile.Services
{
	/// <summary>
	/// Looks a text up in the current application locale; the text is its own key and comes back
	/// unchanged while no factory or locale is set.
	/// </summary>
	public static class LocalizationExtensions
	{
		public static string Localized(this string text)
		{
			var factory = FactoryFacade.Factory;
			if (text == null || factory == null || factory.ApplicationLocale == null)
				return text;
			return factory.ApplicationLocale.StringForKey(text) ?? text;
		}
	}
}
