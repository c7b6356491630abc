/*
 * Base for window wall units: adds a non-negative altitude to WallUnit and takes its starting
 * sizes, altitude and floor-area flag from Shape.Settings. The altitude is stored in a
 * ShapeValueSt and set through SetAltitude overloads. Only the public Altitude setter also calls
 * the floor-line and dock-line update methods afterward. A positive altitude forces
 * IgnoreFloorArea to read true.
 */
using System;
using System.Xml;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes
{
    public abstract class WindowM : WallUnit, IWindow
    {
        protected ShapeValueSt<double> _altitude = new ShapeValueSt<double>();

        public WindowM()
        {
            SetWidth(Shape.Settings.DefaultWindowWidth.Value);
            SetHeight(Shape.Settings.DefaultWindowHeight.Value);
            SetAltitude(Shape.Settings.DefaultWindowAltitude.Value);
            SetIgnoreFloorArea(Shape.Settings.DefaultWindowIgnoreFloorArea);
            SetAsNoFloorLine();
        }
        public override void CopyFrom(IWallUnit rhsAs)
        {
            // Copying onto itself is skipped. A source that is not an IWindow gets only the base
            // wall-unit copy, and the altitude is left as it was.
            if (object.ReferenceEquals(this, rhsAs))
                return;
            base.CopyFrom(rhsAs);
            IWindow rhs = rhsAs as IWindow;
            if (rhs == null)
                return;
            SetAltitude(rhs.Altitude);
        }
        public override ShapeType ShapeType
        {
            get { return ShapeType.Window; }
        }
        public override void FromXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);
            // The current altitude, the settings default after construction, is passed as the
            // second argument to GetDoubleAttribute.
            SetAltitude(xmlEle.GetDoubleAttribute("altitude", _altitude.Value));
        }
        public override void ToXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);
            xmlEle.SetAttribute("altitude", _altitude.Value);
        }
        #region IWindow 成员
        public double Altitude
        {
            get
            {
                return _altitude.Value;
            }
            set
            {
                // Negative input is made positive: -300 is stored as 300. A value geometrically
                // equal to the current altitude returns early, with no set and no updates.
                value = Math.Abs(value);
                if (value.AreGeoEqual(_altitude.Value))
                    return;
                SetAltitude(value);
                // The constructor, CopyFrom and FromXml call SetAltitude directly and do not run
                // these two updates.
                UpdateFloorLineWall();
                UpdateDockLineWall();
            }
        }
        public override bool IgnoreFloorArea
        {
            get
            {
                // Example: with altitude 900 this reads true even if false was set. With altitude
                // 0 it returns the stored base value.
                if (GeoMath.AreGeoGreater(_altitude.Value, 0))
                    return true;
                return base.IgnoreFloorArea;
            }
            set
            {
                base.IgnoreFloorArea = value;
            }
        }
        #endregion
        #region set methods
        protected void SetAltitude(double value)
        {
            SetAltitude(value, true);
        }
        /// <summary>
        /// Both this and SetAltitudeLazy hand SetAltitude_ValueInner to ShapeValueSt as the
        /// callback that writes the raw value. The one-argument overload passes true for
        /// logOwnerWarning.
        /// </summary>
        protected void SetAltitude(double value, bool logOwnerWarning)
        {
            _altitude.SetValue(this, SetAltitude_ValueInner, value, logOwnerWarning);
        }
        protected void SetAltitudeLazy(double value, bool logOwnerWarning)
        {
            _altitude.SetLazyValue(this, SetAltitude_ValueInner, value, logOwnerWarning);
        }
        private void SetAltitude_ValueInner(double value)
        {
            _altitude.SetValueInner(value);
        }
        #endregion
    }
}
