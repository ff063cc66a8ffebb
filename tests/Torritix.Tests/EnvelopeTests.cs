using System;
using System.Collections.Generic;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Services.Utils;
using ValvoLin.Utilities;
using ValvoLin.Utilities.Services;
using Xunit;

namespace Torritix.Tests
{
    // MineLiaReponse reads every REST reply's {status, messages, data} envelope: real replies of the server stand-in.
    [Collection("core")]
    public class EnvelopeTests
    {
        readonly AppFixture app;
        public EnvelopeTests(CoreFixture app) { this.app = app; app.Rejoin(); }

        T Get<T>(string resource, MineLiaEventHandler onError = null, MineLiaEventHandler onInvalid = null, bool raise = false, string url = null) =>
            MineLiaReponse<T>.ExecuteRest(new RestRequest(Method.GET) { Resource = resource }, url ?? app.Url, onError, onInvalid, raise);

        // The errors the global listener heard while the action ran.
        static List<Exception> Heard(Action action)
        {
            var heard = new List<Exception>();
            EventHandler<ServiceErrorEventArgs> h = (s, e) => { lock (heard) heard.Add(e.Error); };
            ServiceErrorListener.Instance.OnServiceError += h;
            // The handler is removed in finally, so a failing assertion inside the action leaves
            // nothing attached to the shared listener to catch later tests' errors.
            try { action(); } finally { ServiceErrorListener.Instance.OnServiceError -= h; }
            return heard;
        }

        [Fact]
        public void ErrorAndNotValidGoToTheirHandlerElseToTheListenerAndThrowOnlyWhenAsked()
        {
            Assert.Equal("City Weekly 1/2026", Get<Issue>("svc/issue/1001").Title);

            List<string> messages = null; string status = null;
            // With an onError handler, the handler gets status "error" and the server's messages,
            // and the listener hears nothing of it.
            var heard = Heard(() => Assert.Null(Get<Issue>("svc/issue/9999", onError: (m, s) => { messages = m; status = s; })));
            Assert.Equal("error", status);
            Assert.Equal(new[] { "Issue 9999 not found" }, messages);
            Assert.DoesNotContain(heard, e => e.Message.Contains("9999"));

            // No onInvalid handler is given, so the not-valid reply reaches the listener instead.
            heard = Heard(() => Assert.Null(Get<List<Bookmark>>("svc/bookmarks")));   // no session: not-valid
            Assert.Contains(heard, e => e.Message.Contains("log in first"));
            Get<List<Bookmark>>("svc/bookmarks", onInvalid: (m, s) => status = s);
            Assert.Equal("not-valid", status);

            // raise throws even when a handler is given; the messages are put in the exception's
            // Data by index, so "0" is the first.
            var thrown = Assert.Throws<Exception>(() => Get<Issue>("svc/issue/9999", onError: (m, s) => { }, raise: true));
            Assert.Equal("Issue 9999 not found", thrown.Data["0"]);
        }

        [Fact]
        public void AnUnsupportedClientVersionIsReportedAsClientNotSupported()
        {
            // Through ExecuteRest an unsupported version gives default false and the listener
            // hears the exception; CheckIsSupported throws it directly.
            Assert.Contains(Heard(() => Assert.False(Get<bool>("supported/00.00.09"))), e => e is ClientNotSupportedException);
            Assert.Throws<ClientNotSupportedException>(() => app.Factory.VersionCheck.CheckIsSupported("00.00.09"));
            Assert.True(app.Factory.VersionCheck.CheckIsSupported("01.00.00"));
        }

        [Fact]
        public void NoReplyOrAReplyThatIsNoEnvelopeGivesDefaultOrThrows()
        {
            // FreePort gives a port nothing listens on, so the request gets no reply.
            var nobody = "http://127.0.0.1:" + AppFixture.FreePort();
            Assert.Contains(Heard(() => Assert.Null(Get<Issue>("svc/issue/1001", url: nobody))), e => e is WebServiceException);
            Assert.Throws<WebServiceException>(() => Get<Issue>("svc/issue/1001", raise: true, url: nobody));

            Assert.Contains(Heard(() => Assert.Null(Get<Issue>("terms"))), e => e is Newtonsoft.Json.JsonException);   // an HTML page
            Assert.ThrowsAny<Newtonsoft.Json.JsonException>(() => Get<Issue>("terms", raise: true));
        }
    }
}
