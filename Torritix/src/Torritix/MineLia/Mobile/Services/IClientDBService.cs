/*
 * Local client database contract: user lookup by id, saving a user, the auto-login user, a user's
 * subscribed publications, and Close, alongside IDisposable.
 */
using ValvoLin.Utilities.Logers;
using SQLite;
using Torritix.MineLia.Mobile.Services.Utils;
using ValvoLin.Utilities.Services;
using System.Collections.Generic;
using Android.Content;

using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.ExceptionManagement;
using System;

namespace Torritix.MineLia.Mobile.Services
{
	public interface IClientDBService : IDisposable
	{
		User GetUserById(string id);
		void SaveUser(User user);
		User GetAutoLoginUser();
		List<Publication> GetSubscribedPublications(User user);
		void Close();
	}
}
