/*
 * Abstract top-level handwriting shape that adds a shape id and an active flag to Handwriting and
 * leaves phase support off. IsActive is held in a ShapeValueSt that defaults to true and is
 * written through SetIsActive, which passes ShapeValueSt a callback into SetIsActive_ValueInner.
 * Serialization runs the base first, then adds the shapeId and isActive attributes.
 */
using System.Collections.Generic;
using System.Xml;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes
{
	/// <summary>
	/// 顶层表示形体。
	/// </summary>
	public abstract class TopHandwriting : Handwriting, ITopHandwriting
	{
        #region 字段

        /// <summary>
        /// Defaults to true, matching the fallback FromXml uses for a missing isActive attribute.
        /// </summary>
        protected ShapeValueSt<bool> _isActive = new ShapeValueSt<bool>(true);
		#endregion 字段

		#region 构建

		/// <summary>
		/// 构造函数
		/// </summary>
		protected TopHandwriting() { }

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="notePos">注释位置</param>
		/// <param name="labelPos">标签位置</param>
		public TopHandwriting(Point2d notePos, Point2d labelPos) : base(notePos, labelPos) { }

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="notePos">注释位置</param>
		/// <param name="labelPos">标签位置</param>
		/// <param name="pps"></param>
		public TopHandwriting(Point2d notePos, Point2d labelPos, IList<Point2dPair> pps) : base(notePos, labelPos, pps) { }

		#endregion 构建

        #region ITopLevelShape 成员

        public string ShapeId { get; set; }

        #endregion

        #region IShape 成员

        public override ShapeType ShapeType
        {
            get { return ShapeType.TopHandwriting; }
        }

        #endregion

        #region IXmlable 成员

        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);
            ShapeId = XmlToolkit.GetAttribute(xmlEle, "shapeId");
            // Read after base.FromXml; a missing attribute gives true.
            SetIsActive(XmlToolkit.GetBoolAttribute(xmlEle, "isActive", true));
        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);
            XmlToolkit.SetAttribute(xmlEle, "shapeId", ShapeId);
            XmlToolkit.SetAttribute(xmlEle, "isActive", _isActive.Value, true);
        }

        #endregion 

        #region ITopLevelShape 成员， ILabelShape 成员


        public bool IsPhaseable
        {
            // Not phaseable, so Phase and Duplication below return fixed values.
            get { return false; }
        }

        public string Phase
        {
            // Returns null, not an empty string, and ignores assignments.
            get { return null; }
            set { }
        }

        public int Duplication
        {
            get { return 1; }
            // Assigned values are discarded; the getter always returns 1.
            set { }
        }

        public bool IsActive
        {
            get { return _isActive.Value; }
            // No equality check and no PropertyChanged event.
            set { SetIsActive(value); }
        }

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

        #endregion ITopLevelShape 成员， ILabelShape 成员
	}
}
