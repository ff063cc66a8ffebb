namespace SharpRaven.Data
{
    using Newtonsoft.Json;

    using System.Security.Principal;

    /// <summary>
    /// An object which is contextual to the authenticated user for this request (if any).
    /// </summary>
    public class SentryUser
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SentryUser" /> class.
        /// </summary>
        /// <param name="principal">The <see cref="IPrincipal" /> to use.</param>
        public SentryUser(IPrincipal principal)
        {
            // Without a principal every field stays null, and NullValueHandling.Ignore leaves all
            // of them out of the JSON.
            if (principal == null)
            {
                return;
            }

            // Only the username comes from the principal. Id, Email and IpAddress are left for the
            // caller to set.
            var identity = principal.Identity;
            Username = identity.Name;
        }

        /// <summary>
        /// Gets or sets the unique ID of the user.
        /// This could be database ID or username as long as it is unique to the application.
        /// </summary>
        [JsonProperty(PropertyName = "id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the username of the user.
        /// </summary>
        [JsonProperty(PropertyName = "username", NullValueHandling = NullValueHandling.Ignore)]
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the e-mail address of the user.
        /// </summary>
        [JsonProperty(PropertyName = "email", NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets the IPv4 address of the user.
        /// If the event contained an HTTP interface, the IPv4 address from the request
        /// will always overwrite whatever was provided in this field.
        /// </summary>
        [JsonProperty(PropertyName = "ip_address", NullValueHandling = NullValueHandling.Ignore)]
        public string IpAddress { get; set; }
    }
}
