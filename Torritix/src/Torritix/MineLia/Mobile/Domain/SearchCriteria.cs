/*
 * Search input made of a publisher and a search string, held in public fields.
 */
using System;

namespace Torritix.MineLia.Mobile.Domain
{
    public class SearchCriteria
    {
        public Publisher Publisher;

        public String SearchString;
    }
}
