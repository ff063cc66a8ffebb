using Torritix.MineLia.Mobile.Domain;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Torritix.MineLia.Mobile.Services
{
    /// <summary>
    /// Raises property changes, so IsSupported can be observed.
    /// </summary>
    public interface IVersionCheckService: INotifyPropertyChanged
    {
        /// <summary>
        /// Checks if the version of this application is supported by the server.
        /// </summary>
        bool? IsSupported { get; }


        bool CheckIsSupported(string version);

        Task<bool> CheckIsSupportedAsync(string version);

        string DbVersionString { get; }

        bool MigrationIsRequired { get; }


        /// <summary>
        /// Migration returns a status; RollbackLastVersion is a separate call.
        /// </summary>
        MigrationStatus MigrateToCurrentVersion();

        void RollbackLastVersion();
    }
}
