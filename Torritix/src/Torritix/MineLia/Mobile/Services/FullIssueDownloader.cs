/*
 * Downloads one issue in a fixed order of phases: all thumbnails, then any videos one after
 * another, then the main document. Each item is first written to its TempDestination and moved to
 * its Destination only on success. Start runs the thumbnail loop on a background task, and that
 * task's continuation starts the videos or, when there are none, the document; the last video's
 * completion handler then starts the document. Each phase keeps its own 0–100 figure, and these
 * are blended into one weighted total that is reported together with Token. Failures go into one
 * DownloadExceptionSummary without stopping the sequence, and the completed event fires once, when
 * the weighted total reaches exactly 100.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using ValvoLin.Utilities;
using ValvoLin.Utilities.FileManager;
using ValvoLin.Utilities.Network;

namespace Torritix.MineLia.Mobile.Services
{
    public class FullIssueDownloader : ItemDownloaderBase
    {
        /// <summary>
        /// Client for the asynchronous document download, kept in a field so Cancel and Dispose can
        /// reach it.
        /// </summary>
        private WebClient docDownloader;
        private DownloadItem document;
        private List<DownloadItem> thumnails;
        private List<DownloadItem> videos;
        /// <summary>
        /// Per-phase progress figures, each meant to end at 100; TotalPercentage combines them into
        /// the reported value.
        /// </summary>
        private double thumbsPercentage = 0.0;
        private double documentPercentage = 0.0;
        private double videosPercentage = 0.0;
        /// <summary>
        /// Index into videos of the item being fetched; TryDownloadingNextVideo advances it and
        /// resets it to 0 when the video phase ends.
        /// </summary>
        private int currentVideoIndex = 0;
        /// <summary>
        /// One WebClient is reused for every video so its progress and completion handlers are
        /// attached once; it is set to null when the video phase ends.
        /// </summary>
        private WebClient videosDownloader = null;
        /// <summary>
        /// Last progress value seen for the current video, so only the increase since the previous
        /// event is added to videosPercentage.
        /// </summary>
        private int currentVideoPercentage = 0;
        /// <summary>
        /// Passed to the thumbnail task so a Cancel before the task starts keeps it from running;
        /// the loop inside checks IsCanceled instead.
        /// </summary>
        private CancellationTokenSource cts = new CancellationTokenSource();
        private object percentCompletedLock = new object();

        public bool InDebugMode { get; set; }

        /// <summary>
        /// The weights shift toward videos as their count grows, and each weight set sums to 1, so
        /// the total reaches 100 only when all phases do. Example with 4 videos: document 50,
        /// thumbnails 100 and videos 25 give 50*0.3 + 100*0.2 + 25*0.5 = 47.5, which callers report
        /// as 47 after Math.Floor.
        /// </summary>
        private double TotalPercentage
        {
            get
            {
                lock (percentCompletedLock)
                {
                    if (videos != null && videos.Count > 0)
                    {
                        if (videos.Count <= 2)
                        {
                            return documentPercentage * 0.5 + thumbsPercentage * 0.2 + videosPercentage * 0.3;
                        }
                        else if (videos.Count > 2 && videos.Count < 6)
                        {
                            return documentPercentage * 0.3 + thumbsPercentage * 0.2 + videosPercentage * 0.5;
                        }
                        else
                        {
                            return documentPercentage * 0.2 + thumbsPercentage * 0.1 + videosPercentage * 0.7;
                        }
                    }
                    else
                    {
                        // Without videos, document and thumbnails count half each and
                        // videosPercentage is ignored.
                        return (documentPercentage / (double)2) + (thumbsPercentage / (double)2);
                    }
                }
            }
        }
        private IFileSystemAttributesSetter fsSetter { get; set; }

        /// <summary>
        /// Only stores the inputs; nothing is downloaded until Start. The phase checks treat a null
        /// videos list the same as an empty one.
        /// </summary>
        public FullIssueDownloader(object token, DownloadItem document, List<DownloadItem> thumnails, List<DownloadItem> videos, IFileSystemAttributesSetter fsSetter)
        {
            this.Token = token;

            this.document = document;

            this.thumnails = thumnails;

            this.videos = videos;

            this.fsSetter = fsSetter;
        }

        /// <summary>
        /// Sets IsCanceled for the running loops, cancels the token and both WebClients, then
        /// forces every phase to 100 so the completed event is raised with the cancelled flag set.
        /// </summary>
        public override void Cancel()
        {
            IsCanceled = true;
            cts.Cancel();
            if (docDownloader != null)
            {
                docDownloader.CancelAsync();
            }
            if (videosDownloader != null)
            {
                videosDownloader.CancelAsync();
            }
            FinalizeDownload();
            IsCompleted = true;
        }

        public override void Start()
        {
            // Only the thumbnails start here; each later phase is started from the end of the
            // phase before it.
            IsStarted = true;
            StartThumbnailsDownload();
        }

        /// <summary>
        /// This always throws, so callers must drive this downloader through Start and the progress
        /// and completed events.
        /// </summary>
        public override Task DownloadAsync()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Deletes an existing file at destination so the download or move can write there. A
        /// missing file counts as success; a failed delete is added to the error summary and
        /// returns false, and the caller then skips that item.
        /// </summary>
        private bool EnsureCleanDownloadDestination(string destination)
        {
            if (System.IO.File.Exists(destination))
            {
                try
                {
                    System.IO.File.Delete(destination);
                }
                catch (Exception ex)
                {
                    EnsureErrorSummaryExists();
                    ((DownloadExceptionSummary)Error).AddException(ex);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Creates the destination's parent folder if it is missing; in this class only the
        /// document phase calls it. Failures are recorded and reported as false.
        /// </summary>
        private bool EnsureDirectoryStructureIsSet(string destination)
        {
            try
            {
                if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(destination)))
                {
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(destination));
                }

                return true;
            }
            catch (Exception ex)
            {
                EnsureErrorSummaryExists();
                ((DownloadExceptionSummary)Error).AddException(ex);
                return false;
            }
        }

        /// <summary>
        /// Forces every phase to 100 so RaiseIfCompleted fires; it is used on cancel and when the
        /// document cannot be started, and either way it ends the whole download.
        /// </summary>
        private void FinalizeDownload()
        {
            lock (percentCompletedLock)
            {
                documentPercentage = 100;
                thumbsPercentage = 100;
                videosPercentage = 100;
            }
            RaiseIfCompleted();
        }

        private void StartDocumentDownload()
        {
            // The cancel state is read first, but the three preparation steps below still run, and
            // each of them may record an error.
            bool ok = !IsCanceled;
            var docTempDone = EnsureCleanDownloadDestination(document.TempDestination);
            var docDone = EnsureCleanDownloadDestination(document.Destination);
            var docDirDone = EnsureDirectoryStructureIsSet(document.Destination);
            // If any step failed, the document is skipped and the download ends through
            // FinalizeDownload, with the errors kept in Error.
            if (ok && docTempDone && docDone && docDirDone)
            {
                docDownloader = new WebClient();

                docDownloader.DownloadProgressChanged += (object sender, DownloadProgressChangedEventArgs args) =>
                {
                    lock (percentCompletedLock)
                    {
                        documentPercentage = args.ProgressPercentage;
                    }
                    RaiseOnDownloadProgressChanged(new ItemDownloadProgressChangedEventArgs(Token, (int)Math.Floor(TotalPercentage)));
                };

                docDownloader.DownloadFileCompleted += OnDocumentDownloadCompleted;
                // document.Token is passed as the user state of the async call;
                // OnDocumentDownloadCompleted handles the result.
                docDownloader.DownloadFileAsync(new Uri(document.Url), document.TempDestination, document.Token);
            }
            else
            {
                FinalizeDownload();
            }
        }

        private void OnDocumentDownloadCompleted(object sender, AsyncCompletedEventArgs args)
        {
            // A failed download marks the document phase as done so the total can still reach 100,
            // and the partial temp file is removed.
            if (args.Error != null)
            {
                EnsureErrorSummaryExists();
                ((DownloadExceptionSummary)Error).AddException(args.Error);
                lock (percentCompletedLock)
                {
                    documentPercentage = 100;
                }
                System.IO.File.Delete(document.TempDestination);
            }
            else if (IsCanceled)
            {
                // After a cancel only the temp file is cleaned up, because Cancel has already set
                // every percentage to 100.
                try
                {
                    System.IO.File.Delete(document.TempDestination);
                }
                catch (Exception ex)
                {
                    EnsureErrorSummaryExists();
                    ((DownloadExceptionSummary)Error).AddException(ex);
                }
            }
            else
            {
                try
                {
                    // The file is moved into place only after a full download, and is then marked
                    // as held locally through fsSetter.
                    System.IO.File.Move(document.TempDestination, document.Destination);
                    fsSetter.SetAttributes(document.Destination, new ValvoLin.Utilities.FileAttributes
                        {
                            IsOnCloud = false
                        });
                    documentPercentage = 100;
                }
                catch (Exception ex)
                {
                    EnsureErrorSummaryExists();
                    ((DownloadExceptionSummary)Error).AddException(ex);
                }
            }
            // This runs in every branch and is followed by the completion check, because the
            // document is the last phase.
            RaiseOnDownloadProgressChanged(new ItemDownloadProgressChangedEventArgs(Token, (int)Math.Floor(TotalPercentage)));
            RaiseIfCompleted();
        }

        private void StartThumbnailsDownload()
        {
            int passed = 0;
            // Thumbnails download one at a time with the blocking DownloadFile on a background
            // task, so Start returns at once.
            var task = Task.Factory.StartNew(() =>
            {
                foreach (var thumbnail in thumnails)
                {
                    if (!IsCanceled)
                    {
                        var thumbTempDone = EnsureCleanDownloadDestination(thumbnail.TempDestination);
                        var thumbDone = EnsureCleanDownloadDestination(thumbnail.Destination);
                        if (thumbTempDone && thumbDone)
                        {
                            WebClient thumbDownloader = new WebClient();
                            thumbDownloader.Proxy = null;
                            // Clearing DefaultWebProxy changes the default proxy for all later
                            // WebRequest use in the process, not just for this client.
                            WebRequest.DefaultWebProxy = null;
                            try
                            {
                                thumbDownloader.DownloadFile(thumbnail.Url, thumbnail.TempDestination);
                                System.IO.File.Move(thumbnail.TempDestination, thumbnail.Destination);
                                fsSetter.SetAttributes(thumbnail.Destination, new ValvoLin.Utilities.FileAttributes
                                {
                                    IsOnCloud = false
                                });
                            }
                            catch (Exception ex)
                            {
                                EnsureCleanDownloadDestination(thumbnail.TempDestination);
                                EnsureErrorSummaryExists();
                                ((DownloadExceptionSummary)Error).AddException(ex);
                            }
                            finally
                            {
                                lock (percentCompletedLock)
                                {
                                    // Each thumbnail adds an equal share whether it succeeded or
                                    // not; with 4 thumbnails each adds 25. The share is computed
                                    // in float and stored in a double.
                                    thumbsPercentage += (float)100 / (float)thumnails.Count;
                                }
                                RaiseOnDownloadProgressChanged(new ItemDownloadProgressChangedEventArgs(Token, (int)Math.Floor(TotalPercentage)));
                                RaiseIfCompleted();
                                thumbDownloader.Dispose();
                            }
                        }
                        else
                        {
                            // A thumbnail whose destination could not be cleared is skipped but
                            // still counted, so the phase can reach 100.
                            lock (percentCompletedLock)
                            {
                                thumbsPercentage += (float)100 / (float)thumnails.Count;
                            }
                            RaiseOnDownloadProgressChanged(new ItemDownloadProgressChangedEventArgs(Token, (int)Math.Floor(TotalPercentage)));
                            RaiseIfCompleted();
                        }
                        passed++;
                    }
                    else
                    {
                        // On cancel this phase is closed at 100 and the loop stops; Cancel has
                        // already forced the other phases.
                        lock (percentCompletedLock)
                        {
                            thumbsPercentage = 100;
                        }
                        RaiseIfCompleted();
                        break;
                    }
                }
                return true;
            }, cts.Token).ContinueWith(t =>
            {
                // The continuation runs however the task ended. A fault from the loop is recorded,
                // the thumbnail phase is set to 100, and unless the download was cancelled the
                // next phase starts: videos when there are any, otherwise the document.
                if (t.IsFaulted)
                {
                    EnsureErrorSummaryExists();
                    ((DownloadExceptionSummary)Error).AddException(t.Exception);
                }
                lock (percentCompletedLock)
                {
                    thumbsPercentage = 100;
                }
                if (!IsCanceled)
                {
                    if (videos != null && videos.Count > 0)
                    {
                        StartVideosDownload();
                    }
                    else
                    {
                        StartDocumentDownload();
                    }
                }

                RaiseIfCompleted();
            });
        }

        /// <summary>
        /// Reads videos.Count, so it is reached only after the continuation has found videos to be
        /// non-null and non-empty.
        /// </summary>
        private bool HasVideosLeftForDownload
        {
            get
            {
                return currentVideoIndex < videos.Count;
            }
        }

        /// <summary>
        /// Starts the async download of videos[currentVideoIndex] on the shared client;
        /// OnVideoCompleted receives the result.
        /// </summary>
        private void DownloadVideoForCurrentIndex()
        {
            if (!IsCanceled)
            {
                var current = videos[currentVideoIndex];
                var videoTempDone = EnsureCleanDownloadDestination(current.TempDestination);
                var videoDone = EnsureCleanDownloadDestination(current.Destination);
                if (videoTempDone && videoDone)
                {
                    videosDownloader.DownloadFileAsync(new Uri(current.Url), current.TempDestination);
                }
                else
                {
                    // If the destination can't be cleared, the video is skipped with its full
                    // share credited, for example 25 for 4 videos, and the chain goes on; if it
                    // was the last video, the document starts.
                    lock (percentCompletedLock)
                    {
                        videosPercentage += (float)100 / (float)videos.Count;
                    }
                    RaiseOnDownloadProgressChanged(new ItemDownloadProgressChangedEventArgs(Token, (int)Math.Floor(TotalPercentage)));
                    if (!TryDownloadingNextVideo())
                    {
                        StartDocumentDownload();
                    }
                    RaiseIfCompleted();
                }
            }
            else
            {
                // On cancel the video phase is closed and the temp files of every video up to the
                // current index are removed.
                lock (percentCompletedLock)
                {
                    videosPercentage = 100;
                }
                for (int i = 0; i <= currentVideoIndex; i++)
                {
                    EnsureCleanDownloadDestination(videos[i].TempDestination);
                }
                RaiseIfCompleted();
            }
        }

        /// <summary>
        /// Moves to the next video. It returns false when cancelled or past the end, and then
        /// resets the index and the shared client; the caller then starts the document, which
        /// itself ends the download if it was cancelled.
        /// </summary>
        private bool TryDownloadingNextVideo()
        {
            currentVideoIndex++;
            if (!IsCanceled && HasVideosLeftForDownload)
            {
                DownloadVideoForCurrentIndex();
                return true;
            }
            else
            {
                currentVideoIndex = 0;
                videosDownloader = null;
                return false;
            }
        }

        private void OnVideoDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs args)
        {
            lock (percentCompletedLock)
            {
                // Adds only the increase since the last event, scaled by the video count: with 4
                // videos, going from 40 to 60 adds (60-40)/4 = 5.
                if (currentVideoPercentage < args.ProgressPercentage)
                {
                    var diff = args.ProgressPercentage - currentVideoPercentage;
                    videosPercentage += diff * (double)1 / (double)videos.Count;
                    currentVideoPercentage = args.ProgressPercentage;

                    RaiseOnDownloadProgressChanged(
                        new ItemDownloadProgressChangedEventArgs(Token, (int)Math.Floor(TotalPercentage)));
                }
            }
        }

        /// <summary>
        /// Completion handler for each video; a cancelled, failed or successful download all move
        /// the chain on.
        /// </summary>
        private void OnVideoCompleted(object sender, AsyncCompletedEventArgs args)
        {
            var current = videos[currentVideoIndex];
            // Cleared so the next video's progress increases start from zero.
            currentVideoPercentage = 0;
            lock (percentCompletedLock)
            {
                // Replaces the running sum with the exact share of finished videos: finishing
                // index 1 of 4 gives 100*2/4 = 50.
                videosPercentage = (100 * ((double)currentVideoIndex + 1)) / (double)videos.Count;
            }
            if (args.Cancelled)
            {
                Console.WriteLine("User cancelled the video download");
            }
            else if (args.Error != null)
            {
                EnsureErrorSummaryExists();
                ((DownloadExceptionSummary)Error).AddException(args.Error);
            }
            else
            {
                // Only a successful download is moved from its temp path to the destination.
                System.IO.File.Move(current.TempDestination, current.Destination);
            }
            RaiseOnDownloadProgressChanged(new ItemDownloadProgressChangedEventArgs(Token, (int)Math.Floor(TotalPercentage)));
            // After the last video, or after a cancel, the document phase begins.
            if (!TryDownloadingNextVideo())
            {
                StartDocumentDownload();
            }
        }

        /// <summary>
        /// Creates the shared video client and attaches its handlers once before the first video
        /// starts; when nothing is left to fetch or the download was cancelled, it goes straight to
        /// the document.
        /// </summary>
        private void StartVideosDownload()
        {
            if (!IsCanceled && HasVideosLeftForDownload)
            {
                videosDownloader = new WebClient();
                videosDownloader.DownloadProgressChanged += OnVideoDownloadProgressChanged;
                videosDownloader.DownloadFileCompleted += OnVideoCompleted;
                DownloadVideoForCurrentIndex();
            }
            else
            {
                StartDocumentDownload();
            }
        }

        /// <summary>
        /// Disposes the two long-lived clients; each thumbnail client is disposed inside its own
        /// loop pass.
        /// </summary>
        public override void Dispose()
        {
            if (docDownloader != null)
            {
                docDownloader.Dispose();
            }
            if (videosDownloader != null)
            {
                videosDownloader.Dispose();
            }
        }

        /// <summary>
        /// Creates the shared DownloadExceptionSummary on the first error so every phase adds to
        /// the same object.
        /// </summary>
        private void EnsureErrorSummaryExists()
        {
            if (Error == null)
            {
                Error = new DownloadExceptionSummary("Error while downloading items");
            }
        }

        /// <summary>
        /// Raises the completed event at most once, only when the weighted total equals 100 and
        /// IsCompleted is still false, passing Error, the cancel state and Token.
        /// </summary>
        private void RaiseIfCompleted()
        {
            if (TotalPercentage == 100 && IsCompleted == false)
            {
                IsCompleted = true;
                RaiseOnDownloadCompleted(new AsyncCompletedEventArgs(Error, IsCanceled, Token));
            }
        }
    }
}
