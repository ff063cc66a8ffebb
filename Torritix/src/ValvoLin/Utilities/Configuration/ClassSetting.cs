/*
 * Describes a class by assembly and class name, together with named parameters whose string values
 * TryGetValue returns converted to their declared type.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace ValvoLin.Utilities.Configuration
{
	[Serializable]
	public class ClassSetting
	{
		public string Code {get; set;} 

		public string AssemblyName {get; set;} 

		public string ClassName { get; set; }

		public List <MethodParameterSetting> Parameters {get; set;}

		public ClassSetting ()
		{
			Parameters = new List<MethodParameterSetting> ();
		}

		/// <summary>
		/// The first parameter with a matching name wins. With Value "30" and Type "System.Int32"
		/// the result is the int 30; with no Type the raw string is returned. A missing name
		/// returns defaultValue unconverted.
		/// </summary>
		public object TryGetValue(string parameterName, object defaultValue)
		{
			//Get the paramter

			var settingItem = Parameters.FirstOrDefault(p => p.Name == parameterName);

			if (settingItem != null) {
				if (settingItem.Type != null) {
					return Convert.ChangeType (settingItem.Value, Type.GetType (settingItem.Type));
				} else {
					return settingItem.Value;
				}
			} else {
				return defaultValue;
			}
		}


	}
}
