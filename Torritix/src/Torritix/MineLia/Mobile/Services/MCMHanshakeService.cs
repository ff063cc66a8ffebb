/*
 * Registers and unregisters a device registration id with a remote service by POSTing to
 * "/register/{id}" or "/unregister/{id}" under serviceUrl. The boolean result comes from
 * MineLiaReponse.ExecuteRest. Register also sends the user mode as a header and the session cookie
 * when the user has one. The async methods run the blocking calls on a task.
 */
using CloudMailingManager.Domain;
using Torritix.MineLia.Mobile.Services.Utils;
using System;
using System.Net;
using System.Threading.Tasks;

namespace Torritix.MineLia.Mobile.Services
{
    public class MCMHanshakeService : IMCMHanshakeService
    {
        IServiceFactory parent;
        string serviceUrl;

        public MCMHanshakeService(IServiceFactory parent, string serviceUrl)
        {
            this.parent = parent;
            this.serviceUrl = serviceUrl;
        }

        public bool Register(string registrationId, string userMode)
        {
            RestRequest request = new RestRequest(Method.POST);
            request.Resource = string.Format("/register/{0}", registrationId); 
            request.AddHeader("UserMode", userMode);
            // The session cookie is attached only when a token exists; Unregister sends neither
            // cookie nor header.
            if(parent.Users.AuthorisationToken != null)
                request.AddParameter("mwr.sid", parent.Users.AuthorisationToken, ParameterType.Cookie);



            // The POST goes out with an empty object as its body.
            request.Body = new { };

            return MineLiaReponse<bool>.ExecuteRest(request, serviceUrl);
        }

        public bool Unregister(string registrationId)
        {
            RestRequest request = new RestRequest(Method.POST);
            request.Resource = string.Format("/unregister/{0}", registrationId);

            return MineLiaReponse<bool>.ExecuteRest(request, serviceUrl);
        }


        public async Task<bool> RegisterAsync(string registrationId, string userMode)
        {
            // Wraps the blocking Register call in a task so callers can await it.
            return await Task.Factory.StartNew(() => Register(registrationId, userMode));
        }

        public async Task<bool> UnregisterAsync(string registrationId)
        {
            return await Task.Factory.StartNew(() => Unregister(registrationId));
        }
    }
}
