/*
 * Declares read-only metadata for one worksheet column: its reflected property, two orders, and
 * whether it can be grouped, sorted or shown.
 */
using System.Reflection;

namespace Gartatec.Fep.FepModel
{
   public interface IWorkPropertyInfo
   {
      string Name { get; }
      int Order { get; }
      int PropertyOrder { get; }
      bool Groupable { get; }
      bool Sortable { get; }
      PropertyInfo Info { get; }
      bool Grouped { get; }
      bool Visible { get; }
   }
}
