/*
 * Wraps an estimate result whose product must be a general product, which GeneralProduct hands
 * back already cast.
 */
using System;
using Gartatec.Xmlable;
using Gartatec.Fep.Model;
using Gartatec.Production;

namespace Gartatec.Fep.FepModel
{
	[Xmlable("GeneralResult", IsUnique = false, OnlyRefByOwner = true)]
	class GeneralEstimateResult: EstimateResult, IGeneralEstimateResult
	{
		protected GeneralEstimateResult()
		{
		}

		/// <summary>
		/// The base constructor runs first; the constructor then throws if prod is not an
		/// IGeneralProduct, which includes null.
		/// </summary>
		public GeneralEstimateResult(IEstimateArea ea, IProduct prod, bool isAddon):
			base(ea, prod, isAddon)
		{
			IGeneralProduct gp = prod as IGeneralProduct;
			if (gp == null)
				throw new ArgumentException();
		}

		public IGeneralProduct GeneralProduct
		{
			get
			{
				return Product as IGeneralProduct;
			}
		}
	}
}
