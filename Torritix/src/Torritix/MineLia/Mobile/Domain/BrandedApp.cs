/*
 * Holds a branded app record, stored in SQLite under Id and read from JSON with "_id" as the key.
 * Every string property except Id starts as an empty string, and ActiveVersion starts at
 * "00.00.00", so unset values are not null unless null is assigned.
 */
using SQLite;
using Newtonsoft.Json;

namespace Torritix.MineLia.Mobile.Domain
{
    public class BrandedApp
    {
        [PrimaryKey]
        [JsonProperty("_id")]
        public string Id { get; set; }

		string name = string.Empty;
        public string Name
		{
			get { return name; }
			set { name = value; }
		}

		string description = string.Empty;
        public string Description
		{
			get { return description; }
			set { description = value; }
		}

		string appUrls = string.Empty;
        public string AppUrls
		{
			get { return appUrls; }
			set { appUrls = value; }
		}

		string code = string.Empty;
        public string Code
		{
			get { return code; }
			set { code = value; }
		}

		string globalIdentifier = string.Empty;
        public string GlobalIdentifier 
		{
			get { return globalIdentifier; }
			set { globalIdentifier = value; }
		}

		string activeVersion = "00.00.00";
        public string ActiveVersion
		{
			get { return activeVersion; }
			set { activeVersion = value; }
		}

		public override int GetHashCode()
		{
			// Concatenates all seven strings before hashing. A null part adds nothing to the
			// concatenation.
			return (this.Id + this.Name + this.Description + this.AppUrls + this.Code + this.GlobalIdentifier + this.ActiveVersion).GetHashCode();
		}

		public override bool Equals(object obj)
		{
			// Equality is decided only by comparing hash codes, so any non-null object whose
			// GetHashCode matches counts as equal, whatever its type.
			return obj != null && obj.GetHashCode() == this.GetHashCode();
		}
    }
}
