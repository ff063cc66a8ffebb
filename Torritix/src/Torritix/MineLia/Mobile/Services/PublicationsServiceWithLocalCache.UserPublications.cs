using System.Collections.Generic;
using System.Threading.Tasks;
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.Services
{
	public partial class PublicationsServiceWithLocalCache
	{
		/// <summary>
		/// The local store does not know which titles belong to a user, so this asks the remote
		/// service and keeps the titles it returns locally.
		/// </summary>
		public List<Publication> GetUserPublications(User user)
		{
			var result = remote.GetUserPublications(user);
			if (result != null)
			{
				SaveToLocal(result);
			}
			return result;
		}

		public Task<List<Publication>> GetUserPublicationsAsync(User user)
		{
			return Task<List<Publication>>.Factory.StartNew(() => GetUserPublications(user));
		}
	}
}
