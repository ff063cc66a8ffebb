using System.Collections.Generic;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services.Utils;

namespace Torritix.MineLia.Mobile.Services
{
	public partial class PublicationsServiceRemote
	{
		/// <summary>
		/// The titles of the given user, from GET svc/users/{userId}/titles. Like the other lists,
		/// each title gets its cover URL built from its Id.
		/// </summary>
		public List<Publication> GetUserPublications(User user)
		{
			var result = MineLiaReponse<List<Publication>>.ExecuteRest(new RestRequest(Method.GET)
			{
				Service = this,
				Resource = string.Format("svc/users/{0}/titles", user.Id),
				RequestFormat = DataFormat.Json
			}, baseUrl);
			if (result != null)
			{
				foreach (var item in result)
				{
					if (item != null)
					{
						item.CoverImageUrl = this.GetPublicationCoverUrl(item.Id);
					}
				}
			}
			return result;
		}
	}
}
