using System;
using System.IO;
using System.Linq;
using System.Threading;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.ViewModels;
using Xunit;

namespace Torritix.Tests
{
    // One test per job, through the core's services and view models as the app joins them, against the server stand-in.
    [Collection("app")]
    public class JobTests
    {
        readonly AppFixture app;
        IServiceFactory F => app.Factory;
        public JobTests(AppFixture app) { this.app = app; }

        static void WaitFor(Func<bool> done, int seconds = 15)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!done()) { Assert.True(DateTime.UtcNow < end, "timed out"); Thread.Sleep(100); }
        }

        [Fact]
        public void J1_BootstrapMigratesLoadsTitlesAndSignsTheDeviceIn()
        {
            Assert.Equal(LoadStatusChangeType.Stop, app.LoadEvents.Last().Type);
            Assert.Contains(app.LoadEvents, e => e.Type == LoadStatusChangeType.MigrationInfoMessage);
            Assert.True(File.Exists(F.DatabasePath));
            Assert.Equal("01.00.00", F.VersionCheck.DbVersionString);
            Assert.False(F.VersionCheck.MigrationIsRequired);
            Assert.Equal(new[] { 101, 102 }, app.Load.Titles.Select(t => t.Id).OrderBy(i => i));
            Assert.True(app.Load.IsMultiTitleApp);
            Assert.Equal("demo", F.BrandedApps.App.Code);
            WaitFor(() => F.Users.AuthorisationToken != null);
            Assert.Equal(AuthProviders.autologin.ToString(), F.Users.GetUser().Provider);
        }
    }
}
