/*
 * Holds the state of a PDF reader screen for one issue: its document path, current page,
 * full-screen flag, articles and whether the current page has a bookmark. The issue is either
 * passed in or, with the factory-only constructor, found lazily: reading Issue or FilePath starts
 * a background lookup of the saved last issue id, or else of the last issue of the first
 * publication, and a continuation assigns it later. Open stores the issue in preferences, loads
 * its articles and tracks analytics; loading the articles also rebuilds the distinct page list
 * behind the article checks. ChangePage moves to a new page, refreshes the bookmark flag in the
 * background, raises CurrentPage and stores the last visited page.
 */
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Domain.Shared;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Services.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using ValvoLin.Utilities.Network;

namespace Torritix.MineLia.Mobile.ViewModels
{
    public class PdfViewModel : INotifyPropertyChanged, IViewModel
    {

        #region Fields

        private Issue issue = null;
        private int currentPage;
        private string filePath;
        private bool fullScreen;
        /// <summary>
        /// Read from the shared preference key LAST_ISSUE in the factory-only constructor; zero or
        /// less makes EnsureIssue fall back to the last issue of the first publication.
        /// </summary>
        private int lastIssueId;
        /// <summary>
        /// Every article's pages with duplicates removed, rebuilt each time Articles is set; null
        /// until then, so HasArticleViewOnPage returns false.
        /// </summary>
        private List<int> distinctArticlePages;
        private IServiceFactory factory;
        private List<Article> articles;
        private bool hasBookmarkOnPage = false;
        private bool urlOpenEnabled;
        protected ScreenMessage noItemsMessage;

        #endregion

        #region Constructors

        /// <summary>
        /// The caller's filePath is kept as given; the FilePath getter only derives one from
        /// storage while it is null.
        /// </summary>
        public PdfViewModel(IServiceFactory factory, string filePath, Issue issue, int curentPage = 1)
        {
            this.factory = factory;
            this.filePath = filePath;
            this.Issue = issue;
            this.currentPage = curentPage;
            this.fullScreen = false;
        }

        /// <summary>
        /// The path is derived from storage for the issue's Document item at construction time.
        /// </summary>
        public PdfViewModel(IServiceFactory factory, Issue issue, int currentPage = 1)
        {
            this.factory = factory;
            this.filePath = factory.Storage.GetIssueItemPath(issue, IssueFileItemTypes.Document);
            this.Issue = issue;
            this.currentPage = currentPage;
            this.fullScreen = false;
        }

        /// <summary>
        /// Leaves issue null so that the first read of Issue or FilePath runs EnsureIssue;
        /// currentPage stays at its default of 0 here.
        /// </summary>
        public PdfViewModel(IServiceFactory factory)
        {
            this.factory = factory;
            this.lastIssueId = this.factory.SharedPreferences.IntForKey("LAST_ISSUE");
        }

        #endregion

        #region Ineterface Implementation & Properties

        public event PropertyChangedEventHandler PropertyChanged;

        public PdfViewStyle Style { get { return Torritix.MineLia.Mobile.Domain.PdfViewStyle.Default; } }

        public IServiceFactory Factory
        {
            get
            {
                return factory;
            }
            set
            {
                factory = value;
            }
        }

        /// <summary>
        /// The setter recomputes distinctArticlePages, so a non-null list is expected, because
        /// GetArticlePagesDistinct iterates Articles.
        /// </summary>
        public List<Article> Articles
        {
            get
            {
                return articles;
            }
            set
            {
                this.articles = value;
                this.distinctArticlePages = GetArticlePagesDistinct();
            }
        }


        /// <summary>
        /// EnsureIssue may only start an asynchronous lookup, so an early read can still find issue
        /// null and return null; a later read, after the lookup has assigned the issue, derives the
        /// path and caches it.
        /// </summary>
        public string FilePath
        {
            get
            {
                EnsureIssue();

                if (filePath == null && issue != null)
                {
                    filePath = factory.Storage.GetIssueItemPath(issue, IssueFileItemTypes.Document);
                }

                return filePath;
            }
            set
            {
                this.filePath = value;
            }
        }


        /// <summary>
        /// Reading never waits: while issue is null, each read calls EnsureIssue again and returns
        /// null until a continuation assigns the result.
        /// </summary>
        public Issue Issue
        {
            get
            {
                EnsureIssue();

                return issue;
            }
            private set
            {
                issue = value;
            }
        }

        public int CurrentPage
        {
            get
            {
                return currentPage;
            }
            private set
            {
                this.currentPage = value;

            }
        }

        /// <summary>
        /// Reads the issue field directly, so it does not start EnsureIssue; it is true when the
        /// issue lists any text view page, whatever the current page is.
        /// </summary>
        public bool HasTextView
        {
            get
            {
                return (issue != null && issue.TextViewIncludedPages != null && issue.TextViewIncludedPages.Count > 0);
            }
        }


        public bool HasArticleView
        {
            get
            {
                return HasArticleViewOnPage(this.CurrentPage);
            }
        }

        /// <summary>
        /// Combines both per-page checks for the current page; HasTextViewOnPage goes through
        /// Issue, so the issue must already be resolved.
        /// </summary>
        public bool HasArticlesOrTextView
        {
            get
            {
                return (HasArticleViewOnPage(this.CurrentPage) || HasTextViewOnPage(this.CurrentPage));
            }
        }


        /// <summary>
        /// Sets the page silently: unlike ChangePage, it raises no PropertyChanged, refreshes no
        /// bookmark and writes no analytics or preferences.
        /// </summary>
        public void SetCurrentPage(int page)
        {
            this.CurrentPage = page;
        }


        /// <summary>
        /// The changer becomes the sender of the CurrentPage event. For example, going from page 3
        /// to 4 starts a bookmark check for 4, raises CurrentPage, tracks IssuePageChanged with
        /// PageNumber 4 and stores 4 as the last visited page; calling again with 4 only rewrites
        /// the preferences.
        /// </summary>
        public void ChangePage(object changer, int newPage)
        {
            if (currentPage != newPage)
            {
                currentPage = newPage;
                // Not awaited: HasBookmarkOnPage is set later by the continuation, which raises
                // its own change event.
                this.UpdateBookmarOnPageAsync(currentPage);
                if (PropertyChanged != null)
                {
                    PropertyChanged(changer, new PropertyChangedEventArgs("CurrentPage"));
                }
                this.Factory.Analytics.TrackIssue(AnalyticEvents.IssuePageChanged.ToString(), issue, new Dictionary<string, object>(){
                                                                                                        {"PageNumber",newPage}});
            }
            // Preferences are written even when the page did not change, and Issue must be
            // resolved because its Id is read.
            this.Factory.Preferences.LastVisitedIssue = this.Issue.Id;
            this.Factory.Preferences.LastVisitedIssuePage = newPage;
        }


        /// <summary>
        /// The setter raises PropertyChanged on every assignment, including when the value stays
        /// the same.
        /// </summary>
        public bool HasBookmarkOnPage
        {
            get
            {
                return hasBookmarkOnPage;
            }
            set
            {
                hasBookmarkOnPage = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("HasBookmarkOnPage"));
                }
            }
        }


        public bool IsUrlOpenEnabled
        {
            get
            {
                return urlOpenEnabled;
            }
            set
            {
                urlOpenEnabled = value;
            }
        }

        public bool IsDocumentDownloaded { get { return Factory.Storage.IsIssueDocumentDownloaded(Issue); } }

        public DownloadItem GetDocumentDownloadItem() { return Factory.CDN.CreateIssueDocumentDownloadItem(Issue); }


        #endregion

        /// <summary>
        /// Unlike HasBookmarkOnPage, this raises FullScreen only when the value actually changes.
        /// </summary>
        public bool FullScreen
        {
            get
            {
                return fullScreen;
            }
            set
            {
                if (fullScreen != value)
                {
                    fullScreen = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("FullScreen"));
                    }
                }

            }
        }



        #region Methods

        /// <summary>
        /// Returns at once: the issue is assigned later by a continuation, so code in the same pass
        /// still sees null. Each call made while issue is null starts another lookup.
        /// </summary>
        private void EnsureIssue()
        {
            if (issue == null)
            {
                //Try to find previous/saved issue id
                if (this.lastIssueId > 0)
                {
                    // Looks up the saved issue id on a background task.
                    Task.Factory.StartNew<Issue>(() =>
                    {
                        return this.factory.Issues.ById(this.lastIssueId);
                    }).ContinueOnCurrentThread(res =>
                    {
                        this.Issue = res.Result;
                    });
                }
                else{
                    string ai = this.factory.Configuration.GetConfig().ApplicationIdentifier;

                    //Try to get latest issue from the 1st Publication
                    this.factory.Publications.ForAppAsync(ai,false).ContinueWith<Issue>((res)=>{
                       
                       
                        
                         // A faulted publications call, an empty publication list or a publication
                         // with no issues each give null, which leaves Issue null. Otherwise the
                         // last element of the returned list is used; with three issues, that is
                         // issues[2].
                         if(!res.IsFaulted){
                             if(res.Result.Count > 0){
                                 var issues = this.factory.Issues.GetIssuesForPublication(res.Result[0].Id, false,-1);

                                 if(issues.Count > 0){
                                     return issues[issues.Count - 1];
                                 }
                             }

                         }
                         return null;
                    }).ContinueOnCurrentThread(res =>{
                       this.Issue = res.Result;
                               
                    });
                }
            }
        }

        /// <summary>
        /// Goes through the Issue property, so the issue must already be resolved before the page
        /// check.
        /// </summary>
        public bool HasTextViewOnPage(int pageNumber)
        {
            return this.Issue.TextViewIncludedPages != null && this.Issue.TextViewIncludedPages.Contains(pageNumber);
        }

        /// <summary>
        /// Flattens every article's ArticlePages and drops repeats; articles on pages 1,2 and 2,3
        /// give 1, 2 and 3.
        /// </summary>
        public List<int> GetArticlePagesDistinct()
        {
            List<int> pages = new List<int>();
            Articles.ForEach((Article article) =>
            {
                pages.AddRange(article.ArticlePages);
            });
            return pages.Distinct().ToList();
        }

        public bool HasArticleViewOnPage(int pageNumber)
        {
            return (distinctArticlePages != null && distinctArticlePages.Contains(pageNumber));
        }

        #endregion

        #region VM actions
        /// <summary>
        /// Articles are assigned before the analytics calls, so distinctArticlePages is ready once
        /// Open completes. TrackIssue is awaited but NotifyIssueOpened is not; the latter is given
        /// the current service reachability.
        /// </summary>
        public async Task Open()
        {
            this.Factory.Preferences.LastVisitedIssue = Issue.Id;
            this.Factory.Preferences.CurrentTitle = this.Issue.PublicationId;

            this.Articles = await this.Factory.Articles.GetArticlesForIssue(this.Issue.Id, false);

            await this.Factory.Analytics.TrackIssue(AnalyticEvents.IssueOpened.ToString(), this.Issue);
            this.Factory.Statistics.NotifyIssueOpened(this.Issue, this.Factory.Reachability.IsServiceReachable);

        }


        /// <summary>
        /// Built on the first read from Strings: a READ title and one NO_PDF_TO_DISPLAY message at
        /// normal font size, then cached. The setter can replace it, and assigning null makes the
        /// next read build it again.
        /// </summary>
        public virtual ScreenMessage MessageNoItems
        {
            get
            {
                var strs = this.Factory.Strings;

                if (noItemsMessage == null)
                {
                    var fontSize = NoteParagraphFontSize.Normal;
                    this.noItemsMessage = new ScreenMessage(strs.READ);
                    this.noItemsMessage.SetMessages(new string[] { strs.NO_PDF_TO_DISPLAY });
                    this.noItemsMessage.SetFontSize(new NoteParagraphFontSize[] { fontSize });

                }

                return noItemsMessage;
            }
            set
            {
                this.noItemsMessage = value;
            }
        }
        #endregion

        #region Bookmark Actions

        /// <summary>
        /// Looks up bookmarks for the issue and page on a background task; a fault counts as no
        /// bookmark and is not passed on.
        /// </summary>
        public Task UpdateBookmarOnPageAsync(int pageNumber)
        {
            return Task.Factory.StartNew<List<Bookmark>>(() =>
            {
                return this.Factory.Bookmarks.GetBookmarksByIssueAndPage(Issue.Id, pageNumber);
            }).ContinueOnCurrentThread((res) =>
            {
                HasBookmarkOnPage = (!res.IsFaulted && res.Result.Count > 0);
            });
        }

        /// <summary>
        /// Works on CurrentPage. If the page has no bookmarks, one named after the issue title is
        /// saved, and the result is true only when Save returns non-null. Otherwise every bookmark
        /// on that page is deleted and the result is false.
        /// </summary>
        public Task ToggleBookmarkOnCurrentPage()
        {
            return Task.Factory.StartNew<bool>(() =>
            {
                var pageBookmarks = this.Factory.Bookmarks.GetBookmarksByIssueAndPage(Issue.Id, CurrentPage);

                bool rez = false;
                if (pageBookmarks.Count == 0)
                {
                    var newBookmark = this.Factory.Bookmarks.Save(new Bookmark()
                    {
                        Date = DateTime.Now,
                        PageNumber = CurrentPage,
                        IssueId = Issue.Id,
                        BookmarkName = Issue.Title
                    });

                    if (newBookmark != null)
                    {
                        rez = true;
                    }
                }
                else
                {
                    foreach (var bm in pageBookmarks)
                    {
                        this.Factory.Bookmarks.Delete(bm);
                    }
                    rez = false;
                }
                return rez;
            }).ContinueOnCurrentThread((rez) =>
            {
                // A fault is logged with the issue id and page and leaves HasBookmarkOnPage
                // unchanged.
                if (rez.IsFaulted)
                {
                    var data = new Dictionary<string, string>(){
                        {"IssueId",Issue.Id.ToString()},
                        {"PageNumber", CurrentPage.ToString()}
                    };

                    this.Factory.Loger.LogExceptionAsync("ADDING_BOOKMARK_EXCEPTION", rez.Exception, data);
                    return;
                }
                this.HasBookmarkOnPage = rez.Result;
            });
        }

        #endregion
        #region Annotations
        /// <summary>
        /// Uses the page argument, not CurrentPage, and reads the issue field directly, so it does
        /// not start EnsureIssue.
        /// </summary>
        public async Task<List<Annotation>> GetAnnotationsForCurrentPage(int page)
        {
            return await this.factory.Annotations.GetAnnotationsByPage(this.issue.Id, page);
        }
        #endregion
    }
}
