// Stand-in for Android (Mono.Android): support library v4 (fragments, ViewPager, DrawerLayout, ActivityCompat, MenuItemCompat, ResourcesCompat).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.App
{
    public class Fragment : Java.Lang.Object
    {
        FragmentManager childManager;
        internal FragmentManager Manager;
        internal ViewGroup Container;
        internal FragmentActivity HostActivity;
        internal bool Created, Started, Resumed;

        public Fragment() { }
        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FragmentActivity Activity => HostActivity;
        public Context Context => HostActivity;
        public Bundle Arguments { get; set; }
        public FragmentManager FragmentManager => Manager;
        public FragmentManager ChildFragmentManager => childManager ??= new FragmentManager(HostActivity, this);
        public Resources Resources => (HostActivity ?? Android.App.Application.Context).Resources;
        public Android.Views.View View { get; private set; }
        public string Tag { get; internal set; }
        public int Id { get; internal set; }
        public bool RetainInstance { get; set; }
        public bool IsAdded => Manager != null;
        public bool IsHidden { get; internal set; }
        public bool IsResumed => Resumed;
        public bool IsRemoving { get; internal set; }
        public bool IsVisible => IsAdded && !IsHidden && View != null && View.IsShown;
        public bool UserVisibleHint { get; set; } = true;
        public bool HasOptionsMenu { get; private set; }
        public Fragment ParentFragment { get; internal set; }
        public LayoutInflater LayoutInflater => new LayoutInflater(HostActivity);

        public void SetHasOptionsMenu(bool hasMenu) { HasOptionsMenu = hasMenu; }
        public string GetString(int resId) => Resources.GetString(resId);
        public void StartActivity(Intent intent) => Host.StartActivity(HostActivity, intent);
        public void StartActivityForResult(Intent intent, int requestCode) => HostActivity.StartActivityForResult(intent, requestCode);

        public virtual void OnAttach(Context context) { }
        public virtual void OnAttach(Android.App.Activity activity) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(Android.Views.View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnViewStateRestored(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual void OnLowMemory() { }
        public virtual void OnHiddenChanged(bool hidden) { }
        public virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }

        // Runs between OnCreate and OnCreateView (a dialog fragment makes its dialog there, as on Android).
        internal virtual void BeforeCreateView() { }

        // Moves the fragment up to 'target' state: 1 created (view made), 2 started, 3 resumed.
        internal virtual void MoveTo(int target)
        {
            if (!Created && target >= 1)
            {
                Created = true;
                // Both OnAttach overloads are called here, while on Android the Activity overload
                // is reached only through the base Context overload.
                OnAttach((Context)HostActivity);
                OnAttach((Android.App.Activity)HostActivity);
                // OnCreate and the later callbacks always get a null bundle here, while Android
                // passes the saved state when it recreates a fragment.
                OnCreate(null);
                BeforeCreateView();
                if (Container == null && Id != 0) Container = Manager?.FindContainer(Id);
                View = OnCreateView(new LayoutInflater(HostActivity), Container, null);
                if (View != null)
                {
                    if (Container != null && View.ParentView == null) Container.AddView(View);
                    if (IsHidden) View.Visibility = ViewStates.Gone;
                    OnViewCreated(View, null);
                }
                OnActivityCreated(null);
                OnViewStateRestored(null);
            }
            if (!Started && target >= 2) { Started = true; OnStart(); }
            if (!Resumed && target >= 3) { Resumed = true; OnResume(); }
            if (Resumed && target < 3) { Resumed = false; OnPause(); }
            if (Started && target < 2) { Started = false; OnStop(); }
            if (Created && target < 1)
            {
                Created = false;
                OnDestroyView();
                if (View != null && View.ParentView != null) View.ParentView.RemoveView(View);
                View = null;
                OnDestroy();
                OnDetach();
            }
            childManager?.MoveAllTo(target);
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        readonly FragmentActivity host;
        readonly Fragment parent;
        readonly List<Fragment> active = new List<Fragment>();
        readonly Stack<List<Action>> backStack = new Stack<List<Action>>();
        internal int State;

        internal FragmentManager(FragmentActivity host, Fragment parent) { this.host = host; this.parent = parent; }

        public IList<Fragment> Fragments => active.ToList();
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        public Fragment FindFragmentById(int id) => active.LastOrDefault(f => f.Id == id && id != 0);
        public Fragment FindFragmentByTag(string tag) => active.LastOrDefault(f => f.Tag == tag && tag != null);
        public bool IsDestroyed => Activity == null || Activity.IsDestroyed;

        /// <summary>
        /// The undo actions run at once here, while Android's PopBackStack only queues the pop to
        /// run later, as PopBackStackImmediate does not.
        /// </summary>
        public void PopBackStack() { if (backStack.Count > 0) foreach (var undo in backStack.Pop()) undo(); }
        public bool PopBackStackImmediate() { if (backStack.Count == 0) return false; PopBackStack(); return true; }

        FragmentActivity Activity => host ?? parent?.Activity;
        int TargetState => parent != null ? (parent.Resumed ? 3 : parent.Started ? 2 : parent.Created ? 1 : 0) : State;

        internal ViewGroup FindContainer(int id)
        {
            if (id == 0) return null;
            var v = parent != null ? parent.View?.FindViewById(id) : Activity?.FindViewById(id);
            return v as ViewGroup;
        }

        internal void Add(Fragment f, int containerId, ViewGroup container, string tag)
        {
            f.Manager = this;
            f.HostActivity = Activity;
            f.ParentFragment = parent;
            f.Id = containerId;
            f.Tag = tag;
            f.IsRemoving = false;
            f.Container = container ?? FindContainer(containerId);
            if (!active.Contains(f)) active.Add(f);
            // A fragment whose container is not there yet (a child added while its parent makes its view, or one added before
            // SetContentView) is brought up later with the others (parent's or activity's next state change), as Android does.
            bool waitForContainer = f.Container == null && containerId != 0;
            if (!waitForContainer) f.MoveTo(TargetState);
            Host.NotifyChanged();
        }

        internal void Remove(Fragment f)
        {
            if (!active.Remove(f)) return;
            f.IsRemoving = true;
            f.MoveTo(0);
            f.Manager = null;
            Host.NotifyChanged();
        }

        internal void SetHidden(Fragment f, bool hidden)
        {
            if (f.IsHidden == hidden) return;
            f.IsHidden = hidden;
            if (f.View != null) f.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
            f.OnHiddenChanged(hidden);
            Host.NotifyChanged();
        }

        internal void PushBackStack(List<Action> undo) => backStack.Push(undo);

        internal void MoveAllTo(int state)
        {
            if (parent == null) State = state;
            foreach (var f in active.ToList()) f.MoveTo(state);
        }

        internal void Dispatch(Action<Fragment> action) { foreach (var f in active.ToList()) action(f); }
    }

    // Operations run when committed, in order (the stand-in commits at once).
    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<Action> ops = new List<Action>();
        readonly List<Action> undo = new List<Action>();
        bool addToBackStack, committed;

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        public FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);
        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            ops.Add(() => manager.Add(fragment, containerViewId, null, tag));
            undo.Insert(0, () => manager.Remove(fragment));
            return this;
        }
        internal FragmentTransaction Add(ViewGroup container, Fragment fragment, string tag)
        {
            ops.Add(() => manager.Add(fragment, container.Id == -1 ? 0 : container.Id, container, tag));
            undo.Insert(0, () => manager.Remove(fragment));
            return this;
        }
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            ops.Add(() =>
            {
                foreach (var old in manager.Fragments.Where(f => f.Id == containerViewId && f != fragment).ToList())
                {
                    manager.Remove(old);
                    var o = old;
                    undo.Insert(0, () => manager.Add(o, containerViewId, null, o.Tag));
                }
                manager.Add(fragment, containerViewId, null, tag);
            });
            undo.Insert(0, () => manager.Remove(fragment));
            return this;
        }
        public FragmentTransaction Remove(Fragment fragment)
        {
            ops.Add(() => manager.Remove(fragment));
            undo.Insert(0, () => manager.Add(fragment, fragment.Id, fragment.Container, fragment.Tag));
            return this;
        }
        public FragmentTransaction Hide(Fragment fragment) { ops.Add(() => manager.SetHidden(fragment, true)); undo.Insert(0, () => manager.SetHidden(fragment, false)); return this; }
        public FragmentTransaction Show(Fragment fragment) { ops.Add(() => manager.SetHidden(fragment, false)); undo.Insert(0, () => manager.SetHidden(fragment, true)); return this; }
        /// <summary>
        /// Detach removes the fragment entirely here, while Android only tears down its view and
        /// keeps it in the manager for a later Attach.
        /// </summary>
        public FragmentTransaction Detach(Fragment fragment) => Remove(fragment);
        /// <summary>
        /// The name is ignored here, while Android keeps it so PopBackStack can find the entry by
        /// name.
        /// </summary>
        public FragmentTransaction AddToBackStack(string name) { addToBackStack = true; return this; }
        /// <summary>
        /// Animations are ignored here, while Android plays them as fragments enter and leave.
        /// </summary>
        public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;
        public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;
        public bool IsEmpty => ops.Count == 0;

        public int Commit()
        {
            if (committed) throw new Java.Lang.IllegalStateException("commit already called");
            committed = true;
            Host.RunOnUi(() =>
            {
                foreach (var op in ops) op();
                if (addToBackStack) manager.PushBackStack(undo);
            });
            // Always 0 here, while Android returns the back stack entry id, or a negative number
            // when AddToBackStack was not called.
            return 0;
        }
        public int CommitAllowingStateLoss() => Commit();
    }

    public class FragmentActivity : Android.App.Activity, ActivityCompat.IOnRequestPermissionsResultCallback
    {
        FragmentManager manager;
        public FragmentActivity() { }
        protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FragmentManager SupportFragmentManager => manager ??= new FragmentManager(this, null);

        protected internal override void OnCreate(Bundle savedInstanceState) { base.OnCreate(savedInstanceState); SupportFragmentManager.MoveAllTo(1); }
        protected internal override void OnStart() { base.OnStart(); SupportFragmentManager.MoveAllTo(2); }
        protected internal override void OnResume() { base.OnResume(); SupportFragmentManager.MoveAllTo(3); }
        protected internal override void OnPause() { SupportFragmentManager.MoveAllTo(2); base.OnPause(); }
        protected internal override void OnStop() { SupportFragmentManager.MoveAllTo(1); base.OnStop(); }
        protected internal override void OnDestroy() { SupportFragmentManager.MoveAllTo(0); base.OnDestroy(); }
        protected internal override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Each active fragment gets every result here with the raw request code, while Android
            // delivers a request made by a fragment only to that fragment.
            SupportFragmentManager.Dispatch(f => f.OnActivityResult(requestCode, resultCode, data));
        }
        public override void OnBackPressed()
        {
            if (!SupportFragmentManager.PopBackStackImmediate()) base.OnBackPressed();
        }
        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            SupportFragmentManager.Dispatch(f => f.OnConfigurationChanged(newConfig));
        }
        public override void OnLowMemory() { base.OnLowMemory(); SupportFragmentManager.Dispatch(f => f.OnLowMemory()); }
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            bool show = base.OnCreateOptionsMenu(menu);
            SupportFragmentManager.Dispatch(f => { if (f.HasOptionsMenu && !f.IsHidden) f.OnCreateOptionsMenu(menu, MenuInflater); });
            return show;
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (base.OnOptionsItemSelected(item)) return true;
            bool handled = false;
            SupportFragmentManager.Dispatch(f => { if (!handled && f.HasOptionsMenu && !f.IsHidden) handled = f.OnOptionsItemSelected(item); });
            return handled;
        }
    }

    public class DialogFragment : Fragment, IDialogInterface, IDialogInterfaceOnDismissListener
    {
        public const int StyleNormal = 0, StyleNoTitle = 1, StyleNoFrame = 2, StyleNoInput = 3;
        bool dismissed;

        public DialogFragment() { }
        protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Dialog Dialog { get; private set; }
        bool cancelable = true;
        public bool Cancelable { get => cancelable; set { cancelable = value; Dialog?.SetCancelable(value); } }
        public bool ShowsDialog { get; set; } = true;
        public int Style { get; private set; }
        public int Theme { get; private set; }
        /// <summary>
        /// Style is only stored here, while Android applies it to the dialog (no title, no frame,
        /// no input) and picks a panel theme for no frame or no input when theme is 0.
        /// </summary>
        public void SetStyle(int style, int theme) { Style = style; Theme = theme; }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity, Theme);
        public virtual void OnDismiss(IDialogInterface dialog) { if (!dismissed) DismissInternal(); }
        public virtual void OnCancel(IDialogInterface dialog) { }

        public virtual void Show(FragmentManager manager, string tag)
        {
            dismissed = false;
            manager.BeginTransaction().Add(this, tag).Commit();
        }
        public virtual int Show(FragmentTransaction transaction, string tag)
        {
            dismissed = false;
            transaction.Add(this, tag);
            return transaction.Commit();
        }
        public virtual void Dismiss() => DismissInternal();
        void DismissInternal()
        {
            if (dismissed) return;
            dismissed = true;
            Dialog?.Dismiss();
            FragmentManager?.BeginTransaction().Remove(this).Commit();
        }
        void IDialogInterface.Cancel() { OnCancel(this); Dismiss(); }
        void IDialogInterface.Dismiss() => Dismiss();

        // The dialog is made before the fragment's view, so OnCreateView can reach Dialog.Window.
        internal override void BeforeCreateView()
        {
            if (ShowsDialog) Dialog = OnCreateDialog(null);
        }

        // Puts the fragment's view in the dialog (made in BeforeCreateView) and shows it.
        internal override void MoveTo(int target)
        {
            bool wasCreated = Created, wasStarted = Started;
            if (!wasCreated && target >= 1 && ShowsDialog)
            {
                Container = null;
                base.MoveTo(1);
                if (View != null) Dialog.SetContentView(View);
                Dialog.SetCancelable(Cancelable);
                var d = Dialog;
                Dialog.DismissEvent += (s, e) => { if (Dialog == d) OnDismiss(d); };
                Dialog.CancelEvent += (s, e) => OnCancel(d);
            }
            base.MoveTo(target);
            if (!wasStarted && Started && Dialog != null && !dismissed) Dialog.Show();
            if (wasStarted && !Started && Dialog != null && target < 1) { var d = Dialog; Dialog = null; if (d.IsShowing) d.Dismiss(); }
        }
    }

    public abstract class FragmentStatePagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        readonly FragmentManager manager;
        protected FragmentStatePagerAdapter(FragmentManager fm) { manager = fm; }
        protected FragmentStatePagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract Fragment GetItem(int position);

        // As on Android, the fragments added and removed during an update are committed together in FinishUpdate,
        // so a fragment's views are made after InstantiateItem has returned it to the adapter's subclass.
        FragmentTransaction pending;
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            // GetItem is called on every call here, while Android returns the fragment it already
            // holds for that position and calls GetItem only when it has none.
            var f = GetItem(position);
            f.UserVisibleHint = false;
            (pending ??= manager.BeginTransaction()).Add(container, f, null);
            return f;
        }
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            // No saved state is kept here, while Android's adapter saves the fragment's state on
            // destroy and restores it when that position is made again.
            if (@object is Fragment f) (pending ??= manager.BeginTransaction()).Remove(f);
        }
        public override void FinishUpdate(ViewGroup container)
        {
            var t = pending;
            pending = null;
            t?.Commit();
        }
        Fragment primary;
        public override void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            var f = @object as Fragment;
            if (f == primary) return;
            if (primary != null) primary.UserVisibleHint = false;
            if (f != null) f.UserVisibleHint = true;
            primary = f;
        }
        public override bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object) => @object is Fragment f && f.View == view;
    }

    public class ActivityCompat : Android.Support.V4.Content.ContextCompat
    {
        public interface IOnRequestPermissionsResultCallback
        {
            void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults);
        }

        // Permissions asked for are granted, as a user tapping Allow; the result comes back on the UI thread.
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
        public static void FinishAffinity(Android.App.Activity activity) => activity.FinishAffinity();
    }

    // The old support-v4 drawer toggle: the home button opens and closes the drawer.
    public class ActionBarDrawerToggle : Java.Lang.Object, Android.Support.V4.Widget.DrawerLayout.IDrawerListener
    {
        readonly Android.App.Activity activity;
        readonly Android.Support.V4.Widget.DrawerLayout drawer;
        public ActionBarDrawerToggle(Android.App.Activity activity, Android.Support.V4.Widget.DrawerLayout drawerLayout, int drawerImageRes, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
            this.activity = activity; drawer = drawerLayout;
        }
        public bool DrawerIndicatorEnabled { get; set; } = true;
        /// <summary>
        /// Does nothing here, while Android's toggle updates the home indicator to match whether
        /// the drawer is open.
        /// </summary>
        public virtual void SyncState() { }
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item != null && item.ItemId == Android.Resource.Id.Home && DrawerIndicatorEnabled)
            {
                if (drawer.IsDrawerVisible((int)GravityFlags.Start)) drawer.CloseDrawer((int)GravityFlags.Start);
                else drawer.OpenDrawer((int)GravityFlags.Start);
                return true;
            }
            return false;
        }
        public virtual void OnDrawerOpened(Android.Views.View drawerView) { }
        public virtual void OnDrawerClosed(Android.Views.View drawerView) { }
        public virtual void OnDrawerSlide(Android.Views.View drawerView, float slideOffset) { }
        public virtual void OnDrawerStateChanged(int newState) { }
    }
}

namespace Android.Support.V4.View
{
    public abstract class ActionProvider : Java.Lang.Object
    {
        protected ActionProvider(Context context) { Context = context; }
        protected ActionProvider(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Context = Android.App.Application.Context; }
        public Context Context { get; }
        public abstract Android.Views.View OnCreateActionView();
        public virtual Android.Views.View OnCreateActionView(IMenuItem forItem) => OnCreateActionView();
        public virtual bool HasSubMenu => false;
    }

    public static class MenuItemCompat
    {
        public static bool ExpandActionView(IMenuItem item) => item.ExpandActionView();
        public static bool CollapseActionView(IMenuItem item) => item.CollapseActionView();
        public static ActionProvider GetActionProvider(IMenuItem item) => (item as MenuItem)?.SupportActionProvider as ActionProvider;
        public static IMenuItem SetActionProvider(IMenuItem item, ActionProvider provider) { if (item is MenuItem m) m.SupportActionProvider = provider; return item; }
        public static Android.Views.View GetActionView(IMenuItem item) => item.ActionView;
        public static IMenuItem SetActionView(IMenuItem item, Android.Views.View view) => item.SetActionView(view);
        public static void SetShowAsAction(IMenuItem item, int actionEnum) => item.SetShowAsAction((ShowAsAction)actionEnum);
    }

    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1, PositionNone = -2;
        readonly List<Android.Database.DataSetObserver> observers = new List<Android.Database.DataSetObserver>();
        protected PagerAdapter() { }
        protected PagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract int Count { get; }
        public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object);
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new Java.Lang.Exception("Required method instantiateItem was not overridden");
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) => throw new Java.Lang.Exception("Required method destroyItem was not overridden");
        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object) { }
        public virtual void StartUpdate(ViewGroup container) { }
        public virtual void FinishUpdate(ViewGroup container) { }
        public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;
        public virtual void NotifyDataSetChanged() { foreach (var o in observers.ToList()) o.OnChanged(); }
        public void RegisterDataSetObserver(Android.Database.DataSetObserver observer) => observers.Add(observer);
        public void UnregisterDataSetObserver(Android.Database.DataSetObserver observer) => observers.Remove(observer);
    }

    // Shows the current page and its neighbours (OffscreenPageLimit), asking the adapter for them.
    public class ViewPager : ViewGroup
    {
        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position) { Position = position; }
            public int Position { get; }
        }
        public class PageScrolledEventArgs : EventArgs
        {
            public PageScrolledEventArgs(int position, float positionOffset, int positionOffsetPixels) { Position = position; PositionOffset = positionOffset; PositionOffsetPixels = positionOffsetPixels; }
            public int Position { get; }
            public float PositionOffset { get; }
            public int PositionOffsetPixels { get; }
        }
        public class PageScrollStateChangedEventArgs : EventArgs
        {
            public PageScrollStateChangedEventArgs(int state) { State = state; }
            public int State { get; }
        }
        public interface IOnPageChangeListener
        {
            void OnPageScrollStateChanged(int state);
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
        }

        PagerAdapter adapter;
        int current;
        readonly SortedDictionary<int, Java.Lang.Object> items = new SortedDictionary<int, Java.Lang.Object>();
        readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener>();
        Observer observer;

        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<PageSelectedEventArgs> PageSelected;
        public event EventHandler<PageScrolledEventArgs> PageScrolled;
        public event EventHandler<PageScrollStateChangedEventArgs> PageScrollStateChanged;
        /// <summary>
        /// Any value is kept here, so 0 makes only the current page, while Android raises values
        /// below 1 to 1.
        /// </summary>
        public int OffscreenPageLimit { get; set; } = 1;
        public void AddOnPageChangeListener(IOnPageChangeListener listener) => listeners.Add(listener);

        sealed class Observer : Android.Database.DataSetObserver
        {
            readonly ViewPager pager;
            public Observer(ViewPager pager) { this.pager = pager; }
            public override void OnChanged() => pager.DataSetChanged();
        }

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter != null)
                {
                    adapter.UnregisterDataSetObserver(observer);
                    adapter.StartUpdate(this);
                    foreach (var kv in items.ToList()) adapter.DestroyItem(this, kv.Key, kv.Value);
                    adapter.FinishUpdate(this);
                    items.Clear();
                    RemoveAllViews();
                }
                adapter = value;
                current = 0;
                if (adapter != null)
                {
                    adapter.RegisterDataSetObserver(observer ??= new Observer(this));
                    Populate();
                }
            }
        }

        public int CurrentItem { get => current; set => SetCurrentItem(value, true); }
        /// <summary>
        /// smoothScroll is ignored here and the page changes at once with no PageScrolled events,
        /// while Android scrolls to it over time and reports the scrolling.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (adapter == null || adapter.Count <= 0) return;
            item = Math.Max(0, Math.Min(adapter.Count - 1, item));
            bool changed = item != current;
            current = item;
            Populate();
            if (changed) DispatchSelected(item);
        }

        void DispatchSelected(int position)
        {
            foreach (var l in listeners.ToList()) l.OnPageSelected(position);
            PageSelected?.Invoke(this, new PageSelectedEventArgs(position));
            Host.NotifyChanged();
        }

        // Swipes one page, as a user would (+1 forward, -1 back).
        public void Swipe(int delta)
        {
            PageScrollStateChanged?.Invoke(this, new PageScrollStateChangedEventArgs(1));
            SetCurrentItem(current + delta, true);
            PageScrolled?.Invoke(this, new PageScrolledEventArgs(current, 0, 0));
            PageScrollStateChanged?.Invoke(this, new PageScrollStateChangedEventArgs(0));
        }

        // The object the adapter made for the current page.
        public Java.Lang.Object CurrentObject => items.TryGetValue(current, out var o) ? o : null;

        void DataSetChanged()
        {
            if (adapter == null) return;
            adapter.StartUpdate(this);
            foreach (var kv in items.ToList())
            {
                // A new position other than PositionNone is ignored here, so the item keeps its
                // old key, while Android moves the item to the position the adapter returns.
                int pos = adapter.GetItemPosition(kv.Value);
                if (pos == PagerAdapter.PositionNone || kv.Key >= adapter.Count) { items.Remove(kv.Key); adapter.DestroyItem(this, kv.Key, kv.Value); }
            }
            adapter.FinishUpdate(this);
            if (current >= adapter.Count) current = Math.Max(0, adapter.Count - 1);
            Populate();
        }

        void Populate()
        {
            if (adapter == null) return;
            int count = adapter.Count;
            int from = Math.Max(0, current - OffscreenPageLimit), to = Math.Min(count - 1, current + OffscreenPageLimit);
            adapter.StartUpdate(this);
            foreach (var kv in items.ToList())
                if (kv.Key < from || kv.Key > to) { items.Remove(kv.Key); adapter.DestroyItem(this, kv.Key, kv.Value); }
            for (int i = from; i <= to; i++)
                if (!items.ContainsKey(i)) items[i] = adapter.InstantiateItem(this, i);
            if (items.TryGetValue(current, out var cur)) adapter.SetPrimaryItem(this, current, cur);
            adapter.FinishUpdate(this);
            foreach (var child in Children)
            {
                bool isCurrent = cur != null && adapter.IsViewFromObject(child, cur);
                // Off-screen pages are made invisible here, while Android's ViewPager lays them
                // out beside the current page.
                child.Visibility = isCurrent ? ViewStates.Visible : ViewStates.Invisible;
            }
        }

        public override void OnViewAdded(Android.Views.View child)
        {
            var cur = CurrentObject;
            if (adapter != null && cur != null) child.Visibility = adapter.IsViewFromObject(child, cur) ? ViewStates.Visible : ViewStates.Invisible;
        }
    }
}

namespace Android.Support.V4.Widget
{
    public class DrawerLayout : ViewGroup
    {
        public const int LockModeUnlocked = 0, LockModeLockedClosed = 1, LockModeLockedOpen = 2;
        public const int StateIdle = 0, StateDragging = 1, StateSettling = 2;

        public interface IDrawerListener
        {
            void OnDrawerClosed(Android.Views.View drawerView);
            void OnDrawerOpened(Android.Views.View drawerView);
            void OnDrawerSlide(Android.Views.View drawerView, float slideOffset);
            void OnDrawerStateChanged(int newState);
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, int gravity) : base(width, height) { Gravity = gravity; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { if (source is LayoutParams l) Gravity = l.Gravity; }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { Gravity = Attrs.Gravity(Attrs.Get(attrs, "layout_gravity")); }
            public int Gravity { get; set; }
        }
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);
        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;

        readonly List<IDrawerListener> listeners = new List<IDrawerListener>();
        readonly HashSet<Android.Views.View> open = new HashSet<Android.Views.View>();

        public DrawerLayout(Context context) : base(context) { }
        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public DrawerLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected DrawerLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int LockMode { get; private set; }
        public void SetDrawerListener(IDrawerListener listener) { listeners.Clear(); if (listener != null) listeners.Add(listener); }
        /// <summary>
        /// LockModeLockedOpen does not open the drawer here, while Android opens it.
        /// </summary>
        public void SetDrawerLockMode(int lockMode) { LockMode = lockMode; if (lockMode == LockModeLockedClosed) CloseDrawers(); }

        // The drawer for a gravity: a child whose DrawerLayout.LayoutParams gravity matches (start/left or end/right); else the last child.
        Android.Views.View FindDrawer(int gravity)
        {
            bool wantEnd = (gravity & 7) == 5 || (gravity & (int)GravityFlags.End) == (int)GravityFlags.End;
            foreach (var c in Children)
                if (c.LayoutParameters is LayoutParams lp && lp.Gravity != 0)
                {
                    bool isEnd = (lp.Gravity & 7) == 5 || (lp.Gravity & (int)GravityFlags.End) == (int)GravityFlags.End;
                    if (isEnd == wantEnd) return c;
                }
            // With no child of matching gravity, this stub uses the last child, or nothing for a
            // single child, while Android's OpenDrawer and CloseDrawer throw
            // IllegalArgumentException when no drawer has that gravity.
            return ChildCount > 1 ? GetChildAt(ChildCount - 1) : null;
        }

        public void OpenDrawer(int gravity) => OpenDrawer(FindDrawer(gravity));
        public void CloseDrawer(int gravity) => CloseDrawer(FindDrawer(gravity));
        public void OpenDrawer(Android.Views.View drawerView)
        {
            if (drawerView == null || !open.Add(drawerView)) return;
            // Opening ends at once here: each listener gets one slide to 1, the open call and an
            // idle state, while Android animates with many slide calls and a settling state first.
            foreach (var l in listeners.ToList()) { l.OnDrawerSlide(drawerView, 1f); l.OnDrawerOpened(drawerView); l.OnDrawerStateChanged(StateIdle); }
            Host.NotifyChanged();
        }
        public void CloseDrawer(Android.Views.View drawerView)
        {
            if (drawerView == null || !open.Remove(drawerView)) return;
            foreach (var l in listeners.ToList()) { l.OnDrawerSlide(drawerView, 0f); l.OnDrawerClosed(drawerView); l.OnDrawerStateChanged(StateIdle); }
            Host.NotifyChanged();
        }
        public void CloseDrawers() { foreach (var d in open.ToList()) CloseDrawer(d); }
        public bool IsDrawerOpen(int gravity) { var d = FindDrawer(gravity); return d != null && open.Contains(d); }
        public bool IsDrawerOpen(Android.Views.View drawer) => open.Contains(drawer);
        public bool IsDrawerVisible(int gravity) => IsDrawerOpen(gravity);
    }
}

namespace Android.Support.V4.Content.Res
{
    public static class ResourcesCompat
    {
        /// <summary>
        /// The theme is ignored here, while Android uses it to resolve theme attributes on API 23
        /// and later.
        /// </summary>
        public static int GetColor(Resources res, int id, Resources.Theme theme) => res.GetColor(id).ToArgb();
        public static Android.Graphics.Drawables.Drawable GetDrawable(Resources res, int id, Resources.Theme theme) => res.GetDrawable(id);
    }
}
