/*
 * Plain data holder for one released client build: its name, id, message, publish date, published
 * and latest flags, and the list of version strings it is compatible with.
 */
using System;
using System.Collections.Generic;

namespace Torritix.MineLia.Mobile.Domain
{
	public class ClientVersion
	{
		public string Name { get; set; }
		public string Id { get; set; }
		public string Message { get; set; }
		public DateTime PublishDate { get; set; }
		public Boolean IsPublished { get; set; }
		public Boolean IsLatest { get; set; }
		public List<String> CompatibleWithVersions{ get; set; }
	}
}
