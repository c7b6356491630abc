/*
 * An estimate result limited to linear products: the public constructor throws ArgumentException
 * unless the product is an ILinearProduct, and LinearProduct returns Product viewed as that type.
 */
using System;
using Gartatec.Xmlable;
using Gartatec.Production;

namespace Gartatec.Fep.FepModel
{
	[Xmlable("LinearResult", IsUnique = false, OnlyRefByOwner = true)]
	internal class LinearEstimateResult : EstimateResult, ILinearEstimateResult
	{
		protected LinearEstimateResult()
		{
		}

		public LinearEstimateResult(IEstimateArea ea, IProduct prod, bool isAddon)
			: base(ea, prod, isAddon)
		{
			ILinearProduct lp = prod as ILinearProduct;
			if (lp == null)
				throw new ArgumentException();
		}

		public ILinearProduct LinearProduct
		{
			get { return Product as ILinearProduct; }
		}
	}
}
