/*
 * Edit-enabled article store that inherits both IEditEnabled<Article> and the article read
 * contract. It adds bulk insert-or-replace, deletions, and update timing values.
 */
using Torritix.MineLia.Mobile.Domain.Shared;
using Torritix.MineLia.Mobile.Services;
using System;
using System.Collections.Generic;

namespace Obmerio.MineLia.Mobile.Services.Shared
{
    public interface IArticleServiceEditEnabled:IEditEnabled<Article>,IArticleService
    {
        DateTime LastUpdateTime { get; }

        long UpdateInterval { get; }

        void DeleteIssuesForPublication(int publicationId);

        void InsertOrReplace(List<Article> articles);

        void DeleteAll();
    }
}
