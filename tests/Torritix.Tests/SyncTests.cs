/*
 * Checks IsModified, called on the server's list with the cached list as its argument. Items are
 * matched by id and by modification time to the second. A change in count or in the set of ids
 * counts as modified, while a different order does not.
 */
using System;
using System.Collections.Generic;
using Torritix.MineLia.Mobile.Domain;
using Xunit;

namespace Torritix.Tests
{
    // IsModified decides whether the cached list is replaced by the server's (refreshing issues, re-downloading changed content).
    public class SyncTests
    {
        /// <summary>
        /// Sets only the id and the modification time, the two values the tests vary.
        /// </summary>
        static UserItemRating Rating(string id, DateTime modified) => new UserItemRating { Id = id, DateModified = modified };

        [Fact]
        public void IsModifiedIgnoresMillisecondsButSeesChangedSecondsAndCounts()
        {
            var t = new DateTime(2026, 1, 2, 3, 4, 5, 100);
            var local = new List<UserItemRating> { Rating("a", t) };
            // 100 ms plus 500 ms stays within the same second, so the list is not modified.
            Assert.False(new List<UserItemRating> { Rating("a", t.AddMilliseconds(500)) }.IsModified<UserItemRating, string>(local));
            Assert.True(new List<UserItemRating> { Rating("a", t.AddSeconds(1)) }.IsModified<UserItemRating, string>(local));
            // An empty server list against one cached item differs in count.
            Assert.True(new List<UserItemRating>().IsModified<UserItemRating, string>(local));
        }

        [Fact]
        public void IsModifiedSeesAnItemReplacedByAnotherOfTheSameCount()
        {
            var t = new DateTime(2026, 1, 2, 3, 4, 5);
            var local = new List<UserItemRating> { Rating("a", t), Rating("b", t) };
            // The count is the same, but c replaces b.
            Assert.True(new List<UserItemRating> { Rating("a", t), Rating("c", t) }.IsModified<UserItemRating, string>(local));
            // The same ids and times in another order are not modified.
            Assert.False(new List<UserItemRating> { Rating("b", t), Rating("a", t) }.IsModified<UserItemRating, string>(local));
        }
    }
}
