/*
 * Declares a view over one worksheet that wraps work items in view items, builds group items,
 * compares values for grouping and sums groups. The view itself is the root item container.
 */
namespace Gartatec.Fep.FepModel {

   using System.Collections.Generic;
   using System.ComponentModel;
   using System.Reflection;

   public interface IWorkSheetView : IWorkViewItemContainer, IFirePropertyChanged, INotifyPropertyChanged {
      IWorkSheet Sheet { get; }
      System.Type ViewItemType { get; }
      PropertyInfo GetPropertyInfo(string name);
      IWorkViewItem CreateViewItem(IWorkItem item);
      IWorkViewItem CreateGroupItem();
      IList<IWorkViewItem> Items { get; }

      IWorkViewItem GetViewItem(IWorkItem item);
      bool IsPropertySameGroup(object lhs, object rhs);

      void GroupSum(IWorkViewItem gourpItem);

      void Release();
      void Refresh(bool delay);
   }
}
