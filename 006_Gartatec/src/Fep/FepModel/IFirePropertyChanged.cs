/*
 * Extends INotifyPropertyChanged with a public method that takes a property name, so code outside
 * the object can ask for a change notification.
 */
using System;
using System.ComponentModel;

namespace Gartatec.Fep.FepModel
{
    public interface IFirePropertyChanged : INotifyPropertyChanged
    {
        void NotifyPropertyChanged(String property);
    }
}
