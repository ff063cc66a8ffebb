/*
 * Reads articles as a repository and exposes the edit-enabled article store through Local, whose
 * type in turn extends this interface.
 */
using Torritix.MineLia.Mobile.Domain.Shared;
using Torritix.MineLia.Mobile.Services;
using System.Collections.Generic;
using System.Threading.Tasks;
using ValvoLin.Utilities.Services;

namespace Obmerio.MineLia.Mobile.Services.Shared
{
    public interface IArticleService : IRepositoryService<Article>
    {
        IArticleServiceEditEnabled Local { get; }

        /// <summary>
        /// Returns a Task; includeContents defaults to false.
        /// </summary>
        Task<List<Article>> GetArticlesForIssue(int issue,bool includeContents = false);

        string GetArticleContent(string stringContent);

        void RemoveAllArticles();
    }
}
