using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.FenmeLio;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Services.Utils;
using Torritix.MineLia.Mobile.ViewModels;
using Xamarin.InAppBilling;
using Xunit;
using static Torritix.Tests.AppOnDevice;

namespace Torritix.Tests
{
    // Account and purchase jobs (login and registration, buying, restoring): each from the app's start on the device host, against the server stand-in.
    [Collection("app")]
    public class AccountTests
    {
        readonly AppFixture app;
        IServiceFactory F => app.Factory;
        public AccountTests(AppFixture app) { this.app = app; }

        // The app on a device folder of its own (AppOnDevice); Do returns what all its commands showed. F is the app's services.
        sealed class Run : AppOnDevice
        {
            public Run(AppFixture app, string device, string assets = null)
                : base(app, "account-" + device, assets ?? Path.Combine(app.Root, "assets"), wholeOutput: true) { }
        }

        static string NewEmail() => "reader" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.org";

        JsonNode ServerState() => JsonNode.Parse(app.ServerState());

        IEnumerable<JsonNode> ServerPurchases(string userId) =>
            ServerState()["Purchases"].AsArray().Where(p => (string)p["UserId"] == userId);

        [Fact]
        public void FirstStartPromptRegisterLogoutAndLoginWithTheServersAnswers()
        {
            // A copy of the app's config that asks for the login prompt on the first start.
            var assets = Directory.CreateDirectory(Path.Combine(app.Root, "assets-login-prompt")).FullName;
            var config = File.ReadAllText(Path.Combine(app.Root, "assets", "config.json"));
            Assert.Contains("\"ShowLoginOnStart\": false", config);
            File.WriteAllText(Path.Combine(assets, "config.json"), config.Replace("\"ShowLoginOnStart\": false", "\"ShowLoginOnStart\": true"));
            var email = NewEmail();
            using (var run = new Run(app, "j19", assets))
            {
                // Auto-login at start: the device's own account; the prompt is the login dialog.
                Assert.Equal(AuthProviders.autologin.ToString(), run.F.Users.GetUser().Provider);
                var shown = run.Do("screen");
                Assert.Contains("-- dialog:", shown);
                Assert.Contains("btnSubmit Button \"Log in\"", shown);

                // Register: mismatched passwords are refused, then the user is made on the server and logged in.
                run.Do("tap btnRegister", "type etFirstName Ada", "type etLastName Reader", "type etEmail " + email,
                       "type etPassword secret1", "type etPasswordAgain secret2", "tap btnFemale", "tap gvAgeRange 2");
                Assert.Contains("-- toast: \"Passwords don't match\"", run.Do("tap btnSubmit"));
                Assert.DoesNotContain(email, app.ServerState());
                run.Do("type etPasswordAgain secret1", "tap btnSubmit");
                Assert.DoesNotContain("-- dialog:", run.Do("wait"));
                Assert.Contains(email, app.ServerState());
                Assert.Equal(email, run.F.Users.GetUser().Email);
                Assert.Contains("\"Log out\"", run.Do("menu"));   // this screen's menu is rebuilt for the new account

                // The title's issue grid builds its menu for the logged-in user: Log out, which falls back to auto-login.
                Assert.Contains("\"Log out\"", run.Do("tap title_label", "wait", "menu"));
                run.Do("menu Log out");
                Assert.Contains("-- toast: \"You are logged out\"", run.Do("wait"));
                Assert.Equal(AuthProviders.autologin.ToString(), run.F.Users.GetUser().Provider);

                // Login: the validator refuses an empty or malformed e-mail; a wrong password gets the server's answer.
                Assert.Contains("\"Log in\"", run.Do("menu"));
                run.Do("menu Log in", "type etPassword wrong11");
                Assert.Contains("-- toast: \"E-mail must not be empty\"", run.Do("tap btnSubmit"));
                Assert.Contains("-- toast: \"E-mail is not valid\"", run.Do("type etUsername " + email.Replace(".org", ""), "tap btnSubmit"));
                run.Do("type etUsername " + email, "tap btnSubmit");
                Assert.Contains("-- toast: \"Wrong e-mail or password\"", run.Do("wait"));
                Assert.Equal(AuthProviders.autologin.ToString(), run.F.Users.GetUser().Provider);
                run.Do("type etPassword secret1", "tap btnSubmit");
                shown = run.Do("wait");
                Assert.Contains("-- toast: \"You are logged in\"", shown);
                Assert.DoesNotContain("-- dialog:", shown);
                Assert.Equal(email, run.F.Users.GetUser().Email);
                Assert.Contains("\"Log out\"", run.Do("menu"));
            }
            // Started again: the prompt is shown once; still logged in, and logging out ends the session on the server.
            using (var run = new Run(app, "j19", assets))
            {
                Assert.DoesNotContain("-- dialog:", run.Do("screen"));
                var user = run.F.Users.GetUser().Id;
                bool Session() => ServerState()["Sessions"].AsArray().Any(x => (string)x["UserId"] == user);
                Assert.True(Session());
                Assert.Contains("-- toast: \"You are logged out\"", run.Do("menu Log out", "wait"));
                Assert.False(Session());
            }
        }

        [Fact]
        public void IssueAndSubscriptionStayUnpaidUntilTheStoreCompletesThemThenAreRecorded()
        {
            try
            {
                using (var run = new Run(app, "j8"))
                {
                    var user = run.F.Users.GetUser().Id;     // the device's own account

                    // The newest City Weekly issue: the store stand-in answers unpaid, the issue stays locked.
                    Assert.Contains("BTM_PaymentAdapterItem ButtonTriangleMark \"Buy for 3.49\"", run.Do("tap title_label", "wait"));
                    Assert.Contains("-- toast: \"The store returned invalid purchase information\"", run.Do("tap BTM_PaymentAdapterItem", "wait"));
                    Assert.Contains("\"Buy for 3.49\"", run.Do("screen"));
                    Assert.Empty(ServerPurchases(user));

                    // The test's own call: the store now holds the purchase; buying again records it and unlocks the issue.
                    InAppBillingServiceConnection.RegisterCompletedPurchase("demo.issue.1003");
                    Assert.Contains("BTM_PaymentAdapterItem ButtonTriangleMark \"Download\"", run.Do("tap BTM_PaymentAdapterItem", "wait"));
                    Assert.Equal("pm-1003-single", (string)ServerPurchases(user).Single()["PaymentModelId"]);

                    // Garden Monthly's subscription, from its newest issue (subscription only).
                    Assert.Contains("\"Subscribe for 4.99\"", run.Do("back", "wait", "tap title_label#1", "wait"));
                    Assert.Contains("-- toast: \"The store returned invalid purchase information\"", run.Do("tap BTM_PaymentAdapterItem", "wait"));
                    Assert.Single(ServerPurchases(user));
                    InAppBillingServiceConnection.RegisterCompletedPurchase("demo.sub.102.monthly", ItemType.Subscription);
                    run.Do("tap BTM_PaymentAdapterItem", "wait");
                    var shown = run.Do("screen");
                    Assert.DoesNotContain("\"Subscribe for 4.99\"", shown);
                    InOrder(shown, "\"Download\"", "\"Subscribed: ");
                    // A new subscriber gets the title's latest issue recorded as consumed.
                    var sub = ServerPurchases(user).Single(p => (string)p["PaymentModelId"] == "pm-102-sub");
                    Assert.Equal("2002", (string)sub["ConsumedItems"].AsArray().Single()["ItemId"]);
                }
            }
            finally { InAppBillingServiceConnection.ClearRegisteredPurchases(); }
        }

        [Fact]
        public void RestoreWithNothingBoughtThenRestoresWhatTheServerHoldsForTheUser()
        {
            using (var run = new Run(app, "j20"))
            {
                Assert.Contains("\"Buy for 3.49\"", run.Do("tap title_label", "wait"));

                // Nothing bought: the restore completes, says so, and leaves the issue locked.
                Assert.Contains("-- toast: \"Restoring purchases\"", run.Do("menu Restore purchases"));
                var shown = run.Do("wait");
                Assert.Contains("-- toast: \"Purchases restored\"", shown);
                Assert.Contains("\"Buy for 3.49\"", shown);

                // The server holds a purchase of this account (made on another phone); the store here holds none.
                using (var http = new HttpClient())
                {
                    var save = new HttpRequestMessage(HttpMethod.Post, app.Url + "/svc/purchase/save")
                    {
                        Content = new StringContent("{\"ProductId\":\"demo.issue.1003\",\"TransactionId\":\"GPA.other-phone-1003\",\"Token\":\"other-phone-token\",\"Locale\":\"en_US\"}",
                                                    Encoding.UTF8, "application/json"),
                    };
                    save.Headers.Add("Cookie", "mwr.sid=" + run.F.Users.AuthorisationToken);
                    save.Headers.Add("AppId", "demo-app");
                    Assert.Contains("\"status\":\"ok\"", http.Send(save).Content.ReadAsStringAsync().Result);
                }
                run.Do("menu Restore purchases");
                shown = run.Do("wait");
                Assert.Contains("-- toast: \"Purchases restored\"", shown);
                Assert.Contains("BTM_PaymentAdapterItem ButtonTriangleMark \"Download\"", shown);
            }
        }

        // The store's answer is mapped to the purchase status: only a purchased transaction is a success and is recorded;
        // any other state is pending and nothing is recorded.
        [Fact]
        public void APendingStoreTransactionIsNotRecorded()
        {
            PurchaseCompletedEventArgs result = null;
            EventHandler<PurchaseCompletedEventArgs> h = (s, e) => result = e;
            F.Purchases.OnPurchaseComplete += h;
            try { F.Purchases.Local.RaisePurchaseCompleted("demo.issue.1002", "GPA.pending-1002", "pending-token", TransactionState.Purchasing); }
            finally { F.Purchases.OnPurchaseComplete -= h; }
            Assert.Equal(PurchaseCompletionStatus.Pending, result.Status);
            Assert.DoesNotContain("GPA.pending-1002", app.ServerState());
            Assert.Empty(F.Purchases.Local.FindPurchases("demo.issue.1002").Where(p => p.TransactionId == "GPA.pending-1002"));
        }
    }
}
