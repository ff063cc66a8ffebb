/*
 * Checks the app's validation, payment-model and version rules directly on view models and
 * extension methods, without driving any screens. Each test builds what it needs from the shared
 * fixture's Factory. Login and registration results are read through the messages and field names
 * of a ValidationResult. The version test writes version rows straight into the fixture's SQLite
 * database and rolls each one back before the next check, so later assertions see the database as
 * it was.
 */
using System;
using System.Linq;
using SQLite;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.ViewModels;
using Xunit;

namespace Torritix.Tests
{
    // The rules the jobs rest on: form validation (login, registration), payment models (buying), version numbers and migration (the start).
    [Collection("core")]
    public class RuleTests
    {
        readonly AppFixture app;
        public RuleTests(CoreFixture app) { this.app = app; app.Rejoin(); }

        [Fact]
        public void LoginNeedsAnEmailAddressAndAPasswordOf6To30Characters()
        {
            var login = new LoginViewModel(app.Factory);
            // Each case below differs only in its two inputs, and every call validates a fresh
            // credential against the same view model.
            ValidationResult Check(string email, string password) => login.Validate(new UserCredential { Email = email, Password = password });
            Assert.True(Check("ada@example.org", "secret").IsValid);
            Assert.Equal(new[] { "E-mail must not be empty" }, Check("", "secret").MessagesForFieldName("E-mail"));
            // Messages covers all fields, so a single message here also shows that the
            // six-character password passed.
            Assert.Equal(new[] { "E-mail is not valid" }, Check("ada@example", "secret").Messages);
            // Five characters is one short of the minimum of six.
            Assert.Equal(new[] { "The password must have at least 6 characters" }, Check("ada@example.org", "short").Messages);
            // Thirty characters is the upper bound and is still valid, while 31 gives exactly one
            // Password message.
            Assert.True(Check("ada@example.org", new string('x', 30)).IsValid);
            Assert.Single(Check("ada@example.org", new string('x', 31)).MessagesForFieldName("Password"));
        }

        [Fact]
        public void RegistrationNeedsNamesAndTheSamePasswordTwice()
        {
            var reg = new RegistrationViewModel(app.Factory) { Password = "secret1", PasswordAgain = "secret1" };
            reg.User.Email = "ada@example.org"; reg.User.FirstName = "Ada"; reg.User.LastName = "Reader";
            Assert.True(reg.Validate().IsValid);
            reg.PasswordAgain = "secret2";
            // A mismatch is reported under the field name Verify Password, not Password.
            Assert.Equal(new[] { "Passwords don't match" }, reg.Validate().MessagesForFieldName("Verify Password"));
            reg.PasswordAgain = "secret1"; reg.User.LastName = "";
            // FieldNames lists only failing fields, so a single entry shows that every other field
            // passed.
            Assert.Equal(new[] { "Last Name" }, reg.Validate().FieldNames);
        }

        [Fact]
        public void AnIssueOffersItsOwnModelsAndItsTitlesSubscriptionWithSettingsAndProducts()
        {
            var grid = ViewModelFactory.IssueGridViewModelForTitle(app.Factory.Publications.ById(102));
            var end = DateTime.UtcNow.AddSeconds(15);
            // Issues load in the background, so this polls every 100 ms and refreshes the grid
            // until two issues appear or 15 seconds pass. On a timeout, the dictionary lookups
            // below fail.
            while (grid.IssueVMS.Count < 2 && DateTime.UtcNow < end) { System.Threading.Thread.Sleep(100); grid.RefreshItems(); }
            var models = grid.IssueVMS.ToDictionary(i => i.Issue.Id, i => i.PaymentModelsViewModel.DisplayedPaymentModels);
            // Issue 2001's own single-issue model comes first, followed by the title's
            // subscription.
            Assert.Equal(new[] { "pm-2001-single", "pm-102-sub" }, models[2001].Select(m => m.Id));
            // Issue 2002 has no model of its own, so only the title subscription is offered.
            Assert.Equal(new[] { "pm-102-sub" }, models[2002].Select(m => m.Id));
            var sub = models[2002].Single();
            Assert.Equal(PaymentStrategies.TimeBasedSubscription, sub.PaymentStrategy);
            Assert.Equal(1, sub.Settings.Length);
            Assert.Equal("demo.sub.102.monthly", sub.Products.Single().Value);
            Assert.Equal(PaymentModelActionType.Purchase, sub.Action);
        }

        [Fact]
        public void VersionNumbersCompareByPartsAndOnlyANewerMajorOrMinorNeedsAMigration()
        {
            // Each part weighs a factor of 100, so 1 x 10000 + 2 x 100 + 3 = 10203.
            Assert.Equal(10203, "1.2.3".ToVersionNumber());
            // Parts compare as numbers, not as text, so 11000 is greater than 10909 despite the
            // leading zeros.
            Assert.True("01.10.00".ToVersionNumber() > "1.9.9".ToVersionNumber());
            Assert.Equal(0, "".ToVersionNumber());
            // The parser accepts only three numeric parts, so two parts or a non-number throws.
            Assert.Throws<InvalidCastException>(() => "1.2".ToVersionNumber());
            Assert.Throws<InvalidCastException>(() => "1.x.0".ToVersionNumber());

            // The app is 01.00.00; the database says which version it was last migrated to.
            bool MigrationWith(string dbVersion)
            {
                using (var db = new SQLiteConnection(app.Factory.DatabasePath, false))   // dates as text, as the app stores them
                    db.Insert(new DbVersion { VersionNumber = dbVersion, DateInstalled = DateTime.UtcNow.AddDays(1) });
                // The finally removes the inserted version whatever the check returns, so each
                // call starts from the same database.
                try { return app.Factory.VersionCheck.MigrationIsRequired; }
                finally { app.Factory.VersionCheck.RollbackLastVersion(); }
            }
            // 905 is below the app's 10000, so a migration is due.
            Assert.True(MigrationWith("00.09.05"));
            // 10007 differs from 10000 only in the last part, which needs no migration.
            Assert.False(MigrationWith("01.00.07"));
            // A two-part version, which ToVersionNumber rejects, still reports that a migration is
            // required.
            Assert.True(MigrationWith("1.0"));
            // With every inserted row rolled back, the database again matches the app.
            Assert.False(app.Factory.VersionCheck.MigrationIsRequired);
        }
    }
}
