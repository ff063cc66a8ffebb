/*
 * Stores user settings in a private SharedPreferences file opened once at construction. Writes go
 * through one shared editor that is created when needed. Commit saves the staged changes and drops
 * the editor, so the next write starts a fresh one.
 */
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.Services
{
	public class ApplicationSettingsService : IAppSettings
	{
		private const string APP_SHARED_PREFERENCES = "TORRITIX_SHARED_PREFERENCES";
		private readonly Android.Content.ISharedPreferences preferences;
		private Android.Content.ISharedPreferencesEditor editor;

		public ApplicationSettingsService()
		{
			preferences = TorritixApp.Context.GetSharedPreferences(APP_SHARED_PREFERENCES, Android.Content.FileCreationMode.Private);
		}

		public bool DownloadIssueOnWifi
		{
			get
			{
				// Defaults to true when the key has never been written.
				return preferences.GetBoolean ("downloadWifi", true);
			}
			set
			{
				EnsureEditor();
				editor.PutBoolean ("downloadWifi", value);
				Commit ();
			}
		}

		public string DownloadIssueOnWifiLabel
		{
			get { return "Download issues over Wi-Fi only".Localized(); }
		}

		public string OfflineModeLabel
		{
			get { return "Offline mode".Localized(); }
		}

		public bool OfflineMode
		{
			get
			{
				// Defaults to false when the key has never been written.
				return preferences.GetBoolean ("offlineMode", false);
			}
			set
			{
				EnsureEditor();
				// The value is only staged. It is saved by the next Commit, whether that is called
				// directly or comes from another setter or Reset.
				editor.PutBoolean ("offlineMode", value);
			}
		}

		public void Commit()
		{
			// A change must be staged before this is called, because the editor exists only after
			// EnsureEditor.
			editor.Commit();
			editor = null;
		}

		public void Reset()
		{
			// Clear on the editor is only staged; the commit then applies it and drops the editor.
			EnsureEditor();
			editor.Clear();
			Commit();
		}

		private void EnsureEditor()
		{
			if (editor == null)
				editor = preferences.Edit();
		}
	}
}
