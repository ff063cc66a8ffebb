/*
 * Generic base giving records an overridable Id of type T, a soft-delete flag and added and
 * modified timestamps.
 */
using System;

namespace Torritix.MineLia.Mobile.Domain
{
    public class SyncableModel<T>: ISyncableModel<T>
	{
		public virtual T Id { get; set; }

		public Boolean IsDeleted { get; set; }
		public DateTime DateAdded { get; set; }
		public DateTime DateModified { get; set; }
	}
}
