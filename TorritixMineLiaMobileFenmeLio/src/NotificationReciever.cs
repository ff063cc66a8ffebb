/*
 * Broadcast receiver that forwards each received context and intent to the Receive event and does
 * nothing when no handler is attached.
 */
using System;
using Android.Content;
using Java.Util;
using Android.Runtime;

namespace Torritix.MineLia.Mobile.FenmeLio
{
	public class NotificationReciever : BroadcastReceiver
	{
		public event Action<Context, Intent> Receive;

		public override void OnReceive(Context context, Intent intent)
		{
			if (Receive != null)
				Receive(context, intent);
		}
	}
}
