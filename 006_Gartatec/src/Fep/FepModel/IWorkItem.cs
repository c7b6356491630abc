/*
 * Declares the worksheet item type filter and a worksheet row contract. A row can be cloned,
 * copied from another item, compared on a reflected property and attached to a worksheet.
 */
using Gartatec.Xmlable;
using System.ComponentModel;
using System.Reflection;

namespace Gartatec.Fep.FepModel
{
   public enum WorkSheetItemType {
      All = 0,
      MaterialOnly = 1,
      LaborOnly = 2
   }
   public interface IWorkItem : IXmlable, IFirePropertyChanged, INotifyPropertyChanged
   {
      IWorkItem Clone();
      void CopyDataFrom(IWorkItem rhs);
      int CompareOn(IWorkItem rhs, PropertyInfo pi);
      IWorkSheet Worksheet { get; set; }
      bool EverInWorksheet { get; }
      bool Sticked { get; set; }

   }
}
