/*
 * Describes a walkthrough route: a polyline built from 2D line objects that also carries a loop
 * flag and four numeric settings for moving and viewing along it. Each setting lives in a
 * ShapeValueSt wrapper, and every write goes through a protected setter that hands the wrapper
 * this shape and a private callback, which stores the value through SetValueInner. Public property
 * setters first pass incoming numbers through GetValue with fixed bounds. FromXml and ToXml
 * persist these settings as attributes alongside the PolyLine base state.
 */
using System.ComponentModel;
using System.Xml;
using Gartatec.Fep.Model.Shapes;
using Gartatec.GeometryLib;
using Gartatec.Measurement;
using Gartatec.Xmlable;
using static Gartatec.Fep.Model.Shape;

namespace Gartatec.Fep.Model.Shapes
{
    [Xmlable("Walk3dRoute", IsUnique = true)]
    public class Walk3dRoute : PolyLine, IWalk3DRoute, INotifyPropertyChanged
    {
        /// <summary>
        /// The field initializers set the defaults: no loop, move speed 5, rotate speed 90,
        /// altitude 1800 and elevation angle 0. FromXml falls back to these when an attribute is
        /// missing.
        /// </summary>
        ShapeValueSt<bool> _isLoop = new ShapeValueSt<bool>(false);
        ShapeValueSt<PrecisionDouble> _moveSpeed = new ShapeValueSt<PrecisionDouble>(new PrecisionDouble(5, 1));
        ShapeValueSt<PrecisionDouble> _rotateSpeed = new ShapeValueSt<PrecisionDouble>(new PrecisionDouble(90, 0));
        ShapeValueSt<PrecisionDouble> _altitude = new ShapeValueSt<PrecisionDouble>(new PrecisionDouble(1800));
        ShapeValueSt<PrecisionDouble> _angleofElevation = new ShapeValueSt<PrecisionDouble>(new PrecisionDouble(0, 0));

        public Walk3dRoute() { }
        /// <summary>
        /// Each line is converted by Factory.CreateSegmentLineOrArc into a segment of the inherited
        /// _lines list, in list order. An empty list yields a route with no segments, and a null
        /// list throws as soon as foreach starts.
        /// </summary>
        public Walk3dRoute(System.Collections.Generic.IList<Line2dObj> lines) { foreach (var line in lines) _lines.Add(Factory.CreateSegmentLineOrArc(line, true)); }

        public override ShapeType ShapeType { get { return Gartatec.Fep.Model.ShapeType.Walk3dRoute; } }

        #region IWalk3DRoute

        public string ShapeId { get; set; }

        /// <summary>
        /// These four members return fixed values and their setters discard any assignment, so a
        /// route is never phaseable, always has duplication 1 and is always active.
        /// </summary>
        public bool IsPhaseable { get { return false; } }
        public string Phase { get { return string.Empty; } set { } }
        public int Duplication { get { return 1; } set { } }
        public bool IsActive { get { return true; } set { } }
        public bool IsLoop { get { return _isLoop; } set { this.SetIsLoop(value); } }
        /// <summary>
        /// GetValue receives the bounds 0.1 to 50 here. Rotate speed uses 1 to 360, altitude -10000
        /// to 10000 and elevation -85 to 85. The protected Set methods do not pass through these
        /// bounds.
        /// </summary>
        public PrecisionDouble MoveSpeed { get { return _moveSpeed; } set { this.SetMoveSpeed(value.GetValue(0.1, 50)); } }
        public PrecisionDouble RotateSpeed { get { return _rotateSpeed; } set { this.SetRotateSpeed(value.GetValue(1, 360)); } }
        public PrecisionDouble Altitude { get { return _altitude; } set { this.SetAltitude(value.GetValue(-10000, 10000)); } }
        public PrecisionDouble AngleofElevation { get { return _angleofElevation; } set { this.SetAngleofElevation(value.GetValue(-85, 85)); } }
        #endregion

        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // The base state is read first, then the route's own attributes.
            base.FromXml(xmlEle, cnt);
            ShapeId = XmlToolkit.GetAttribute(xmlEle, "shapeId");
            // The loop flag goes straight through SetIsLoop. The numeric settings are assigned
            // through their properties, so each value read from XML passes GetValue with its
            // bounds, and the current value serves as the fallback when the attribute is absent.
            this.SetIsLoop(XmlToolkit.GetBoolAttribute(xmlEle, "isLoop", false));
            MoveSpeed = XmlGeoToolkit.GetPrecisionDoubleAttribute(xmlEle, "moveSpeed", MoveSpeed);
            RotateSpeed = XmlGeoToolkit.GetPrecisionDoubleAttribute(xmlEle, "rotateSpeed", RotateSpeed);
            Altitude = XmlGeoToolkit.GetPrecisionDoubleAttribute(xmlEle, "altitude", Altitude);
            AngleofElevation = XmlGeoToolkit.GetPrecisionDoubleAttribute(xmlEle, "angleofElevation", AngleofElevation);
        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);
            XmlToolkit.SetAttribute(xmlEle, "shapeId", ShapeId);
            // The values are written from each wrapper's Value rather than through the public
            // getters.
            XmlToolkit.SetAttribute(xmlEle, "isLoop", _isLoop.Value, false);
            XmlGeoToolkit.SetAttribute(xmlEle, "moveSpeed", _moveSpeed.Value);
            XmlGeoToolkit.SetAttribute(xmlEle, "rotateSpeed", _rotateSpeed.Value);
            XmlGeoToolkit.SetAttribute(xmlEle, "altitude", _altitude.Value);
            XmlGeoToolkit.SetAttribute(xmlEle, "angleofElevation", _angleofElevation.Value);
        }
        /// <summary>
        /// This one-argument overload always passes true for logOwnerWarning, while the
        /// two-argument and Lazy forms let the caller choose. The same pattern repeats for every
        /// setting below.
        /// </summary>
        protected void SetIsLoop(bool value) { this.SetIsLoop(value, true); }
        protected void SetIsLoop(bool value, bool logOwnerWarning)
        {
            // SetValue receives this shape and SetIsLoop_ValueInner. That callback is the only
            // place in this class where the loop wrapper's value is stored.
            _isLoop.SetValue(this, SetIsLoop_ValueInner, value, logOwnerWarning);
        }
        protected void SetIsLoopLazy(bool value, bool logOwnerWarning)
        {
            // This uses the wrapper's SetLazyValue instead of SetValue, but shares the same inner
            // callback.
            _isLoop.SetLazyValue(this, SetIsLoop_ValueInner, value, logOwnerWarning);
        }
        void SetIsLoop_ValueInner(bool value)
        {
            _isLoop.SetValueInner(value);
        }
        protected void SetMoveSpeed(PrecisionDouble value) { this.SetMoveSpeed(value, true); }
        protected void SetMoveSpeed(PrecisionDouble value, bool logOwnerWarning)
        {
            _moveSpeed.SetValue(this, SetMoveSpeed_ValueInner, value, logOwnerWarning);
        }
        protected void SetMoveSpeedLazy(PrecisionDouble value, bool logOwnerWarning)
        {
            _moveSpeed.SetLazyValue(this, SetMoveSpeed_ValueInner, value, logOwnerWarning);
        }
        void SetMoveSpeed_ValueInner(PrecisionDouble value)
        {
            _moveSpeed.SetValueInner(value);
        }
        protected void SetRotateSpeed(PrecisionDouble value) { this.SetRotateSpeed(value, true); }
        protected void SetRotateSpeed(PrecisionDouble value, bool logOwnerWarning)
        {
            _rotateSpeed.SetValue(this, SetRotateSpeed_ValueInner, value, logOwnerWarning);
        }
        protected void SetRotateSpeedLazy(PrecisionDouble value, bool logOwnerWarning)
        {
            _rotateSpeed.SetLazyValue(this, SetRotateSpeed_ValueInner, value, logOwnerWarning);
        }
        void SetRotateSpeed_ValueInner(PrecisionDouble value)
        {
            _rotateSpeed.SetValueInner(value);
        }
        protected void SetAltitude(PrecisionDouble value) { this.SetAltitude(value, true); }
        protected void SetAltitude(PrecisionDouble value, bool logOwnerWarning)
        {
            _altitude.SetValue(this, SetAltitude_ValueInner, value, logOwnerWarning);
        }
        protected void SetAltitudeLazy(PrecisionDouble value, bool logOwnerWarning)
        {
            _altitude.SetLazyValue(this, SetAltitude_ValueInner, value, logOwnerWarning);
        }
        void SetAltitude_ValueInner(PrecisionDouble value)
        {
            _altitude.SetValueInner(value);
        }
        protected void SetAngleofElevation(PrecisionDouble value) { this.SetAngleofElevation(value, true); }
        protected void SetAngleofElevation(PrecisionDouble value, bool logOwnerWarning)
        {
            _angleofElevation.SetValue(this, SetAngleofElevation_ValueInner, value, logOwnerWarning);
        }
        protected void SetAngleofElevationLazy(PrecisionDouble value, bool logOwnerWarning)
        {
            // As with the other Lazy setters, this passes the same inner callback that the
            // non-lazy SetAngleofElevation uses.
            _angleofElevation.SetLazyValue(this, SetAngleofElevation_ValueInner, value, logOwnerWarning);
        }
        void SetAngleofElevation_ValueInner(PrecisionDouble value)
        {
            _angleofElevation.SetValueInner(value);
        }
    }
}
