namespace SharpRaven.Data
{
    using Newtonsoft.Json;

    /// <summary>
    /// One frame of a <see cref="SentryStacktrace"/>.
    /// </summary>
    public class ExceptionFrame
    {
        [JsonProperty(PropertyName = "filename")]
        public string Filename { get; set; }

        [JsonProperty(PropertyName = "module")]
        public string Module { get; set; }

        [JsonProperty(PropertyName = "function")]
        public string Function { get; set; }

        [JsonProperty(PropertyName = "context_line")]
        public string Source { get; set; }

        [JsonProperty(PropertyName = "lineno")]
        public int LineNumber { get; set; }

        [JsonProperty(PropertyName = "colno")]
        public int ColumnNumber { get; set; }
    }
}
