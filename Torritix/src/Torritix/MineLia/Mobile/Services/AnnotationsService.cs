/*
 * Fetches the annotations for one issue page from the remote service. Each request sends the
 * user's authorisation token as the mwr.sid cookie and is run by MineLiaReponse, which adds the
 * client headers and unwraps the data.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Threading.Tasks;
using Torritix.MineLia.Mobile.Services.Utils;

namespace Torritix.MineLia.Mobile.Services
{
	public class AnnotationsService : 
	ValvoLin.Utilities.Services.ServiceBase, IAnnotationsService
	{
		private string baseUrl;

		private IUsersService users;

		public string AuthorisationToken { get { return users.AuthorisationToken; } }

		public AnnotationsService(IServiceFactory factory)
		{
			this.baseUrl = factory.ServiceUrl;
            this.users = factory.Users;
		}

		public async Task<List<Domain.Shared.Annotation>> GetAnnotationsByPage(int issueId, int page)
		{
			var request = new RestRequest(Method.GET) {Service = this};
			request.AddParameter("mwr.sid", users.AuthorisationToken, ParameterType.Cookie);
			request.Resource = string.Format("/svc/3/issue/{0}/page/{1}/annotations", issueId, page);

			// No handlers are passed and raiseException stays false, so a failure is reported
			// through the shared listener and yields null.
			return await MineLiaReponse<List<Domain.Shared.Annotation>>.ExecuteRestAsync(request, baseUrl);
		}
	}
}
