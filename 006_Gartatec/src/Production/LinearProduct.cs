/*
 * Adds a single width, held as a PrecisionDouble, to a base product. The public constructor sets a
 * default width that depends on the current measure system. The protected constructor, used by
 * Clone, leaves the width at its default until CopyDataFrom copies it from the source. The width
 * can be read raw through Width, as text through SizeDesc, or with its precision through PreWidth,
 * whose setter also raises change notifications for the other views. It takes part in IsSameWith
 * and round-trips through the XML "width" attribute.
 */
using System.Linq;

using System.Xml;

using Gartatec.Measurement;
using Gartatec.Xmlable;
using Gartatec.GeometryLib;

namespace Gartatec.Production
{
    [Xmlable("LinearProduct", IsUnique = true)]
    public class LinearProduct : ProductBase, ILinearProduct
    {
        /// <summary>
        /// Stored with centimeter precision by ResetLinearSize; it is only changed through
        /// PreWidth, CopyDataFrom, FromXml and the reset.
        /// </summary>
        private PrecisionDouble _width;

        protected LinearProduct()
        { }

        public LinearProduct(ProductTypeExt typeExt)
            : base(typeExt)
        {
            ResetLinearSize();
        }

        public override IProduct Clone()
        {
            LinearProduct lp = new LinearProduct();
            lp.CopyDataFrom(this, ProdCompareType.All, false);
            return lp;
        }

        public override void CopyDataFrom(IProduct rhsI, ProdCompareType pct = ProdCompareType.All, bool modifyInModel = false)
        {
            // The width is copied only from another LinearProduct and never from the object
            // itself; other product types leave the width as it was before the base copy runs.
            LinearProduct lp = rhsI as LinearProduct;
            if (lp != null && lp != this)
            {
                _width = lp._width;
            }
            base.CopyDataFrom(rhsI, pct, modifyInModel);
        }

        protected void ResetLinearSize()
        {
            // Imperial systems get 101.6 cm, exactly 40 inches, and metric ones get 100 cm;
            // notifications are raised for Width and PreWidth but not for Caption or SizeDesc.
            if(Measure.CurrentSystem == MeasureSystem.Imperial)
                _width = new PrecisionDouble(101.6, LengthPrecision.Centimeter);
            else
                _width = new PrecisionDouble(100.0, LengthPrecision.Centimeter);

            OnPropertyChanged("Width");
            OnPropertyChanged("PreWidth");
        }

        public override void ResetSize()
        {
            ResetLinearSize();
        }


        public override bool IsSameWith(IProduct rhsI, ProdCompareType cmpt)
        {
            // Identity short-circuits; otherwise the base comparison for the given compare type
            // must pass, the other object must be a LinearProduct, and the widths must be equal
            // under PrecisionDouble's inequality operator.
            if (this == rhsI)
                return true;

            if (!base.IsSameWith(rhsI, cmpt))
                return false;

            LinearProduct lp = rhsI as LinearProduct;
            if (lp == null)
                return false;

            if (_width != lp._width)
                return false;

            return true;
        }

        /// <summary>
        /// Size description
        /// </summary>
        public override string SizeDesc
        {
            get
            {
                // Formatting of the width, including units, is done by Measure.LengthToString.
                return Measure.LengthToString(_width);
            }
        }

        public double Width
        {
            get
            {
                return _width.Value;
            }
        }

        [ProductProperty(ProductChangeAffect.Model)]
        public PrecisionDouble PreWidth
        {
            get
            {
                return _width;
            }
            set
            {
                // A value that GeoMath.AreGeoLess judges below zero, or one equal to the current
                // width, is ignored, so no notification is raised for it.
                if (GeoMath.AreGeoLess(value.Value, 0))
                    return;
                if (_width == value)
                    return;

                // Width, SizeDesc and Caption all derive from this field, so each gets a change
                // notification along with PreWidth itself.
                _width = value;
                OnPropertyChanged("Caption");
                OnPropertyChanged("SizeDesc");
                OnPropertyChanged("Width");
                OnPropertyChanged("PreWidth");
            }
        }


        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);
            // The base attributes are written first, then the width is written under "width",
            // which FromXml reads back.
            XmlProdToolkit.SetAttribute(xmlEle, "width", _width);
        }

        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);
            // Reads back the "width" attribute written by ToXml after the base has read its own
            // data; the current width is passed to the helper as well.
            _width = XmlProdToolkit.GetPrecisionDoubleAttribute(xmlEle, "width", _width);
        }
    }
}
