namespace SharpRaven
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Text;

    using Newtonsoft.Json;

    using SharpRaven.Data;

    /// <summary>
    /// Crash-report client: builds an event for an exception or a message and posts it as JSON to
    /// the store endpoint of the DSN given to Init ("scheme://public:secret@host/projectId").
    /// Events not sent at once wait in a queue until SendQueuedPackets. With no usable DSN nothing
    /// is queued or sent.
    /// </summary>
    public class RavenClient
    {
        private static readonly HttpClient Http = new HttpClient();
        private static RavenClient instance;

        private readonly Uri storeUri;
        private readonly string publicKey;
        private readonly string secretKey;
        private readonly ConcurrentQueue<string> queue = new ConcurrentQueue<string>();

        private RavenClient(string dsn)
        {
            Uri uri;
            if (string.IsNullOrEmpty(dsn) || !Uri.TryCreate(dsn, UriKind.Absolute, out uri) || string.IsNullOrEmpty(uri.UserInfo))
                return;
            var keys = uri.UserInfo.Split(':');
            publicKey = keys[0];
            secretKey = keys.Length > 1 ? keys[1] : null;
            var path = uri.AbsolutePath.TrimEnd('/');
            var slash = path.LastIndexOf('/');
            var projectId = path.Substring(slash + 1);
            var prefix = path.Substring(0, slash + 1);
            storeUri = new Uri(uri.GetLeftPart(UriPartial.Authority) + prefix + "api/" + projectId + "/store/");
        }

        /// <summary>
        /// Replaces the shared client with one for the given DSN.
        /// </summary>
        public static void Init(string dsn)
        {
            instance = new RavenClient(dsn);
        }

        public static RavenClient Instance
        {
            get { return instance ?? (instance = new RavenClient(null)); }
        }

        private bool IsConfigured
        {
            get { return storeUri != null; }
        }

        public string CaptureException(Exception exception, string tag, ErrorLevel level, Dictionary<string, string> extra, SentryUser user = null, bool sendNow = true)
        {
            var ex = exception;
            while (ex is AggregateException && ex.InnerException != null)
                ex = ex.InnerException;
            var packet = NewPacket(level, ex.Message, extra, user);
            packet["culprit"] = tag;
            packet["tags"] = new Dictionary<string, string> { { "tag", tag } };
            packet["exception"] = new[]
            {
                new Dictionary<string, object>
                {
                    { "type", ex.GetType().FullName },
                    { "value", ex.Message },
                    { "module", ex.Source },
                    { "stacktrace", new SentryStacktrace(ex) }
                }
            };
            return Capture(packet, sendNow);
        }

        public string CaptureMessage(string message, ErrorLevel level = ErrorLevel.Info, Dictionary<string, string> extraInfo = null)
        {
            return Capture(NewPacket(level, message, extraInfo, null), true);
        }

        /// <summary>
        /// Posts every queued event; one that fails goes back to the queue and stops the run.
        /// </summary>
        public void SendQueuedPackets()
        {
            if (!IsConfigured) return;
            string json;
            var pending = queue.Count;
            while (pending-- > 0 && queue.TryDequeue(out json))
            {
                if (Send(json) == null)
                {
                    queue.Enqueue(json);
                    break;
                }
            }
        }

        private Dictionary<string, object> NewPacket(ErrorLevel level, string message, Dictionary<string, string> extra, SentryUser user)
        {
            var packet = new Dictionary<string, object>
            {
                { "event_id", Guid.NewGuid().ToString("n") },
                { "timestamp", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss") },
                { "level", level.ToString().ToLowerInvariant() },
                { "platform", "csharp" },
                { "message", message },
                { "extra", extra ?? new Dictionary<string, string>() }
            };
            if (user != null) packet["user"] = user;
            return packet;
        }

        private string Capture(Dictionary<string, object> packet, bool sendNow)
        {
            if (!IsConfigured) return null;
            var json = JsonConvert.SerializeObject(packet);
            if (!sendNow)
            {
                queue.Enqueue(json);
                return (string)packet["event_id"];
            }
            var id = Send(json);
            if (id == null) queue.Enqueue(json);
            return id;
        }

        /// <summary>
        /// The event id the server answers with, or null when the post failed.
        /// </summary>
        private string Send(string json)
        {
            try
            {
                var auth = "Sentry sentry_version=7, sentry_client=torritix-raven/1.0, sentry_timestamp="
                    + DateTimeOffset.UtcNow.ToUnixTimeSeconds() + ", sentry_key=" + publicKey;
                if (!string.IsNullOrEmpty(secretKey)) auth += ", sentry_secret=" + secretKey;
                using (var message = new HttpRequestMessage(HttpMethod.Post, storeUri))
                {
                    message.Headers.TryAddWithoutValidation("X-Sentry-Auth", auth);
                    message.Content = new StringContent(json, Encoding.UTF8, "application/json");
                    using (var response = Http.SendAsync(message).GetAwaiter().GetResult())
                    {
                        if (!response.IsSuccessStatusCode) return null;
                        var answer = JsonConvert.DeserializeObject<SentryResponse>(response.Content.ReadAsStringAsync().GetAwaiter().GetResult());
                        return answer != null && answer.id != null ? answer.id : string.Empty;
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
