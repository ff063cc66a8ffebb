// Stand-in for Android (Mono.Android): Android.Support.V4.Content (ContextCompat, LocalBroadcastManager).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Runtime;

namespace Android.Support.V4.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id).ToArgb();
        public static Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id);
        public static Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
    }

    // In-process broadcasts: receivers registered for an action get OnReceive on the UI thread.
    public sealed class LocalBroadcastManager : Java.Lang.Object
    {
        static readonly LocalBroadcastManager instance = new LocalBroadcastManager();
        readonly List<(BroadcastReceiver Receiver, IntentFilter Filter)> receivers = new List<(BroadcastReceiver, IntentFilter)>();

        public static LocalBroadcastManager GetInstance(Context context) => instance;

        public void RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { lock (receivers) receivers.Add((receiver, filter)); }
        public void UnregisterReceiver(BroadcastReceiver receiver) { lock (receivers) receivers.RemoveAll(r => r.Receiver == receiver); }

        public bool SendBroadcast(Intent intent)
        {
            List<BroadcastReceiver> targets;
            // Receivers are matched on the action alone here, while Android's
            // LocalBroadcastManager also matches the filter's data, type and categories.
            lock (receivers) targets = receivers.Where(r => r.Filter.HasAction(intent.Action)).Select(r => r.Receiver).ToList();
            var context = Android.App.Application.Context;
            foreach (var r in targets) Host.RunOnUi(() => r.OnReceive(context, intent));
            return targets.Count > 0;
        }
        public void SendBroadcastSync(Intent intent)
        {
            List<BroadcastReceiver> targets;
            lock (receivers) targets = receivers.Where(r => r.Filter.HasAction(intent.Action)).Select(r => r.Receiver).ToList();
            foreach (var r in targets) r.OnReceive(Android.App.Application.Context, intent);
        }
    }
}
