/*
 * Carries the language setting in effect before a change and the one after it, both set once by
 * the constructor.
 */
using Torritix.MineLia.Mobile.Domain;
using System;

namespace Torritix.MineLia.Mobile.Services
{
    public class LanguageChangedEventArgs : EventArgs
    {
        public LanguageSetting Previous { get; private set; }

        public LanguageSetting Current { get; private set; }

        public LanguageChangedEventArgs(LanguageSetting previous, LanguageSetting current)
        {
            Previous = previous;
            Current = current;
        }
    }
}
