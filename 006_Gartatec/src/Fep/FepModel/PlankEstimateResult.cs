/*
 * A tile-based estimate result limited to plank products: construction throws ArgumentException
 * for any product that is not an IPlankProduct, and PlankProduct returns Product cast to it.
 */
using System;
using Gartatec.Xmlable;
using Gartatec.Production;

namespace Gartatec.Fep.FepModel
{
	[Xmlable("PlankResult", IsUnique = false, OnlyRefByOwner = true)]
	internal class PlankEstimateResult : TileEstimateResult, IPlankEstimateResult
	{
		protected PlankEstimateResult()
		{
		}

		public PlankEstimateResult(IEstimateArea ea, IProduct prod, bool isAddon)
			: base(ea, prod, isAddon)
		{
			IPlankProduct lp = prod as IPlankProduct;
			if (lp == null)
				throw new ArgumentException();
		}

		public IPlankProduct PlankProduct
		{
			get { return Product as IPlankProduct; }
		}
	}
}
