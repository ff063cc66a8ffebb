/*
 * Settings holder with one boolean flag, which defaults to false.
 */
namespace ValvoLin.Utilities.Configuration
{
	public class SecuritySetting
	{
		public bool DataObfuscationEnabled { get; set; }

		public SecuritySetting ()
		{
		}
	}
}
