/*
 * Exception that gathers several failures under one message. Callers add each failure and check
 * HasErrors before deciding to throw it.
 */
using System;
using System.Collections.Generic;

namespace ValvoLin.Utilities
{
    public sealed class DownloadExceptionSummary : Exception
    {
        public DownloadExceptionSummary(string message) : base(message)
        {
            InnerExceptions = new List<Exception>();
        }

        public void AddException(Exception ex)
        {
            InnerExceptions.Add(ex);
        }

        public List<Exception> InnerExceptions { get; private set; }
        public bool HasErrors { get { return InnerExceptions.Count > 0; } }
    }
}
