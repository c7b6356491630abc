/*
 * Holds an estimate result whose product must be a volume product. The public constructor throws
 * ArgumentException for any other product, and VolumeProduct casts the stored Product back to
 * IVolumeProduct.
 */
using Gartatec.Production;
using Gartatec.Xmlable;
using Gartatec.GeometryLib;
using System;

namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// 估价结果
    /// </summary>
    [Xmlable("VolumeResult", IsUnique=false, OnlyRefByOwner=true)]
    class VolumeEstimateResult : EstimateResult, IVolumeEstimateResult
    {
        /// <summary>
        /// This parameterless constructor does not check the product type.
        /// </summary>
        protected VolumeEstimateResult()
            : base()
        {
        }

        public VolumeEstimateResult(IEstimateArea ea, IProduct prod, bool isAddon)
            : base(ea, prod, isAddon)
        {
            IVolumeProduct vp = prod as IVolumeProduct;
            if(vp == null)
                throw new ArgumentException();
        }


        #region IVolumeEstimateResult 成员

        public IVolumeProduct VolumeProduct
        {
            get
            {
                return this.Product as IVolumeProduct;
            }
        }

        #endregion
    }
}
