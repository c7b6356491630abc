/*
 * A label item that lets the user choose its value from Data in a single-choice dialog. Each entry
 * is shown through GetDescription, and the chosen element is stored with SetValue.
 */
using Gartatec.Droid.App;
using Gartatec.Droid.Utils;
using System;
using System.Collections.Generic;

namespace Gartatec.Droid.DetailItems
{
    /// <summary>
    /// 列表详情项.
    /// </summary>
    /// <typeparam name="TDataContextType">数据上下文类型.</typeparam>
    /// <typeparam name="TValueType">详情项Value类型(Model).</typeparam>
    public class ListItem<TDataContextType, TValueType> : LabelItem<TDataContextType, TValueType, TValueType>
    {
        /// <summary>
        /// 列表数据源.
        /// </summary>
        public List<TValueType> Data { get; set; }

        /// <inheritdoc />
        public ListItem(IDetailItemHost<TDataContextType> host) : base(host)
        {
            Clickable = true;
            Converter = new ValueConverter<TValueType>();
            ShowArrow = true;
        }

        /// <inheritdoc />
        public override void OnItemClicked(Android.Views.View view)
        {
            base.OnItemClicked(view);

            // The current value's index in Data preselects an entry. IndexOf returns -1 when the
            // value is not in the list, with equality decided by TValueType's Equals.
            NotificationHelper.ShowSingleChoiceItemsDialog(ItemHost.Context, Title,
                InitChoiceItems(), Data.IndexOf(GetUIValue()), i =>
                {
                    SetValue(Data[i]);
                }, true);
        }

        /// <summary>
        /// 初始化列表数据的显示文本.
        /// </summary>
        private string[] InitChoiceItems()
        {
            // The array follows Data's order, so the index chosen in the dialog maps straight back
            // to Data[i].
            string[] items = new string[Data.Count];
            for (int i = 0; i < Data.Count; i++)
            {
                items[i] = GetDescription(Data[i]);
            }

            return items;
        }
    }
}
