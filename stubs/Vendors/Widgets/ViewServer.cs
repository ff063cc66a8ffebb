// Stand-in for the ViewServer debug helper (Android.Debug.HV.ViewServer), which lets the Hierarchy Viewer tool
// inspect an app's windows. It accepts the calls: it keeps the list of windows added; no debug server runs.
using System.Collections.Generic;
using Android.App;
using Android.Content;

namespace Android.Debug.HV
{
    public class ViewServer
    {
        static ViewServer instance;
        readonly List<Activity> windows = new List<Activity>();

        ViewServer()
        {
        }

        /// <summary>The one view server of the app.</summary>
        public static ViewServer Get(Context context)
        {
            return instance ?? (instance = new ViewServer());
        }

        public void AddWindow(Activity activity)
        {
            lock (windows)
                if (!windows.Contains(activity)) windows.Add(activity);
        }
    }
}
