/*
 * Stores and queries issues in a local SQLite database through SQLiteFluent, together with each
 * user's library entries, purchases, video and link annotations and issue payment models. The
 * constructor creates the Issue, UserPurchase, VideoAnnotation and MyLibraryItem tables. Most
 * issue queries start from BaseQuery and run through GetIssuesWithQuery, which attaches payment
 * models and clears IsNewest. GetIssuesForPublication and ById then set IsNewest again themselves.
 * Library membership is a soft delete: rows in MyLibraryItem are flagged through IsDeleted rather
 * than removed, and AddToMyLibrary revives a flagged row. Save writes the issue row first and then
 * replaces its payment models and their settings.
 */
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Domain.Annotations;
using Torritix.MineLia.Mobile.Domain.Shared;
using ValvoLin.Utilities;
using ValvoLin.Utilities.Services;
using ValvoLin.Utilities.SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Torritix.MineLia.Mobile.Services
{
    public class IssuesServiceLocal : ServiceBase, IIssuesService, IIssuesServiceEditEnabled
    {
        /// <summary>
        /// Set to -1 by the constructor and exposed through UpdateInterval, whose setter only
        /// subclasses can use.
        /// </summary>
        private long updateInterval;
        SQLiteFluent db;
        IServiceFactory factory;

        /// <summary>
        /// Returns this same instance, so the edit operations and the queries share one database
        /// path.
        /// </summary>
        public IIssuesServiceEditEnabled Local
        {
            get { return this; }
        }

        /// <summary>
        /// Starts at DateTime.MinValue and can be read through LastUpdateTime.
        /// </summary>
        private DateTime lastUpdateTime = DateTime.MinValue;

        public IssuesServiceLocal(IServiceFactory factory, string dbPath)
        {
            db = new SQLiteFluent(dbPath);
            updateInterval = -1;
            this.factory = factory;

            // The tables are created through a separate SQLiteFluent on the same path before any
            // query runs.
            new SQLiteFluent(dbPath).OpenConnection(conn =>
            {
                conn.CreateTable<Issue>();
                conn.CreateTable<UserPurchase>();
                conn.CreateTable<VideoAnnotation>();
                conn.CreateTable<MyLibraryItem>();
            });
        }

        /// <summary>
        /// Returns the select-and-from part of an issue query, ending in a space so that a where
        /// clause can be appended directly. When a user is present, the user's id is appended to
        /// args for the single ? placeholder, so callers must add any later positional arguments
        /// after it. With no user there are no p or mli aliases, so appended clauses may only refer
        /// to i.
        /// </summary>
        private string BaseQuery(List<object> args)
        {
            var sql = string.Empty;
            var user = factory.Users.GetUser();
            if (user != null)
            {
                sql = @"select i.*, p.Title as PublicationTitle, mli.DateModified as LastDateDownloaded
					from Issue as i
					left join Publication as p on p.Id = i.PublicationId
					left join MyLibraryItem as mli on i.Id=mli.IssueId and UserId=? and mli.IsDeleted=0 ";
                args.Add(user.Id);
            }
            else
            {
                sql = @"select i.* from Issue i ";
            }
            return sql;
        }

        public List<Issue> GetIssuesForPublication(int publicationId, bool forceUpdate = false, int limit = -1,
            int offset = 0)
        {
            // A negative limit means no practical limit: -1 becomes 100000, while 1 stays 1.
            var take = limit < 0 ? 100000 : limit;
            var args = new List<object>();
            // For example, publicationId 5, limit 1 and offset 0 append "where i.PublicationId=5
            // order by i.[DatePublished] desc LIMIT 1 OFFSET 0".
            var sql = BaseQuery(args) + string.Format("where i.PublicationId={0} order by i.[DatePublished] desc LIMIT {1} OFFSET {2}", publicationId, take, offset);
            var res = GetIssuesWithQuery(sql, args.ToArray());
            // Rows come newest first, so the first row is flagged; with a nonzero offset, the flag
            // goes to the first row of that page instead.
            if (res.Count > 0)
                res[0].IsNewest = true;
            return res;
        }

        public Issue GetLastIssueForPublication(int id)
        {
            // Returns null when the publication has no issues.
            return GetIssuesForPublication(id, limit: 1, offset: 0).FirstOrDefault();
        }

        public List<Issue> WithIds(IEnumerable<int> issueIds)
        {
            var args = new List<object>();
            // The ids are joined straight into the SQL, so 3, 8 gives "in (3,8)". This query does
            // not go through GetIssuesWithQuery, so payment models are not attached.
            string sql = BaseQuery(args) + string.Format("where i.Id in ({0})", string.Join(",", issueIds));

            return db.OpenConnection(conn => conn.Query<Issue>(sql, args.ToArray()));
        }
        public List<Issue> GetIssues(int limit, int offset, DateTime? lastCheckDate = null)
        {
            var args = new List<object>();
            // The correlated subquery keeps, for each publication, the issues inside the
            // limit/offset window of that publication's newest-first order. For example, limit 2
            // and offset 0 keep the two newest issues of every publication.
            string sql = BaseQuery(args) +
                         "where i.Id in (select Id from Issue where PublicationId = i.PublicationId order by DatePublished desc LIMIT {0} OFFSET {1}) order by PublicationId asc, DatePublished desc";
            // Fills the {0} and {1} in the subquery with limit and offset.
            sql = string.Format(sql, limit, offset);
            return GetIssuesWithQuery(sql, args.ToArray());
        }
        public int MyLibraryIssuesCount(bool includeDeleted = false)
        {
            // A null user makes user.Id throw NullReferenceException.
            var user = factory.Users.GetUser();
            // With includeDeleted true the filter is empty, so soft-deleted library rows are
            // counted too.
            var filter = includeDeleted ? string.Empty : "and mli.IsDeleted=0";
            var sql = "select count(*) from Issue i join MyLibraryItem mli on mli.IssueId = i.Id " +
                      "where mli.UserId=? {0} order by [DatePublished], [Order], [Id]";
            sql = string.Format(sql, filter);
            return db.OpenConnection(conn => conn.ExecuteScalar<int>(sql, user.Id));
        }
        public List<Issue> GetMyLibraryIssues(bool includeDeleted = false)
        {
            try
            {
                var user = factory.Users.GetUser();
                var filter = includeDeleted ? string.Empty : "and mli.IsDeleted=0";
                // The inner join on MyLibraryItem restricts the result to issues in this user's
                // library, listed with the most recently modified library entry first.
                var sql = "select i.*, p.Title as PublicationTitle, mli.DateModified as LastDateDownloaded from Issue i " +
                          "left join Publication as p on p.Id = i.PublicationId join MyLibraryItem mli on mli.IssueId = i.Id " +
                          "where mli.UserId=? {0} order by LastDateDownloaded desc";
                sql = string.Format(sql, filter);
                return GetIssuesWithQuery(sql, user.Id);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs the query on one connection and fetches the payment models for the whole result
        /// through GetPaymentModels. Each issue then gets the models whose ItemId equals its Id,
        /// and IsNewest is reset to false so that callers decide it.
        /// </summary>
        private List<Issue> GetIssuesWithQuery(string query, params object[] args)
        {
            var result = db.OpenConnection(conn => conn.Query<Issue>(query, args));

            var paymentModels = result.GetPaymentModels(db);
            for (var j = 0; j < result.Count; j++)
            {
                result[j].PaymentModels = paymentModels.FindAll(
                    pm => pm.ItemId == result[j].Id);
                result[j].IsNewest = false;
            }

            return result;
        }

        public bool LibraryIssueExists(int issueId)
        {
            // Counts rows whether or not IsDeleted is set, so a soft-deleted entry still counts as
            // existing.
            var sql = "select count(*) from MyLibraryItem where IssueId=? and UserId=?";
            var userId = factory.Users.GetUser().Id;
            return db.OpenConnection(conn => conn.ExecuteScalar<int>(sql, issueId, userId)) > 0;
        }

        public void AddToMyLibrary(int issueId)
        {
            if (LibraryIssueExists(issueId))
            {
                // Revives the existing row: [0] takes the first row LibraryIssueExists just
                // counted, DateModified is refreshed, IsDeleted is cleared and DateAdded is kept.
                var sql = "select * from MyLibraryItem where IssueId=? and UserId=?";
                var userId = factory.Users.GetUser().Id;
                var item = db.OpenConnection(conn => conn.Query<MyLibraryItem>(sql, issueId, userId))[0];
                item.DateModified = DateTime.UtcNow;
                item.IsDeleted = false;
                db.Update(item);
            }
            else
            {
                // A new row gets the current UTC time for both DateAdded and DateModified.
                var item = new MyLibraryItem()
                {
                    DateAdded = DateTime.UtcNow,
                    DateModified = DateTime.UtcNow,
                    IsDeleted = false,
                    IssueId = issueId,
                    UserId = factory.Users.GetUser().Id
                };
                db.Insert(item);
            }
        }

        public void RemoveFromMyLibrary(int issueId)
        {
            // Soft delete: the row stays with IsDeleted=1, so a later AddToMyLibrary reuses it,
            // and the default library queries filter it out.
            var sql = "update MyLibraryItem set IsDeleted=1 where IssueId=? and UserId=?";
            var userId = factory.Users.GetUser().Id;
            db.OpenConnection(conn =>
            {
                conn.Execute(sql, issueId, userId);
            });
        }

        public int GetIssueCountForPublication(int publicationId)
        {
            var sql = "select count(*) from Issue where PublicationId={0}";
            // publicationId is passed for the {0} in the SQL.
            return db.Scalar<int>(sql, (publicationId));
        }

        public Issue ById(object issueId)
        {
            // The id is parsed from its string form, so a non-numeric value throws FormatException
            // and null throws NullReferenceException.
            var _issueId = int.Parse(issueId.ToString());

            if (Exists(_issueId))
            {
                return db.Transaction<Issue>(conn =>
                {
                    try
                    {
                        var args = new List<object>();
                        var sql = BaseQuery(args) + string.Format("where i.Id={0}", _issueId);

                        // GetIssuesWithQuery has just set IsNewest to false. The flag is then set
                        // to true only when this issue is the first in its publication's
                        // newest-first order.
                        var issue = GetIssuesWithQuery(sql, args.ToArray()).First();
                        var lastIssue = GetLastIssueForPublication(issue.PublicationId);
                        issue.IsNewest = lastIssue.Id == issue.Id;
                        return issue;
                    }
                    catch (IndexOutOfRangeException ioe) //No element returned case
                    {
                        if (ioe.Message.Equals("The source sequence is empty"))
                            throw new IdentifierDoesNotExistsException("Id does not exists", ioe);
                        else
                            throw new DataStoreException("Error", ioe);
                    }
                    catch (InvalidOperationException ioe) //No element returned case
                    {
                        if (ioe.Message.Equals("The source sequence is empty"))
                            throw new IdentifierDoesNotExistsException("Id does not exists", ioe);
                        else
                            throw new DataStoreException("Error", ioe);
                    }
                });
            }
            else
                throw new IdentifierDoesNotExistsException("Id does not exists", null);
        }

        #region IIssueServicesAsync implementation

        public Task<List<Issue>> GetIssuesForPublicationAsync(int publicationId, bool forceUpdate = false)
        {
            return Task.Factory.StartNew<List<Issue>>(() =>
                GetIssuesForPublication(publicationId, false));
        }

        public Task<int> GetIssueCountForPublicationAsync(int publicationId)
        {
            return Task.Factory.StartNew<int>(() => GetIssueCountForPublication(publicationId));
        }

        #endregion

        public List<VideoAnnotation> GetVideos(Issue issue)
        {
            return db.Query<VideoAnnotation>(string.Format("select * from VideoAnnotation where IssueId={0}", issue.Id)).ToList();
        }

        public List<LinkAnnotation> GetLinks(Issue issue)
        {
            return db.Query<LinkAnnotation>(string.Format("select * from LinkAnnotation where IssueId={0}", issue.Id)).ToList();
        }

        public VideoAnnotation GetVideoAnnotation(Issue issue, int index)
        {
            // An index outside the list throws ArgumentOutOfRangeException from the List indexer.
            return db.Query<VideoAnnotation>(string.Format("select * from VideoAnnotation where IssueId={0}", issue.Id)).ToList()[index];
        }

        #region IServiceEditEnabled<Issue> Members


        /// <summary>
        /// Updates the issue when its Id is already stored and inserts it otherwise. In both cases
        /// the payment models are rewritten and the same instance is returned.
        /// </summary>
        public Issue Save(Issue issue)
        {
            if (Exists(issue.Id))
            {
                db.Update(issue);
            }
            else
            {
                db.Insert(issue);
            }

            this.SaveIssuePaymentModels(issue);

            return issue;
        }

        /// <summary>
        /// Three steps on separate connections: first delete the issue's stored ItemPaymentModel
        /// rows, then insert each model stamped with the issue's Id and the Issue item type, then
        /// replace the settings. The settings step runs after the inserts, so PaymentModelId is
        /// copied from each model's Id as it stands after conn.Insert.
        /// </summary>
        private void SaveIssuePaymentModels(Issue issue)
        {
            this.db.OpenConnection(conn =>
            {
                conn.Execute(string.Format("delete from ItemPaymentModel where ItemId={0} and ItemType='Issue'",
                    issue.Id));
            });

            this.db.OpenConnection(conn =>
            {
                issue.PaymentModels.ForEach(p =>
                {
                    p.ItemId = issue.Id;
                    p.ItemType = Domain.ProductItemType.Issue.ToString();
                    conn.Insert(p);
                });
            });

            this.db.OpenConnection(conn =>
            {
                var settings = issue.PaymentModels.ConvertAll<PaymentModelSettings>(p =>
                {
                    if (p.Settings != null)
                        p.Settings.PaymentModelId = p.Id;
                    return p.Settings;
                });
                // Models without settings are dropped. For example, settings for model ids 4 and 9
                // give "in (?,?)" with the arguments "4" and "9", and InsertAll then writes all
                // the settings in one transaction.
                settings = settings.FindAll(p => p != null);
                var ids = settings.ConvertAll<object>(p => string.Empty + p.PaymentModelId);
                var placeholders = settings.ConvertAll<string>(p => "?");
                conn.Execute(string.Format("delete from PaymentModelSettings where PaymentModelId in ({0})",
                    string.Join(",", placeholders)), ids.ToArray());
                conn.InsertAll(settings, true);
            });
        }

        /// <summary>
        /// Removes only the Issue row and does nothing when the id is not stored.
        /// </summary>
        public void Delete(Issue issue)
        {
            if (Exists(issue.Id))
            {
                db.OpenConnection(conn =>
                {
                    conn.Delete<Issue>(issue);
                });
            }
        }

        public void DeleteById(object id)
        {
            // Going through ById makes a missing id throw IdentifierDoesNotExistsException instead
            // of doing nothing.
            var item = ById(id);
            db.OpenConnection(conn =>
            {
                conn.Delete<Issue>(item);
            });
        }

        public void DeleteIssuesForPublication(int publicationId)
        {
            db.OpenConnection(conn =>
            {
                // Removes every issue of the publication in one statement.
                conn.Execute(string.Format("delete from Issue where PublicationId={0}", publicationId));
            });
        }

        public bool Exists(int issueId)
        {
            return this.db.Count<Issue>("where Id={0}", issueId) > 0;
        }

        public bool PurchaseExists(int issueId, string userId)
        {
            // Returns true when at least one purchase row matches both the issue and the user.
            return db.OpenConnection(conn =>
                                     conn.Query<UserPurchase>("select * from UserPurchase where IssueId=? and UserId=?", issueId, userId).Count > 0);
        }
        #endregion


        public Task<List<Article>> GetArticlesForIssue(int issue)
        {
            throw new NotImplementedException();
        }


        public DateTime LastUpdateTime
        {
            get { return lastUpdateTime; }
        }

        /// <summary>
        /// Holds the -1 set by the constructor unless a subclass changes it.
        /// </summary>
        public long UpdateInterval
        {
            get { return updateInterval; }
            protected set { updateInterval = value; }
        }
    }
}
