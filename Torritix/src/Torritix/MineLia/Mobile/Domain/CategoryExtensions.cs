/*
 * Reorders categories so those whose Id is in the user's PreferedCategories come first or last.
 * OrderBy on a bool is stable, so each half keeps its original relative order.
 */
using System;
using System.Collections.Generic;
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.Domain
{
    public static class CategoryExtensions
    {
        public static List<Category> SortByUserPreference(this List<Category> categories, User user)
        {
            if (user.PreferedCategories != null)
            {
                // Descending puts true keys first, so preferred categories lead. A null preference
                // list returns the input list itself.
                return System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderByDescending(categories, p => user.PreferedCategories.Contains(p.Id)));
            }
            return categories;
        }
        public static List<Category> SortByUserPreferenceAscending(this List<Category> categories, User user)
        {
            if (user.PreferedCategories != null)
            {
                // Ascending puts false before true, so preferred categories end up last.
                return System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(categories, p => user.PreferedCategories.Contains(p.Id)));
            }
            return categories;
        }
    }
}
