/*
 * Pairs an update result with the latest client version.
 */
namespace Torritix.MineLia.Mobile.Domain
{
    public class UpdateInfo
    {
        public UpdateResult UpdateResult { get; set; }
        public ClientVersion LatestVersion { get; set; }
    }
}
