/*
 * An abstract ceiling arc: a FrameArc that reports ShapeType.CeilingArc and keeps a link to an
 * IFloorLine. It writes and reads that link as a "floorLine" child element, and wraps the base
 * traversal in enter and leave calls tagged ICeilingLine.
 */
using System.Xml;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes {
    public abstract class CeilingArc : FrameArc, ICeilingLine
    {
        public CeilingArc()
		{
		}
        public CeilingArc(Point2d ptFrom, Point2d ptTo, Point2d ptOn) : base(ptFrom, ptTo, ptOn)
		{
		}
        public CeilingArc(Arc2dAbs rhs) : base(rhs)
        {
        }
        public override ShapeType ShapeType { get { return ShapeType.CeilingArc; } }

        /// <summary>
        /// Stored in a ShapeValueSt. The public setter goes through SetFloorLine, which asks for
        /// the owner warning to be logged.
        /// </summary>
        private ShapeValueSt<IFloorLine> _floorLine;
        public IFloorLine FloorLine
        {
            get { return _floorLine.Value; }
            set { SetFloorLine(value); }
        }
        /// <summary>
        /// Returns true when the base traversal asks to stop. The finally block pairs OnLeave with
        /// OnEnter even when the base returns early or throws. A skipped arc gets neither call.
        /// </summary>
        public override bool Traverse( IShapeEnumerator se )
        {
            if ( se.Skip(this) ) return false;
            se.OnEnter(this, typeof(ICeilingLine));
            try
            {
                if ( base.Traverse(se) ) return true;
            }
            finally
            {
                se.OnLeave(this, typeof(ICeilingLine));
            }

            return false;
        }
        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);

            // The as cast leaves FloorLine null when the deserialized child is not an IFloorLine.
            this.FloorLine = XmlToolkit.FromChildElement(xmlEle, cnt, "floorLine") as IFloorLine;
        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);

            XmlToolkit.ToChildElementLazy(xmlEle, cnt, "floorLine", this.FloorLine);
        }

        protected void SetFloorLine(IFloorLine value)
        {
            SetFloorLine(value, true);
        }
        protected void SetFloorLine(IFloorLine value, bool logOwnerWarning)
        {
            // The eager and lazy setters both pass SetFloorLine_ValueInner as the callback that
            // writes the stored value.
            _floorLine.SetValue(this, SetFloorLine_ValueInner, value, logOwnerWarning);
        }

        protected void SetFloorLineLazy(IFloorLine value, bool logOwnerWarning)
        {
            _floorLine.SetLazyValue(this, SetFloorLine_ValueInner, value, logOwnerWarning);
        }

        private void SetFloorLine_ValueInner(IFloorLine value)
        {
            _floorLine.SetValueInner(value);
        }
	}
}
