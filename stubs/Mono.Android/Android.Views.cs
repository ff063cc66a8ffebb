// Stand-in for Android (Mono.Android): Android.Views (View tree, ViewGroup, menus, input events, Window, inflaters).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0, Left = 3, Right = 5, Top = 48, Bottom = 80, CenterVertical = 16, CenterHorizontal = 1, Center = 17,
        FillVertical = 112, FillHorizontal = 7, Fill = 119, Start = 8388611, End = 8388613, ClipVertical = 128, ClipHorizontal = 8
    }

    public enum DrawingCacheQuality { Auto = 0, Low = 524288, High = 1048576 }
    public enum FocusSearchDirection { Backward = 1, Forward = 2, Left = 17, Up = 33, Right = 66, Down = 130 }
    public enum TextAlignment { Inherit = 0, Gravity = 1, TextStart = 2, TextEnd = 3, Center = 4, ViewStart = 5, ViewEnd = 6 }
    public enum MeasureSpecMode { Unspecified = 0, Exactly = 1073741824, AtMost = -2147483648 }
    [Flags] public enum StatusBarVisibility { Visible = 0, Hidden = 1 }
    [Flags] public enum SystemUiFlags { Visible = 0, LowProfile = 1, HideNavigation = 2, Fullscreen = 4, LayoutStable = 256, LayoutHideNavigation = 512, LayoutFullscreen = 1024, Immersive = 2048, ImmersiveSticky = 4096 }
    public enum WindowFeatures { OptionsPanel = 0, NoTitle = 1, Progress = 2, LeftIcon = 3, RightIcon = 4, IndeterminateProgress = 5, ContextMenu = 6, CustomTitle = 7, ActionBar = 8, ActionBarOverlay = 9, ActionModeOverlay = 10 }
    [Flags] public enum WindowManagerFlags { Fullscreen = 1024, ForceNotFullscreen = 2048, KeepScreenOn = 128, Secure = 8192, LayoutNoLimits = 512, TranslucentStatus = 67108864, DimBehind = 2 }
    [Flags] public enum SoftInput { StateUnspecified = 0, StateUnchanged = 1, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, StateAlwaysVisible = 5, AdjustUnspecified = 0, AdjustResize = 16, AdjustPan = 32, AdjustNothing = 48 }
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3, Outside = 4, PointerDown = 5, PointerUp = 6, Mask = 255 }
    public enum KeyEventActions { Down = 0, Up = 1, Multiple = 2 }
    public enum Keycode { Unknown = 0, Home = 3, Back = 4, Menu = 82, Search = 84, Enter = 66, Del = 67, DpadUp = 19, DpadDown = 20, DpadLeft = 21, DpadRight = 22, VolumeUp = 24, VolumeDown = 25 }
    public enum ShowAsAction { Never = 0, IfRoom = 1, Always = 2, WithText = 4, CollapseActionView = 8 }

    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper() { }
        public ContextThemeWrapper(Context @base, int themeResId) : base(@base) { ThemeResId = themeResId; }
        protected ContextThemeWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int ThemeResId { get; private set; }
        public override void SetTheme(int resid) { ThemeResId = resid; }
    }

    public interface IViewParent
    {
        IViewParent Parent { get; }
        void RequestLayout();
    }

    public class View : Java.Lang.Object
    {
        public interface IOnClickListener { void OnClick(View v); }
        public interface IOnLongClickListener { bool OnLongClick(View v); }
        public interface IOnTouchListener { bool OnTouch(View v, MotionEvent e); }
        public interface IOnFocusChangeListener { void OnFocusChange(View v, bool hasFocus); }
        public interface IOnLayoutChangeListener { void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom); }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }
        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }
        public class LayoutChangeEventArgs : EventArgs
        {
            public LayoutChangeEventArgs(int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
            { Left = left; Top = top; Right = right; Bottom = bottom; OldLeft = oldLeft; OldTop = oldTop; OldRight = oldRight; OldBottom = oldBottom; }
            public int Left { get; } public int Top { get; } public int Right { get; } public int Bottom { get; }
            public int OldLeft { get; } public int OldTop { get; } public int OldRight { get; } public int OldBottom { get; }
        }
        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }
        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }
            public bool Handled { get; set; }
            public Keycode KeyCode { get; }
            public KeyEvent Event { get; }
        }

        public static class MeasureSpec
        {
            public static int MakeMeasureSpec(int size, [GeneratedEnum] MeasureSpecMode mode) => (size & 0x3fffffff) | (int)mode;
            public static int GetSize(int measureSpec) => measureSpec & 0x3fffffff;
        }

        Context context;
        ViewTreeObserver viewTreeObserver;
        IOnTouchListener touchListener;
        IOnLongClickListener longClickListener;
        IOnClickListener clickListener;

        public View(Context context) { this.context = context; }
        public View(Context context, IAttributeSet attrs) : this(context)
        {
            Attributes = attrs;
            if (attrs == null) return;
            var id = Attrs.Id(attrs, "id");
            if (id.HasValue) Id = id.Value;
            switch (Attrs.Get(attrs, "visibility")) { case "gone": Visibility = ViewStates.Gone; break; case "invisible": Visibility = ViewStates.Invisible; break; }
            if (Attrs.Get(attrs, "enabled") == "false") Enabled = false;
            var tag = Attrs.Get(attrs, "tag");
            if (tag != null) Tag = tag;
            ContentDescription = Attrs.Get(attrs, "contentDescription");
            if (Attrs.Get(attrs, "clickable") == "true") Clickable = true;
        }
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { context = Android.App.Application.Context; }

        // The attribute set the view was inflated with (null when made in code).
        public IAttributeSet Attributes { get; }

        public Context Context => context;
        public Resources Resources => context?.Resources ?? Resources.System;
        /// <summary>
        /// Each read makes a new Handler in this stub, unlike Android, which returns the handler of
        /// the attached window and null when the view is not attached.
        /// </summary>
        public Handler Handler => new Handler();
        public ViewTreeObserver ViewTreeObserver => viewTreeObserver ??= new ViewTreeObserver();
        public Android.Views.Animations.Animation Animation { get; set; }
        public Drawable Background { get; set; }
        public virtual int Id { get; set; } = -1;
        public Java.Lang.Object Tag { get; set; }
        readonly Dictionary<int, Java.Lang.Object> keyedTags = new Dictionary<int, Java.Lang.Object>();

        public virtual ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public bool Selected { get; set; }
        public bool Activated { get; set; }
        public bool Focusable { get; set; }
        public bool Clickable { get; set; }
        public bool LongClickable { get; set; }
        public bool HasFocus { get; private set; }
        /// <summary>
        /// Always true in this stub, unlike Android, which reports the window's current touch mode.
        /// </summary>
        public virtual bool IsInTouchMode => true;
        public bool DrawingCacheEnabled { get; set; }
        public DrawingCacheQuality DrawingCacheQuality { get; set; }
        public StatusBarVisibility SystemUiVisibility { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public float Alpha { get; set; } = 1f;
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }
        public float Rotation { get; set; }
        public string ContentDescription { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public IViewParent Parent => ParentView;
        internal ViewGroup ParentView;
        internal bool WindowRoot;   // a window's decor view

        // Geometry: set by Layout(); the stand-in does no real measuring.
        public int Left { get; private set; }
        public int Top { get; private set; }
        public int Right { get; private set; }
        public int Bottom { get; private set; }
        public int Width => Right - Left;
        public int Height => Bottom - Top;
        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public int ScrollX { get; set; }
        public int ScrollY { get; set; }
        public float GetX() => Left + TranslationX;
        public float GetY() => Top + TranslationY;
        public void SetX(float x) { TranslationX = x - Left; }
        public void SetY(float y) { TranslationY = y - Top; }
        public float X { get => GetX(); set => SetX(value); }
        public float Y { get => GetY(); set => SetY(value); }
        public int MinimumHeight { get; private set; }
        public int MinimumWidth { get; private set; }

        public bool IsShown
        {
            get
            {
                // Only visibility up the parent chain counts here; Android also returns false when
                // the chain does not reach an attached window, so a detached visible view is shown
                // here but not on Android.
                for (View v = this; v != null; v = v.ParentView) if (v.Visibility != ViewStates.Visible) return false;
                return true;
            }
        }

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<LayoutChangeEventArgs> LayoutChange;
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        public event EventHandler<KeyEventArgs> KeyPress;

        public void SetOnClickListener(IOnClickListener l) { clickListener = l; Clickable = true; }
        public void SetOnLongClickListener(IOnLongClickListener l) { longClickListener = l; LongClickable = true; }
        public void SetOnTouchListener(IOnTouchListener l) { touchListener = l; }
        readonly List<IOnLayoutChangeListener> layoutListeners = new List<IOnLayoutChangeListener>();
        public void AddOnLayoutChangeListener(IOnLayoutChangeListener l) => layoutListeners.Add(l);
        public void RemoveOnLayoutChangeListener(IOnLayoutChangeListener l) => layoutListeners.Remove(l);

        // Taps the view: runs its click listener and Click handlers.
        public virtual bool PerformClick()
        {
            if (!Enabled) return false;
            bool handled = false;
            if (clickListener != null) { clickListener.OnClick(this); handled = true; }
            if (Click != null) { Click(this, EventArgs.Empty); handled = true; }
            return handled;
        }
        public virtual bool PerformLongClick()
        {
            if (!Enabled) return false;
            if (longClickListener != null && longClickListener.OnLongClick(this)) return true;
            if (LongClick != null) { var a = new LongClickEventArgs(true); LongClick(this, a); return a.Handled; }
            return false;
        }
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (touchListener != null && Enabled && touchListener.OnTouch(this, e)) return true;
            if (Touch != null) { var a = new TouchEventArgs(true, e); Touch(this, a); if (a.Handled) return true; }
            return OnTouchEvent(e);
        }
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            // Only an Up event does anything here, and a disabled view gives false; on Android a
            // clickable view consumes every event, Down included, and a disabled clickable one
            // still returns true.
            if (e.Action == MotionEventActions.Up && (Clickable || Click != null || clickListener != null)) return PerformClick();
            return false;
        }
        /// <summary>
        /// Always false in this stub, so KeyPress handlers, OnKeyDown and OnKeyUp are never reached
        /// from here, unlike Android, which routes key events to them.
        /// </summary>
        public virtual bool DispatchKeyEvent(KeyEvent e) => false;
        public virtual bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e) => false;
        public virtual bool OnKeyUp([GeneratedEnum] Keycode keyCode, KeyEvent e) => false;

        public virtual View FindViewById(int id) => id == Id && id != -1 ? this : null;
        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;
        public View FindViewWithTag(Java.Lang.Object tag)
        {
            if (Tag != null && Tag.Equals(tag)) return this;
            if (this is ViewGroup g) foreach (var c in g.Children) { var r = c.FindViewWithTag(tag); if (r != null) return r; }
            return null;
        }

        public void SetBackgroundColor(Color color) { Background = new ColorDrawable(color); }
        public void SetBackgroundDrawable(Drawable d) { Background = d; }
        public void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }
        public void SetPaddingRelative(int start, int top, int end, int bottom) => SetPadding(start, top, end, bottom);
        public void SetMinimumHeight(int minHeight) { MinimumHeight = minHeight; }
        public void SetWillNotDraw(bool willNotDraw) { }
        public void SetWillNotCacheDrawing(bool willNotCacheDrawing) { }
        public void DestroyDrawingCache() { }

        /// <summary>
        /// Both are empty in this stub: no draw or layout pass follows, whereas Android schedules
        /// one.
        /// </summary>
        public void Invalidate() { }
        public void RequestLayout() { }
        public void BringToFront() { ParentView?.MoveToFront(this); }
        /// <summary>
        /// Always sets HasFocus and returns true here; Android returns false for a view that is not
        /// focusable or not visible, and moves focus away from the previously focused view.
        /// </summary>
        public bool RequestFocus() { HasFocus = true; FocusChange?.Invoke(this, new FocusChangeEventArgs(true)); return true; }
        public bool RequestFocus([GeneratedEnum] FocusSearchDirection direction) => RequestFocus();
        public virtual void ClearFocus() { if (HasFocus) { HasFocus = false; FocusChange?.Invoke(this, new FocusChangeEventArgs(false)); } }
        /// <summary>
        /// Fills the whole display size from the resources' metrics; Android gives the visible part
        /// of the window, leaving out areas such as the status bar or an open keyboard.
        /// </summary>
        public void GetWindowVisibleDisplayFrame(Rect outRect)
        {
            var m = Resources.DisplayMetrics;
            outRect.Set(0, 0, m.WidthPixels, m.HeightPixels);
        }
        /// <summary>
        /// Uses only this view's own position, not its ancestors' offsets or the window's; Android
        /// adds those up to give screen coordinates.
        /// </summary>
        public void GetLocationOnScreen(int[] location) { if (location != null && location.Length >= 2) { location[0] = (int)GetX(); location[1] = (int)GetY(); } }

        public bool Post(Action action) { Host.PostOnUi(action); return true; }
        public bool PostDelayed(Action action, long delayMillis) { Host.PostOnUi(action, delayMillis); return true; }

        public void StartAnimation(Android.Views.Animations.Animation animation) { Animation = animation; animation?.RunInstantly(); }

        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);
        /// <summary>
        /// Takes the size out of each spec whatever its mode, so an Unspecified spec of size 0
        /// measures as 0; Android's default uses the suggested minimum size for Unspecified.
        /// </summary>
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));
        }
        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) { MeasuredWidth = measuredWidth; MeasuredHeight = measuredHeight; }
        /// <summary>
        /// OnSizeChanged is never called here, unlike Android, which calls it when the new bounds
        /// change the width or height.
        /// </summary>
        public void Layout(int l, int t, int r, int b)
        {
            int ol = Left, ot = Top, or = Right, ob = Bottom;
            bool changed = l != ol || t != ot || r != or || b != ob;
            Left = l; Top = t; Right = r; Bottom = b;
            OnLayout(changed, l, t, r, b);
            if (!changed) return;
            foreach (var x in layoutListeners.ToList()) x.OnLayoutChange(this, l, t, r, b, ol, ot, or, ob);
            LayoutChange?.Invoke(this, new LayoutChangeEventArgs(l, t, r, b, ol, ot, or, ob));
        }
        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }
        protected virtual void OnDraw(Canvas canvas) { }
        protected virtual void DispatchDraw(Canvas canvas) { }
        /// <summary>
        /// Only OnDraw then DispatchDraw; Android's draw also paints the background, scrollbars and
        /// foreground.
        /// </summary>
        public virtual void Draw(Canvas canvas) { OnDraw(canvas); DispatchDraw(canvas); }
        public virtual void ComputeScroll() { }
        protected virtual void OnFinishInflate() { }
        // Called by the layout inflater once the view's children are added.
        public void FinishInflate() => OnFinishInflate();
        protected virtual void OnConfigurationChanged(Configuration newConfig) { }
        protected virtual void OnAttachedToWindow() { }
        protected virtual void OnDetachedFromWindow() { }
        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh) { }
        protected virtual void OnVisibilityChanged(View changedView, [GeneratedEnum] ViewStates visibility) { }
        public virtual Android.Views.InputMethods.IInputConnection OnCreateInputConnection(Android.Views.InputMethods.EditorInfo outAttrs) => null;
        public void SetItemText(int id, string text) { if (FindViewById(id) is Android.Widget.TextView t) t.Text = text; }

        public override string ToString() => GetType().Name + (Id != -1 ? "#" + Id : "");
    }

    public enum LayerType { None = 0, Software = 1, Hardware = 2 }

    // Reads android: attributes from a layout's attribute set (references resolved when the set can resolve them).
    internal static class Attrs
    {
        public const string NS = "http://schemas.android.com/apk/res/android";

        public static string Get(IAttributeSet a, string name)
        {
            var v = a?.GetAttributeValue(NS, name);
            if (v != null && v.StartsWith("@") && !v.StartsWith("@+") && !v.StartsWith("@id/") && a is Android.Content.Res.IResourceReferenceResolver r)
            {
                var o = r.ResolveReference(v);
                if (o is float f) return f.ToString(System.Globalization.CultureInfo.InvariantCulture) + "px";
                if (o != null) return o.ToString();
            }
            return v;
        }

        public static int? Id(IAttributeSet a, string name)
        {
            var v = a?.GetAttributeValue(NS, name);
            return v != null && a is Android.Content.Res.IResourceReferenceResolver r ? r.ResolveId(v) : null;
        }

        public static float Dimension(string v, float def)
        {
            if (string.IsNullOrEmpty(v)) return def;
            v = v.Trim();
            int end = v.Length;
            while (end > 0 && char.IsLetter(v[end - 1])) end--;
            if (!float.TryParse(v.Substring(0, end), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var n)) return def;
            var m = Resources.System.DisplayMetrics;
            switch (v.Substring(end))
            {
                case "dp": case "dip": return n * m.Density;
                case "sp": return n * m.ScaledDensity;
                case "pt": return n * m.Xdpi / 72f;
                case "in": return n * m.Xdpi;
                case "mm": return n * m.Xdpi / 25.4f;
                default: return n;
            }
        }

        public static int Size(string v, int def)
        {
            if (v == "match_parent" || v == "fill_parent") return ViewGroup.LayoutParams.MatchParent;
            if (v == "wrap_content") return ViewGroup.LayoutParams.WrapContent;
            return (int)Math.Round(Dimension(v, def));
        }

        public static int Gravity(string v)
        {
            if (string.IsNullOrEmpty(v)) return 0;
            int g = 0;
            foreach (var part in v.Split('|'))
                switch (part.Trim())
                {
                    case "left": g |= (int)GravityFlags.Left; break;
                    case "right": g |= (int)GravityFlags.Right; break;
                    case "start": g |= (int)GravityFlags.Start; break;
                    case "end": g |= (int)GravityFlags.End; break;
                    case "top": g |= (int)GravityFlags.Top; break;
                    case "bottom": g |= (int)GravityFlags.Bottom; break;
                    case "center": g |= (int)GravityFlags.Center; break;
                    case "center_vertical": g |= (int)GravityFlags.CenterVertical; break;
                    case "center_horizontal": g |= (int)GravityFlags.CenterHorizontal; break;
                }
            return g;
        }
    }

    public class ViewGroup : View, IViewParent
    {
        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1, FillParent = -1, WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public LayoutParams(LayoutParams source) { Width = source.Width; Height = source.Height; }
            public LayoutParams(Context c, IAttributeSet attrs)
            {
                Width = Attrs.Size(Attrs.Get(attrs, "layout_width"), WrapContent);
                Height = Attrs.Size(Attrs.Get(attrs, "layout_height"), WrapContent);
            }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams m) { LeftMargin = m.LeftMargin; TopMargin = m.TopMargin; RightMargin = m.RightMargin; BottomMargin = m.BottomMargin; }
            }
            public MarginLayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                int all = Attrs.Size(Attrs.Get(attrs, "layout_margin"), 0);
                LeftMargin = Attrs.Size(Attrs.Get(attrs, "layout_marginLeft") ?? Attrs.Get(attrs, "layout_marginStart"), all);
                TopMargin = Attrs.Size(Attrs.Get(attrs, "layout_marginTop"), all);
                RightMargin = Attrs.Size(Attrs.Get(attrs, "layout_marginRight") ?? Attrs.Get(attrs, "layout_marginEnd"), all);
                BottomMargin = Attrs.Size(Attrs.Get(attrs, "layout_marginBottom"), all);
            }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
        }

        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        IViewParent IViewParent.Parent => Parent;
        public IReadOnlyList<View> Children => children;
        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        public bool AddStatesFromChildren { get; private set; }
        public void SetAddStatesFromChildren(bool addsStates) { AddStatesFromChildren = addsStates; }
        public bool ClipChildren { get; set; } = true;

        public virtual void AddView(View child) => AddView(child, -1);
        public virtual void AddView(View child, int index)
        {
            if (child == null) throw new ArgumentNullException(nameof(child));
            if (child.ParentView != null) throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            var lp = child.LayoutParameters;
            // A child without params gets them from its own inflated attributes when it has them;
            // Android's addView always uses GenerateDefaultLayoutParams in that case.
            if (lp == null) child.LayoutParameters = child.Attributes != null ? GenerateLayoutParams(child.Attributes) : GenerateDefaultLayoutParams();
            else if (!CheckLayoutParams(lp))
            {
                // Plain params from code or the inflater: keep their size, take the rest (gravity, weight, rules) from the child's layout attributes.
                var conv = child.Attributes != null ? GenerateLayoutParams(child.Attributes) : GenerateLayoutParams(lp);
                conv.Width = lp.Width;
                conv.Height = lp.Height;
                child.LayoutParameters = conv;
            }
            child.ParentView = this;
            if (index < 0 || index > children.Count) children.Add(child); else children.Insert(index, child);
            OnViewAdded(child);
        }
        public virtual void AddView(View child, LayoutParams @params) { child.LayoutParameters = @params; AddView(child, -1); }
        public virtual void AddView(View child, int index, LayoutParams @params) { child.LayoutParameters = @params; AddView(child, index); }
        public virtual void AddView(View child, int width, int height) { child.LayoutParameters = new LayoutParams(width, height); AddView(child, -1); }
        public virtual void RemoveView(View view)
        {
            if (view != null && children.Remove(view)) { view.ParentView = null; OnViewRemoved(view); }
        }
        public virtual void RemoveAllViews()
        {
            foreach (var c in children.ToList()) RemoveView(c);
        }
        public void ClearDisappearingChildren() { }
        // As on Android, only a group attached to a window (under a window's decor view) reports its children.
        public void AddChildrenForAccessibility(IList<View> outChildren)
        {
            View top = this;
            while (top.ParentView != null) top = top.ParentView;
            if (top.WindowRoot) foreach (var c in children) outChildren.Add(c);
        }
        internal void MoveToFront(View child) { if (children.Remove(child)) children.Add(child); }
        public virtual void OnViewAdded(View child) { }

        // Layout params of this group's own type, as Android makes them for children.
        protected virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        public virtual LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        protected virtual LayoutParams GenerateLayoutParams(LayoutParams p) => p;
        protected virtual bool CheckLayoutParams(LayoutParams p) => p != null;
        public virtual void OnViewRemoved(View child) { }

        public override View FindViewById(int id)
        {
            if (id == -1) return null;
            if (id == Id) return this;
            foreach (var c in children) { var r = c.FindViewById(id); if (r != null) return r; }
            return null;
        }

        /// <summary>
        /// Both branches go to View's dispatch, so children never receive touch events from their
        /// group in this stub; Android passes an event not intercepted to the child under the touch
        /// point.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent e) => OnInterceptTouchEvent(e) ? base.DispatchTouchEvent(e) : base.DispatchTouchEvent(e);
        public virtual bool OnInterceptTouchEvent(MotionEvent e) => false;
        /// <summary>
        /// Empty here, so children are never positioned by Layout on a group; on Android this
        /// method is abstract and each layout places its children.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b) { }
    }

    public class ViewTreeObserver : Java.Lang.Object
    {
        public interface IOnGlobalLayoutListener { void OnGlobalLayout(); }
        readonly List<IOnGlobalLayoutListener> listeners = new List<IOnGlobalLayoutListener>();
        public event EventHandler GlobalLayout;
        public bool IsAlive => true;
        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener l) => listeners.Add(l);
        public void RemoveGlobalOnLayoutListener(IOnGlobalLayoutListener l) => listeners.Remove(l);
        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener l) => listeners.Remove(l);
        /// <summary>
        /// Layout in this stub does not call this, so listeners only run when it is called
        /// directly, unlike Android, where every layout pass dispatches it.
        /// </summary>
        public void DispatchOnGlobalLayout()
        {
            foreach (var l in listeners.ToList()) l.OnGlobalLayout();
            GlobalLayout?.Invoke(this, EventArgs.Empty);
        }
    }

    public sealed class MotionEvent : Java.Lang.Object
    {
        readonly float x, y;
        public MotionEvent(MotionEventActions action, float x, float y) { Action = action; this.x = x; this.y = y; }
        /// <summary>
        /// The times and meta state are dropped in this stub, where Android keeps them on the
        /// event.
        /// </summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState) => new MotionEvent(action, x, y);
        public MotionEventActions Action { get; }
        public MotionEventActions ActionMasked => Action & MotionEventActions.Mask;
        public float GetX() => x;
        public float GetY() => y;
        public float GetX(int pointerIndex) => x;
        public float GetY(int pointerIndex) => y;
        /// <summary>
        /// Same as GetX and GetY here; Android's raw coordinates are relative to the screen, not
        /// the view.
        /// </summary>
        public float RawX => x;
        public float RawY => y;
        public void Recycle() { }
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
        public int RepeatCount => 0;
    }

    public interface IMenu
    {
        IMenuItem Add(string title);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IMenuItem Add(int groupId, int itemId, int order, int titleRes);
        ISubMenu AddSubMenu(string title);
        ISubMenu AddSubMenu(int groupId, int itemId, int order, string title);
        IMenuItem FindItem(int id);
        IMenuItem GetItem(int index);
        int Size();
        bool HasVisibleItems { get; }
        void Clear();
        void RemoveItem(int id);
        void SetGroupVisible(int group, bool visible);
    }

    public interface ISubMenu : IMenu
    {
        IMenuItem Item { get; }
        ISubMenu SetHeaderTitle(string title);
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        int GroupId { get; }
        int Order { get; }
        string TitleFormatted { get; }
        IMenuItem SetTitle(string title);
        IMenuItem SetTitle(int title);
        bool IsVisible { get; }
        bool IsEnabled { get; }
        bool IsChecked { get; }
        IMenuItem SetVisible(bool visible);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetChecked(bool @checked);
        IMenuItem SetCheckable(bool checkable);
        IMenuItem SetIcon(Drawable icon);
        IMenuItem SetIcon(int iconRes);
        Drawable Icon { get; }
        View ActionView { get; }
        IMenuItem SetActionView(View view);
        IMenuItem SetActionView(int resId);
        ActionProvider ActionProvider { get; }
        IMenuItem SetActionProvider(ActionProvider actionProvider);
        void SetShowAsAction(ShowAsAction actionEnum);
        ISubMenu SubMenu { get; }
        bool HasSubMenu { get; }
        bool ExpandActionView();
        bool CollapseActionView();
        bool IsActionViewExpanded { get; }
        Intent Intent { get; }
        IMenuItem SetIntent(Intent intent);
    }

    // A real menu: items with ids, titles, visibility and sub-menus.
    public class Menu : Java.Lang.Object, IMenu
    {
        readonly List<MenuItem> items = new List<MenuItem>();
        public Menu(Context context) { Context = context; }
        public Context Context { get; }
        public IReadOnlyList<MenuItem> Items => items;

        public IMenuItem Add(string title) => Add(0, 0, 0, title);
        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem(Context, groupId, itemId, order, title);
            // Items stay in the order they were added; Android's menu sorts them by their order
            // value.
            items.Add(item);
            return item;
        }
        public IMenuItem Add(int groupId, int itemId, int order, int titleRes) => Add(groupId, itemId, order, Context.GetString(titleRes));
        public ISubMenu AddSubMenu(string title) => AddSubMenu(0, 0, 0, title);
        public ISubMenu AddSubMenu(int groupId, int itemId, int order, string title)
        {
            var item = (MenuItem)Add(groupId, itemId, order, title);
            var sub = new SubMenu(Context, item);
            item.SetSubMenu(sub);
            return sub;
        }
        public IMenuItem FindItem(int id)
        {
            foreach (var i in items)
            {
                if (i.ItemId == id) return i;
                if (i.SubMenu != null) { var r = i.SubMenu.FindItem(id); if (r != null) return r; }
            }
            return null;
        }
        public IMenuItem GetItem(int index) => items[index];
        public int Size() => items.Count;
        public bool HasVisibleItems => items.Any(i => i.IsVisible);
        public void Clear() => items.Clear();
        /// <summary>
        /// Removes every item with that id; Android removes only the first one it finds.
        /// </summary>
        public void RemoveItem(int id) => items.RemoveAll(i => i.ItemId == id);
        public void SetGroupVisible(int group, bool visible) { foreach (var i in items.Where(i => i.GroupId == group)) i.SetVisible(visible); }
    }

    public class SubMenu : Menu, ISubMenu
    {
        public SubMenu(Context context, IMenuItem item) : base(context) { Item = item; }
        public IMenuItem Item { get; }
        public string HeaderTitle { get; private set; }
        public ISubMenu SetHeaderTitle(string title) { HeaderTitle = title; return this; }
    }

    public class MenuItem : Java.Lang.Object, IMenuItem
    {
        readonly Context context;
        public MenuItem(Context context, int groupId, int itemId, int order, string title)
        {
            this.context = context; GroupId = groupId; ItemId = itemId; Order = order; TitleFormatted = title;
        }
        public int ItemId { get; }
        public int GroupId { get; }
        public int Order { get; }
        public string TitleFormatted { get; private set; }
        public IMenuItem SetTitle(string title) { TitleFormatted = title; return this; }
        public IMenuItem SetTitle(int title) { TitleFormatted = context.GetString(title); return this; }
        public bool IsVisible { get; private set; } = true;
        public bool IsEnabled { get; private set; } = true;
        public bool IsChecked { get; private set; }
        public bool IsCheckable { get; private set; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public IMenuItem SetChecked(bool @checked) { IsChecked = @checked; return this; }
        public IMenuItem SetCheckable(bool checkable) { IsCheckable = checkable; return this; }
        public Drawable Icon { get; private set; }
        public IMenuItem SetIcon(Drawable icon) { Icon = icon; return this; }
        public IMenuItem SetIcon(int iconRes) { Icon = iconRes == 0 ? null : context.Resources.GetDrawable(iconRes); return this; }
        public View ActionView { get; private set; }
        public IMenuItem SetActionView(View view) { ActionView = view; return this; }
        public IMenuItem SetActionView(int resId) { ActionView = Host.LayoutInflater?.Invoke(context, resId, null); return this; }
        public ActionProvider ActionProvider { get; private set; }
        public IMenuItem SetActionProvider(ActionProvider actionProvider) { ActionProvider = actionProvider; return this; }
        // Support-library action provider and action-view class named in the menu resource (set by the menu inflater).
        public Java.Lang.Object SupportActionProvider { get; set; }
        public string ActionViewClass { get; set; }
        public string ActionProviderClass { get; set; }
        public ShowAsAction ShowAsAction { get; private set; }
        public void SetShowAsAction(ShowAsAction actionEnum) { ShowAsAction = actionEnum; }
        public ISubMenu SubMenu { get; private set; }
        internal void SetSubMenu(ISubMenu sub) { SubMenu = sub; }
        public bool HasSubMenu => SubMenu != null;
        public bool IsActionViewExpanded { get; private set; }
        /// <summary>
        /// Always succeeds here; Android returns false when the item has no collapsible action
        /// view.
        /// </summary>
        public bool ExpandActionView() { IsActionViewExpanded = true; return true; }
        public bool CollapseActionView() { IsActionViewExpanded = false; return true; }
        public Intent Intent { get; private set; }
        public IMenuItem SetIntent(Intent intent) { Intent = intent; return this; }
        public override string ToString() => TitleFormatted;
    }

    public class MenuInflater : Java.Lang.Object
    {
        readonly Context context;
        public MenuInflater(Context context) { this.context = context; }
        public void Inflate(int menuRes, IMenu menu) => Host.MenuInflater?.Invoke(context, menuRes, menu);
    }

    public class LayoutInflater : Java.Lang.Object
    {
        public LayoutInflater(Context context) { Context = context; }
        public Context Context { get; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            // With no inflater hook, or a null result, an empty FrameLayout is used; Android
            // throws when the layout resource cannot be found.
            var view = Host.LayoutInflater?.Invoke(Context, resource, root) ?? new Android.Widget.FrameLayout(Context);
            if (view == root) return root;   // a <merge> layout: its children are already in root
            if (root != null && attachToRoot) { root.AddView(view); return root; }
            // When a root is given but not attached to, the view keeps whatever params it had;
            // Android sets the root's generated layout params on it.
            return view;
        }
    }

    public abstract class ActionProvider : Java.Lang.Object
    {
        protected ActionProvider(Context context) { Context = context; }
        public Context Context { get; }
        public abstract View OnCreateActionView();
    }

    public class Window : Java.Lang.Object
    {
        readonly Context context;
        readonly Android.Widget.FrameLayout decor;
        public Window(Context context)
        {
            this.context = context;
            decor = new Android.Widget.FrameLayout(context);
            decor.WindowRoot = true;
        }
        public View DecorView => decor;
        public View ContentView => decor.ChildCount > 0 ? decor.GetChildAt(0) : null;
        public WindowManagerFlags Flags { get; private set; }
        public SoftInput SoftInputMode { get; private set; }
        public Drawable BackgroundDrawable { get; private set; }
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
        public readonly HashSet<WindowFeatures> Features = new HashSet<WindowFeatures>();

        public void SetContentView(View view)
        {
            decor.RemoveAllViews();
            // A view that already has a parent is taken from it silently; Android throws
            // IllegalStateException in that case.
            if (view != null) { if (view.ParentView != null) view.ParentView.RemoveView(view); decor.AddView(view); }
            Host.NotifyChanged();
        }
        internal readonly List<Android.App.ActionBar> Bars = new List<Android.App.ActionBar>();
        public View FindViewById(int id)
        {
            var v = decor.FindViewById(id);
            if (v != null) return v;
            foreach (var bar in Bars) { v = bar.CustomView?.FindViewById(id); if (v != null) return v; }
            return null;
        }
        public void AddFlags(WindowManagerFlags flags) { Flags |= flags; }
        public void ClearFlags(WindowManagerFlags flags) { Flags &= ~flags; }
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) { Flags = (Flags & ~mask) | (flags & mask); }
        /// <summary>
        /// Always true in this stub; Android returns whether the feature is supported and throws if
        /// content was already set.
        /// </summary>
        public bool RequestFeature(WindowFeatures featureId) => Features.Add(featureId) || true;
        public void SetBackgroundDrawable(Drawable drawable) { BackgroundDrawable = drawable; }
        public void SetSoftInputMode(SoftInput mode) { SoftInputMode = mode; }
        public void SetGravity(GravityFlags gravity) { Attributes.Gravity = gravity; }
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
        public GravityFlags Gravity { get; set; }
        public WindowManagerFlags Flags { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    public class Display : Java.Lang.Object
    {
        public void GetMetrics(DisplayMetrics outMetrics) => outMetrics.CopyFrom(Resources.System.DisplayMetrics);
        public void GetSize(Point outSize) { var m = Resources.System.DisplayMetrics; outSize.X = m.WidthPixels; outSize.Y = m.HeightPixels; }
        public int Width => Resources.System.DisplayMetrics.WidthPixels;
        public int Height => Resources.System.DisplayMetrics.HeightPixels;
        /// <summary>
        /// Fixed at Rotation0, unlike Android, which reports the display's current rotation.
        /// </summary>
        public SurfaceOrientation Rotation => SurfaceOrientation.Rotation0;
    }

    public enum SurfaceOrientation { Rotation0 = 0, Rotation90 = 1, Rotation180 = 2, Rotation270 = 3 }
}

namespace Android.Content
{
    sealed class WindowManagerImpl : Java.Lang.Object, Android.Views.IWindowManager
    {
        internal static readonly WindowManagerImpl Instance = new WindowManagerImpl();
        public Android.Views.Display DefaultDisplay { get; } = new Android.Views.Display();
    }
}

namespace Java.Lang
{
    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException() { }
        public IllegalStateException(string message) : base(message) { }
    }
    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException() { }
        public IllegalArgumentException(string message) : base(message) { }
    }
}
