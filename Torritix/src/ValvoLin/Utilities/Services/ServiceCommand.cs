/*
 * Abstract base for a service request, described by a service URL and a method name.
 */
namespace ValvoLin.Utilities.Services
{
    public abstract class ServiceCommand
    {
        public string ServiceUrl { get; set; }
        public string Method { get; set; }

        public ServiceCommand(string url)
        {
            
        }
    }
}
