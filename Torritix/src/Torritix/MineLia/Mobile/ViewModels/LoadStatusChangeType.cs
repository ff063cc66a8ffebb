/*
 * Load status changes, from Start through migration, version and service errors to Stop.
 */
namespace Torritix.MineLia.Mobile.ViewModels
{

    public enum LoadStatusChangeType
    {
        Start,
        MigrationInfoMessage,
        InvalidVersion,
        ApplicationServicesError,
        Stop
    
    }
}
