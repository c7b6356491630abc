/*
 * Stair step that also holds two stair plan regions, a plan region and a rise region, and saves
 * both to XML. Each region is kept in a ShapeValueSt holder. Every setter hands the holder this
 * step as owner and a callback that writes the stored value, so the holder controls when that
 * write happens. The public properties always ask for the owner warning. FromXml and ToXml handle
 * the base step first and then the two region child elements.
 */
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using System.Xml;

namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// Registered for XML under the name "FepStairStep", with IsUnique set.
    /// </summary>
    [Xmlable("FepStairStep", IsUnique = true)]
    class FepStairStep: StairStep, IFepStairStep
    {
        protected ShapeValueSt<IStairPlanRegion> _planRegion = new ShapeValueSt<IStairPlanRegion>();
        protected void SetPlanRegion(IStairPlanRegion value)
        {
            this.SetPlanRegion(value, true);
        }
        /// <summary>
        /// logOwnerWarning is passed unchanged to the holder's SetValue.
        /// </summary>
        protected void SetPlanRegion(IStairPlanRegion value, bool logOwnerWarning)
        {
            this._planRegion.SetValue(this, this.SetPlanRegion_ValueInner, value, logOwnerWarning);
        }
        /// <summary>
        /// Uses the holder's SetLazyValue instead of SetValue, with the same inner callback.
        /// </summary>
        protected void SetPlanRegionLazy(IStairPlanRegion value, bool logOwnerWarning)
        {
            this._planRegion.SetLazyValue(this, this.SetPlanRegion_ValueInner, value, logOwnerWarning);
        }
        /// <summary>
        /// The callback writes only the stored value, so any owner checks are left to the holder.
        /// </summary>
        void SetPlanRegion_ValueInner(IStairPlanRegion value)
        {
            this._planRegion.SetValueInner(value);
        }

        /// <summary>
        /// Rise region holder; it follows the same setter pattern as the plan region.
        /// </summary>
        protected ShapeValueSt<IStairPlanRegion> _riseRegion = new ShapeValueSt<IStairPlanRegion>();
        protected void SetRiseRegion(IStairPlanRegion value)
        {
            this.SetRiseRegion(value, true);
        }
        protected void SetRiseRegion(IStairPlanRegion value, bool logOwnerWarning)
        {
            this._riseRegion.SetValue(this, this.SetRiseRegion_ValueInner, value, logOwnerWarning);
        }
        protected void SetRiseRegionLazy(IStairPlanRegion value, bool logOwnerWarning)
        {
            this._riseRegion.SetLazyValue(this, this.SetRiseRegion_ValueInner, value, logOwnerWarning);
        }
        void SetRiseRegion_ValueInner(IStairPlanRegion value)
        {
            this._riseRegion.SetValueInner(value);
        }

        #region Constructors
        protected FepStairStep() : base() { }
        public FepStairStep(Polygon2dObj poly, Line2dObj treadLine, Line2dObj riseLine)
            : base(poly, treadLine, riseLine)
        {
        }
        #endregion

        #region Properties
        public IStairPlanRegion PlanRegion
        {
            get { return _planRegion.Value; }
            set { SetPlanRegion(value); }
        }

        public IStairPlanRegion RiseRegion
        {
            get { return _riseRegion.Value; }
            set { SetRiseRegion(value); }
        }

        #endregion

        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);

            // The base step is read before the regions. A child that is not an IStairPlanRegion is
            // stored as null because of the 'as' casts.
            this.SetPlanRegion(xmlEle.FromChildElement(cnt, "planRegion") as IStairPlanRegion);
            this.SetRiseRegion(xmlEle.FromChildElement(cnt, "riseRegion") as IStairPlanRegion);
        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);

            // Child names match those read in FromXml, planRegion then riseRegion.
            xmlEle.ToChildElementLazy(cnt, "planRegion", this._planRegion.Value);
            xmlEle.ToChildElementLazy(cnt, "riseRegion", this._riseRegion.Value);
        }
    }
}
