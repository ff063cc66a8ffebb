/*
 * One named parameter held as strings; Type names the target type used for conversion.
 */
using System;

namespace ValvoLin.Utilities.Configuration
{
	[Serializable]
	public class MethodParameterSetting
	{
		public string Name { get; set; }

		public string Value { get; set; }

		public string DefaultValue { get; set; }

		public string Type { get; set; }

		public MethodParameterSetting ()
		{
		}
	}
}
