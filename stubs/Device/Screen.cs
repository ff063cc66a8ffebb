// Device host (stand-in for the phone's display): prints what the screen shows as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Device
{
    public static class Screen
    {
        // The activity stack, action bar, the view tree, open dialogs, popup windows and the media controller, intents sent to
        // other apps and toasts (both then cleared). Call on the UI thread.
        public static void Print(Phone phone, TextWriter w)
        {
            var activity = Host.CurrentActivity;
            w.WriteLine("== activity: " + (activity == null ? "(none)" : activity.GetType().Name)
                + (Host.Activities.Count > 1 ? "   stack: " + string.Join(" > ", Host.Activities.Select(a => a.GetType().Name)) : ""));
            if (Host.InBackground) w.WriteLine("-- home screen: the app is in the background");
            else if (activity != null)
            {
                foreach (var bar in ActionBars(activity))
                {
                    if (!bar.IsShowing) continue;
                    if (bar.Title != null || activity.Title != null) w.WriteLine("actionbar: \"" + (bar.Title ?? activity.Title) + "\"");
                    if (bar.CustomView != null) { w.WriteLine("actionbar view:"); Tree(phone, bar.CustomView, w, 1, null); }
                }
                var root = activity.Window.ContentView;
                if (root != null) Tree(phone, root, w, 0, null);
            }
            foreach (var d in Host.Dialogs.ToList())
            {
                w.Write("-- dialog: " + d.GetType().Name);
                if (!string.IsNullOrEmpty(d.Title)) w.Write(" \"" + d.Title + "\"");
                if (d is AlertDialog ad)
                {
                    if (!string.IsNullOrEmpty(ad.Message)) w.Write(" \"" + ad.Message + "\"");
                    foreach (var b in ad.Buttons.OrderByDescending(b => b.Key)) w.Write("  [" + ButtonName(b.Key) + ": " + b.Value.Text + "]");
                }
                w.WriteLine();
                if (d.Window.ContentView != null) Tree(phone, d.Window.ContentView, w, 1, null);
            }
            foreach (var p in Enumerable.Reverse(Program.Popups().ToList()))
            {
                w.WriteLine("-- popup:");
                Tree(phone, p, w, 1, null);
            }
            if (Program.Controller() is MediaController mc)
                w.WriteLine("-- media controller: " + mc.GetType().Name + "  [pause: " + (mc.Player?.IsPlaying == true ? "playing" : "paused") + "]");
            List<Android.Content.Intent> sent;
            lock (Host.SentOut) { sent = Host.SentOut.ToList(); Host.SentOut.Clear(); }
            foreach (var i in sent) w.WriteLine("-- intent: " + Describe(i.ChooserTarget ?? i));
            foreach (var n in ((NotificationManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.NotificationService)).Posted)
                w.WriteLine("-- notification " + n.Key + ": \"" + (n.Value.ContentTitle ?? n.Value.TickerText) + "\" \"" + n.Value.ContentText + "\"");
            List<string> toasts;
            lock (Host.Toasts) { toasts = Host.Toasts.ToList(); Host.Toasts.Clear(); }
            foreach (var t in toasts) w.WriteLine("-- toast: \"" + t + "\"");
        }

        public static IEnumerable<Android.App.ActionBar> ActionBars(Activity a)
        {
            if (a is Android.Support.V7.App.AppCompatActivity c) yield return c.SupportActionBar;
            yield return a.ActionBar;
        }

        // An intent for another app: action, type, data and extras (the user picks the first app a chooser offers).
        static string Describe(Android.Content.Intent i)
        {
            var line = new System.Text.StringBuilder(i.Action ?? "(no action)");
            if (i.Type != null) line.Append(" " + i.Type);
            if (i.Data != null) line.Append(" " + i.Data);
            var extras = i.Extras;
            if (extras != null)
                foreach (var k in extras.KeySet())
                {
                    var many = extras.GetStringArray(k);
                    line.Append(" " + k + "=" + (many != null ? "[" + string.Join(",", many) + "]" : "\"" + extras.GetString(k) + "\""));
                }
            return line.ToString();
        }

        public static string ButtonName(int which) =>
            which == Android.Content.DialogButtonType.Positive ? "positive" : which == Android.Content.DialogButtonType.Negative ? "negative"
            : which == Android.Content.DialogButtonType.Neutral ? "neutral" : which.ToString();

        static void Tree(Phone phone, View v, TextWriter w, int depth, int? item)
        {
            var line = new System.Text.StringBuilder(new string(' ', depth * 2));
            if (item != null) line.Append("[" + item + "] ");
            var id = v.Id != -1 ? phone.Resources.IdName(v.Id) : null;
            if (id != null) line.Append(id + " ");
            line.Append(v.GetType().Name);
            if (v is TextView t)
            {
                if (t.Text.Length > 0) line.Append(" \"" + Short(t.Text) + "\"");
                else if (!string.IsNullOrEmpty(t.Hint)) line.Append(" hint=\"" + Short(t.Hint) + "\"");
                if (t is EditText e && !string.IsNullOrEmpty(e.Error)) line.Append(" error=\"" + e.Error + "\"");
            }
            if (v is Android.Webkit.WebView web) line.Append(" url=" + (web.Url ?? "-") + (web.Data != null ? " html=\"" + Short(web.Data) + "\"" : "")
                + (web.RequestHeaders != null ? " headers: " + string.Join(" ", web.RequestHeaders.Select(h => h.Key + "=" + h.Value)) : ""));
            if (v is ImageView iv && iv.Drawable is Android.Graphics.Drawables.BitmapDrawable) line.Append(" image");
            // A view placed by its position (a page overlay): where it lies in its parent, in pixels.
            if (v.TranslationX != 0 || v.TranslationY != 0)
                line.Append(" at " + (int)v.GetX() + "," + (int)v.GetY() + " size " + (v.Width > 0 ? v.Width : v.LayoutParameters?.Width ?? 0)
                    + "x" + (v.Height > 0 ? v.Height : v.LayoutParameters?.Height ?? 0));
            if (v.Visibility == ViewStates.Gone) line.Append(" gone");
            else if (v.Visibility == ViewStates.Invisible) line.Append(" invisible");
            if (!v.Enabled) line.Append(" disabled");
            if (v is ICheckable c) line.Append(c.Checked ? " checked" : " unchecked");
            if (v is ProgressBar p && !(v is AbsSeekBar) && p.Progress > 0) line.Append(" progress=" + p.Progress + "/" + p.Max);
            if (v is SeekBar s) line.Append(" value=" + s.Progress + "/" + s.Max);
            if (v is pdftron.PDF.PDFViewCtrl pdf && pdf.Doc != null) line.Append(" page=" + pdf.CurrentPage + "/" + pdf.GetPageCount());
            if (v is VideoView video && video.VideoPath != null) line.Append(" video=" + video.VideoPath + (video.IsPlaying ? " playing" : ""));
            if (v is RatingBar r) line.Append(" rating=" + r.Rating);
            bool numbered = v is AdapterView || v is Android.Support.V4.View.ViewPager;
            if (v is AdapterView av) line.Append(" (" + av.Count + " items)");
            if (v is Android.Support.V4.View.ViewPager vp) line.Append(" (page " + vp.CurrentItem + " of " + (vp.Adapter?.Count ?? 0) + ")");
            w.WriteLine(line);
            // What the scripts the app ran in a web page set on its elements' style (theme colours, font size).
            if (v is Android.Webkit.WebView page)
                foreach (var js in page.EvaluatedScripts.ToList())
                {
                    var set = System.Text.RegularExpressions.Regex.Matches(js, @"style(?:\.([\w-]+)|\['([\w-]+)'\])\s*=\s*([^;\r\n]+)")
                        .Select(m => (m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value) + "=" + m.Groups[3].Value.Trim()).ToList();
                    if (set.Count > 0) w.WriteLine(new string(' ', depth * 2 + 2) + "js: " + string.Join(" ", set));
                }
            if (v.Visibility == ViewStates.Gone || !(v is ViewGroup g)) return;
            int i = 0;
            foreach (var child in g.Children.ToList())
                Tree(phone, child, w, depth + 1, numbered ? i++ : (int?)null);
            // An adapter view that holds no rows (yet): its adapter is asked for the row views, as a layout pass would.
            if (g.ChildCount == 0 && v is AdapterView list && list.RawAdapter != null)
                for (int n = 0; n < list.RawAdapter.Count; n++)
                {
                    var row = list.RawAdapter.GetView(n, null, list);
                    if (row != null) Tree(phone, row, w, depth + 1, n);
                }
        }

        static string Short(string s)
        {
            s = s.Replace("\r", "").Replace("\n", "\\n");
            return s.Length > 120 ? s.Substring(0, 117) + "..." : s;
        }
    }
}
