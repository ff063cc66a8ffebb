/*
 * Edit-enabled issue store that joins IEditEnabled<Issue> with the issue read contract, adding
 * update timing and per-publication deletion.
 */
using System;
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.Services
{
    public interface IIssuesServiceEditEnabled : IEditEnabled<Issue>,IIssuesService
    {
        DateTime LastUpdateTime { get; }

        long UpdateInterval { get; }

        void DeleteIssuesForPublication(int publicationId);
    }
}
