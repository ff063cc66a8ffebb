/*
 * Loads the typed app configuration from a file in the app's Android assets.
 */
using System.IO;
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.Configuration;

namespace Torritix.MineLia.Mobile.Services
{
	public class ConfigLoader : IConfigLoader
	{

		public ConfigLoader(string path) : base()
		{
			this.path = path;
		}

		private string path;

		public TorritixConfiguration LoadConfig ()
		{
			// Only the file name is kept: "config/app.json" opens the asset "app.json". The stream
			// goes straight to the library loader.
			Stream sr = Android.App.Application.Context.Assets.Open(System.IO.Path.GetFileName(path));
			return LANDATECConfiguration<TorritixConfiguration>.Load (sr);
		}
	}
}
