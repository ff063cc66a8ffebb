/*
 * Uploads one file to a URL as a multipart/form-data POST on a background task. UploadFile starts
 * the task. The task builds the whole request body in memory, form fields first and then the file
 * part, and sends it with the default credentials. Afterwards UploadFinished is raised on that
 * task's thread, with Error and IsFaulted set if any step threw.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Net;
using ValvoLin.Utilities;
using System.IO;
using System.Collections.Specialized;

namespace ValvoLin.Utilities
{
    public class UploadEventArgs:EventArgs
    {

        public UploadEventArgs(string messgage)
        {
        }

        public Exception Error { get; set; }

        public double PercentFinished { get; set; }

        public long BytesSent { get; set; }

        public long TotalBytesToSend { get; set; }

        public bool IsFaulted { get; set; }
    }

    public class FileUploader : IFileUploader
    {
        /// <summary>
        /// UploadUrl is read when the task runs, so it must be set here or through the property
        /// before then.
        /// </summary>
        public FileUploader(string uploadUrl)
        {
            UploadUrl = uploadUrl;
        }

        public FileUploader()
        {
        }

        public event EventHandler<UploadEventArgs> UploadProgressChanged;
        public event EventHandler<UploadEventArgs> UploadFinished;


        /// <summary>
        /// Returns at once. The upload runs on a task that is not returned; completion and any
        /// exception are reported through UploadFinished.
        /// </summary>
        public void UploadFile(string filePath, NameValueCollection parameters)
        {
            // The path is passed to the task as its state object and cast back to a string inside.
            Task.Factory.StartNew(path => {
                var fullPath = path as string;
                var args = new UploadEventArgs(string.Empty);
                // Any exception, whether a missing file, a network error or an error status thrown
                // by GetResponse, is stored in the event args instead of escaping the task.
                try
                {
                    this.UploadFilesToRemoteUrl (UploadUrl, new string[] { fullPath }, parameters);
                }
                catch (Exception ex)
                {
                    args.Error = ex;
                    args.IsFaulted = true;
                }
                // Copying the delegate to a local means a handler that unsubscribes after the null
                // check can't cause a null call.
                var handler = UploadFinished;
                if (handler != null)
                    handler(this, args);
                
            }, filePath);
        }
        public string UploadUrl { get; set; }

        private void UploadFilesToRemoteUrl(string url, string[] files, NameValueCollection nvc)
        {
            var request = WebRequest.Create(url) as HttpWebRequest;
            request.Method = "POST";
            request.KeepAlive = true;
            request.Credentials = System.Net.CredentialCache.DefaultCredentials;

            // The boundary comes from the current time's ticks in hex, so each request gets a
            // different separator.
            string boundary = "----------------------------" + DateTime.Now.Ticks.ToString("x");
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            // Written after the form fields and between files, to separate the parts.
            byte[] bBoundary = Encoding.ASCII.GetBytes("\r\n" + "--" + boundary + "\r\n");

            Stream memStream = new System.IO.MemoryStream();

            // Each field part is a CRLF, the boundary line, its header, a blank line and the raw
            // value. The next part's leading CRLF ends the value.
            string formdataTemplate = "\r\n" +
          "--" + boundary + "\r\n" +
          "Content-Disposition: form-data; name=\"{0}\";" + "\r\n" + "\r\n" + "{1}";

            foreach (string key in nvc.Keys)
            {
                string formitem = string.Format(formdataTemplate,
                                                key, nvc[key]);
                var formitembytes = System.Text.Encoding.UTF8.GetBytes(formitem);
                memStream.Write(formitembytes, 0, formitembytes.Length);
            }

            // This boundary closes the last field, or opens the body when there are no fields, and
            // starts the first file part.
            memStream.Write(bBoundary, 0, bBoundary.Length);
            string headerTemplate = "Content-Disposition: form-data; name=\"{0}\";filename=\"{1}\"\r\n Content-Type: application/octet-stream\r\n\r\n";

            for (int i = 0; i < files.Length; i++)
            {
                // Parts are named file0, file1 and so on, and the path as given is sent as the
                // filename.
                var header = string.Format(headerTemplate, "file" + i, files[i]);
                var headerbytes = System.Text.Encoding.UTF8.GetBytes(header);
                memStream.Write(headerbytes, 0, headerbytes.Length);

                FileStream fileStream = new FileStream(files[i], FileMode.Open, FileAccess.Read);
                byte[] buffer = new byte[1024];
                int bytesRead = 0;
                while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
                {
                    memStream.Write(buffer, 0, bytesRead);
                }
                // The plain boundary goes between files, and the closing boundary ending in "--"
                // follows the last one. With the single file UploadFile sends, only the closing
                // form is written.
                var trailer = i < files.Length - 1 ? bBoundary : Encoding.ASCII.GetBytes("\r\n" + "--" + boundary + "--" + "\r\n");
                memStream.Write(trailer, 0, trailer.Length);
                fileStream.Close();
            }

            // Buffering the whole body first means ContentLength is known before the request
            // stream is opened.
            request.ContentLength = memStream.Length;

            Stream requestStream = request.GetRequestStream();

            // Rewinds the buffer first, otherwise Read would start at the end and copy nothing.
            memStream.Position = 0;
            byte[] tempBuffer = new byte[memStream.Length];
            memStream.Read(tempBuffer, 0, tempBuffer.Length);
            memStream.Close();
            requestStream.Write(tempBuffer, 0, tempBuffer.Length);
            requestStream.Close();
            var response = request.GetResponse();

            new StreamReader(response.GetResponseStream());
            response.Close();
            request = null;

            
        }
    }
}
