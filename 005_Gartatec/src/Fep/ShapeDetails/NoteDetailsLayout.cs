/*
 * Presents the comment and style form for a note and keeps every edited value in its own
 * properties rather than on the note; NoteDetailsActivity later reads and applies them. InitData
 * first builds the font size entries, pairing display strings from a resource array with
 * FontSizeOption values. It then fills the properties from the note, or from defaults when there
 * is none. Each item's Getter and Setter ignore the note argument and go through these properties,
 * so the note stays untouched until the activity commits. A color picker launcher, registered
 * separately, is handed to the color item.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Gartatec.Droid.App;
using Gartatec.Droid.Converters;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Model;
using Gartatec.ValvoLio;
using System;
using System.Collections.Generic;
using Gartatec.Fep;

namespace Gartatec.Fep.ShapeDetails
{
    public class NoteDetailsLayout : DetailItemsLayout<INote>
    {
        #region Private Fields
        /// <summary>
        /// Set by RegisterForActivityResult; the color item receives whatever value this field
        /// holds when the sections are built.
        /// </summary>
        private DetailItemLauncher<Color?> _pickColorLauncher;
        private List<FontSizeEntry> _fontSizeEntries;
        #endregion

        #region Public Properties
        public string Comment { get; private set; }
        public bool IsArrowVisible { get; private set; } = true;
        public bool IsSaveToList { get; private set; }
        public string NoteFontName { get; private set; }
        public int FontSizeValue { get; private set; }
        public uint FontColor { get; private set; }
        #endregion

        #region Constructors
        public NoteDetailsLayout(Context context) : base(context)
        {
        }

        public NoteDetailsLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public NoteDetailsLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public NoteDetailsLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public NoteDetailsLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        #endregion

        #region Protected Method
        protected override void InitData(INote note)
        {
            base.InitData(note);

            // The font size entries are built first because the no-note branch of InitCommentData
            // looks up the default size in them.
            InitFontSizeEntry();
            InitCommentData(note);
        }

        private void InitFontSizeEntry() 
        {
            var sizeText = Resources.GetStringArray(Resource.Array.normal_fragment_size_entries);
            var values = GetFontSizeData();

            _fontSizeEntries = new List<FontSizeEntry>();
            // Entries are paired by index, so the string array must have no more items than
            // FontSizeOption has values.
            for (int i = 0; i < sizeText.Length; i++)
            {
                _fontSizeEntries.Add(new FontSizeEntry(sizeText[i], values[i]));
            }
        }

        private List<int> GetFontSizeData()
        {
            return CommonUtil.EnumToList<FontSizeOption, int>();
        }

        private void InitCommentData(INote note)
        {
            if (note != null)
            {
                Comment = note.Label;
                IsArrowVisible = note.IsArrowVisible;
                NoteFontName = note.NoteFont.Name;
                FontSizeValue = (int)note.NoteFont.Size;
                FontColor = note.NoteFont.Color;
            }
            else
            {
                Comment = string.Empty;
                NoteFontName = TypefaceUtil.GetTypefaceName(Typeface.Default);
                // The default summary text is matched against the entry names, and its index picks
                // the value. For example, if it equals the second entry's text, FontSizeValue
                // becomes the second value from GetFontSizeData. The text must match an entry,
                // since FindIndex returns -1 otherwise.
                FontSizeValue = GetFontSizeData()[_fontSizeEntries.FindIndex(p => p.Name.Equals(
                    GetString(Resource.String.normal_fragment_size_default_summary)))];
                // Opaque black as unsigned ARGB, 0xFF000000.
                FontColor = (uint)Color.Black.ToArgb();
            }
        }

        public override void RegisterForActivityResult(IActivityResultLauncherRegister creator)
        {
            _pickColorLauncher = new DetailItemLauncher<Color?>(action => creator.RegisterForActivityResult(
                new PickColorContract(), new PickColorCallback(action)));
        }

        protected override List<DetailSection> InitDetailSections()
        {
            var sections = new List<DetailSection>();

            var commentSection = new DetailSection(this) { Title = GetString(Resource.String.tv_comment_category_title), BoldTitle = true };
            sections.Add(commentSection);

            // Declared before the list action so that action's result handler can refresh it, but
            // added after it, so the list row shows above the text field.
            var commentItem = new LongEditTextItem<INote>(this)
            {
                Title = GetString(Resource.String.normal_fragment_comment_title),
                DescriptionColor = Color.Black,
                Hint = GetString(Resource.String.normal_fragment_comment_hint),
                Getter = n => Comment,
                Setter = (n, s) => Comment = s
            };

            commentSection.AddItem(new ActionItem<INote, string>(this)
            {
                Title = GetString(Resource.String.select_from_list),
                Action = ai => 
                {
                    var intent = Gartatec.ValvoLio.App.PredefineTextsActivity.CreateIntent(
                        Context, typeof(Gartatec.ValvoLio.App.CommentListActivity), Comment);
                    ai.StartActivityForResult(intent);
                },
                OnActivityResultAction = (i, code, result, data) =>
                {
                    if (result == (int)Android.App.Result.Ok)
                    {
                        // Appends the picked text on a new line: a Comment of "A" plus a pick of
                        // "B" gives "A\nB", while an empty Comment gives just "B". The refresh is
                        // needed because Comment changed outside the item.
                        var separate = string.IsNullOrEmpty(Comment) ? string.Empty : "\n";
                        Comment = Comment + separate + Gartatec.ValvoLio.App.PredefineTextsActivity.GetPredefineText(data);
                        commentItem.RefreshItem();
                    }
                }
            });
            commentSection.AddItem(commentItem);

            commentSection.AddItem(new SwitchItem<INote>(this)
            {
                Title = GetString(Resource.String.normal_fragment_savelist_title),
                Getter = n => IsSaveToList,
                Setter = (n, b) => IsSaveToList = b
            });

            commentSection.AddItem(new SwitchItem<INote>(this)
            {
                Title = GetString(Resource.String.normal_fragment_showarrow_title),
                Getter = n => IsArrowVisible,
                Setter = (n, b) => IsArrowVisible = b
            });

            var styleSection = new DetailSection(this) { Title = GetString(Resource.String.tv_comment_commentstyle), BoldTitle = true };
            sections.Add(styleSection);

            styleSection.AddItem(new FontItem<INote>(this)
            {
                Getter = n => TypefaceUtil.GetTypeface(NoteFontName),
                Setter = (n, t) => NoteFontName = TypefaceUtil.GetTypefaceName(t)
            });

            styleSection.AddItem(new ListItem<INote, int>(this)
            {
                Title = GetString(Resource.String.normal_fragment_size_title),
                Data = GetFontSizeData(),
                Getter = n => FontSizeValue,
                Setter = (n, s) => FontSizeValue = s,
                Formatter = FontSizeValueToEntry
            });

            styleSection.AddItem(new ColorItem<INote, uint>(this, _pickColorLauncher)
            {
                Title = GetString(Resource.String.normal_fragment_color_title),
                Getter = n => FontColor,
                Setter = (n, c) => FontColor = c,
                Converter = UintColorConverter.Instance,
            });

            return sections;
        }

        /// <summary>
        /// Linear search over the entries; a value with no entry is shown as an empty string.
        /// </summary>
        private string FontSizeValueToEntry(int value) 
        {
            foreach (var entry in _fontSizeEntries)
            {
                if (value.Equals(entry.Value))
                {
                    return entry.Name;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// One display name paired with its FontSizeOption value.
        /// </summary>
        private class FontSizeEntry
        {
            public string Name { get; set; }
            public int Value { get; set; }

            public FontSizeEntry(string name, int value)
            {
                Name = name;
                Value = value;
            }
        }
        #endregion
    }
}
