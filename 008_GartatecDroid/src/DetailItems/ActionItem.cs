/*
 * Builds a clickable label row that shows an arrow and runs a caller-supplied Action when tapped,
 * with the stored and displayed value sharing one type through a plain converter.
 */
using Gartatec.Droid.Utils;
using System;

namespace Gartatec.Droid.DetailItems {
    public class ActionItem<TDataContextType, TValueType> : LabelItem<TDataContextType, TValueType, TValueType> {
        public Action<ActionItem<TDataContextType, TValueType>> Action { get; set; }

        public ActionItem(IDetailItemHost<TDataContextType> host) : base(host) {
            Clickable = true;
            Converter = new ValueConverter<TValueType>();
            ShowArrow = true;
        }

        public override void OnItemClicked(Android.Views.View view) {
            // When no Action is set, a tap does nothing; the item itself is passed so the callback
            // can read or change it.
            Action?.Invoke(this);
        }
    }
}
