/*
 * Wraps a file logger and uploads its file on a timer. Every log call stamps LastLogEntryTime
 * before passing the entry through. Each timer tick uploads only if something was logged since the
 * last upload: it copies the log to a file with an .upload suffix, flushes the original so it is
 * deleted and started again, then uploads the copy synchronously on the timer thread.
 */
using System;
using System.Timers;
using System.IO;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace ValvoLin.Utilities.Logers
{
	public class LogerWithScheduledUpload : LogerAsyncBase
	{
		private IFileUploader uploader;

		private IFileLoger loger;

		private NameValueCollection uploadParameters;

		//Variables to control when to upload the file
		private double uploadInterval = 3600000; //Default one hour

		public DateTime TimeStarted {get; protected set;}

		public DateTime LastRemoteUpdate {get; protected set;}

		public DateTime LastLogEntryTime {get; protected set;}

		private double UploadInterval
		{
			get {return this.uploadInterval;}
			set {this.uploadInterval = value;}
		}

		private Timer uploadTimer;

		private void SetTimer()
		{
			// The null check keeps this to a single timer, which AutoReset fires repeatedly.
			if (uploadTimer == null) {
				// Create a timer
				uploadTimer = new Timer (UploadInterval);
				// Hook up the Elapsed event for the timer. 
				uploadTimer.AutoReset = true;
				uploadTimer.Elapsed += DoUploadIfNeccessary;
				uploadTimer.Start ();
			}
		}

		private void DoUploadIfNeccessary(object sender, ElapsedEventArgs args)
		{
			// With the last entry logged at 10:05 and the last upload at 10:00, this tick uploads;
			// if nothing was logged since, it skips.
			if (LastLogEntryTime > LastRemoteUpdate) {
				this.LastRemoteUpdate = DateTime.Now;
				//Copy the original file to another file
				var fileUploadName = this.loger.FilePath+".upload";
				// The .upload target must not already exist, because File.Copy without overwrite
				// throws.
				File.Copy (this.loger.FilePath, fileUploadName);

				//flush the log so it is recreated 
				this.loger.Flush ();

				//going with the sync version.
				uploader.UploadFile(fileUploadName, uploadParameters);
			}
		}

		public override void LogExceptionSync(string tag, Exception ex, bool sendNow = true, Dictionary<string, string> extraInfo = null)
		{
			this.LogException (tag, ex, sendNow, extraInfo);
		}

		public override void LogException(string tag, Exception ex, bool sendNow = true, Dictionary < string, string> extraInfo = null)
		{
			this.LastLogEntryTime = DateTime.Now;
			// sendNow is always passed on as true, whatever the caller gave.
			this.loger.LogException (tag, ex, true, extraInfo);
		}

		public override void LogMessage (string tag, string message, Dictionary<string, string> extraInfo)
		{
			this.LastLogEntryTime = DateTime.Now;
			this.loger.LogMessage (tag, message, extraInfo);
		}

		public override void Flush ()
		{
			this.loger.Flush ();
		}

		public LogerWithScheduledUpload(IFileLoger fileLoger, string uploadUrl, double uploadInterval, NameValueCollection uploadParameters)
		{
			this.loger = fileLoger;
			this.uploadParameters = uploadParameters;
			this.uploader = new FileUploader (uploadUrl);
			this.uploadInterval = uploadInterval;
			this.TimeStarted = DateTime.Now;
			// The timer starts last, after uploadInterval is set, because it reads UploadInterval
			// when it is created.
			SetTimer ();
		}

	}
}
