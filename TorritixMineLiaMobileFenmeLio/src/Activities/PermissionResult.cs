/*
 * Names two permission kinds, storage and phone state, with explicit values 1 and 2.
 */
using Android;

namespace Torritix.MineLia.Mobile.FenmeLio.Activities
{
	public enum PermissionResult
	{
		Storage = 1,
		PhoneState = 2
	}

}
