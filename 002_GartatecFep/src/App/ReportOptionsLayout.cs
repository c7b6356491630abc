/*
 * Turns a list of PrintOption objects into editable detail items in a single section, one item per
 * option chosen by its type. Each item's Getter and Setter close over its PrintOption, so edits
 * are written straight into the option objects the caller supplied rather than into a copy.
 * Signature items open a handwriting screen and store the returned file path in the option.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Gartatec.Droid.DetailItems;
using Gartatec.Print;
using System.Collections.Generic;
using System.Linq;
using Gartatec.ValvoLio.Setting;

namespace Gartatec.Fep.App
{
    public class ReportOptionsLayout : DetailItemsLayout<string>
    {
        public string Purpose { set; get; }

        public IEnumerable<PrintOption> PrintOptions { set; get; }

        public ReportOptionsLayout(Context context) : base(context)
        {
        }

        public ReportOptionsLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ReportOptionsLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public ReportOptionsLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected override List<DetailSection> InitDetailSections()
        {
            var sections = new List<DetailSection>();
            var section = new DetailSection(this);
            sections.Add(section);
            // PrintOptions must be set before the sections are built; options for which CreateItem
            // returns null are skipped, so there can be fewer items than options.
            foreach (var option in PrintOptions)
            {
                var item = CreateItem(option);
                if (item != null)
                {
                    section.AddItem(item);
                }
            }
            return sections;
        }

        protected BaseDetailItem CreateItem(PrintOption option)
        {
            // Signature and SignatureX share one item kind; Label and any unrecognised type return
            // null and get no item.
            switch (option.OptionType)
            {
                case PrintOptionType.Switch:
                    return CreateSwitchItem(option);
                case PrintOptionType.DropList:
                    return CreateListItem(option);
                case PrintOptionType.EditText:
                    return CreateEditTextItem(option);
                case PrintOptionType.LongEditText:
                    return CreateLongEditTextItem(option);
                case PrintOptionType.Signature:
                case PrintOptionType.SignatureX:
                    return CreateSignatureItem(option);
                case PrintOptionType.Image:
                    return CreateImageItem(option);
                case PrintOptionType.Label:
                default:
                    return null;
            }
        }

        private BaseDetailItem CreateSwitchItem(PrintOption option)
        {
            var item = new SwitchItem<string>(this)
            {
                Title = option.Title,
                Getter = o => option.BoolValue,
                Setter = (o, v) => { option.BoolValue = v; }
            };
            return item;
        }

        private BaseDetailItem CreateListItem(PrintOption option)
        {
            // The list shows each pair's Key and stores its Value; the Getter finds the pair whose
            // Value equals option.Value. For example, with pairs Metric→"m" and Imperial→"i" and
            // option.Value "i", Imperial is shown, and if nothing matches, FirstOrDefault yields a
            // default pair with a null Key.
            var item = new ListItem<string, KeyValuePair<string, string>>(this)
            {
                Title = option.Title,
                Formatter = o => o.Key,
                Data = option.NameValues.ToList(),
                Getter = o => option.NameValues.FirstOrDefault(i => i.Value.Equals(option.Value)),
                Setter = (o, v) => { option.Value = v.Value; }
            };
            return item;
        }

        private BaseDetailItem CreateEditTextItem(PrintOption option)
        {
            var item = new EditTextItem<string>(this)
            {
                Title = option.Title,
                Getter = o => option.Value,
                Setter = (o, v) => { option.Value = v; }
            };
            return item;
        }

        private BaseDetailItem CreateLongEditTextItem(PrintOption option)
        {
            var item = new LongEditTextItem<string>(this)
            {
                Title = option.Title,
                Getter = o => option.Value,
                Setter = (o, v) => { option.Value = v; }
            };
            return item;
        }

        private BaseDetailItem CreateSignatureItem(PrintOption option)
        {
            var item = new ActionItem<string, PrintOption>(this)
            {
                Title = option.Title,
                Action = i =>
                {
                    // The handwriting screen receives the option's current value; its result comes
                    // back through OnActivityResultAction below.
                    var intent = HandWritingActivity.CreateIntent(Context, option.Value, 400, 150);
                    i.StartActivityForResult(intent);
                },
                OnActivityResultAction = (detailItem, requestCode, resultCode, data) =>
                {
                    // A cancelled signature keeps the old value.
                    if (resultCode == (int)Android.App.Result.Ok)
                    {
                        // Unlike the other items, this one sets the option value itself and raises
                        // ValueChanged with the new path.
                        var path = HandWritingActivity.GetHandWritingPath(data);
                        option.Value = path;
                        ValueChanged(path);
                    }
                }
            };
            return item;
        }

        private BaseDetailItem CreateImageItem(PrintOption option)
        {
            // The image item reads and writes the option's Value string directly, like the text
            // items.
            var item = new ClearableImageItem<string>(this)
            {
                Title = option.Title,
                Getter = o => option.Value,
                Setter = (o, v) => { option.Value = v; }
            };
            return item;
        }
    }
}
