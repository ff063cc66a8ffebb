/*
 * View model for reading an issue's articles one at a time. GetArticlesForIssue loads the articles
 * through the factory's article service, keeps those with content in Order order, and selects the
 * first. SetCurrentArticle, NextArticle and PrevArticle move ArticleIndex and Article together and
 * set CurrentPage to the article's first page. ArticleIndex changes raise PropertyChanged.
 * GetArticlesForIssue must run before navigation, because the navigation members index into
 * ArticlesForIssue.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Domain.Shared;
using Torritix.MineLia.Mobile.Services;

namespace Torritix.MineLia.Mobile.ViewModels.Shared
{
    public class ArticleViewPageModel : IViewModel, INotifyPropertyChanged
    {
        #region Fields

        int articleIndex = 0;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Other Methods

        /// <summary>
        /// CurrentPage raises no notification itself, so callers use this to announce a page change
        /// under the name "PageNumber".
        /// </summary>
        public void FirePageChangeEvent()
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("PageNumber"));
            }
        }

        #endregion

        #region Properties

        public TextViewViewSettings ViewSettings { get; set; }
        public IServiceFactory Factory { get; set; }
        public Issue Issue { get; set; }
        public Article Article { get; set; }
        public List<Article> ArticlesForIssue { get; private set; }
        public int CurrentPage { get; set; }

        public string ArticleUrl { 
            get { return this.Article?.ArticleContent; }
        }

        public string MusicUrl
        {
            get { return this.Article?.MusicUrl; }
        }

        public int ArticleIndex
        {
            get { return this.articleIndex; }
            private set
            {
                // PropertyChanged fires only when the index actually changes.
                if (this.articleIndex != value)
                {
                    this.articleIndex = value;
                    if (PropertyChanged != null)
                    { 
						PropertyChanged(this, new PropertyChangedEventArgs("ArticleIndex"));
                    }
                }
            }
        }
        public bool HasNextArticle
        {
            // With 5 articles, this is true for indexes 0 to 3 and false at 4.
            get { return this.ArticleIndex != this.ArticlesForIssue.Count - 1; }
        }

        public bool HasPreviousArticle
        {
            get { return this.ArticleIndex != 0; }
        }

        #endregion

        #region Public Methods

        public Article NextArticle()
        {
            // SetCurrentArticle ignores out-of-range targets, so stepping past either end returns
            // the current article unchanged.
            return this.SetCurrentArticle(this.ArticleIndex + 1);
        }

        public Article PrevArticle()
        {
            return this.SetCurrentArticle(this.ArticleIndex - 1);
        }

        #endregion

        public ArticleViewPageModel(IServiceFactory factory)
        {
            this.Factory = factory;
            this.ViewSettings = TextViewViewSettings.Default;
        }

        public ArticleViewPageModel(IServiceFactory factory, Issue issue, int articleIndex = 0)
            : this(factory)
        {
            this.Issue = issue;
            // Only the index is set here. Article stays null until GetArticlesForIssue or
            // SetCurrentArticle runs.
            this.ArticleIndex = articleIndex;
        }

        public Article SetCurrentArticle(int index)
        {
            // For example, with 3 articles an index of 3 or -1 changes nothing and returns the
            // current Article.
            if (index >= 0 && index < this.ArticlesForIssue.Count)
            {
                this.ArticleIndex = index;
                this.Article = ArticlesForIssue[index];
                // When ArticlePages holds pages, CurrentPage becomes its first entry; an empty
                // list leaves CurrentPage as it was.
                if (Article.ArticlePages != null && Article.ArticlePages.Count > 0)
                    this.CurrentPage = Article.ArticlePages[0];
            }

            return this.Article;
        }

        public async Task<List<Article>> GetArticlesForIssue(Issue issue)
        {
            this.ArticlesForIssue = await this.Factory.Articles.GetArticlesForIssue(issue.Id, true);
            // Drops articles with null content and sorts by Order. Article becomes the first
            // entry, or null if none are left, while ArticleIndex stays as it was.
            this.ArticlesForIssue = this.ArticlesForIssue.FindAll(p => p.ArticleContent != null).OrderBy(p => p.Order).ToList();
            this.Article = this.ArticlesForIssue.FirstOrDefault();

            return this.ArticlesForIssue;
        }

        public ArticleViewPageModel Clone()
        {
            // Shallow copy: the new model shares the same Issue, Article, list and settings
            // objects, and CurrentPage is not copied. The private setters can be used here because
            // the initializer runs inside the class.
            return new ArticleViewPageModel(this.Factory)
            {
                Issue = this.Issue,
                Article = this.Article,
                ArticleIndex = this.ArticleIndex,
                ArticlesForIssue = this.ArticlesForIssue,
                ViewSettings = this.ViewSettings
            };
        }

        public string GetArticleContent(string stringContent)
        {
            return this.Factory.Articles.GetArticleContent(stringContent);
        }

        public string GetMusicUrlForArticle(int index)
        {
			// Takes the first track whose Format is "mp3", or null when there is none. The index
			// must be within ArticlesForIssue.
			string url = this.ArticlesForIssue[index].AudioTracks.FirstOrDefault(p => p.Format == "mp3")?.Url;
			if (!string.IsNullOrWhiteSpace(url))
			{
				// Only spaces are encoded, so "my song.mp3" becomes "my%20song.mp3".
				url = url.Replace(" ", "%20");
			}

			return url;
        }
    }
}
