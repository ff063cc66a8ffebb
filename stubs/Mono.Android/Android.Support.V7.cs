// Stand-in for Android (Mono.Android): support library v7 (AppCompatActivity, ActionBarActivity, ActionBar, SearchView, ShareActionProvider, Toolbar).
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V7.App
{
    public class ActionBar : Android.App.ActionBar
    {
        public ActionBar() { }
        internal ActionBar(Android.App.Activity owner) : base(owner) { }
    }

    public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
        ActionBar supportActionBar;
        public AppCompatActivity() { }
        protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// The action bar is made on first use and kept, so this never gives null, unlike
        /// AppCompat, where a theme without an action bar makes SupportActionBar null.
        /// </summary>
        public ActionBar SupportActionBar => supportActionBar ??= new ActionBar(this);
    }

    public class ActionBarActivity : AppCompatActivity
    {
        public ActionBarActivity() { }
        protected ActionBarActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Android.Support.V7.Widget
{

    // A search box: its query text field, search button, close button and magnifier icon are real child views,
    // with ids looked up by name (search_src_text, search_button, search_close_btn, search_mag_icon).
    public class SearchView : LinearLayout
    {
        public class QueryTextSubmitEventArgs : EventArgs
        {
            public QueryTextSubmitEventArgs(bool handled, string query) { Handled = handled; Query = query; }
            public bool Handled { get; set; }
            public string Query { get; }
        }
        public class QueryTextChangeEventArgs : EventArgs
        {
            public QueryTextChangeEventArgs(bool handled, string newText) { Handled = handled; NewText = newText; }
            public bool Handled { get; set; }
            public string NewText { get; }
        }
        public class CloseEventArgs : EventArgs
        {
            public CloseEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }

        EditText queryText;
        bool iconified = true, iconifiedByDefault = true, suppressChange;

        public SearchView(Context context) : base(context) { Build(); }
        public SearchView(Context context, IAttributeSet attrs) : base(context, attrs) { Build(); }
        public SearchView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Build(); }
        protected SearchView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Build(); }

        int IdOf(string name) => Context == null ? 0 : Context.Resources.GetIdentifier(name, "id", Context.PackageName);

        void Build()
        {
            var ctx = Context;
            var searchButton = new ImageView(ctx) { Id = IdOf("search_button") };
            var mag = new ImageView(ctx) { Id = IdOf("search_mag_icon") };
            queryText = new EditText(ctx) { Id = IdOf("search_src_text") };
            var close = new ImageView(ctx) { Id = IdOf("search_close_btn") };
            AddView(searchButton); AddView(mag); AddView(queryText); AddView(close);
            searchButton.Click += (s, e) => Iconified = false;
            close.Click += (s, e) =>
            {
                if (queryText.Text.Length > 0) { queryText.Text = ""; return; }
                if (iconifiedByDefault && !OnClose()) Iconified = true;
            };
            queryText.TextChanged += (s, e) =>
            {
                if (suppressChange) return;
                QueryTextChange?.Invoke(this, new QueryTextChangeEventArgs(false, queryText.Text));
            };
            queryText.EditorAction += (s, e) => { e.Handled = true; Submit(); };
            UpdateVisibility();
        }

        void UpdateVisibility()
        {
            queryText.Visibility = iconified ? ViewStates.Gone : ViewStates.Visible;
        }

        bool OnClose()
        {
            var a = new CloseEventArgs(false);
            Close?.Invoke(this, a);
            return a.Handled;
        }

        void Submit()
        {
            var a = new QueryTextSubmitEventArgs(false, queryText.Text);
            // The Handled flag a handler sets is never read afterwards, unlike Android, where an
            // unhandled submit goes on to the default search action.
            QueryTextSubmit?.Invoke(this, a);
        }

        public event EventHandler<QueryTextSubmitEventArgs> QueryTextSubmit;
        public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;
        public event EventHandler<CloseEventArgs> Close;

        public string Query => queryText.Text;
        /// <summary>
        /// ImeOptions and InputType are only stored here and never reach the query text field,
        /// whereas Android's SearchView applies them to that field.
        /// </summary>
        public int ImeOptions { get; set; }
        public int InputType { get; set; }
        public bool Iconified
        {
            get => iconified;
            set
            {
                if (value == iconified) return;
                if (value && OnClose()) return;
                iconified = value;
                if (value) { suppressChange = true; queryText.Text = ""; suppressChange = false; }
                UpdateVisibility();
            }
        }
        public virtual void SetIconifiedByDefault(bool iconified) { iconifiedByDefault = iconified; Iconified = iconified; }
        public void SetQuery(string query, bool submit)
        {
            queryText.Text = query ?? "";
            if (submit && !string.IsNullOrEmpty(query)) Submit();
        }
        public override void ClearFocus() { base.ClearFocus(); queryText.ClearFocus(); }
    }

    public class ShareActionProvider : Android.Support.V4.View.ActionProvider
    {
        public interface IOnShareTargetSelectedListener
        {
            bool OnShareTargetSelected(ShareActionProvider source, Intent intent);
        }

        IOnShareTargetSelectedListener listener;
        public ShareActionProvider(Context context) : base(context) { }
        protected ShareActionProvider(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Intent ShareIntent { get; private set; }
        public Intent LastShared { get; private set; }
        public void SetShareIntent(Intent shareIntent) { ShareIntent = shareIntent; }
        public void SetOnShareTargetSelectedListener(IOnShareTargetSelectedListener listener) { this.listener = listener; }
        /// <summary>
        /// A bare ImageButton is returned, with no list of share targets, unlike the support
        /// library, whose action view is a chooser of apps.
        /// </summary>
        public override Android.Views.View OnCreateActionView() => new ImageButton(Context);

        // Picks a share target (e.g. "mail"): the listener hears of it, then the intent goes out of the app.
        public void ChooseTarget(string packageName)
        {
            if (ShareIntent == null) return;
            var intent = new Intent(ShareIntent);
            intent.PutExtra("standin.target", packageName);
            listener?.OnShareTargetSelected(this, intent);
            LastShared = intent;
            Host.NotifyChanged();
        }
    }
}

namespace Android.Support.V7.View
{
    public class ActionMode : Java.Lang.Object { }
}

namespace Android.Support.V7.View.Menu
{
    public class MenuBuilder : Java.Lang.Object { }
}
