/*
 * Turns a bookmark list into titled sections for display, and narrows a list by search text.
 * GetGroupQuery picks one of three groupings and sorts each section newest first. ApplyFilter
 * splits the text on whitespace and keeps bookmarks whose chosen fields contain every word,
 * ignoring case, through ContainsAll.
 */
using System;
using System.Collections.Generic;
using Torritix.MineLia.Mobile.Domain;

using System.Linq;

namespace Torritix.MineLia.Mobile.Domain
{
    public static class BookmarkLocalExtensions
    {
        public static List<BookmarkSection> GetGroupQuery(this List<BookmarkLocal> bookmarkList, GroupType groupType, Issue issue)
        {
            switch (groupType)
            {
                // Yields exactly one section with an empty title. A non-null issue keeps only
                // bookmarks whose IssueId matches its Id.
                case GroupType.Flat:
                    var groupedList = new List<BookmarkLocal>();
                    if (issue != null)
                        groupedList = bookmarkList
                            .Where(item => item.IssueId == issue.Id)
                            .OrderByDescending(item => item.Date)
                            .ToList();
                    else
                        groupedList = bookmarkList
                            .OrderByDescending(item => item.Date)
                            .ToList();

                    return new List<BookmarkSection>
                    {
                        new BookmarkSection
                        {
                            Title = string.Empty,
                            Bookmarks = groupedList
                        }
                    };
                // Bookmarks whose issue has no Publication are dropped. Sections follow the order
                // in which each publication first appears in the input, not alphabetical title
                // order.
                case GroupType.Title:
                    return bookmarkList.Where(item => item.Issue.Publication != null)
                        .GroupBy(key => key.Issue.Publication,
                            (key, group) => new
                            {
                                Title = key.Title,
                                Bookmarks = group.OrderByDescending(item => item.Date).ToList()
                            })
                        .Select(item => new BookmarkSection
                        {
                            Title = item.Title,
                            Bookmarks = item.Bookmarks
                        })
                        .ToList();

                // The key drops the time of day, so bookmarks at 09:15 and 18:40 on one day share
                // a section, with 18:40 listed first. Days run newest first, and titles use the
                // current culture's short date format.
                case GroupType.Date:
                    return bookmarkList
                        .GroupBy(key => key.Date.Date,
                            (key, g) => new
                            {
                                Title = key,
                                Bookmarks = g.OrderByDescending(item => item.Date)
                                    .ToList()
                            })
                        .OrderByDescending(item => item.Title)
                        .Select(item => new BookmarkSection
                        {
                            Title = item.Title.ToShortDateString(),
                            Bookmarks =
                            item.Bookmarks
                        })
                        .ToList();

                // Any other GroupType gives null, not an empty list.
                default:
                    return null;
            }

        }
        public static List<BookmarkLocal> ApplyFilter(this List<BookmarkLocal> bookmarks, string filterText, SearchBarScopeType scopeType)
        {
            // Null, empty or whitespace-only text returns the input list itself, not a copy.
            if (string.IsNullOrWhiteSpace(filterText))
            {
                return bookmarks;
            }
            // Repeated spaces leave empty words here; an empty word is contained in every string,
            // so it excludes nothing.
            var splitWords = filterText.Split();

            var filteredBookmarks = new List<BookmarkLocal>();

            switch (scopeType)
            {
                case SearchBarScopeType.All:
                    // Each field must hold all the words by itself: for "red car", a name with
                    // "red" and a note with "car" do not match.
                    filteredBookmarks = bookmarks.Where(item => item.BookmarkName.ContainsAll(splitWords)
							|| (item.BookmarkNote != null && item.BookmarkNote.ContainsAll(splitWords))
                            || item.Issue.Title.ContainsAll(splitWords)
                            || (item.Issue.Publication != null && item.Issue.Publication.Title.ContainsAll(splitWords))).ToList();

                    break;

                case SearchBarScopeType.Notes:
                    filteredBookmarks = bookmarks
						.Where(item => item.BookmarkNote != null && item.BookmarkNote.ContainsAll(splitWords)).ToList();
                    break;

                case SearchBarScopeType.Titles:
                    // Only the publication title is searched here, not the issue title.
                    filteredBookmarks = bookmarks.Where(item => item.Issue.Publication != null && item.Issue.Publication.Title.ContainsAll(splitWords)).ToList();
                    break;
            }

            // A scope not handled above leaves this empty.
            return filteredBookmarks;
        }
    }
}
