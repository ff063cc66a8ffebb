/*
 * User settings for Wi-Fi-only issue downloads and offline mode, with display labels and Commit.
 */
using System;

namespace Torritix.MineLia.Mobile.Services
{
	public interface IAppSettings
	{
		bool DownloadIssueOnWifi { get; set; }

		String DownloadIssueOnWifiLabel { get; }

		bool OfflineMode { get; set; }

		String OfflineModeLabel { get; }

		void Commit();
	}
}
