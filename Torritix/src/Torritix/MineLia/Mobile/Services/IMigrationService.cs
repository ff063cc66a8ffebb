/*
 * Declares an empty public class that has no members or behavior.
 */
using Torritix.MineLia.Mobile.Domain;
using Newtonsoft.Json;
using ValvoLin.Utilities.SQLite;

namespace Torritix.MineLia.Mobile.Services
{
    public class IMigrationService
    {
    }
}
