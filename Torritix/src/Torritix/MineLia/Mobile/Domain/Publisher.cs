/*
 * Publisher record stored in SQLite and read from JSON, whose equality is based on a hash of all
 * its text fields.
 */
using Newtonsoft.Json;
using SQLite;
using System;

namespace Torritix.MineLia.Mobile.Domain
{
	public class Publisher
	{
		[PrimaryKey]
		[JsonProperty("_id")]
		public string Id { get; set; }

		string name = String.Empty;
		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		private string description = String.Empty;
		public String Description
		{
			get { return description; }
			set { description = value; }
		}

		private string mainContact = String.Empty;
		public String MainContact
		{
			get { return mainContact; }
			set { mainContact = value; }
		}

		private string publisherUrl = String.Empty;
		public String PublisherUrl
		{
			get { return publisherUrl; }
			set { publisherUrl = value; }
		}

		public override int GetHashCode ()
		{
			// Joins Id, Name, Description, MainContact and PublisherUrl into one string; the
			// fields start empty, though the setters accept null.
			var str = Id + Name + Description + MainContact + PublisherUrl;
			var strHashCode = str.GetHashCode ();
			// Writes the hash to the console before returning it.
			System.Console.WriteLine (strHashCode);
			return strHashCode; 
		}

		public override bool Equals (object obj)
		{
			// Equal when the other object's GetHashCode matches this one's, so any object with the
			// same hash value compares equal.
			return obj != null && obj.GetHashCode () == GetHashCode ();
		}
	}
}
