/*
 * Fields a synced model needs: typed id, deletion flag, added and modified dates.
 */
using System;

namespace Torritix.MineLia.Mobile.Domain
{
	public interface ISyncableModel<T>
	{
		T Id { get; set; }

		bool IsDeleted { get; set; }

		DateTime DateAdded { get; set; }

		DateTime DateModified { get; set; }
	}
}
