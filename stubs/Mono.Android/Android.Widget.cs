// Stand-in for Android (Mono.Android): Android.Widget (layouts, text, buttons, images, lists and adapters, toasts, media controls).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation { Horizontal = 0, Vertical = 1 }
    public enum ToastLength { Short = 0, Long = 1 }
    public enum LayoutRules
    {
        LeftOf = 0, RightOf = 1, Above = 2, Below = 3, AlignBaseline = 4, AlignLeft = 5, AlignTop = 6, AlignRight = 7, AlignBottom = 8,
        AlignParentLeft = 9, AlignParentTop = 10, AlignParentRight = 11, AlignParentBottom = 12, CenterInParent = 13, CenterHorizontal = 14,
        CenterVertical = 15, StartOf = 16, EndOf = 17, AlignStart = 18, AlignEnd = 19, AlignParentStart = 20, AlignParentEnd = 21
    }

    public class FrameLayout : ViewGroup
    {
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { Gravity = (GravityFlags)Attrs.Gravity(Attrs.Get(attrs, "layout_gravity")); }
            public GravityFlags Gravity { get; set; } = (GravityFlags)(-1);
        }
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);
        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class LinearLayout : ViewGroup
    {
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { if (source is LayoutParams l) { Weight = l.Weight; Gravity = l.Gravity; } }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                Weight = Attrs.Dimension(Attrs.Get(attrs, "layout_weight"), 0);
                Gravity = (GravityFlags)Attrs.Gravity(Attrs.Get(attrs, "layout_gravity"));
            }
            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; } = (GravityFlags)(-1);
        }
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() =>
            Orientation == Orientation.Horizontal ? new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent) : new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);
        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (Attrs.Get(attrs, "orientation") == "vertical") Orientation = Orientation.Vertical;
            Gravity = (GravityFlags)Attrs.Gravity(Attrs.Get(attrs, "gravity"));
        }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Orientation Orientation { get; set; }
        public bool BaselineAligned { get; set; } = true;
        public GravityFlags Gravity { get; private set; }
        public void SetGravity(GravityFlags gravity) { Gravity = gravity; }
        /// <summary>
        /// Unlike Android, which changes only the horizontal bits and keeps the vertical ones, this
        /// replaces the whole gravity. SetVerticalGravity below does the same the other way round.
        /// </summary>
        public void SetHorizontalGravity(GravityFlags horizontalGravity) { Gravity = horizontalGravity; }
        public void SetVerticalGravity(GravityFlags verticalGravity) { Gravity = verticalGravity; }
    }

    public class RelativeLayout : ViewGroup
    {
        public new class LayoutParams : MarginLayoutParams
        {
            readonly Dictionary<LayoutRules, int> rules = new Dictionary<LayoutRules, int>();
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { if (source is LayoutParams l) foreach (var kv in l.rules) rules[kv.Key] = kv.Value; }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                foreach (LayoutRules rule in Enum.GetValues(typeof(LayoutRules)))
                {
                    var name = "layout_" + char.ToLowerInvariant(rule.ToString()[0]) + rule.ToString().Substring(1);
                    var v = attrs?.GetAttributeValue(Attrs.NS, name);
                    if (v == null) continue;
                    if (v == "true") rules[rule] = -1;
                    else if (v != "false") { var id = Attrs.Id(attrs, name); if (id.HasValue) rules[rule] = id.Value; }
                }
            }
            public void AddRule([GeneratedEnum] LayoutRules verb) { rules[verb] = -1; }
            public void AddRule([GeneratedEnum] LayoutRules verb, int subject) { rules[verb] = subject; }
        }
        public RelativeLayout(Context context) : base(context) { }
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);
        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public GravityFlags Gravity { get; private set; }
        public void SetGravity(GravityFlags gravity) { Gravity = gravity; }
        /// <summary>
        /// As in LinearLayout, these replace the whole gravity rather than only the horizontal or
        /// vertical part, as a device does.
        /// </summary>
        public void SetHorizontalGravity(GravityFlags horizontalGravity) { Gravity = horizontalGravity; }
        public void SetVerticalGravity(GravityFlags verticalGravity) { Gravity = verticalGravity; }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// Sets the offsets as given, with no clamping, while Android's ScrollView keeps the
        /// position inside the child's scrollable range.
        /// </summary>
        public void ScrollTo(int x, int y) { ScrollX = x; ScrollY = y; }
    }

    public class TextView : View
    {
        string text = "";
        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs == null) return;
            var t = Attrs.Get(attrs, "text");
            if (t != null) Text = t;
            Hint = Attrs.Get(attrs, "hint");
            var size = Attrs.Get(attrs, "textSize");
            if (size != null) TextSize = Attrs.Dimension(size, TextSize);
            var g = Attrs.Get(attrs, "gravity");
            if (g != null) Gravity = (GravityFlags)Attrs.Gravity(g);
            var color = Attrs.Get(attrs, "textColor");
            // Only a literal "#..." color is read. A resource reference such as @color/name is
            // left unset here, while a device resolves it.
            if (color != null && color.StartsWith("#")) { try { CurrentTextColor = Color.ParseColor(color); } catch (ArgumentException) { } }
            if (Attrs.Get(attrs, "singleLine") == "true") MaxLines = 1;
            else if (int.TryParse(Attrs.Get(attrs, "maxLines") ?? Attrs.Get(attrs, "lines"), out var lines)) MaxLines = lines;
        }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        // Setting the text raises TextChanged, as a TextWatcher would see it.
        public virtual string Text
        {
            get => text;
            set
            {
                var old = text;
                var n = value ?? "";
                BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(old, 0, old.Length, n.Length));
                text = n;
                Formatted = null;
                TextChanged?.Invoke(this, new TextChangedEventArgs(n, 0, old.Length, n.Length));
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(new Editable(n)));
            }
        }
        public ISpanned Formatted { get; private set; }
        public Java.Lang.ICharSequence TextFormatted
        {
            get => Formatted ?? (Java.Lang.ICharSequence)new Java.Lang.String(text);
            set { Text = value?.ToString(); Formatted = value as ISpanned; }
        }
        public void SetText(int resid) { Text = Context.GetString(resid); }
        public void Append(string t) { Text = text + t; }
        public string Hint { get; set; }
        public int Length() => text.Length;

        public Color CurrentTextColor { get; private set; } = Color.Black;
        public void SetTextColor(Color color) { CurrentTextColor = color; }
        public float TextSize { get => Paint.TextSize; set => Paint.TextSize = value; }
        /// <summary>
        /// The unit is ignored and size is stored as it is, while a device converts sp, dp or other
        /// units to pixels first.
        /// </summary>
        public void SetTextSize([GeneratedEnum] ComplexUnitType unit, float size) { TextSize = size; }
        public Typeface Typeface { get => Paint.Typeface; set => Paint.Typeface = value; }
        public void SetTypeface(Typeface tf) { Typeface = tf; }
        public void SetTypeface(Typeface tf, TypefaceStyle style) { Typeface = tf == null ? Typeface.Create((Typeface)null, (Typeface.TypefaceStyle)style) : Typeface.Create(tf, (Typeface.TypefaceStyle)style); }
        public Paint Paint { get; } = new Paint();
        public TextPaint TextPaint => new TextPaint(Paint);
        public GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Start;
        public int MaxLines { get; private set; } = int.MaxValue;
        /// <summary>
        /// SetSingleLine(false) leaves MaxLines as it was, while a device restores multi-line text.
        /// </summary>
        public void SetSingleLine(bool singleLine) { if (singleLine) MaxLines = 1; }
        public void SetSingleLine() => SetSingleLine(true);
        /// <summary>
        /// These size calls do nothing here, while a device sets the view's height or width limits.
        /// </summary>
        public void SetHeight(int pixels) { }
        public void SetWidth(int pixels) { }
        public void SetMaxHeight(int maxHeight) { }
        public void SetMaxWidth(int maxpixels) { }
        /// <summary>
        /// Compound drawables are not kept here, while a device draws them beside the text.
        /// </summary>
        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom) { }
        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom) { }
        public Android.Views.InputMethods.ImeAction ImeOptions { get; set; }
        /// <summary>
        /// The shadow and the selection are ignored here and nothing is stored.
        /// </summary>
        public void SetShadowLayer(float radius, float dx, float dy, Color color) { }
        public void SetSelection(int index) { }
        // Presses the keyboard's action key (Done/Search/Go).
        public bool PerformEditorAction(Android.Views.InputMethods.ImeAction action)
        {
            var a = new EditorActionEventArgs(false, action, null);
            EditorAction?.Invoke(this, a);
            return a.Handled;
        }
        public override string ToString() => base.ToString() + " \"" + text + "\"";
    }

    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }

    public class EditorActionEventArgs : EventArgs
    {
        public EditorActionEventArgs(bool handled, Android.Views.InputMethods.ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
        public bool Handled { get; set; }
        public Android.Views.InputMethods.ImeAction ActionId { get; }
        public KeyEvent Event { get; }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public string Error { get; set; }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public interface ICheckable
    {
        bool Checked { get; set; }
        void Toggle();
    }

    public abstract class CompoundButton : Button, ICheckable
    {
        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
        bool isChecked;
        protected CompoundButton(Context context) : base(context) { }
        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { if (Attrs.Get(attrs, "checked") == "true") isChecked = true; }
        protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public virtual bool Checked
        {
            get => isChecked;
            set { if (isChecked == value) return; isChecked = value; CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value)); }
        }
        public virtual void Toggle() => Checked = !Checked;
        /// <summary>
        /// Returns true whenever the button is enabled, even with no click listener, while Android
        /// returns whether a listener handled the click. A disabled button gives false and keeps
        /// its state.
        /// </summary>
        public override bool PerformClick() { if (!Enabled) return false; Toggle(); base.PerformClick(); return true; }
        /// <summary>
        /// Button drawables are ignored here, and the box keeps no image.
        /// </summary>
        public void SetButtonDrawable(int resId) { }
        public void SetButtonDrawable(Drawable d) { }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ToggleButton : CompoundButton
    {
        public ToggleButton(Context context) : base(context) { }
        public ToggleButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ToggleButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ToggleButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ImageView : View
    {
        public sealed class ScaleType : Java.Lang.Object
        {
            readonly string name;
            ScaleType(string name) { this.name = name; }
            public static ScaleType Center { get; } = new ScaleType("CENTER");
            public static ScaleType CenterCrop { get; } = new ScaleType("CENTER_CROP");
            public static ScaleType FitCenter { get; } = new ScaleType("FIT_CENTER");
            public static ScaleType FitXy { get; } = new ScaleType("FIT_XY");
            public static ScaleType Matrix { get; } = new ScaleType("MATRIX");
            public override string ToString() => name;
        }

        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var src = Attrs.Id(attrs, "src");
            if (src.HasValue && src.Value != 0) { ImageResourceId = src.Value; }
        }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Drawable Drawable { get; private set; }
        // The image resource id last set (0 when the image came from a bitmap or drawable).
        public int ImageResourceId { get; private set; }
        public ScaleType CurrentScaleType { get; private set; } = ScaleType.FitCenter;
        public virtual void SetImageDrawable(Drawable drawable) { Drawable = drawable; ImageResourceId = 0; }
        public virtual void SetImageBitmap(Bitmap bm) { Drawable = bm == null ? null : new BitmapDrawable(bm); ImageResourceId = 0; }
        public virtual void SetImageResource(int resId) { Drawable = resId == 0 ? null : Resources.GetDrawable(resId); ImageResourceId = resId; }
        public void SetScaleType(ScaleType scaleType) { CurrentScaleType = scaleType; }
        /// <summary>
        /// Color filters are ignored here, while a device tints the image.
        /// </summary>
        public void SetColorFilter(Color color) { }
        public void SetColorFilter(ColorFilter cf) { }
        /// <summary>
        /// Unlike Android, where this sets the image's alpha, this sets the whole view's Alpha. For
        /// example, 128 gives about 0.5.
        /// </summary>
        public void SetAlpha(int alpha) { Alpha = alpha / 255f; }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ProgressBar : View
    {
        int progress;
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (int.TryParse(Attrs.Get(attrs, "max"), out var max)) Max = max;
            if (int.TryParse(Attrs.Get(attrs, "progress"), out var p)) progress = Math.Min(Max, Math.Max(0, p));
            if (Attrs.Get(attrs, "indeterminate") == "true") Indeterminate = true;
        }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// Lowering Max does not pull the current progress down here, while Android clamps the
        /// progress to the new maximum.
        /// </summary>
        public int Max { get; set; } = 100;
        public bool Indeterminate { get; set; }
        public virtual int Progress
        {
            get => progress;
            set { int v = Math.Max(0, Math.Min(Max, value)); if (v == progress) return; progress = v; OnProgressSet(v, false); }
        }
        internal virtual void OnProgressSet(int value, bool fromUser) { }
    }

    public abstract class AbsSeekBar : ProgressBar
    {
        protected AbsSeekBar(Context context) : base(context) { }
        protected AbsSeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsSeekBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AbsSeekBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Drawable Thumb { get; set; }
    }

    public class SeekBar : AbsSeekBar
    {
        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser) { SeekBar = seekBar; Progress = progress; FromUser = fromUser; }
            public SeekBar SeekBar { get; }
            public int Progress { get; }
            public bool FromUser { get; }
        }
        public class StartTrackingTouchEventArgs : EventArgs
        {
            public StartTrackingTouchEventArgs(SeekBar seekBar) { SeekBar = seekBar; }
            public SeekBar SeekBar { get; }
        }
        public class StopTrackingTouchEventArgs : EventArgs
        {
            public StopTrackingTouchEventArgs(SeekBar seekBar) { SeekBar = seekBar; }
            public SeekBar SeekBar { get; }
        }
        public SeekBar(Context context) : base(context) { }
        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SeekBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected SeekBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        public event EventHandler<StartTrackingTouchEventArgs> StartTrackingTouch;
        public event EventHandler<StopTrackingTouchEventArgs> StopTrackingTouch;
        internal override void OnProgressSet(int value, bool fromUser) => ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, value, fromUser));
        // Drags the thumb to a value, as a user would.
        public void SlideTo(int value)
        {
            StartTrackingTouch?.Invoke(this, new StartTrackingTouchEventArgs(this));
            int v = Math.Max(0, Math.Min(Max, value));
            if (v != Progress) { base.Progress = v; }
            StopTrackingTouch?.Invoke(this, new StopTrackingTouchEventArgs(this));
        }
    }

    public class RatingBar : AbsSeekBar
    {
        public class RatingBarChangeEventArgs : EventArgs
        {
            public RatingBarChangeEventArgs(RatingBar ratingBar, float rating, bool fromUser) { RatingBar = ratingBar; Rating = rating; FromUser = fromUser; }
            public RatingBar RatingBar { get; }
            public float Rating { get; }
            public bool FromUser { get; }
        }
        float rating;
        public RatingBar(Context context) : base(context) { }
        public RatingBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (int.TryParse(Attrs.Get(attrs, "numStars"), out var n)) NumStars = n;
            var inv = System.Globalization.CultureInfo.InvariantCulture;
            if (float.TryParse(Attrs.Get(attrs, "stepSize"), System.Globalization.NumberStyles.Float, inv, out var step)) StepSize = step;
            if (float.TryParse(Attrs.Get(attrs, "rating"), System.Globalization.NumberStyles.Float, inv, out var r)) rating = r;
            if (Attrs.Get(attrs, "isIndicator") == "true") IsIndicator = true;
        }
        public RatingBar(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public RatingBar(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected RatingBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public event EventHandler<RatingBarChangeEventArgs> RatingBarChange;
        public int NumStars { get; set; } = 5;
        public float StepSize { get; set; } = 0.5f;
        public bool IsIndicator { get; set; }
        public float Rating
        {
            get => rating;
            set { SetRating(value, false); }
        }
        void SetRating(float value, bool fromUser)
        {
            // StepSize is not applied: the value is only clamped to 0..NumStars. For example, 3.3
            // stays 3.3, where a device with step 0.5 would report 3.5.
            float v = Math.Max(0, Math.Min(NumStars, value));
            if (v == rating) return;
            rating = v;
            RatingBarChange?.Invoke(this, new RatingBarChangeEventArgs(this, v, fromUser));
        }
        // Rates as a user tapping a star.
        public void RateByUser(float value) { if (!IsIndicator && Enabled) SetRating(value, true); }
    }

    public class Toast : Java.Lang.Object
    {
        readonly Context context;
        Toast(Context context, string text, ToastLength duration) { this.context = context; Text = text; Duration = duration; }
        public Toast(Context context) { this.context = context; }
        public string Text { get; private set; }
        public ToastLength Duration { get; set; }
        public View View { get; set; }
        public static Toast MakeText(Context context, string text, [GeneratedEnum] ToastLength duration) => new Toast(context, text, duration);
        public static Toast MakeText(Context context, int resId, [GeneratedEnum] ToastLength duration) => new Toast(context, context.GetString(resId), duration);
        public static Toast MakeText(Context context, Java.Lang.ICharSequence text, [GeneratedEnum] ToastLength duration) => new Toast(context, text?.ToString(), duration);
        public void SetText(string s) { Text = s; }
        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) { }
        // Shown toasts are kept in Host.Toasts for the device console to print.
        public void Show()
        {
            // Only the text is recorded. A toast that has only a View records null, and the
            // gravity and the duration have no effect.
            lock (Host.Toasts) Host.Toasts.Add(Text);
            Host.NotifyChanged();
        }
        /// <summary>
        /// Does nothing, while a device hides a toast that is showing.
        /// </summary>
        public void Cancel() { }
    }

    public interface IAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        int ViewTypeCount { get; }
        int GetItemViewType(int position);
        bool HasStableIds { get; }
        bool IsEmpty { get; }
        void RegisterDataSetObserver(Android.Database.DataSetObserver observer);
        void UnregisterDataSetObserver(Android.Database.DataSetObserver observer);
    }

    public interface IListAdapter : IAdapter
    {
        bool AreAllItemsEnabled();
        bool IsEnabled(int position);
    }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        readonly List<Android.Database.DataSetObserver> observers = new List<Android.Database.DataSetObserver>();
        protected BaseAdapter() { }
        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        public virtual int ViewTypeCount => 1;
        public virtual int GetItemViewType(int position) => 0;
        public virtual bool HasStableIds => false;
        public virtual bool IsEmpty => Count == 0;
        public virtual bool AreAllItemsEnabled() => true;
        public virtual bool IsEnabled(int position) => true;
        public virtual void RegisterDataSetObserver(Android.Database.DataSetObserver observer) { lock (observers) observers.Add(observer); }
        public virtual void UnregisterDataSetObserver(Android.Database.DataSetObserver observer) { lock (observers) observers.Remove(observer); }
        public virtual void NotifyDataSetChanged() { foreach (var o in Snapshot()) o.OnChanged(); }
        List<Android.Database.DataSetObserver> Snapshot() { lock (observers) return observers.ToList(); }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        protected BaseAdapter() { }
        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => Java.Lang.Object.FromValue(this[position]);
    }

    public class ArrayAdapter : BaseAdapter
    {
        protected readonly List<object> items;
        readonly Context context;
        readonly int resource;
        public ArrayAdapter(Context context, int resource) { this.context = context; this.resource = resource; items = new List<object>(); }
        public ArrayAdapter(Context context, int resource, System.Collections.IList objects) : this(context, resource) { foreach (var o in objects) items.Add(o); }
        public Context Context => context;
        public override int Count => items.Count;
        public override Java.Lang.Object GetItem(int position) => Java.Lang.Object.FromValue(items[position]);
        public override long GetItemId(int position) => position;
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // If the layout is not a TextView, this falls back to a plain TextView, while
            // Android's ArrayAdapter throws IllegalStateException.
            var view = convertView as TextView ?? (Host.LayoutInflater?.Invoke(context, resource, parent) as TextView) ?? new TextView(context);
            view.Text = items[position]?.ToString();
            return view;
        }
        public void Add(object item) { items.Add(item); NotifyDataSetChanged(); }
        public void Clear() { items.Clear(); NotifyDataSetChanged(); }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId) : base(context, textViewResourceId) { }
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : base(context, textViewResourceId, objects.ToList()) { }
        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : base(context, textViewResourceId, objects) { }
        public new T GetItem(int position) => (T)items[position];
        public void Add(T item) => base.Add(item);
        public void Remove(T item) { items.Remove(item); NotifyDataSetChanged(); }
    }

    // Adapter views ask their adapter for every item view (no recycling of off-screen rows).
    public abstract class AdapterView : ViewGroup
    {
        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
        public class ItemLongClickEventArgs : EventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) { Handled = handled; Parent = parent; View = view; Position = position; Id = id; }
            public bool Handled { get; set; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
        public class NothingSelectedEventArgs : EventArgs
        {
            public NothingSelectedEventArgs(AdapterView parent) { Parent = parent; }
            public AdapterView Parent { get; }
        }

        public const int InvalidPosition = -1;

        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<NothingSelectedEventArgs> NothingSelected;

        public abstract IAdapter RawAdapter { get; set; }
        public int Count => RawAdapter?.Count ?? 0;
        public int SelectedItemPosition { get; private set; } = InvalidPosition;
        public Java.Lang.Object SelectedItem => SelectedItemPosition >= 0 && SelectedItemPosition < Count ? RawAdapter.GetItem(SelectedItemPosition) : null;

        IAdapter observed;
        List<int> childTypes = new List<int>();
        internal void Watch(IAdapter adapter)
        {
            if (observed != null) observed.UnregisterDataSetObserver(watcher);
            observed = adapter;
            if (adapter != null) adapter.RegisterDataSetObserver(watcher);
            childTypes = new List<int>();   // a (re)set adapter starts with an empty recycler: no convertView
            Refresh();
        }
        Observer watcher => watcherField ??= new Observer(this);
        Observer watcherField;
        sealed class Observer : Android.Database.DataSetObserver
        {
            readonly AdapterView owner;
            public Observer(AdapterView owner) { this.owner = owner; }
            public override void OnChanged() => Host.RunOnUi(owner.Refresh);
            public override void OnInvalidated() => Host.RunOnUi(owner.Refresh);
        }

        // Rebuilds the child views from the adapter.
        // As on a device, a view is handed back as convertView only for an item of the same view type.
        public virtual void Refresh()
        {
            var old = Children.ToList();
            var oldTypes = childTypes;
            childTypes = new List<int>();
            RemoveAllViews();
            var a = RawAdapter;
            if (a == null) return;
            for (int i = 0; i < a.Count; i++)
            {
                int type = a.GetItemViewType(i);
                var convert = i < old.Count && i < oldTypes.Count && oldTypes[i] == type ? old[i] : null;
                var v = a.GetView(i, convert, this);
                if (v == null) continue;
                if (v.ParentView != null) v.ParentView.RemoveView(v);
                AddView(v);
                childTypes.Add(type);
            }
            if (SelectedItemPosition >= a.Count) SelectedItemPosition = a.Count - 1;
        }

        // Taps item 'position': raises ItemClick with the item's view.
        public virtual bool PerformItemClick(int position)
        {
            if (RawAdapter == null || position < 0 || position >= RawAdapter.Count) return false;
            var view = GetChildAt(position);
            var handler = ItemClick;
            if (handler == null) return false;
            handler(this, new ItemClickEventArgs(this, view, position, RawAdapter.GetItemId(position)));
            return true;
        }
        public virtual bool PerformItemClick(View view, int position, long id)
        {
            var handler = ItemClick;
            if (handler == null) return false;
            handler(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }
        public bool PerformItemLongClick(int position)
        {
            if (RawAdapter == null || position < 0 || position >= RawAdapter.Count) return false;
            var a = new ItemLongClickEventArgs(true, this, GetChildAt(position), position, RawAdapter.GetItemId(position));
            ItemLongClick?.Invoke(this, a);
            return ItemLongClick != null && a.Handled;
        }
        public virtual void SetSelection(int position)
        {
            if (RawAdapter == null || position < 0 || position >= RawAdapter.Count) { SelectedItemPosition = InvalidPosition; NothingSelected?.Invoke(this, new NothingSelectedEventArgs(this)); return; }
            bool changed = position != SelectedItemPosition;
            SelectedItemPosition = position;
            if (changed) ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, GetChildAt(position), position, RawAdapter.GetItemId(position)));
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        T adapter;
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual T Adapter { get => adapter; set { adapter = value; Watch(value); } }
        public override IAdapter RawAdapter { get => adapter; set => Adapter = (T)value; }
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, int viewType) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
        }
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => new LayoutParams(p);
        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;
        public class ScrollEventArgs : EventArgs
        {
            public ScrollEventArgs(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount) { View = view; FirstVisibleItem = firstVisibleItem; VisibleItemCount = visibleItemCount; TotalItemCount = totalItemCount; }
            public AbsListView View { get; }
            public int FirstVisibleItem { get; }
            public int VisibleItemCount { get; }
            public int TotalItemCount { get; }
        }
        protected AbsListView(Context context) : base(context) { }
        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// Scroll is never raised: this view does not scroll, while a device raises it as the list
        /// moves.
        /// </summary>
        public event EventHandler<ScrollEventArgs> Scroll;
        public Drawable Selector { get; set; }
        readonly HashSet<int> checkedItems = new HashSet<int>();
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ListView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr) { }
        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Drawable Divider { get; set; }
        public int DividerHeight { get; set; }
        readonly List<View> headers = new List<View>(), footers = new List<View>();
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context) { }
        public GridView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (int.TryParse(Attrs.Get(attrs, "numColumns"), out var n)) NumColumns = n;
        }
        public GridView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }
        public GridView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context, attrs) { }
        protected GridView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int NumColumns { get; private set; } = 1;
        public void SetNumColumns(int numColumns) { NumColumns = numColumns; }
        public int ColumnWidth { get; private set; }
        public int HorizontalSpacing { get; private set; }
        public int VerticalSpacing { get; private set; }
        /// <summary>
        /// Ignored here, while a device aligns the items in their cells.
        /// </summary>
        public void SetGravity(GravityFlags gravity) { }
    }

    public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        protected AbsSpinner(Context context) : base(context) { }
        protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsSpinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AbsSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class PopupWindow : Java.Lang.Object
    {
        public PopupWindow() { }
        public PopupWindow(Context context) { }
        public PopupWindow(View contentView, int width, int height) : this(contentView, width, height, false) { }
        public PopupWindow(View contentView, int width, int height, bool focusable) { ContentView = contentView; Width = width; Height = height; Focusable = focusable; }
        public View ContentView { get; set; }
        public View Anchor { get; private set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool Focusable { get; set; }
        public bool IsShowing { get; private set; }
        public event EventHandler DismissEvent;
        /// <summary>
        /// The background is ignored here.
        /// </summary>
        public void SetBackgroundDrawable(Drawable background) { }
        public void ShowAsDropDown(View anchor) => ShowAsDropDown(anchor, 0, 0);
        /// <summary>
        /// The offsets are ignored and the popup is only recorded as showing, while a device places
        /// it below the anchor, shifted by them.
        /// </summary>
        public void ShowAsDropDown(View anchor, int xoff, int yoff) { Anchor = anchor; IsShowing = true; Host.Popups.Remove(this); Host.Popups.Add(this); Host.NotifyChanged(); }
        public void Dismiss() { if (!IsShowing) return; IsShowing = false; Host.Popups.Remove(this); DismissEvent?.Invoke(this, EventArgs.Empty); Host.NotifyChanged(); }
        /// <summary>
        /// Does nothing here, while a device re-applies the popup's size and position.
        /// </summary>
        public void Update() { }
    }

    public class MediaController : FrameLayout
    {
        public interface IMediaPlayerControl
        {
            bool CanPause();
            bool CanSeekBackward();
            bool CanSeekForward();
            int AudioSessionId { get; }
            int BufferPercentage { get; }
            int CurrentPosition { get; }
            int Duration { get; }
            bool IsPlaying { get; }
            void Pause();
            void SeekTo(int pos);
            void Start();
        }

        public MediaController(Context context) : base(context) { }
        public MediaController(Context context, bool useFastForward) : base(context) { }
        public MediaController(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected MediaController(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public IMediaPlayerControl Player { get; private set; }
        public View AnchorView { get; private set; }
        public bool IsShowing { get; private set; }
        public virtual void SetMediaPlayer(IMediaPlayerControl player) { Player = player; }
        public virtual void SetAnchorView(View view) { AnchorView = view; }
        /// <summary>
        /// The controller stays shown until Hide is called, while a device hides it after a default
        /// timeout of about three seconds.
        /// </summary>
        public virtual void Show() { IsShowing = true; Host.MediaControllers.Remove(this); Host.MediaControllers.Add(this); Host.NotifyChanged(); }
        /// <summary>
        /// The timeout is ignored, so the controller never hides by itself.
        /// </summary>
        public virtual void Show(int timeout) => Show();
        public virtual void Hide() { IsShowing = false; Host.MediaControllers.Remove(this); Host.NotifyChanged(); }
        // The controller's pause button: pauses a playing player, else starts it, and stays shown.
        public void PressPausePlay()
        {
            if (Player == null) return;
            if (Player.IsPlaying) Player.Pause(); else Player.Start();
            Show();
        }
        /// <summary>
        /// The listeners are dropped, and no next or previous buttons are shown.
        /// </summary>
        public virtual void SetPrevNextListeners(IOnClickListener next, IOnClickListener prev) { }
        /// <summary>
        /// Always false here: key events are not handled, while a device's controller acts on media
        /// keys and shows itself.
        /// </summary>
        public override bool DispatchKeyEvent(KeyEvent e) => false;
    }

    public class VideoView : SurfaceView, MediaController.IMediaPlayerControl
    {
        public VideoView(Context context) : base(context) { }
        public VideoView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public VideoView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected VideoView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler Completion;
        public event EventHandler Prepared;
        public string VideoPath { get; private set; }
        public MediaController MediaController { get; private set; }
        public void SetMediaController(MediaController controller) { MediaController = controller; controller?.SetMediaPlayer(this); }
        /// <summary>
        /// Prepared is raised at once, on the caller's thread, for any path, even a missing file. A
        /// device prepares asynchronously and reports an error if the media cannot be opened.
        /// </summary>
        public void SetVideoPath(string path) { VideoPath = path; Prepared?.Invoke(this, EventArgs.Empty); }
        public void SetVideoURI(Android.Net.Uri uri) => SetVideoPath(uri?.ToString());
        public bool IsPlaying { get; private set; }
        public int CurrentPosition { get; private set; }
        /// <summary>
        /// Gives 0 once a path is set, while a device gives the media length in milliseconds.
        /// </summary>
        public int Duration => VideoPath == null ? -1 : 0;
        /// <summary>
        /// Buffering and audio session are fixed values here and are not read from any media.
        /// </summary>
        public int BufferPercentage => 100;
        public int AudioSessionId => 0;
        public bool CanPause() => true;
        public bool CanSeekBackward() => true;
        public bool CanSeekForward() => true;
        /// <summary>
        /// Only sets the flag, and CurrentPosition does not advance while playing.
        /// </summary>
        public void Start() { if (VideoPath != null) IsPlaying = true; }
        public void Pause() { IsPlaying = false; }
        public void Resume() => Start();
        public void SeekTo(int msec) { CurrentPosition = msec; }
        public void StopPlayback() { IsPlaying = false; CurrentPosition = 0; }
        // Plays to the end (the stand-in has no real media clock).
        public void PlayToEnd() { IsPlaying = false; Completion?.Invoke(this, EventArgs.Empty); }
    }
}

namespace Android.Database
{
    public abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged() { }
        public virtual void OnInvalidated() { }
    }
}
