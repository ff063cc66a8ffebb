/*
 * Locale contract: the current, default and system locale, the available languages, localized
 * string lookup by key, and a language-changed event.
 */
using System;
using Torritix.MineLia.Mobile.Domain;
using System.Collections.Generic;
using ValvoLin.Utilities;


namespace Torritix.MineLia.Mobile.Services
{
	public interface IApplicationLocale
	{
		string CurrentLocale { get; set; }

		string DefaultLocale { get; }

		String SystemLocale { get; }

		event EventHandler<LanguageChangedEventArgs> OnLanguageChanged;

		List<LanguageSetting> AvailableLanguages { get ; }

		string StringForKey(string key);
	}
}
