/*
 * In-memory record of a purchase linking user, publication, publisher and platform, with creation
 * and cancellation details.
 */
using System;

namespace Torritix.MineLia.Mobile.Domain
{
    public class PurchaseInfo
    {
        public User User { get; set; }
        public Publication Publication { get; set; }
        public Publisher Publisher { get; set; }
        public PlatformType Platform { get; set; }
        public DateTime DateCreated { get; set; }
        public Boolean Cancelled { get; set; }
        public DateTime DateCancelled { get; set; }
        /// <summary>
        /// DateCreated takes local time at construction; DateCancelled at MinValue with Cancelled
        /// false marks a purchase that has not been cancelled.
        /// </summary>
        public PurchaseInfo() : base()
        {
            this.DateCancelled = DateTime.MinValue;
            this.Cancelled = false;
            this.DateCreated = DateTime.Now;
        }
    }
}
