namespace SharpRaven.Data
{
    /// <summary>
    /// Severity of the event. Default: Error.
    /// </summary>
    public enum ErrorLevel
    {
        /// <summary>
        /// Indicates the event that caused the shut down of an application
        /// </summary>
        Fatal = 0,
        /// <summary>
        /// Indicates the event that caused the immediate termination of the current procedure and is different to a Critical level. It is typically expected and handled by an application, rather than indicating an error on part of the application.
        /// </summary>
        Error = 1,

        /// <summary>
        /// Indicates a problem that typically can be handled by simple conditional logic in the application.
        /// </summary>
        Warning = 2,

        /// <summary>
        /// Indicates a message that does not require immediate user attention.
        /// </summary>
        Info = 3,

        /// <summary>
        /// Indicates a message used to debug an application.
        /// </summary>
        Debug = 4
    }
}
