/*
 * Stores articles and their items in a SQLite database at the given path, and serves them back as
 * the local side of the article cache. The constructor creates the Article and ArticleItem tables,
 * so queries can run before anything is saved. Reads return the articles for an issue and, on
 * request, attach their items grouped by article id. Save writes the article row and then replaces
 * all of its item rows, and InsertOrReplace runs Delete and then Save for each article in a list.
 * Local returns this same instance.
 */
using System;
using System.Collections.Generic;

using Torritix.MineLia.Mobile.Domain.Shared;
using System.Threading.Tasks;
using System.Linq;
using ValvoLin.Utilities.SQLite;
using Torritix.MineLia.Mobile.Services.Mocks.Shared;
using Torritix.MineLia.Mobile.Services;
using ValvoLin.Utilities.Services;
using Torritix.MineLia.Mobile.Domain;

namespace Obmerio.MineLia.Mobile.Services.Shared
{
	public class ArticleServiceLocal : ServiceBase, IArticleService , IArticleServiceEditEnabled 
	{
		private DateTime lastUpdateTime = DateTime.MinValue;

		private long updateInterval;

		private SQLiteFluent db;

		private IServiceFactory factory;

		public ArticleServiceLocal (IServiceFactory factory, string dbPath)
		{
			this.db = new SQLiteFluent (dbPath);
			this.updateInterval = -1;
			this.factory = factory;
			//Ensure that we have the article tables
			new SQLiteFluent (dbPath).OpenConnection (conn => {
				conn.CreateTable<Article> ();
				conn.CreateTable<ArticleItem> ();
			
			});
		}

		public IArticleServiceEditEnabled Local {
			get {return this;}
		}

		public Task<List <Article>> GetArticlesForIssue (int issue, bool includeContents = false)
		{
			// Articles come back ordered by Id.
			var strQuery = string.Format ("select * from Article as a where a.IssueId={0} order by Id", issue);

			var result = db.Query <Article> (strQuery);
			if (includeContents) {
				// Items for the issue are grouped by ArticleId and each group becomes that
				// article's ArticleItems; for items with ArticleId 5, 5 and 3, article 5 gets two
				// items and article 3 gets one.
				foreach (var gr in db.Query<ArticleItem> (
								"select * from ArticleItem where IssueId = {0} order by ArticleId desc".FormatWith(issue))
					.GroupBy(p => p.ArticleId)) {
					result.FirstOrDefault (p => p.Id == gr.Key).ArticleItems = gr.ToList ();
				}
			}

			// All the work is done before returning, so the task is already completed.
			return Task.FromResult (result);
		}

		#region Private

		/// <summary>
		/// Maps the item's Type string to a subclass: photo gives ImageItem, gallery gives
		/// GalleryItem, and anything else, null included, gives HtmlItem.
		/// </summary>
		private ArticleItem CastByType (ArticleItem i)
		{
			switch (i.Type) {
			case "photo":
				return new ImageItem (i);
			case "gallery" :
				return new GalleryItem (i);
			default:
				return new HtmlItem (i);
			}
		}

		#endregion

		#region IArticleService


		public Article ById(object id)
		{
			throw new System.NotImplementedException ();
		}

		#endregion

		#region IArticleServiceEditEnabled

		public void DeleteIssuesForPublication(int publicationId)
		{
			throw new NotImplementedException ();
		}

		public Article Save(Article item)
		{
			// Exists picks between update and insert, so saving an article twice keeps a single
			// row.
			if (Exists (item.Id)) {
				this.db.Update (item);
			} else {
				this.db.Insert (item);

			}
			// Old items are removed first, so re-saving an article replaces its items instead of
			// duplicating them.
			this.db.OpenConnection (conn => conn.Execute ("delete from ArticleItem where ArticleId = ?", item.Id));
			// Each item is stamped with the parent id, so it links to the article even if it
			// arrived without one.
			item.ArticleItems.ForEach(p =>p.ArticleId = item.Id);
			this.db.InsertAll (item.ArticleItems);

			return item;
		}

		public bool Exists(string articleId)
		{
			var articles = this.db.Query <Article> ("select * from Article where Id='{0}'", articleId);

			return articles.Count > 0;
		}

		public void Delete (Article item)
		{
			// Only the Article row is deleted; its items stay until the next Save of that article.
			if (Exists (item.Id)) { this.db.Delete (item); }
		}

		public void DeleteById(object id)
		{
			throw new System.NotImplementedException ();
		}
		#endregion

		public DateTime LastUpdateTime {
			get {return this.lastUpdateTime;}
		}

		public long UpdateInterval {
			get {return this.updateInterval;}
			protected set{ this.updateInterval = value; }
		}

		#region IArticleService implementation


		public void InsertOrReplace(List <Article> articles)
		{
			// For an article already stored, Delete removes its row, and then Save finds no row,
			// inserts it afresh and replaces its items.
			foreach (var article in articles) {
				Delete (article);
				Save (article);
			}
		}

		public string GetArticleContent(string stringContent)
		{
			throw new System.NotImplementedException ();
		}

		public void DeleteAll()
		{
			// Items are cleared before articles; both statements go through Query and their
			// results are discarded.
			var queryString = string.Format ("delete from ArticleItem");

			var result = db.Query <ArticleItem> (queryString);

			queryString = string.Format ("delete from Article");

			var articles = db.Query <Article> (queryString);
		}

		#endregion

		#region IArticleService implementation


		public void RemoveAllArticles ()
		{
			DeleteAll ();
		}

		#endregion
	}
}
