/*
 * Event data carrying the product that a change notification refers to.
 */
using System;

namespace Gartatec.Production
{
	public class ProductChangedEventArgs : EventArgs
	{
		IProduct _prod;

		public ProductChangedEventArgs( IProduct prod )
		{
			_prod = prod;
		}

		public IProduct Product
		{
			get { return _prod; }
		}
	}
}
