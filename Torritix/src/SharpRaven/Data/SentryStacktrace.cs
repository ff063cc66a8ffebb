namespace SharpRaven.Data
{
    using Newtonsoft.Json;

    using System;
    using System.Diagnostics;
    using System.Reflection;

    /// <summary>
    /// A stack trace is a report of the active stack frames (method calls) at the time an exception is thrown.
    /// </summary>
    public class SentryStacktrace
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SentryStacktrace"/> class.
        /// </summary>
        /// <param name="e">The exception to build a <see cref="SentryStacktrace"/> from.</param>
        public SentryStacktrace(Exception e)
        {
            // With no exception, Frames stays null and is written to the JSON as null.
            if (e == null)
            {
                return;
            }

            // Passing true asks for file, line and column data, which is only present where debug
            // symbols are available.
            var strace = new StackTrace(e, true);

            if (strace.GetFrames() != null)
            {
                int framesLength = strace.GetFrames().Length;
                Frames = new ExceptionFrame[framesLength];
                // Frames are stored in reverse, so index 0 holds the outermost call and the last
                // slot holds the throwing frame. With 3 frames, Frames[0] gets GetFrame(2).
                for (int i = 0; i < framesLength; i++)
                {
                    var frame = strace.GetFrame(framesLength - i - 1);
                    Frames[i] = BuildExceptionFrame(frame);
                }
            }
        }

        /// <summary>
        /// Gets or sets the list of <see cref="ExceptionFrame"/>s.
        /// </summary>
        [JsonProperty(PropertyName = "frames")]
        public ExceptionFrame[] Frames { get; set; }

        /// <summary>
        /// Builds an <see cref="ExceptionFrame"/> from a <see cref="StackFrame"/>.
        /// </summary>
        /// <param name="frame">The <see cref="StackFrame"/> to use.</param>
        /// <returns>An <see cref="ExceptionFrame"/> built from the <see cref="StackFrame"/> given.</returns>
        private static ExceptionFrame BuildExceptionFrame(StackFrame frame)
        {
            var line = frame.GetFileLineNumber();

            // Without symbols the line number is 0, so the IL offset is reported in its place.
            if (line == 0)
            {
                line = frame.GetILOffset();
            }

            var method = frame.GetMethod();
            return new ExceptionFrame
            {
                Filename = frame.GetFileName(),
                Module = method.DeclaringType != null ? method.DeclaringType.FullName : null,
                Function = method.Name,
                Source = method.ToString(),
                LineNumber = line,
                ColumnNumber = frame.GetFileColumnNumber()
            };
        }
    }
}
