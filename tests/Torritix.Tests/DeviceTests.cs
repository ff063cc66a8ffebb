using System;
using System.IO;
using Android.Widget;
using Torritix.MineLia.Mobile.FenmeLio.Activities;
using Xunit;

namespace Torritix.Tests
{
    // The app started on the device host as Android starts it: TorritixApp, then the MainLauncher activity and its layout.
    [Collection("app")]
    public class DeviceTests
    {
        readonly AppFixture app;
        public DeviceTests(AppFixture app) { this.app = app; }

        [Fact]
        public void LauncherIsTheSplashScreenShowingItsLayout()
        {
            // The fixture's device folder and its config.json (pointing at the fixture's server).
            var phone = Device.Phone.Start(Path.Combine(app.Root, "device"), Path.Combine(app.Root, "assets"));
            try
            {
                Assert.IsType<SplashScreen>(phone.Launcher);
                var content = phone.Ui.Run(() => phone.Launcher.Window.ContentView);
                var layout = Assert.IsType<LinearLayout>(content);
                Assert.IsType<ProgressBar>(layout.GetChildAt(0));
            }
            finally
            {
                phone.WaitIdle(TimeSpan.FromSeconds(30));   // the splash's bootstrap ends before the phone is switched off
                phone.Quit();
            }
        }
    }
}
