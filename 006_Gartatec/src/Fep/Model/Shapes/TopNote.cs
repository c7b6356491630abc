/*
 * Abstract top-level note that adds a shape id and an active flag to Note and leaves phase support
 * off. IsActive lives in a ShapeValueSt that defaults to true and is written through SetIsActive,
 * which passes ShapeValueSt a callback into SetIsActive_ValueInner. Serialization runs the base
 * first, then the shapeId and isActive attributes.
 */
using System.Xml;
using Gartatec.Xmlable;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model.Shapes
{
	/// <summary>
	/// 顶层注释。
	/// </summary>
	public abstract class TopNote : Note, ITopNote
	{
        #region 字段

        /// <summary>
        /// Defaults to true, matching the fallback FromXml uses for a missing isActive attribute.
        /// </summary>
        protected ShapeValueSt<bool> _isActive = new ShapeValueSt<bool>(true);

		#endregion

		#region 构建

		/// <summary>
		/// 构造函数
		/// </summary>
        protected TopNote() { }

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="notePos">注释位置</param>
		/// <param name="labelPos">标签位置</param>
		/// <param name="label">文本</param>
		public TopNote(Point2d notePos, Point2d labelPos, string label) : base(notePos, labelPos, label) { }

		#endregion 构建

		#region IShape 成员

        public override ShapeType ShapeType
        {
            get { return ShapeType.TopNote; }
        }

        #endregion

        #region IXmlable 成员

        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);
            ShapeId = XmlToolkit.GetAttribute(xmlEle, "shapeId");
            // A missing attribute yields true.
            SetIsActive(XmlToolkit.GetBoolAttribute(xmlEle, "isActive", true));
        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);
            XmlToolkit.SetAttribute(xmlEle, "shapeId", ShapeId);
            XmlToolkit.SetAttribute(xmlEle, "isActive", _isActive.Value, true);
        }

        #endregion

        #region ITopLevelShape 成员, ILabelShape 成员


        public string ShapeId { get; set; }

        public bool IsPhaseable
        {
            get { return false; }
        }

        public string Phase
        {
            // Returns null and ignores assignments; Duplication below is likewise fixed at 1.
            get { return null; }
            set { }
        }

        public int Duplication
        {
            get { return 1; }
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

        #endregion
	}

}
