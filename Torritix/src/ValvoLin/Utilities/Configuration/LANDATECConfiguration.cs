using System;
using System.IO;
using Newtonsoft.Json;


namespace ValvoLin.Utilities.Configuration
{
	/// <summary>
	/// T is the concrete settings class itself, so Load returns it typed. Any failure opening,
	/// reading or parsing is wrapped in LANDATECConfigurationException with the original as inner.
	/// </summary>
	public abstract class LANDATECConfiguration <T> where T:LANDATECConfiguration <T>
	{
		public static T Load (FileInfo file)
		{
			Stream stream = null;
			try {
				stream = file.Open (FileMode.Open);
			} catch(Exception e) {
				throw new LANDATECConfigurationException(e.Message, e);
			}
			return LANDATECConfiguration <T>.Load (stream);
		}

		/// <summary>
		/// Closes the given stream once it has been read.
		/// </summary>
		public static T Load (Stream stream)
		{
			string fileAsString = null;
			try {
				StreamReader reader = new StreamReader (stream);
				fileAsString = reader.ReadToEnd ();
				stream.Close ();
				reader.Close ();
			} catch(Exception e) {
				throw new LANDATECConfigurationException(e.Message, e);
			}

			return LANDATECConfiguration <T>.Load (fileAsString);
		}

		public static T Load (string jsonString)
		{
			try {
				return JsonConvert.DeserializeObject<T> (jsonString);
			} catch(Exception e) {
				throw new LANDATECConfigurationException(e.Message, e);
			}
		}
	}

	public class LANDATECConfigurationException: Exception
	{
		public LANDATECConfigurationException(string message): base(message)
		{
		}

		public LANDATECConfigurationException(string message, Exception inner): base(message, inner)
		{
		}
	}
}
