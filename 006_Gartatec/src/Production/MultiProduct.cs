/*
 * Represents one repeatable product repeated a set number of times, with a count of at least 2, as
 * a single product. The wrapped product sits in a private list, and ChildProducts exposes it
 * through a ListConverter view. Units, caption and comparison are all derived from the first
 * entry. Copying, change-impact checks and XML persistence read and write that list together with
 * the count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Gartatec.Xmlable;
using Gartatec.GeometryLib;

namespace Gartatec.Production
{
    [Xmlable("MultiProduct", IsUnique = true)]
    internal class MultiProduct : ProductBase, IMultiProduct
    {
        private List<IProduct> _baseProd;
        private IList<IProduct> _readOnlyProd;
        private int _times = 2;

        /// <summary>
        /// Leaves the list empty, so BaseProduct would throw until CopyDataFrom or FromXml fills
        /// it; Clone relies on this.
        /// </summary>
        protected MultiProduct() : base()
        {
            _baseProd = new List<IProduct>();
            _readOnlyProd = new ListConverter<IProduct, IProduct>(_baseProd, true);
        }

        internal MultiProduct(IProduct prod, int times) : base(prod.ProdTypeExt)
        {
            _baseProd = new List<IProduct>();
            _readOnlyProd = new ListConverter<IProduct, IProduct>(_baseProd, true);

            // The product is validated before anything is stored, so a rejected product leaves no
            // partial state.
            if (!ProductBase.IsRepeatable(prod)) throw new ProductException("Invalid product to create multi-product.");
            // The setter ignores values below 2, so a count of 1 or 0 keeps the default of 2.
            Times = times;

            _baseProd.Add(prod);

            // Display color and hatch style are taken from the base so the multi-product looks
            // like it.
            _displayColor = prod.DisplayColor;
            _hatchStyle = prod.HatchStyle;
        }

        public override IProduct Clone()
        {
            MultiProduct mp = new MultiProduct();
            mp.CopyDataFrom(this, ProdCompareType.All, false);
            return mp;
        }
        public override void CopyDataFrom(IProduct rhsI, ProdCompareType pct = ProdCompareType.All, bool modifyInModel = false)
        {
            MultiProduct rhs = rhsI as MultiProduct;
            // The list and count are copied only from a different MultiProduct, and the copy adds
            // the same product references. The base copy below always runs.
            if (rhs != null && rhs != this) {
                _baseProd.Clear();
                _baseProd.AddRange(rhs._baseProd);
                _times = rhs._times;
            }
            base.CopyDataFrom(rhsI, pct, modifyInModel);
        }
        public override ProductChangeAffect GetAffect(IProduct newValue)
        {
            MultiProduct nv = newValue as MultiProduct;
            // A different type or child count counts as a full change; otherwise the per-child and
            // addon effects are combined.
            if (nv == null) return ProductChangeAffect.Both;
            if (_baseProd.Count != nv._baseProd.Count) return ProductChangeAffect.Both;
            ProductChangeAffect pca = ProductChangeAffect.None;
            for (int i = 0; i < _baseProd.Count; i++)
                pca |= _baseProd[i].GetAffect(nv._baseProd[i]);
            pca |= GetAddonAffect(newValue);
            // A changed count alone adds only Estimation.
            if (Times != nv.Times) pca |= ProductChangeAffect.Estimation;
            return pca;
        }

        #region _IMultiProduct members
        public IList<IProduct> ChildProducts { get { return _readOnlyProd; } }
        public IProduct BaseProduct { get { return _baseProd[0]; } }

        public int Times
        {
            get { return _times; }
            set
            {
                // Equal values and values below 2 are dropped silently, with no change events.
                if (_times == value || value < 2) return;
                _times = value;
                OnPropertyChanged("Times");
                // Caption includes the count, so it is announced as changed too.
                OnPropertyChanged("Caption");
            }
        }
        #endregion

        #region _IProduct members
        public override bool CanBeAddonOfOther { get { return false; } }
        public override bool IsAddon { get { return false; } set { } }
        public override bool IsAddonChangeable { get { return false; } }
        public override bool CanHaveAddon { get { return false; } }
        public override System.Collections.Generic.IList<ProductUnit> PossibleUnits { get { return BaseProduct.PossibleUnits; } }
        #endregion

        #region IProductCombo members impl
        public override bool IsSameWith(IProduct rhsI, ProdCompareType cmpt)
        {
            MultiProduct mpRhs = rhsI as MultiProduct;
            if (mpRhs == null) return false;
            // Only the count and the first product are compared.
            return Times == mpRhs.Times && BaseProduct.IsSameWith(mpRhs.BaseProduct, cmpt);
        }

        public override string Caption
        {
            get
            {
                // A base caption of "Panel" with Times 3 gives "Panel x3".
                StringBuilder sb = new StringBuilder();
                sb.Append(BaseProduct.Caption);
                sb.Append(' ');
                sb.Append('x');
                sb.Append(Times);
                return sb.ToString();
            }
        }
        #endregion

        #region IXmlable members impl
        public override void FromXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            IProduct bp = XmlToolkit.FromChildElement(xmlEle, cnt, "baseProd") as IProduct;
            _baseProd.Clear();
            _baseProd.Add(bp);
            // A missing attribute keeps the current count. Writing the field directly skips the
            // minimum check and the events.
            _times = XmlToolkit.GetInt32Attribute(xmlEle, "times", _times);

            base.FromXml(xmlEle, cnt);
        }
        public override void ToXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            // Base data is written first, then the base product child and the count.
            base.ToXml(xmlEle, cnt);
            XmlToolkit.ToChildElementLazy(xmlEle, cnt, "baseProd", BaseProduct);
            XmlToolkit.SetAttribute(xmlEle, "times", _times);
        }
        #endregion
    }
}
