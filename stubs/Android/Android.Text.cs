// Stand-in for Mono.Android's Android.Text, Android.Text.Style and Android.Text.Method: styled
// text with spans (clickable spans stay reachable for taps) and text-change events.
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int beforeCount, int afterCount)
        {
            Text = text;
            Start = start;
            BeforeCount = beforeCount;
            AfterCount = afterCount;
        }

        public IEnumerable<char> Text { get; }

        public int Start { get; }

        public int BeforeCount { get; }

        public int AfterCount { get; }
    }

    public interface ITextWatcher
    {
        void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after);
        void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count);
        void AfterTextChanged(IEditable s);
    }

    public interface IEditable : Java.Lang.ICharSequence
    {
        int Length();
        IEditable Replace(int st, int en, Java.Lang.ICharSequence text);
    }

    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        NumberFlagDecimal = 8192,
        TextVariationPassword = 128,
        TextVariationVisiblePassword = 144,
    }

    [Flags]
    public enum SpanTypes
    {
        ExclusiveExclusive = 33,
    }

    public class SpannableStringBuilder : Java.Lang.Object, Java.Lang.ICharSequence
    {
        readonly string text;

        public SpannableStringBuilder(string text)
        {
            this.text = text ?? "";
        }

        /// <summary>Each span with its start and end.</summary>
        public List<(Java.Lang.Object Span, int Start, int End)> Spans { get; } = new List<(Java.Lang.Object, int, int)>();

        /// <summary>
        /// The flags are ignored and start and end go unchecked, and every call appends a new
        /// entry. Android throws for a range outside the text, and setting a span again moves it
        /// rather than adding a second copy.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            Spans.Add((what, start, end));
        }

        public override string ToString() => text;
    }

    public class TextPaint : Paint
    {
    }

    [Obsolete("Android deprecated this class; the app only imports it.")]
    public class ClipboardManager : Java.Lang.Object
    {
    }
}

namespace Android.Text.Style
{
    public abstract class CharacterStyle : Java.Lang.Object
    {
        public virtual void UpdateDrawState(Android.Text.TextPaint tp)
        {
        }
    }

    public abstract class ClickableSpan : CharacterStyle
    {
        public abstract void OnClick(View widget);
    }

    public class URLSpan : ClickableSpan
    {
        public URLSpan(string url)
        {
            URL = url;
        }

        public string URL { get; }

        public override void OnClick(View widget)
        {
            var intent = new Android.Content.Intent(Android.Content.Intent.ActionView, Android.Net.Uri.Parse(URL));
            widget.Context.StartActivity(intent);
        }

        public override void UpdateDrawState(Android.Text.TextPaint ds)
        {
            ds.UnderlineText = true;
        }
    }

    public class UnderlineSpan : CharacterStyle
    {
    }

    public class TypefaceSpan : CharacterStyle
    {
        public TypefaceSpan(Typeface typeface)
        {
            Typeface = typeface;
        }

        public Typeface Typeface { get; }
    }

    public class ForegroundColorSpan : CharacterStyle
    {
        public ForegroundColorSpan(Color color)
        {
            ForegroundColor = color;
        }

        public Color ForegroundColor { get; }
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod
    {
    }

    /// <summary>
    /// Handles no taps here. On Android, it finds the clickable span under a touch on the text and
    /// calls its OnClick.
    /// </summary>
    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static LinkMovementMethod Instance { get; } = new LinkMovementMethod();
    }
}
