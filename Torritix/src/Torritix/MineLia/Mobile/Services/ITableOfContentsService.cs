/*
 * Fetches table-of-contents items for one issue id or for an array of ids, with an optional
 * timestamp that defaults to -1.
 */
using System.Collections.Generic;
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.Services;

namespace Torritix.MineLia.Mobile.Services
{
    public interface ITableOfContentsService : IService
    {
        List<TableOfContentsItem> GetTocForIssue(int issueId,long timeStamp = -1);

        List<TableOfContentsItem> GetTocForIssue(int[] issueId, long timeStamp = -1);
    }
}
