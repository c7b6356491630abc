/*
 * Holds the estimate for one area product inside an estimate area. The constructor passes
 * everything to the base result and then rejects any product that is not an IAreaProduct. Base
 * perimeters are measured per assignment through FepShape, and the stored total is formatted as a
 * length and saved as the basePerimeter attribute.
 */
using System;
using System.Xml;

using Gartatec.Fep.Model;
using Gartatec.Production;
using Gartatec.Measurement;
using Gartatec.Fep.Model.Shapes;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel
{
    [Xmlable("AreaResult", IsUnique = false, OnlyRefByOwner = true)]
	class AreaEstimateResult : EstimateResult, IAreaEstimateResult
    {
        #region Constructor
        protected AreaEstimateResult() { }
        
        public AreaEstimateResult(IEstimateArea ea, IProduct prod, bool isAddon)
            : base(ea, prod, isAddon)
        {
            // The check runs only after the base constructor has finished, so a product that is
            // not an area product throws ArgumentException once the base state is already set up.
            IAreaProduct areaProd = prod as IAreaProduct;
            if (areaProd == null)
                throw new ArgumentException();
        }
        #endregion
        private double _basePerimeter;

        public IAreaProduct AreaProduct
        {
            get { return Product as IAreaProduct; }
        }
        
        public override double BasePerimeter
        {
            get { return _basePerimeter; }
            set { _basePerimeter = value; }
        }

        public override string BasePerimeterString
        {
            get
            {
                return Measure.LengthToString(_basePerimeter);
            }
        }

        protected override double GetBasePerimeter(IAssignment ag)
        {
            return FepShape.GetBasePerimeter(ag);
        }

        #region Xml implementation
        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);
            // An element without the attribute leaves the base perimeter at 0.
            _basePerimeter = XmlToolkit.GetDoubleAttribute(xmlEle, "basePerimeter", 0);
        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);
            XmlToolkit.SetAttribute(xmlEle, "basePerimeter", _basePerimeter);
        }
        #endregion
    }
}
