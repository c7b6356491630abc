/*
 * Extends the text-entry row with a drop-down arrow that opens a single-choice dialog over Data,
 * and picking an entry stores Data[index] through SetValue. A row tap opens the text editor when
 * Clickable is true and the list otherwise, while the arrow opens the list in both cases. Each
 * entry's label comes from ListFormatter when it is set, and from GetDescription otherwise.
 */
using Android.Views;
using Android.Widget;
using Gartatec.Droid.App;
using Gartatec.Droid.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Droid.DetailItems {
    public class ComboItem<TDataContextType> : ComboItem<TDataContextType, string> {
        public ComboItem(IDetailItemHost<TDataContextType> host) : base(host) {
            Converter = new ValueConverter<string>();
        }
    }
    public class ComboItem<TDataContextType, T> : EditTextItem<TDataContextType, T> {
        public List<T> Data { get; set; }

        public Func<T, string> ListFormatter { get; set; }

        /// <summary>
        /// Called only when Data is empty; returning true stops the dialog from opening, while
        /// false or a missing handler still shows an empty list.
        /// </summary>
        public Func<bool> OnEmptyList { get; set; }

        public ComboItem(IDetailItemHost<TDataContextType> host) : base(host) {
            ShowArrow = false;
        }

        protected override void OnInitWidgetView(ViewGroup widgetLayout) {
            base.OnInitWidgetView(widgetLayout);

            LinearLayout.LayoutParams lp = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            // Only a left margin of WidgetMargin is set, which keeps the arrow apart from the
            // widget placed before it.
            lp.SetMargins(WidgetMargin, 0, 0, 0);

            var ivArrow = new ImageView(Context);
            ivArrow.SetImageResource(Resource.Drawable.ic_down_black_24dp);
            ivArrow.Click += (s, e) => {
                ShowListDialog();
            };
            ivArrow.LayoutParameters = lp;

            widgetLayout.AddView(ivArrow);
        }

        public override void OnItemClicked(View view) {
            if (Clickable) {
                //显示文本编辑框
                ShowEditTextDialog();

            } else {
                //显示列表选择框
                ShowListDialog();
            }
        }

        protected virtual void ShowListDialog() {
            var choiceItems = InitChoiceItems();
            if (choiceItems.Length == 0 && OnEmptyList?.Invoke() == true) {
                return;
            }

            var value = GetValue();
            // IndexOf uses default equality, so a value that is not in Data gives -1 as the
            // selected index.
            var selIndex = Array.IndexOf(Data.ToArray(), value);
            NotificationHelper.ShowSingleChoiceItemsDialog(
                ItemHost.Context, Title,
                choiceItems, selIndex, index => {
                    // The index from the dialog is range-checked before Data is read.
                    if (index >= 0 && index < Data.Count) {
                        SetValue(Data[index]);
                    }
                },
                true);
        }

        string[] InitChoiceItems() {
            string[] choiceItems = new string[Data.Count];
            for (int i = 0; i < Data.Count; i++) {
                choiceItems[i] = FormatListItem(Data[i]);
            }
            return choiceItems;
        }

        string FormatListItem(T item) {
            if (ListFormatter != null) {
                return ListFormatter(item);
            }
            return GetDescription(item);
        }
    }
}
