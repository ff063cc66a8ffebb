/*
 * Analytics contract: initialise it with a context object, then track named events, optionally for
 * an issue, each with an optional property dictionary.
 */
using ValvoLin.Utilities.Services;
using System.Threading.Tasks;
using System.Collections.Generic;
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.Services
{
	public interface IAnalyticsService : IService
	{
		Task TrackItem(string eventName,Dictionary<string,object> properties = null);
		Task TrackIssue(string eventName,Issue issue,Dictionary<string,object> properties = null);
		void Initialize(object context);
	}
}
