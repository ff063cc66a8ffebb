/*
 * Keeps bookmarks in a local SQLite table and limits most queries to the current user.
 * AppendUserQuery adds that user filter to a query that already has a where clause. Values are
 * built into SQL strings after Escape doubles their single quotes. Save inserts or updates a row
 * depending on whether the current user already has a row with that Id. ById throws
 * IdentifierDoesNotExistsException on a miss, and the caching service relies on that exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.Services;
using ValvoLin.Utilities.SQLite;

namespace Torritix.MineLia.Mobile.Services
{
    public class BookmarksServiceLocal : ServiceBase, IBookmarksService
    {
        private IServiceFactory factory;
        private SQLiteFluent db;
        public string AuthorisationToken
        {
            get { return factory.Users.AuthorisationToken; }
        }

        public BookmarksServiceLocal(IServiceFactory factory, string dbPath)
        {
            this.factory = factory;
            db = new SQLiteFluent(dbPath);
            // The Bookmark table is created when the service is built, so queries can run straight
            // away.
            db.CreateTable<Bookmark>();
        }

        public List<Bookmark> SearchBookmarks(SearchCriteria criteria)
        {
            // The search becomes a substring match, e.g. it's gives like '%it''s%', followed by
            // the user clause.
            string sql = "select * from Bookmark where BookmarkName like " + "'%" + Escape(criteria.SearchString) + "%'";
            // AppendUserQuery starts with " and", so the query passed to it must already contain a
            // where clause.
            sql = AppendUserQuery(sql);
            return db.Query<Bookmark>(sql);
        }

        public List<Bookmark> GetBookmarksByIssueAndPage(int issueId, int pageNumber)
        {
            string sql = string.Format("select * from Bookmark where IssueId={0} AND PageNumber={1}", issueId, pageNumber);
            sql = AppendUserQuery(sql);
            return db.Query<Bookmark>(sql);
        }

        public Bookmark ById(object id)
        {
            string sql = string.Format("select * from Bookmark where Id='{0}'", Escape(id));
            sql = AppendUserQuery(sql);
            try
            {
                return db.QueryFirst<Bookmark>(sql);
            }
            catch (InvalidOperationException ex)
            {
                // A query that finds nothing surfaces as InvalidOperationException and is rethrown
                // as IdentifierDoesNotExistsException, with the original kept as the inner
                // exception.
                throw new IdentifierDoesNotExistsException("Bookmark with #" + id + " does not exists", ex);
            }
        }

        private bool Exists(Bookmark bookmark)
        {
            return
                db.Count<Bookmark>(AppendUserQuery("where Id='{0}'").FormatWith(Escape(bookmark.Id))) > 0;
        }
        public List<Bookmark> GetUsersBookmarks()
        {
            var user = factory.Users.GetUser();
            // Returns the current user's bookmarks, newest Date first.
            return db.Query<Bookmark>("select * from Bookmark where UserId=='{0}' order by Date desc", Escape(user.Id));
        }

        public void DeleteMany(IEnumerable<string> selectedIds)
        {
            string sql = "delete from Bookmark where Id in ({0})";
            // Ids are quoted and joined, e.g. a and b give in ('a','b'); this delete has no user
            // clause.
            db.NoQuery(sql, string.Join(",", selectedIds.Select(p => "'" + Escape(p) + "'").ToArray()));
        }

        public Bookmark Save(Bookmark bookmark)
        {
            // Exists runs before UserId is set, so it matches only rows already owned by the
            // current user.
            var exists = Exists(bookmark);
            bookmark.UserId = factory.Users.GetUser().Id;
            if (exists)
                db.Update(bookmark);
            else
            {
                if (bookmark.Id == null)
                    bookmark.Id = Guid.NewGuid().ToString();
                db.Insert(bookmark);
            }
            return bookmark;
        }

        public void DeleteById(object id)
        {
            // Looks the row up first, so a missing id throws IdentifierDoesNotExistsException and
            // nothing is deleted.
            var bm = ById(id);
            Delete(bm);
        }

        public void Delete(Bookmark bookmark)
        {
            db.Delete(bookmark);
        }

        private string AppendUserQuery(string q)
        {
            var user = factory.Users.GetUser();
            return q + " and UserId='" + Escape(user.Id) + "'";
        }

        private static string Escape(object value)
        {
            // Null stays null, and concatenating null adds nothing to the SQL string.
            return value == null ? null : value.ToString().Replace("'", "''");
        }
    }
}
