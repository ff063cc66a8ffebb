/*
 * Describes one gallery image as an element of the list that GalleryItem.Images decodes from Data,
 * also usable as a sqlite-net row keyed by "_id".
 */
using System;
using Newtonsoft.Json;
using SQLite;

namespace Torritix.MineLia.Mobile.Domain.Shared
{
    public class GalleryItemImage
    {
        [JsonProperty("_id"), PrimaryKey]
        public String Id { get; set; }

        public String DateModified { get; set; }

        public String Publisher { get; set; }

        public Int32 FileSize { get; set; }

        public String SourceUrl { get; set; }

        public String CDNPath { get; set; }

        public String OrginalFileName { get; set; }

        public String FileType { get; set; }

        public String FileExtension { get; set; }

        /// <summary>
        /// Json.NET binds this and the fields below by property name, since they carry no
        /// JsonProperty attribute.
        /// </summary>
        public Int32 __v { get; set; }

        public String CreatedBy { get; set; }

        public String DateAdded { get; set; }

        public String photoChecked { get; set; }

        public Boolean selected { get; set; }
    }
}
