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
        Java.Lang.Object[] GetSpans(int start, int end, Java.Lang.Class type);
        int GetSpanStart(Java.Lang.Object tag);
        int GetSpanEnd(Java.Lang.Object tag);
    }

    public interface ISpannable : ISpanned
    {
        void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);
        void RemoveSpan(Java.Lang.Object what);
    }

    public interface IEditable : ISpannable
    {
        IEditable Append(ICharSequence text);
        IEditable Append(char text);
        void Clear();
        IEditable Delete(int st, int en);
        IEditable Insert(int where, ICharSequence text);
        IEditable Replace(int st, int en, ICharSequence text);
        IInputFilter[] GetFilters();
        void SetFilters(IInputFilter[] filters);
    }

    public static class IEditableExtensions
    {
        public static IEditable Insert(this IEditable self, int where, string text) => self.Insert(where, new Java.Lang.String(text));

        public static IEditable Append(this IEditable self, string text) => self.Append(new Java.Lang.String(text));

        public static IEditable Replace(this IEditable self, int st, int en, string text) => self.Replace(st, en, new Java.Lang.String(text));
    }

    [Flags]
    public enum SpanTypes
    {
        InclusiveExclusive = 17,
        InclusiveInclusive = 18,
        ExclusiveExclusive = 33,
        ExclusiveInclusive = 34,
        Paragraph = 51,
    }

    public class SpannableString : Java.Lang.Object, ISpannable
    {
        protected string text;
        protected readonly List<(Java.Lang.Object What, int Start, int End)> spans = new List<(Java.Lang.Object, int, int)>();

        public SpannableString(string source) { text = source ?? ""; }

        public SpannableString(ICharSequence source) { text = source?.ToString() ?? ""; if (source is SpannableString s) spans.AddRange(s.spans); }

        public static SpannableString ValueOf(ICharSequence source) => source as SpannableString ?? new SpannableString(source);

        public char CharAt(int index) => text[index];

        public int Length() => text.Length;

        public ICharSequence SubSequenceFormatted(int start, int end) => new SpannableString(text.Substring(start, end - start));

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) { RemoveSpan(what); spans.Add((what, start, end)); }

        public void RemoveSpan(Java.Lang.Object what) => spans.RemoveAll(s => ReferenceEquals(s.What, what));

        public Java.Lang.Object[] GetSpans(int start, int end, Java.Lang.Class type) =>
            spans.Where(s => s.Start < end && s.End > start && (type == null || type.Type.IsInstanceOfType(s.What))).Select(s => s.What).ToArray();

        public int GetSpanStart(Java.Lang.Object tag) => spans.Where(s => ReferenceEquals(s.What, tag)).Select(s => s.Start).DefaultIfEmpty(-1).First();

        public int GetSpanEnd(Java.Lang.Object tag) => spans.Where(s => ReferenceEquals(s.What, tag)).Select(s => s.End).DefaultIfEmpty(-1).First();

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

        public IEditable Append(ICharSequence s) => Replace(text.Length, text.Length, s);

        public IEditable Append(char c) => Replace(text.Length, text.Length, new Java.Lang.String(c.ToString()));

        public IEditable Append(string s) => Replace(text.Length, text.Length, new Java.Lang.String(s));

        public void Clear() => Replace(0, text.Length, new Java.Lang.String(""));

        public IEditable Delete(int st, int en) => Replace(st, en, new Java.Lang.String(""));

        public IEditable Insert(int where, ICharSequence s) => Replace(where, where, s);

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

        public IInputFilter[] GetFilters() => filters;

        public void SetFilters(IInputFilter[] value) => filters = value ?? new IInputFilter[0];
    }

    public interface ITextWatcher
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(ICharSequence s, int start, int count, int after);
        void OnTextChanged(ICharSequence s, int start, int before, int count);
    }

    public interface INoCopySpan { }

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
            return new Java.Lang.String(source.ToString().Substring(start, keep));
        }
    }

    public class InputFilterAllCaps : Java.Lang.Object, IInputFilter
    {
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
        TextFlagCapCharacters = 4096,
        TextFlagCapWords = 8192,
        TextFlagCapSentences = 16384,
        TextFlagAutoCorrect = 32768,
        TextFlagAutoComplete = 65536,
        TextFlagMultiLine = 131072,
        TextFlagImeMultiLine = 262144,
        TextFlagNoSuggestions = 524288,
        TextVariationUri = 16,
        TextVariationEmailAddress = 32,
        TextVariationPersonName = 96,
        TextVariationPostalAddress = 112,
        TextVariationPassword = 128,
        TextVariationVisiblePassword = 144,
        NumberFlagSigned = 4096,
        NumberFlagDecimal = 8192,
        NumberVariationPassword = 16,
        DatetimeVariationDate = 16,
        MaskClass = 15,
        MaskVariation = 4080,
        MaskFlags = 16773120,
    }

    public static class TextUtils
    {
        public static bool IsEmpty(ICharSequence str) => str == null || str.Length() == 0;

        public static bool IsEmpty(string str) => string.IsNullOrEmpty(str);

        public static string Join(string delimiter, IEnumerable tokens) => string.Join(delimiter, tokens.Cast<object>());

        public static bool Equals(ICharSequence a, ICharSequence b) => a?.ToString() == b?.ToString();

        public static string HtmlEncode(string s) => System.Net.WebUtility.HtmlEncode(s);

        public static bool IsDigitsOnly(ICharSequence str) => str.ToString().All(char.IsDigit);

        public enum TruncateAt
        {
            Start = 0,
            Middle = 1,
            End = 2,
            Marquee = 3,
        }
    }
}
