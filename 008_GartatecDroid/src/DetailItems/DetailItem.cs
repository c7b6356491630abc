/*
 * Typed detail item that reads and writes one value of a data context taken from its host. It uses
 * Getter and Setter delegates, or reflection on the named property when Property is set. A
 * ValueConverter maps between the stored value and the value the UI shows. SetUIValue converts
 * back, skips unchanged values and runs a change sequence that notifies listeners and refreshes
 * the item and its dependents.
 */
using System;
using System.Reflection;
using Android.Widget;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Validators;

namespace Gartatec.Droid.DetailItems
{
    public abstract class DetailItem<TDataContext, TValue, TUIValue> : BaseDetailItem
    {
        /// <summary>
        /// The constructor only accepts an IDetailItemHost of this same type, so this cast matches
        /// the host passed there.
        /// </summary>
        protected TDataContext DataContext => (ItemHost as IDetailItemHost<TDataContext>).DataContext;
        public Func<TDataContext, TValue> Getter { get; set; }
        public Action<TDataContext, TValue> Setter { get; set; }
        public Func<TValue, string> Formatter { get; set; }

        public ValueConverter<TValue, TUIValue> Converter { get; set; }

        public Action<BaseDetailItem, TDataContext> WillChangeAction { get; set; }
        public Action<BaseDetailItem, TDataContext> DidChangeAction { get; set; }

        public string Property { get; set; }

        public override bool Validate(out string message)
        {
            return Validate(GetUIValue(), out message);
        }

        public DetailItem(IDetailItemHost<TDataContext> host) : base(host)
        {
        }

        /// <summary>
        /// Formatter takes precedence, even for null values; without a Formatter, null becomes an
        /// empty string.
        /// </summary>
        public string GetDescription(TValue value)
        {
            if (Formatter != null)
                return Formatter(value);
            if (value == null)
                return string.Empty;
            return value.ToString();
        }

        /// <summary>
        /// A null UI value and a failed ConvertBack both produce the description of
        /// default(TValue).
        /// </summary>
        public string GetUIDescription(TUIValue uiValue)
        {
            if (uiValue == null)
            {
                return GetDescription(default(TValue));
            }

            var ret = Converter.ConvertBack(uiValue);
            if (ret.Item1)
            {
                return GetDescription(ret.Item2);
            }
            else
            {
                return GetDescription(default(TValue));
            }
        }
        
        public string GetDescription()
        {
            return GetDescription(GetValue());
        }

        /// <summary>
        /// A named Property wins over Getter. If that property is not found on the data context's
        /// runtime type, the default value is returned and Getter is not tried.
        /// </summary>
        protected TValue GetValue()
        {
            if (Property == null)
            {
                if (Getter != null)
                    return Getter(DataContext);
                else
                    return default(TValue);
            }
            else
            {
                var pi = GetPropertyInfo(Property);
                if (null == pi)
                    return default(TValue);

                return (TValue)pi.GetValue(DataContext);
            }
        }

        protected TUIValue GetUIValue()
        {
            CheckConverter();
            var value = GetValue();
            return Converter.Convert(value);
        }

        /// <summary>
        /// ConvertBack returns a success flag and the value. A failed conversion, or a value equal
        /// to the current one by Object.Equals, does not trigger a change.
        /// </summary>
        protected void SetUIValue(TUIValue value)
        {
            CheckConverter();
            var ret = Converter.ConvertBack(value);
            if (!ret.Item1)
                return;

            var val = ret.Item2;
            if (Object.Equals(val, GetValue()) == true)
                return;

            SetValue(val);
        }

        protected void SetValue(TValue value)
        {
            var action = GetSetterAction();
            ChangeValue(action, DataContext, value);
        }

        private void CheckConverter()
        {
            if (Converter == null)
            {
                throw new ArgumentException("Converter is null");
            }
        }

        /// <summary>
        /// The reflection setter is used only when Property names a property that is found;
        /// otherwise Setter is returned, which may be null.
        /// </summary>
        private Action<TDataContext, TValue> GetSetterAction()
        {
            if (Property == null)
                return Setter;
            var pi = GetPropertyInfo(Property);
            if (null == pi)
                return Setter;

            return delegate (TDataContext t, TValue v)
            {
                pi.SetValue(t, v);
            };
        }

        private PropertyInfo GetPropertyInfo(string property)
        {
            return DataContext.GetType().GetProperty(Property);
        }

        /// <summary>
        /// WillChangeAction sees the old state, then the value is written. DidChangeAction and the
        /// host's ValueChanged then see the new state, and finally this item and its AffectedItems
        /// refresh. A null action still runs all notifications and refreshes.
        /// </summary>
        private void ChangeValue(Action<TDataContext, TValue> action, TDataContext target, TValue value)
        {
            WillChangeAction?.Invoke(this, target);

            if (action != null)
            {
                action(target, value);
            }
            DidChangeAction?.Invoke(this, target);

            (ItemHost as IDetailItemHost<TDataContext>).ValueChanged?.Invoke(target);
            RefreshItem();
            RefreshAffectedItems();
        }
    }
}
