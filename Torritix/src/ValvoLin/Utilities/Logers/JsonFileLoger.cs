/*
 * Appends log entries to a text file. Each entry is rendered from a JSON-like template whose Time,
 * Type, Tag, Message and ExtraInfo placeholders are filled by Inject. The constructor makes sure
 * the directory and file exist. Messages and Flush run on background tasks under a shared lock,
 * while exceptions are written on the calling thread with one retry after a short pause. Flush
 * deletes the whole file.
 */
using System;
using System.Threading;
using System.IO;
using System.Collections.Generic;

namespace ValvoLin.Utilities.Logers
{
	public class JsonFileLoger : LogerAsyncBase, IFileLoger
	{
		public string FilePath{ get; protected set; }

		public string Template { get; protected set; }


		private object locker = new object();

		/// <summary>
		/// ExtraInfo is left unquoted because it receives an already serialised JSON string; a
		/// custom template passed to the constructor replaces this one.
		/// </summary>
		protected string template =@"
{
'Time':'{Time}',
'Type':'{Type}',
'Tag':'{Tag}',
'Message':'{Message}',
'ExtraInfo':{ExtraInfo}
}
";

		public JsonFileLoger(string filePath, string template = null)
		{
			this.FilePath = filePath;
			if (template != null) this.template = template;
			//Ensure that the directory 
			if (!Directory.Exists(Path.GetDirectoryName(filePath))) 
				Directory.CreateDirectory (Path.GetDirectoryName(filePath));
			//If the file does not exists, recreate it
			if (!File.Exists (filePath)) File.Create (filePath).Close();
		}

		public override void Flush()
		{
			// Flush returns before the file is gone; the next AppendAllText creates it again.
			System.Threading.Tasks.Task.Factory.StartNew (() => {
				lock (locker) {File.Delete (FilePath);}
			});
		}

		public override void LogExceptionSync(string tag, Exception ex, bool sendNow = true, Dictionary<string, string> extraInfo = null)
		{
			this.LogException (tag, ex, sendNow, extraInfo);
		}


		public override void LogException(string tag, Exception ex, bool sendNow = true, Dictionary<string, string> extraInfo = null)
		{
			try
			{
				this._LogException (tag, ex, extraInfo);
			}
			catch (Exception) {
				//One delay and another try
				Thread.Sleep (200); 
				// After a 200 ms pause one more write is tried; if that also fails, the exception
				// being logged is thrown, not the write error.
				try
				{
					this._LogException (tag, ex, extraInfo);
				}
				catch (Exception) {
					throw ex;
				}
			}
		}

		private void _LogException(string tag, Exception ex, Dictionary<string, string> extraInfo)
		{
			// The caller's dictionary gains StackTrace and ExceptionType keys, and values the
			// caller already set are kept.
			if (extraInfo == null) extraInfo = new Dictionary<string, string> ();
			if (!extraInfo.ContainsKey ("StackTrace"))
				extraInfo.Add ("StackTrace", this.GetStackTrace (ex));

			if (!extraInfo.ContainsKey ("ExceptionType"))
				extraInfo.Add ("ExceptionType", ex.GetType ().FullName);

			string data = template.Inject (new { Time = DateTime.Now, Type = "Exception", 
				Tag = tag, Message = ex.Message, ExtraInfo = extraInfo.ToJsonString () });
			File.AppendAllText (FilePath, data);
		}

		private string GetStackTrace(Exception ex)
		{
			var exI = ex;
			//In the case of async methods, the main exception is set to AggregateException
			if (exI is AggregateException) {
				//searching the first exception that was not an aggregate exception
				while (exI.InnerException != null && exI is AggregateException) {
					exI = exI.InnerException;
				}  
			}

			return exI.StackTrace;
		}

		public override void LogMessage (string tag, string message, Dictionary <string, string> extraInfo)
		{
			// The message is written on a background task, so the call returns before the text
			// reaches the file.
			System.Threading.Tasks.Task.Factory.StartNew (() => {
				lock (locker) {
					File.AppendAllText (FilePath, template.Inject (
						new {Type = "Message", Time = DateTime.Now, Tag = tag, Message = message, ExtraInfo = extraInfo.ToJsonString() }));
				}
			});
		}
	}
}
