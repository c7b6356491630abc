/*
 * Adds door settings to a wall unit: a style and the OpenLeft and OpenIn flags, each in a
 * ShapeValueSt wrapper set through the same SetValue and SetLazyValue callback pattern. The
 * constructor seeds size, style, flags and floor-area handling from Shape.Settings. CopyFrom and
 * the XML methods run the base version first and then handle the three door fields.
 */
using System.Xml;

using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes
{
    #region Door

    public abstract class Door : WallUnit, IDoor
    {

        protected ShapeValueSt<DoorStyle> _style;
        protected ShapeValueSt<bool> _openLeft;
        protected ShapeValueSt<bool> _openIn;

        protected void SetStyle(DoorStyle value) { SetStyle(value, true); }
        protected void SetStyle(DoorStyle value, bool logOwnerWarning)
        {
            _style.SetValue(this, SetStyle_ValueInner, value, logOwnerWarning);
        }
        protected void SetStyleLazy(DoorStyle value, bool logOwnerWarning)
        {
            _style.SetLazyValue(this, SetStyle_ValueInner, value, logOwnerWarning);
        }
        private void SetStyle_ValueInner(DoorStyle value)
        {
            _style.SetValueInner(value);
        }

        protected void SetOpenLeft(bool value) { SetOpenLeft(value, true); }
        protected void SetOpenLeft(bool value, bool logOwnerWarning)
        {
            _openLeft.SetValue(this, SetOpenLeft_ValueInner, value, logOwnerWarning);
        }
        protected void SetOpenLeftLazy(bool value, bool logOwnerWarning)
        {
            _openLeft.SetLazyValue(this, SetOpenLeft_ValueInner, value, logOwnerWarning);
        }
        private void SetOpenLeft_ValueInner(bool value)
        {
            _openLeft.SetValueInner(value);
        }

        protected void SetOpenIn(bool value) { SetOpenIn(value, true); }
        protected void SetOpenIn(bool value, bool logOwnerWarning)
        {
            _openIn.SetValue(this, SetOpenIn_ValueInner, value, logOwnerWarning);
        }
        protected void SetOpenInLazy(bool value, bool logOwnerWarning)
        {
            _openIn.SetLazyValue(this, SetOpenIn_ValueInner, value, logOwnerWarning);
        }
        private void SetOpenIn_ValueInner(bool value)
        {
            _openIn.SetValueInner(value);
        }


        /// <summary>
        /// Width, height, style, opening flags and floor-area handling take their starting values
        /// from Shape.Settings, and the door is then marked with SetAsNoFloorLine.
        /// </summary>
        public Door()
        {
            SetWidth(Shape.Settings.DefaultDoorWidth.Value);
            SetHeight(Shape.Settings.DefaultDoorHeight.Value);

            SetStyle(Shape.Settings.DefaultDoorStyle);
            SetOpenLeft(Shape.Settings.DefaultDoorOpenLeft);
            SetOpenIn(Shape.Settings.DefaultDoorOpenIn);
            SetIgnoreFloorArea(Shape.Settings.DefaultDoorIgnoreFloorArea);

            SetAsNoFloorLine();
        }

        #region IWallUnit Members

        public override void CopyFrom(IWallUnit rhsAs)
        {
            // Copying onto itself returns at once. A source that is a wall unit but not an IDoor
            // gets only the base fields copied, and the door style and flags stay as they were.
            if (this == rhsAs)
                return;

            base.CopyFrom(rhsAs);

            IDoor rhs = rhsAs as IDoor;
            if (rhs == null)
                return;

            // 继续CopyFrom高版本的属性
            SetStyle(rhs.Style);
            SetOpenLeft(rhs.OpenLeft);
            SetOpenIn(rhs.OpenIn);
        }
        public override ShapeType ShapeType
        {
            get { return ShapeType.Door; }
        }
        #endregion // IWallUnit

        #region IXmlable Members
        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);

            // Missing attributes fall back to 0 and false, not to the current values. A loaded
            // door therefore does not keep the Settings defaults applied by the constructor.
            SetStyle((DoorStyle)xmlEle.GetInt32Attribute("style", 0));
            SetOpenLeft(xmlEle.GetBoolAttribute("openLeft", false));
            SetOpenIn(xmlEle.GetBoolAttribute("openIn", false));

        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);

            // The style is written as its integer value, matching the Int32 read in FromXml.
            xmlEle.SetAttribute("style", (int)_style.Value);
            xmlEle.SetAttribute("openLeft", _openLeft.Value, false);
            xmlEle.SetAttribute("openIn", _openIn.Value, false);
        }
        #endregion //IXmlable

        #region IDoor Members

        public DoorStyle Style
        {
            get { return _style; }
            set { SetStyle(value); }
        }

        public bool OpenLeft
        {
            get { return _openLeft.Value; }
            set { SetOpenLeft(value); }
        }

        public bool OpenIn
        {
            get { return _openIn.Value; }
            set { SetOpenIn(value); }
        }
        #endregion // IDoor
    }
    #endregion // Door
}
