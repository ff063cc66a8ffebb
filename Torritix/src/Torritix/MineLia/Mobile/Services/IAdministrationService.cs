/*
 * Administration contract: clearing the database, ensuring correct startup in synchronous or async
 * form, and seeding initial data. It also has a reset request whose reason defaults to "No
 * Reason", next to a ResetRequested event.
 */
using System;
using System.Threading.Tasks;
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.Services;
using Android.Content;
using Android.Graphics;
using Android.Util;

namespace Torritix.MineLia.Mobile.Services
{
	public interface IAdministrationService 
	{
		void CleanDb();

		Task EnsureCorrectStartupAsync();

		void EnsureCorrectStartup();

		void EnsureInitialData();

		event EventHandler ResetRequested;

		void RequestReset(object sender,string reason = "No Reason");
	}
}
