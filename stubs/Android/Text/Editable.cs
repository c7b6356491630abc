// Stand-in for the Android host: editable and styled text of Android.Text (IEditable, ISpanned,
// SpannableString(Builder)), text watchers, input filters and types, and TextUtils. Spans are kept, not
// rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Java.Lang;

namespace Android.Text
{
    public interface ISpanned : ICharSequence
    {
    }

    public interface ISpannable : ISpanned
    {
    }

    public interface IEditable : ISpannable
    {
        void Clear();
        IEditable Delete(int st, int en);
        IEditable Insert(int where, ICharSequence text);
    }

    public static class IEditableExtensions
    {
        public static IEditable Insert(this IEditable self, int where, string text) => self.Insert(where, new Java.Lang.String(text));
    }

    [Flags]
    public enum SpanTypes
    {
        InclusiveExclusive = 17,
    }

    public class SpannableString : Java.Lang.Object, ISpannable
    {
        protected string text;
        protected readonly List<(Java.Lang.Object What, int Start, int End)> spans = new List<(Java.Lang.Object, int, int)>();

        public SpannableString(string source) { text = source ?? ""; }

        public SpannableString(ICharSequence source) { text = source?.ToString() ?? ""; if (source is SpannableString s) spans.AddRange(s.spans); }

        public int Length() => text.Length;

        /// <summary>
        /// The flags argument is ignored and start and end are not checked, unlike Android, which
        /// keeps the flags with the span and throws IndexOutOfBoundsException for a range outside
        /// the text.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) { RemoveSpan(what); spans.Add((what, start, end)); }

        public void RemoveSpan(Java.Lang.Object what) => spans.RemoveAll(s => ReferenceEquals(s.What, what));

        public IEnumerator<char> GetEnumerator() => text.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => text.GetEnumerator();

        public override string ToString() => text;
    }

    /// <summary>Editable text; an owner (a TextView) hears of each change.</summary>
    public class SpannableStringBuilder : SpannableString, IEditable
    {
        private IInputFilter[] filters = new IInputFilter[0];

        public SpannableStringBuilder() : base("") { }

        public SpannableStringBuilder(string text) : base(text) { }

        public SpannableStringBuilder(ICharSequence text) : base(text) { }

        /// <summary>Called with (start, before, count) after a change.</summary>
        internal Action<string, int, int, int> Changing;
        internal Action<int, int, int> Changed;

        public void Clear() => Replace(0, text.Length, new Java.Lang.String(""));

        public IEditable Delete(int st, int en) => Replace(st, en, new Java.Lang.String(""));

        public IEditable Insert(int where, ICharSequence s) => Replace(where, where, s);

        /// <summary>
        /// Spans keep their old offsets after a replace here, unlike Android, which moves or
        /// resizes each span around the changed range.
        /// </summary>
        public IEditable Replace(int st, int en, ICharSequence s)
        {
            string insert = s?.ToString() ?? "";
            foreach (var f in filters)
            {
                var filtered = f.FilterFormatted(new Java.Lang.String(insert), 0, insert.Length, this, st, en);
                if (filtered != null) insert = filtered.ToString();
            }
            Changing?.Invoke(text, st, en - st, insert.Length);
            text = text.Substring(0, st) + insert + text.Substring(en);
            Changed?.Invoke(st, en - st, insert.Length);
            return this;
        }

        /// <summary>Sets the whole text without filters (TextView.Text).</summary>
        internal void SetText(string value) => text = value ?? "";

        public void SetFilters(IInputFilter[] value) => filters = value ?? new IInputFilter[0];
    }

    public interface ITextWatcher
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(ICharSequence s, int start, int count, int after);
        void OnTextChanged(ICharSequence s, int start, int before, int count);
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int beforeCount, int afterCount)
        {
            Text = text; Start = start; BeforeCount = beforeCount; AfterCount = afterCount;
        }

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

    public interface IInputFilter
    {
        ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        public InputFilterLengthFilter(int max) { Max = max; }

        public int Max { get; }

        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            int keep = Max - (dest.Length() - (dend - dstart));
            if (keep <= 0) return new Java.Lang.String("");
            if (keep >= end - start) return null;
            // This cuts after keep characters even when that splits a surrogate pair, unlike
            // Android, which then keeps one character fewer.
            return new Java.Lang.String(source.ToString().Substring(start, keep));
        }
    }

    public class InputFilterAllCaps : Java.Lang.Object, IInputFilter
    {
        /// <summary>
        /// This always returns an upper-cased copy made with the invariant culture, unlike Android,
        /// which returns null when the source has no lower-case letter.
        /// </summary>
        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend) =>
            new Java.Lang.String(source.ToString().Substring(start, end - start).ToUpperInvariant());
    }

    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        ClassDatetime = 4,
        TextFlagCapWords = 8192,
        TextFlagCapSentences = 16384,
        TextFlagMultiLine = 131072,
        TextFlagNoSuggestions = 524288,
        TextVariationUri = 16,
        TextVariationEmailAddress = 32,
        TextVariationPersonName = 96,
        TextVariationPostalAddress = 112,
        TextVariationPassword = 128,
        NumberFlagSigned = 4096,
        NumberFlagDecimal = 8192,
        DatetimeVariationDate = 16,
    }

    public static class TextUtils
    {
        public static bool IsEmpty(ICharSequence str) => str == null || str.Length() == 0;

        public enum TruncateAt
        {
            End = 2,
        }
    }
}
