/*
 * Event data for a repository change. It holds a string-keyed dictionary, either a new empty one
 * or the caller's dictionary as given.
 */
namespace ValvoLin.Utilities.Services
{
    using System;
    using System.Collections.Generic;

    public class RepositoryChangedEventArgs : EventArgs
    {
        public RepositoryChangedEventArgs() { Data = new Dictionary<string, object>(); }

        public RepositoryChangedEventArgs(Dictionary<string, object> data) { Data = data; }
        
        public Dictionary<string, object> Data { get; private set; }
    }
}
