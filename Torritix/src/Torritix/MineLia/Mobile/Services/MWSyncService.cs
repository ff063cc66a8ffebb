/*
 * A static timer checks about every ten seconds whether the device is online. When it is, the
 * service walks the configured app's publications and requests the table of contents for every
 * issue. The timer is stopped during a run and restarted in finally, so runs never overlap and the
 * timer resumes even after an exception.
 */
using System;
using System.Linq;
using System.Timers;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services.Utils;

namespace Torritix.MineLia.Mobile.Services
{
    /// <summary>
    /// Magazine Manager Utils SyncService
    /// </summary>
    public static class MWSyncService
    {
        /// <summary>
        /// Interval in milliseconds; System.Timers raises Elapsed on a thread-pool thread, not the
        /// caller's.
        /// </summary>
        static Timer t = new Timer(10000); // should happen all 10 seconds
        /// <summary>
        /// Starts this instance.
        /// </summary>
        public static void Start()  
        {
            System.Console.WriteLine("MainThread:" + System.Threading.Thread.CurrentThread.Name);
            // Each Start call adds another handler, so calling Start twice runs the refresh twice
            // per tick.
            t.Elapsed += TimeToRefresh;
            t.Start();
        }

        static void TimeToRefresh(object sender, ElapsedEventArgs args)
        {
            System.Console.WriteLine("WorkerThread:" + System.Threading.Thread.CurrentThread.Name);
            var factory = FactoryFacade.Factory;
            if (factory.Device.IsOnline)
            {
                t.Stop();
                try
                {
                    System.Console.WriteLine("SyncService START");
                    RefreshTableOfContents(factory);

                    System.Console.WriteLine("SyncService END");
                }
                finally
                {
                    t.Start();
                }
            }

        }

        /// <summary>
        /// For each publication, one table-of-contents request is made with the ids of all of that
        /// publication's issues.
        /// </summary>
        static void RefreshTableOfContents(IServiceFactory factory)
        {
            TorritixConfiguration config = factory.Configuration.GetConfig();
            var publications = factory.Publications.ForApp(config.ApplicationIdentifier);
            foreach (var publication in publications)
            {
                var issues = factory.Issues.GetIssuesForPublication(publication.Id);
                var tocs = factory.TableOfContents.GetTocForIssue(issues.Select( p => p.Id).ToArray());
            }
        }
    }
}
