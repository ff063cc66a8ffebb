/*
 * Stores table-of-contents items in a local SQLite database through SQLiteFluent, serving as the
 * editable side of the service contract. Reads return items sorted by page number. Writes replace
 * rows by Id, so saving acts as an upsert.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ValvoLin.Utilities.Services;
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.SQLite;

namespace Torritix.MineLia.Mobile.Services
{
    public class TableOfContentsServiceLocal : ServiceBase, ITableOfContentsService, ITableOfContentsServiceEditEnabled
    {
		private SQLiteFluent db;
		public TableOfContentsServiceLocal(IServiceFactory factory, string dbPath)
		{
			db = new SQLiteFluent(dbPath);
			db.CreateTable<Issue, TableOfContentsItem>();
		}
		public List<TableOfContentsItem> GetTocForIssue(int issueId, long timeStamp = -1)
        {
			// timeStamp is ignored here, so every stored item for the issue is returned; Query
			// fills the {0} placeholder with issueId.
			return db.Query<TableOfContentsItem>("select * from TableOfContentsItem where IssueId={0} order by [PageNumber]", issueId);            
		}

		public List<TableOfContentsItem> GetTocForIssue(int[] issueIds, long timeStamp = -1)
		{
            // The ids are joined into the IN list, so {3,7} becomes "in (3,7)"; an empty array
            // gives "in ()".
            return db.Query<TableOfContentsItem>("select * from TableOfContentsItem where IssueId in ({0}) order by [PageNumber]", String.Join(",", issueIds));
        }

		public void DeleteTocByIssueId(int issueId)
		{
            db.NoQuery("delete from TableOfContentsItem where IssueId={0}", issueId);
        }

		public TableOfContentsItem Save(TableOfContentsItem item)
		{
			// Deleting first and then inserting replaces any stored row with the same Id. An item
			// flagged IsDeleted is only removed and not inserted again.
			db.NoQuery("delete from TableOfContentsItem where Id='{0}'", item.Id);
			if (!item.IsDeleted)
			{
				db.Insert(item);
			}
            return item;
		}

		public void Delete(TableOfContentsItem item)
		{
			DeleteById(item.Id);

		}

		public void DeleteById(object id)
		{
			db.NoQuery("delete from TableOfContentsItem where Id={0}", id);
		}
    }
}
