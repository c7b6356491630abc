/*
 * Abstract top-level dimensioning shape that turns phase support off, pins Duplication to 1, and
 * keeps only an active flag and a shape id as its own state. IsActive is backed by a ShapeValueSt
 * that defaults to true and is written through SetIsActive, which hands ShapeValueSt a callback
 * into SetIsActive_ValueInner. FromXml and ToXml run the base serialization first, then handle the
 * shapeId and isActive attributes.
 */
using System.Xml;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes
{
    /// <summary>
    /// 尺寸标注之基类。
    /// </summary>
    public abstract class TopDimensioning : Dimensioning, ITopDimensioning
    {
        #region 字段

        /// <summary>
        /// Defaults to true, matching the value FromXml uses when the isActive attribute is absent.
        /// </summary>
        protected ShapeValueSt<bool> _isActive = new ShapeValueSt<bool>(true);

        #endregion 字段

        #region 构伽

        /// <summary>
        /// 构造函数
        /// </summary>
        protected TopDimensioning() { }

        /// <summary>
        /// 构伽
        /// </summary>
        /// <param name="from">始点</param>
        /// <param name="to">终点</param>
        public TopDimensioning(Point2d from, Point2d to) : base(from, to) { }

        #endregion 构伽
        
        #region ITopLevelShape 成员

        public string ShapeId { get; set; }

        public bool IsPhaseable
        {
            get { return false; }
        }

        public string Phase
        {
            // Reads as an empty string and ignores assignments.
            get { return string.Empty; }
            set { }
        }

        public int Duplication
        {
            // Always 1; assigned values are discarded.
            get { return 1; }
            set { }
        }

        public bool IsActive
        {
            get { return _isActive.Value; }
            // No equality check and no PropertyChanged event; the value goes straight to
            // SetIsActive.
            set { SetIsActive(value); }
        }

        #endregion ITopLevelShape 成员

        #region IShape 成员

        public override ShapeType ShapeType
        {
            get { return ShapeType.TopDimensioning; }
        }

        #endregion 成员

		#region IXmlable 成员

        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);
            ShapeId = XmlToolkit.GetAttribute(xmlEle, "shapeId");
            // A missing isActive attribute yields true.
            SetIsActive(XmlToolkit.GetBoolAttribute(xmlEle, "isActive", true));
        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);
            XmlToolkit.SetAttribute(xmlEle, "shapeId", ShapeId);
            XmlToolkit.SetAttribute(xmlEle, "isActive", _isActive.Value, true);
        }

		#endregion IXmlable 成员

		#region Method 方法


        protected void SetIsActive(bool value)
        {
            // Passes logOwnerWarning as true.
            this.SetIsActive(value, true);
        }

        protected void SetIsActive(bool value, bool logOwnerWarning)
        {
            _isActive.SetValue(this, new SetShapeValue<bool>(SetIsActive_ValueInner), value, logOwnerWarning);
        }

        protected void SetIsActiveLazy(bool value, bool logOwnerWarning)
        {
            // Same callback, routed through ShapeValueSt.SetLazyValue.
            _isActive.SetLazyValue(this, new SetShapeValue<bool>(SetIsActive_ValueInner), value, logOwnerWarning);
        }

        private void SetIsActive_ValueInner(bool value)
        {
            _isActive.SetValueInner(value);
        }
		#endregion Method 方法
	}
}
