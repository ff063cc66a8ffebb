/*
 * Abstract store that collects service commands and starts or stops running them.
 */
namespace ValvoLin.Utilities.Services
{
    public abstract class ServiceCommandCache
    {
        public abstract void StoreCommand(ServiceCommand command);
        public abstract void Run();
        public abstract void Stop();
        public bool IsRunning { get; protected set; }
    }
}
