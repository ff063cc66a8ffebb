// Stand-in for Android (Mono.Android): Android.Text (spans, HTML, text-change events), animations, input methods, surfaces, media, multidex.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Java.Lang
{
    public interface ICharSequence : IEnumerable<char>
    {
        int Length();
        char CharAt(int index);
    }

    public sealed partial class String : ICharSequence
    {
        public int Length() => ToString().Length;
        public char CharAt(int index) => ToString()[index];
        public IEnumerator<char> GetEnumerator() => ToString().GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Android.Text
{
    public interface ISpanned : Java.Lang.ICharSequence { }
    public interface IEditable : ISpanned { }

    public class SpannedString : Java.Lang.Object, ISpanned
    {
        readonly string text;
        public SpannedString(string text) { this.text = text ?? ""; }
        public int Length() => text.Length;
        public char CharAt(int index) => text[index];
        public IEnumerator<char> GetEnumerator() => text.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
        public override string ToString() => text;
    }

    public class Editable : SpannedString, IEditable
    {
        public Editable(string text) : base(text) { }
    }

    // HTML to plain text: tags dropped, <br>/<p> become line breaks, entities decoded.
    public static class Html
    {
        /// <summary>
        /// The result is plain text with every tag dropped, unlike Android, which keeps bold,
        /// italic and link formatting as spans.
        /// </summary>
        public static ISpanned FromHtml(string source)
        {
            if (source == null) return new SpannedString("");
            var s = Regex.Replace(source, @"<\s*br\s*/?\s*>", "\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"<\s*/\s*p\s*>", "\n\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"<[^>]*>", "");
            s = System.Net.WebUtility.HtmlDecode(s);
            return new SpannedString(s.TrimEnd('\n'));
        }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after) { Text = text; Start = start; BeforeCount = before; AfterCount = after; }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }

    public class TextPaint : Paint
    {
        public TextPaint() { }
        public TextPaint(Paint p) : base(p) { }
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod { }
    /// <summary>
    /// This method has no behaviour here, whereas Android's LinkMovementMethod opens a link when it
    /// is tapped.
    /// </summary>
    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        static readonly LinkMovementMethod instance = new LinkMovementMethod();
        public static IMovementMethod Instance => instance;
    }
}

namespace Android.Views.Animations
{
    // Animations finish at once: the view jumps to the end state and the end event fires.
    public abstract class Animation : Java.Lang.Object
    {
        public interface IAnimationListener
        {
            void OnAnimationStart(Animation animation);
            void OnAnimationEnd(Animation animation);
            void OnAnimationRepeat(Animation animation);
        }
        public class AnimationStartEventArgs : EventArgs
        {
            public AnimationStartEventArgs(Animation animation) { Animation = animation; }
            public Animation Animation { get; }
        }
        public class AnimationEndEventArgs : EventArgs
        {
            public AnimationEndEventArgs(Animation animation) { Animation = animation; }
            public Animation Animation { get; }
        }
        public class AnimationRepeatEventArgs : EventArgs
        {
            public AnimationRepeatEventArgs(Animation animation) { Animation = animation; }
            public Animation Animation { get; }
        }

        IAnimationListener listener;
        protected Animation() { }
        public long Duration { get; set; }
        public bool FillAfter { get; set; }
        public int RepeatCount { get; set; }
        public bool HasEnded { get; private set; }
        public bool HasStarted { get; private set; }
        public event EventHandler<AnimationStartEventArgs> AnimationStart;
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;
        public event EventHandler<AnimationRepeatEventArgs> AnimationRepeat;
        public void SetAnimationListener(IAnimationListener listener) { this.listener = listener; }
        /// <summary>
        /// Cancel only marks the animation ended and tells no listener, unlike Android, where
        /// cancelling a started animation calls the end listener.
        /// </summary>
        public void Cancel() { HasEnded = true; }
        public void Reset() { HasEnded = HasStarted = false; }
        public void Start() => RunInstantly();

        /// <summary>
        /// RepeatCount and FillAfter are never read, so AnimationRepeat never fires, unlike
        /// Android, which replays the animation RepeatCount more times.
        /// </summary>
        internal void RunInstantly()
        {
            HasStarted = true;
            HasEnded = false;
            listener?.OnAnimationStart(this);
            AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
            Host.PostOnUi(() =>
            {
                HasEnded = true;
                listener?.OnAnimationEnd(this);
                AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
            }, Duration);
        }
    }

    public class AlphaAnimation : Animation
    {
        public AlphaAnimation(float fromAlpha, float toAlpha) { FromAlpha = fromAlpha; ToAlpha = toAlpha; }
        public float FromAlpha { get; }
        public float ToAlpha { get; }
    }

    public class TranslateAnimation : Animation
    {
        public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta)
        { FromXDelta = fromXDelta; ToXDelta = toXDelta; FromYDelta = fromYDelta; ToYDelta = toYDelta; }
        public float FromXDelta { get; }
        public float ToXDelta { get; }
        public float FromYDelta { get; }
        public float ToYDelta { get; }
    }
}

namespace Android.Views.InputMethods
{
    [Flags]
    public enum ImeFlags { NoFullscreen = 33554432, NoExtractUi = 268435456, NoAccessoryAction = 536870912, NavigateNext = 134217728, NoEnterAction = 1073741824 }

    public enum ImeAction { ImeNull = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6, Previous = 7 }

    public class EditorInfo : Java.Lang.Object
    {
        public ImeFlags ImeOptions { get; set; }
    }

    public interface IInputConnection { }
}

namespace Android.Views
{
    public interface ISurfaceHolder
    {
        void AddCallback(ISurfaceHolderCallback callback);
        void RemoveCallback(ISurfaceHolderCallback callback);
        void SetFixedSize(int width, int height);
        void SetKeepScreenOn(bool screenOn);
    }

    public interface ISurfaceHolderCallback
    {
        void SurfaceChanged(ISurfaceHolder holder, [GeneratedEnum] Format format, int width, int height);
        void SurfaceCreated(ISurfaceHolder holder);
        void SurfaceDestroyed(ISurfaceHolder holder);
    }

    // The surface exists as soon as a callback is added.
    public class SurfaceView : View
    {
        sealed class SurfaceHolder : Java.Lang.Object, ISurfaceHolder
        {
            readonly List<ISurfaceHolderCallback> callbacks = new List<ISurfaceHolderCallback>();
            public void AddCallback(ISurfaceHolderCallback callback)
            {
                callbacks.Add(callback);
                // SurfaceChanged always reports width and height 0 and format Rgb565, and
                // SetFixedSize below does nothing, whereas Android reports the surface's real size
                // and format.
                Host.PostOnUi(() => { callback.SurfaceCreated(this); callback.SurfaceChanged(this, Format.Rgb565, 0, 0); });
            }
            public void RemoveCallback(ISurfaceHolderCallback callback) => callbacks.Remove(callback);
            public void SetFixedSize(int width, int height) { }
            public void SetKeepScreenOn(bool screenOn) { }
        }

        public SurfaceView(Context context) : base(context) { }
        public SurfaceView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SurfaceView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected SurfaceView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public ISurfaceHolder Holder { get; } = new SurfaceHolder();
    }
}

namespace Android.Support.Multidex
{
    public class MultiDexApplication : Android.App.Application
    {
        public MultiDexApplication() { }
        protected MultiDexApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
