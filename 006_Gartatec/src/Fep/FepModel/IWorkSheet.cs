/*
 * Declares a worksheet that creates and holds work items of one item type. It keeps per-property
 * settings for grouping, visibility and sorting, and exposes a PropertiesChanged event.
 */
namespace Gartatec.Fep.FepModel {
   using Gartatec.Xmlable;
   using System.Collections.Generic;
   using System;
   using Gartatec.Revertible;
   using System.ComponentModel;

   public interface IWorkSheet : IXmlable, IFirePropertyChanged, INotifyPropertyChanged, IRevertibleArea {
      bool Modified { get; set; }
      string Name { get; set; }

      /// <summary>
      /// obj defaults to null, so callers may create an item without passing a source object.
      /// </summary>
      IWorkItem CreateItem(object obj = null);
      IList<IWorkItem> Items { get; }
      Type WorkItemType { get; }

      IList<IWorkPropertyInfo> GetProperties();
      IWorkPropertyInfo GetProperty(string name);
      IList<IWorkPropertyInfo> GetGroupBy();
      IList<IWorkPropertyInfo> GetVisible();
      void SetVisibleProperties(IList<string> properties);
      void SetGroupByProperties(IList<string> properties);

      void Group(string property, bool group);
      bool IsGrouped(string property);

      void Hide(string property, bool hide);
      bool IsVisible(string property);
      void Sort(string propName);
      bool ResetSort();
      /// <summary>
      /// The return type is nullable, so callers must handle a property that has no
      /// ListSortDirection.
      /// </summary>
      ListSortDirection? GetSortDir(string propName);
      event EventHandler PropertiesChanged;
      void SortItems();
   }
}
