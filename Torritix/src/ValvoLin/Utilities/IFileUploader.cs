/*
 * Uploads a file with name-value parameters to UploadUrl, reporting progress and completion
 * through UploadEventArgs events.
 */
using System;
using System.Collections.Specialized;


namespace ValvoLin.Utilities
{
    public interface IFileUploader
    {
        event EventHandler<UploadEventArgs> UploadProgressChanged;

        event EventHandler<UploadEventArgs> UploadFinished;

        string UploadUrl { get; }

        void UploadFile(string filePath,NameValueCollection parameters);
      }
}
