/*
 * Adds item save and delete, plus deletion of a table of contents by issue id.
 */
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.Services
{
    public interface ITableOfContentsServiceEditEnabled :ITableOfContentsService, IEditEnabled<TableOfContentsItem>
    {
        void DeleteTocByIssueId(int issueId);
    }
}
