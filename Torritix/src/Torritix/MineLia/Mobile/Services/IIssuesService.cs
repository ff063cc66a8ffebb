/*
 * Read contract for issues as a repository, exposing the edit-enabled local store through Local.
 * Issues are fetched per publication in sync and async forms, counted, looked up by id sets or by
 * pages, and added to or removed from a my-library list. Video and link annotations are returned
 * per issue.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Domain.Annotations;
using ValvoLin.Utilities.Services;

namespace Torritix.MineLia.Mobile.Services
{
    public interface IIssuesService :IRepositoryService<Issue>
    {
        IIssuesServiceEditEnabled Local { get; }


        /// <summary>
        /// The async form below takes no limit or offset.
        /// </summary>
        List<Issue> GetIssuesForPublication(int publicationId, bool forceUpdate = false, int limit=-1,int offset=0);

        int GetIssueCountForPublication(int publicationId);

        Task<List<Issue>> GetIssuesForPublicationAsync(int publicationId, bool forceUpdate = false);

        Task<int> GetIssueCountForPublicationAsync(int publication);

        void Delete(Issue issue);

        List<VideoAnnotation> GetVideos(Issue issue);

        List<LinkAnnotation> GetLinks(Issue issue);

        List<Issue> GetMyLibraryIssues(bool includeDeleted = false);

        void AddToMyLibrary(int id);

        void RemoveFromMyLibrary(int id);

        int MyLibraryIssuesCount(bool includeDeleted = false);

        List<Issue> WithIds(IEnumerable<int> issueIds);

        /// <summary>
        /// A null lastCheckDate is the default.
        /// </summary>
        List<Issue> GetIssues(int limit, int offset, DateTime? lastCheckDate = null);

        Issue GetLastIssueForPublication(int id);
    }
}
