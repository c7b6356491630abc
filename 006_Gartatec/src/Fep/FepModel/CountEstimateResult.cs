/*
 * Holds the estimate result for a count-based product. The public constructor passes the area,
 * product and add-on flag to the base result and throws ArgumentException for any product that is
 * not an ICountProduct. CountProduct returns the stored product as that interface, and the
 * protected parameterless constructor is used for deserialization.
 */
using System;
using Gartatec.Xmlable;
using Gartatec.Production;


namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// BOQ 上有多個料 （一樣地坪）時， 各料分開計算 以利拆帳
    /// a. 各項料自行計算後，Summary加總後估為一個結果
    /// State:  
    /// b. 得到一獨立結果
    /// </summary>
    [Xmlable("CountResult", OnlyRefByOwner = true, IsUnique = false)]
    internal class CountEstimateResult : EstimateResult, ICountEstimateResult
    {
        /// <summary>
        /// for deserialization 
        /// </summary>
        protected CountEstimateResult()
            : base()
        {
        }

        public CountEstimateResult(IEstimateArea ea, IProduct prod, bool isAddon)
            : base(ea, prod, isAddon)
        {
            var c = prod as ICountProduct;
            if (c == null)
                throw new ArgumentException();            
        }

        public ICountProduct CountProduct
        {
            get { return Product as ICountProduct; }
        }
    }
}
