/*
 * Filters imported work items by labor status, returning null to drop an item. Kept items go on to
 * an optional next processor.
 */
using Gartatec.Fep.Model;

namespace Gartatec.Fep.FepModel
{
	public class FepWorksheetItemTypeProcessor : IFepWorkItemImportProcessor
	{
		WorkSheetItemType _itemType;
		IFepWorkItemImportProcessor _extProcessor;
		
		public FepWorksheetItemTypeProcessor(WorkSheetItemType itemType, IFepWorkItemImportProcessor extProcessor) {
			_itemType = itemType;
			_extProcessor = extProcessor;
		}

		public virtual IFepWorkItem Process(IFepWorkItem wi) {
			if( wi == null ) return null;
			// With LaborOnly only labor items pass; any other value except All keeps only
			// non-labor items.
			if( _itemType != WorkSheetItemType.All && wi.IsLabor != ( _itemType == WorkSheetItemType.LaborOnly ) ) return null;
			return ( _extProcessor != null ) ? _extProcessor.Process( wi ) : wi;
		}
	}
}
