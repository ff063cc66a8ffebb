/*
 * Progress of a migration: not started, started, succeeded or failed.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public enum MigrationStatus
	{
		NotStarted = 0,
		Started = 1,
		Success = 2,
		Fail =3
	}
}
