using System.Collections.Generic;
using Gartatec.Revertible;

namespace Gartatec.Fep.FepModel.WorkSheet
{
    /// <summary>
    /// One field of a work item: a change is recorded on its worksheet's command and reported
    /// under the property name, when it has one.
    /// </summary>
    public class WorkValue<T> : RevertibleValue<T>
    {
        private readonly string _propertyName;

        public WorkValue(T def, string propertyName = null)
            : base(def)
        {
            _propertyName = propertyName;
        }

        public T GetValue(IWorkItem item)
        {
            return _value;
        }

        public void SetValue(WorkItem item, T value)
        {
            if (EqualityComparer<T>.Default.Equals(_value, value))
                return;
            SetRevertibleValue(item.Worksheet, value);
            if (!string.IsNullOrEmpty(_propertyName))
                item.NotifyPropertyChanged(_propertyName);
        }
    }
}
