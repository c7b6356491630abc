/*
 * Declares the tree that shows worksheet rows, where containers link to a parent and children and
 * can be expanded. Each view item is either a data item or a group item. GetAllWorkItems fills a
 * caller-supplied list.
 */
namespace Gartatec.Fep.FepModel {
   using System.Collections.Generic;
   using System.ComponentModel;

   public enum WorkViewItemType {
      DataItem,
      GroupItem
   }

   public interface IWorkViewItemContainer {
      IWorkViewItemContainer Parent { get; set; }
      IList<IWorkViewItem> Children { get; }
      bool IsExpanded { get; set; }
   }

   public interface IWorkViewItem : IWorkViewItemContainer, IFirePropertyChanged, INotifyPropertyChanged {
      bool IsSelected { get; set; }
      IWorkSheetView WorkSheetView { get; }
      WorkViewItemType ItemType { get; }
      IWorkItem WorkItem { get; set; }
      void GetAllWorkItems(IList<IWorkItem> items);
      bool HasChildWorkItem { get; }

      string GroupBy { get; set; }
      void ClearGroupValues();

      bool IsPropertyVisible(string propertyName);
   }
}
