/*
 * Adjusts the prices of an imported work item according to two flags. It then passes the item to
 * an optional next processor in a chain.
 */
using Gartatec.Fep.Model;
using Gartatec.Measurement;

namespace Gartatec.Fep.FepModel
{
	public class FepWorkOrderProcessor : IFepWorkItemImportProcessor
	{
		private bool _useCostPrice;
		private bool _nonLaborPriceZero;
		private IFepWorkItemImportProcessor _extProcessor;
		
		public FepWorkOrderProcessor( bool useCostPrice, bool nonLaborPriceZero, IFepWorkItemImportProcessor extProcessor ) {
			_useCostPrice = useCostPrice;
			_nonLaborPriceZero = nonLaborPriceZero;
			_extProcessor = extProcessor;
		}
		
		public virtual IFepWorkItem Process( IFepWorkItem wi ) {
			if( wi == null ) return null;
			if( _useCostPrice ) {
				wi.UnitSalesPrice = wi.UnitCostPrice;
				wi.BoxSalesPrice = wi.BoxCostPrice;
			}
			// This runs after the cost-to-sales copy, so for non-labor items the zeroing wins and
			// all four prices end at their default.
			if( _nonLaborPriceZero && !wi.IsLabor ) {
				wi.UnitSalesPrice = default(PrecisionDouble);
				wi.BoxSalesPrice = default(PrecisionDouble);
				wi.UnitCostPrice = default(PrecisionDouble);
				wi.BoxCostPrice = default(PrecisionDouble);
			}
			// Whatever the next processor returns, including null, is returned as is.
			return ( _extProcessor != null ) ? _extProcessor.Process( wi ) : wi;

		}
	}
}
