/*
 * Pairs an Issue with a map from page number to image path. The map exists from construction and
 * has no setter, so callers fill it in place.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Torritix.MineLia.Mobile.Domain
{
    public class IssueLocal
    {
        public Issue Issue { get; set; }

        Dictionary<int, string> coverPageImagePaths = new Dictionary<int, string>();
        public Dictionary<int, string> CoverPageImagePaths
        {
            get { return this.coverPageImagePaths; }
        }

        public string GetIssuePathForPage(int pageNumber)
        {
            // A page with no entry gives an empty string instead of throwing.
            if (!this.CoverPageImagePaths.ContainsKey(pageNumber))
            {
                return string.Empty;
            }
            return this.CoverPageImagePaths[pageNumber];
        }
    }
}
