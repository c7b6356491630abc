using System.Collections.Generic;
using Gartatec.Revertible;

namespace Gartatec.Fep.FepModel.WorkSheet
{
    /// <summary>
    /// One value of a work item. A change notifies the item's property of the given name and is
    /// recorded in the worksheet's current command, so it can be undone.
    /// </summary>
    public class WorkValue<T>
    {
        T _value;
        readonly string _propertyName;

        public WorkValue(T value)
            : this(value, null)
        {
        }

        public WorkValue(T value, string propertyName)
        {
            _value = value;
            _propertyName = propertyName;
        }

        public T Value
        {
            get { return _value; }
        }

        public T GetValue(WorkItem owner)
        {
            return _value;
        }

        public void SetValue(WorkItem owner, T value)
        {
            if (EqualityComparer<T>.Default.Equals(_value, value))
                return;

            T old = _value;
            Command cmd = (owner != null && owner.Worksheet != null) ? owner.Worksheet.ModifyCommand : null;
            if (cmd != null)
            {
                cmd.AddChange(() => Set(owner, value), () => Set(owner, old));
            }
            Set(owner, value);
        }

        void Set(WorkItem owner, T value)
        {
            _value = value;
            if (owner != null && !string.IsNullOrEmpty(_propertyName))
                owner.NotifyPropertyChanged(_propertyName);
        }

        public static implicit operator T(WorkValue<T> v)
        {
            return v._value;
        }
    }
}
