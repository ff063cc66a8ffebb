// Device host (stand-in for the phone): console that starts the app on the Android stand-in, reads commands one a line
// from stdin and prints the screen as text after each.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Device
{
    // A command the device cannot carry out (no such view, bad arguments): told to the user, not to the app.
    public sealed class CommandException : Exception
    {
        public CommandException(string message) : base(message) { }
    }

    // One device console: runs command lines against a phone and prints the screen after each (tests drive the app through it too).
    public sealed class Session
    {
        readonly Phone phone;
        readonly System.IO.TextWriter output;
        int crashes;
        public Session(Phone phone, System.IO.TextWriter output) { this.phone = phone; this.output = output; }

        public void Show(Action<System.IO.TextWriter> extra = null)
        {
            phone.Ui.Run(() => { });   // let what the command posted run first
            phone.Ui.Run(() =>
            {
                extra?.Invoke(output);
                Screen.Print(phone, output);
            });
            lock (phone.Crashes)
                for (; crashes < phone.Crashes.Count; crashes++)
                    output.WriteLine("-- crash: " + Program.First(phone.Crashes[crashes]));
            output.WriteLine();
        }

        // Runs one command line; false once it is quit.
        public bool Execute(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return true;
            output.WriteLine("> " + line);
            var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var cmd = parts[0].ToLowerInvariant();
            if (cmd == "quit" || cmd == "exit") return false;
            Action<System.IO.TextWriter> extra = null;
            try
            {
                switch (cmd)
                {
                    case "tap":
                        if (line.Substring(3).TrimStart().StartsWith("\""))
                        {
                            var text = line.Substring(line.IndexOf('"') + 1).TrimEnd('"');
                            phone.Ui.Run(() => Program.TapText(phone, text));
                        }
                        else phone.Ui.Run(() => Program.Tap(phone, parts));
                        break;
                    case "swipe": phone.Ui.Run(() => Program.Swipe(phone, Program.Arg(parts, 1), Program.Arg(parts, 2))); break;
                    case "type":
                        {
                            var three = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                            var text = three.Length > 2 ? three[2] : "";
                            phone.Ui.Run(() => Program.Type(phone, Program.Arg(parts, 1), text));
                            break;
                        }
                    case "enter": phone.Ui.Run(() => Program.Enter(phone, Program.Arg(parts, 1))); break;
                    case "menu": phone.Ui.Run(() => extra = Program.Menu(phone, parts.Length > 1 ? line.Substring(line.IndexOf(' ') + 1).Trim() : null)); break;
                    case "back": phone.Ui.Run(Host.Back); break;
                    case "home": phone.Ui.Run(Host.Home); break;
                    case "notification": phone.Ui.Run(() => Program.OpenNotification(Program.Arg(parts, 1))); break;
                    case "push": Program.Push(phone, parts.Skip(1)); break;
                    case "offline": case "online": Program.SetOnline(phone, cmd == "online"); break;
                    case "wifi": case "mobile": Host.Wifi = cmd == "wifi"; Program.SetOnline(phone, true); break;
                    case "wait":
                        if (!phone.WaitIdle(TimeSpan.FromSeconds(60))) output.WriteLine("(still busy after 60 s)");
                        break;
                    case "screen": break;
                    default: output.WriteLine(Program.Usage); return true;
                }
            }
            catch (CommandException e) { output.WriteLine("!! " + e.Message); }
            catch (Exception e) { phone.Ui.Report(e); }   // thrown by the app in answer to the command: uncaught, as on a phone
            Show(extra);
            return true;
        }
    }

    public static class Program
    {
        internal const string Usage = "commands (ID: id name, or the view's type for one without an id; ID#N for the N-th of them): tap ID [ITEM] | tap ID X Y | tap \"TEXT\" | swipe ID left|right | type ID TEXT | enter ID | menu [ID] | back | home | notification N | push KEY=VALUE... | offline | online | wifi | mobile | wait | screen | quit";

        public static int Main(string[] args)
        {
            string data = null, assets = null;
            for (int i = 0; i < args.Length; i++)
                if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
                else if (args[i] == "--assets" && i + 1 < args.Length) assets = args[++i];
            if (data == null) { Console.Error.WriteLine("usage: Device --data DIR [--assets DIR]   (then " + Usage + ")"); return 2; }

            Phone phone;
            try { phone = Phone.Start(data, assets); }
            catch (Exception e) { Console.WriteLine("-- crash while starting: " + First(e)); Console.Error.WriteLine(e); return 1; }
            var session = new Session(phone, Console.Out);
            session.Show();
            string line;
            while ((line = Console.ReadLine()) != null && session.Execute(line)) { }
            phone.Quit();
            Console.Out.Flush();
            System.Environment.Exit(0);   // the app's own threads, if any, end with the device
            return 0;
        }

        internal static string First(Exception e)
        {
            while ((e is AggregateException || e is System.Reflection.TargetInvocationException) && e.InnerException != null) e = e.InnerException;
            return e.GetType().Name + ": " + e.Message;
        }

        internal static string Arg(string[] parts, int i) => i < parts.Length ? parts[i] : throw new CommandException("missing argument; " + Usage);

        // The views on screen with id name 'name' (or, for a name no id has, of that type: a view without an id):
        // top dialog first, then popup windows, then the activity and its action bar.
        // "name#N" keeps only the N-th of them (0 first), for ids repeated in list rows.
        static List<View> Find(Phone phone, string name)
        {
            int hash = name.LastIndexOf('#');
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out var nth))
            {
                var all = Find(phone, name.Substring(0, hash));
                return all.Count > nth ? new List<View> { all[nth] } : new List<View>();
            }
            int id = phone.Resources.IdOf("id", name);
            var found = new List<View>();
            var roots = new List<View>();
            foreach (var d in Enumerable.Reverse(Host.Dialogs.ToList())) roots.Add(d.Window.DecorView);
            roots.AddRange(Popups());
            var a = Host.CurrentActivity;
            if (a != null)
            {
                roots.Add(a.Window.DecorView);
                roots.AddRange(Screen.ActionBars(a).Where(b => b.CustomView != null).Select(b => b.CustomView));
                // The action bar's menu items shown as views (the search box).
                if (a.OptionsMenu != null) roots.AddRange(a.OptionsMenu.Items.Where(i => i.IsVisible && i.ActionView != null).Select(i => i.ActionView));
            }
            void Walk(View v)
            {
                if (id != 0 ? v.Id == id : v.GetType().Name == name) found.Add(v);
                if (v is ViewGroup g) foreach (var c in g.Children.ToList()) Walk(c);
            }
            foreach (var r in roots) Walk(r);
            return found;
        }

        static View One(Phone phone, string name)
        {
            var views = Find(phone, name);
            if (views.Count == 0) throw new CommandException("no view '" + name + "' on screen");
            // The first one shown (a pager's current page rather than the ones beside it).
            bool Shown(View v) => v == null || (v.Visibility == ViewStates.Visible && Shown(v.Parent as View));
            return views.FirstOrDefault(Shown) ?? views[0];
        }

        // The content of the popup windows showing over the current activity, top first (Host.Popups holds only shown ones).
        internal static IEnumerable<View> Popups() =>
            Enumerable.Reverse(Host.Popups.Where(p => p.ContentView != null && p.ContentView.Context == Host.CurrentActivity).Select(p => p.ContentView).ToList());

        // The media controller showing over the current activity, if any.
        internal static MediaController Controller() => Host.MediaControllers.LastOrDefault(m => m.Context == Host.CurrentActivity);

        // tap ID: taps the view (see Touch). tap LIST N: taps item N of a list/grid, or turns a pager to page N.
        // tap ID X Y: a finger down and up at (X, Y) in the view's own pixels.
        // positive/negative/neutral: the open alert dialog's buttons; pause: the media controller's play/pause button.
        internal static void Tap(Phone phone, string[] parts)
        {
            var name = Arg(parts, 1);
            if (parts.Length > 3)
            {
                if (!int.TryParse(parts[2], out var x) || !int.TryParse(parts[3], out var y)) throw new CommandException("X and Y are numbers");
                var at = One(phone, name);
                at.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, x, y));
                at.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, x, y));
                return;
            }
            var views = Find(phone, name);
            if (name == "pause" && views.Count == 0 && Controller() is MediaController mc) { mc.PressPausePlay(); return; }
            int? item = parts.Length > 2 ? (int.TryParse(parts[2], out var n) ? n : throw new CommandException("ITEM is a number")) : (int?)null;
            if (views.Count == 0 && Host.Dialogs.LastOrDefault() is AlertDialog ad)
            {
                var which = ad.Buttons.Keys.FirstOrDefault(k => Screen.ButtonName(k) == name);
                if (which != 0) { ad.PerformButtonClick(which); return; }
            }
            var v = One(phone, name);
            if (item.HasValue && v is AdapterView list)
            {
                if (!list.PerformItemClick(item.Value)) Console.WriteLine("(item " + item + " of " + name + " did nothing)");
            }
            else if (item.HasValue && v is Android.Support.V4.View.ViewPager pager) pager.CurrentItem = item.Value;
            else if (item.HasValue && v is RatingBar stars) stars.RateByUser(item.Value);
            else if (item.HasValue) throw new CommandException(name + " has no items; use " + name + "#N for the N-th view of that id");
            else if (!Touch(v)) Console.WriteLine("(" + name + " did nothing)");
        }

        // tap "TEXT": taps the first shown view reading TEXT (buttons without an id, such as the bottom bar's).
        internal static void TapText(Phone phone, string text)
        {
            View hit = null;
            void Walk(View v)
            {
                if (hit != null || v.Visibility != ViewStates.Visible) return;
                if (v is TextView t && t.Text == text) { hit = v; return; }
                if (v is ViewGroup g) foreach (var c in g.Children.ToList()) Walk(c);
            }
            foreach (var d in Enumerable.Reverse(Host.Dialogs.ToList())) Walk(d.Window.DecorView);
            foreach (var p in Popups()) Walk(p);
            if (hit == null && Host.CurrentActivity != null) Walk(Host.CurrentActivity.Window.DecorView);
            if (hit == null) throw new CommandException("no view reading \"" + text + "\" on screen");
            if (!Touch(hit)) Console.WriteLine("(\"" + text + "\" did nothing)");
        }

        // A tap on the view's area: the view takes the click if it handles clicks, else the nearest parent that does;
        // a row of a list or grid is an item click. A disabled view takes the tap and does nothing.
        static bool Touch(View v)
        {
            for (var cur = v; cur != null; cur = cur.Parent as View)
            {
                if (!cur.Enabled) return false;
                if (cur.PerformClick()) return true;
                if (cur.Parent is AdapterView list)
                    { int pos = list.Children.ToList().IndexOf(cur); return pos >= 0 && list.PerformItemClick(pos); }
            }
            return false;
        }

        // swipe ID left|right: a finger drawn across the view at mid height, towards that side.
        internal static void Swipe(Phone phone, string name, string side)
        {
            if (side != "left" && side != "right") throw new CommandException("swipe ID left|right");
            var v = One(phone, name);
            float y = v.Height / 2f, from = v.Width * (side == "left" ? 0.9f : 0.1f), to = v.Width * (side == "left" ? 0.1f : 0.9f);
            v.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, from, y));
            v.DispatchTouchEvent(new MotionEvent(MotionEventActions.Move, (from + to) / 2, y));
            v.DispatchTouchEvent(new MotionEvent(MotionEventActions.Move, to, y));
            v.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, to, y));
        }

        internal static void Type(Phone phone, string name, string text)
        {
            var v = One(phone, name) as TextView ?? throw new CommandException(name + " takes no text");
            v.RequestFocus();
            v.Text = text;
        }

        // enter ID: presses the keyboard's action key (Done/Search/Go) while typing in ID.
        internal static void Enter(Phone phone, string name)
        {
            var v = One(phone, name) as EditText ?? throw new CommandException(name + " takes no text");
            if (!v.PerformEditorAction(Android.Views.InputMethods.ImeAction.Done)) Console.WriteLine("(enter in " + name + " did nothing)");
        }

        // menu: shows the options menu; menu ID: selects an item in it.
        internal static Action<System.IO.TextWriter> Menu(Phone phone, string name)
        {
            var a = Host.CurrentActivity ?? throw new CommandException("no activity");
            var menu = a.OptionsMenu ?? a.BuildOptionsMenu();
            if (name == null)
            {
                var lines = new List<string>();
                void List(Android.Views.Menu m, int depth)
                {
                    foreach (var i in m.Items)
                    {
                        lines.Add(new string(' ', depth * 2 + 2) + (phone.Resources.IdName(i.ItemId) ?? "#" + i.ItemId) + " \"" + i.TitleFormatted + "\""
                            + (i.IsVisible ? "" : " hidden") + (i.IsEnabled ? "" : " disabled") + (i.IsChecked ? " checked" : "") + Drawn(i.ActionView));
                        if (i.SubMenu is Android.Views.Menu sub) List(sub, depth + 1);
                    }
                }
                List(menu, 0);
                return w => { w.WriteLine("-- menu:"); foreach (var l in lines) w.WriteLine(l); };
            }
            var item = FindItem(phone, menu, name) ?? throw new CommandException("no menu item '" + name + "'");
            if (!item.IsVisible || !item.IsEnabled) throw new CommandException("menu item '" + name + "' is not shown");
            // A share item: the user picks a target app ("mail"); the intent that leaves the app is printed.
            if (Android.Support.V4.View.MenuItemCompat.GetActionProvider(item) is Android.Support.V7.Widget.ShareActionProvider share)
            {
                share.ChooseTarget("mail");
                var sent = share.LastShared;
                return w => w.WriteLine(sent == null ? "-- shared nothing" : "-- intent: " + sent.Action + " " + sent.Type + " \"" + sent.GetStringExtra(Android.Content.Intent.ExtraText) + "\"");
            }
            // An item shown as an action view takes the tap in that view when it handles clicks (the viewer's bookmark).
            if (item.ActionView != null && item.ActionView.PerformClick()) return null;
            if (!a.OnOptionsItemSelected(item)) Console.WriteLine("(menu " + name + " did nothing)");
            return null;
        }

        // What an item's image action view shows: its drawable, marked selected when the app drew it so (IsSelected).
        static string Drawn(View v)
        {
            var d = (v as ImageView)?.Drawable;
            if (d == null) return "";
            var selected = d.GetType().GetProperty("IsSelected")?.GetValue(d) as bool?;
            return " [" + d.GetType().Name + (selected == true ? " selected" : "") + "]";
        }

        // A menu item by id name, "#number" as listed, or title (an item before the sub-menu it opens).
        static IMenuItem FindItem(Phone phone, Android.Views.Menu menu, string key)
        {
            IEnumerable<MenuItem> All(Android.Views.Menu m) =>
                m.Items.SelectMany(i => i.SubMenu is Android.Views.Menu sub ? All(sub).Append(i) : new[] { i });
            var items = All(menu).ToList();
            return items.FirstOrDefault(i => phone.Resources.IdName(i.ItemId) == key || "#" + i.ItemId == key)
                ?? items.FirstOrDefault(i => string.Equals(i.TitleFormatted, key, StringComparison.OrdinalIgnoreCase));
        }

        // push KEY=VALUE...: Play services hands the message to the app's GcmListenerService on a worker thread.
        internal static void Push(Phone phone, IEnumerable<string> pairs)
        {
            var service = phone.FindClass(t => typeof(Android.Gms.Gcm.GcmListenerService).IsAssignableFrom(t))
                ?? throw new CommandException("the app has no GcmListenerService");
            var data = new Bundle();
            string key = null, value = null;
            foreach (var p in pairs)
            {
                int eq = p.IndexOf('=');
                if (eq > 0) { if (key != null) data.PutString(key, value); key = p.Substring(0, eq); value = p.Substring(eq + 1); }
                else if (key != null) value += " " + p;   // a value with spaces
                else throw new CommandException("push takes KEY=VALUE pairs");
            }
            if (key != null) data.PutString(key, value);
            Task.Run(() =>
            {
                try { Android.Gms.Gcm.GcmListenerService.Deliver(service, "device", data); }
                catch (Exception e) { phone.Ui.Report(e); }
            }).Wait();
        }

        // notification N: the user opens notification N from the status bar: its intent is sent; AutoCancel ones go away.
        internal static void OpenNotification(string key)
        {
            var manager = (NotificationManager)Application.Context.GetSystemService(Context.NotificationService);
            if (!int.TryParse(key, out var id) || !manager.Posted.TryGetValue(id, out var n)) throw new CommandException("no notification " + key);
            if (n.Flags.HasFlag(NotificationFlags.AutoCancel)) manager.Cancel(id);
            if (n.ContentIntent == null) throw new CommandException("notification " + key + " opens nothing");
            n.ContentIntent.Send();
        }

        internal static void SetOnline(Phone phone, bool online)
        {
            Host.Online = online;
            phone.Ui.Run(() => Application.Context.SendBroadcast(new Intent(Android.Net.ConnectivityManager.ConnectivityAction)));
        }
    }
}
