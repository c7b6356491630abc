/*
 * Abstract top-level polyline that adds a shape id, a phase, a duplication count and an active
 * flag to PolyLine, and takes part in phase building. The three stored values sit in ShapeValueSt
 * fields and are written only through the SetPhase, SetDuplication and SetIsActive chains, each
 * handing ShapeValueSt a callback into a private ValueInner method. Public setters normalise or
 * validate first and then raise PropertyChanged, while FromXml writes through the helpers without
 * events. FromXml and ToXml handle the same four attributes after the base polyline data.
 */
using System.Collections.Generic;
using System.Xml;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes
{
	/// <summary>
	/// 顶层表示线段。
	/// </summary>
	public abstract class TopPolyLine : PolyLine, ITopPolyLine
	{
        #region 字段

        /// <summary>
        /// Defaults for duplication and isActive match the FromXml fallbacks of 1 and true.
        /// </summary>
        protected ShapeValueSt<string> _phase = new ShapeValueSt<string>(string.Empty);
        protected ShapeValueSt<int> _duplication = new ShapeValueSt<int>(1);
        protected ShapeValueSt<bool> _isActive = new ShapeValueSt<bool>(true);

		#endregion 字段
        
		#region 构建

		/// <summary>
		/// 构造函数
		/// </summary>
		protected TopPolyLine() { }
		
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="lines"></param>
		public TopPolyLine(IList<Line2dObj> lines) : base(lines) { }


		#endregion 构建

        #region IShape 成员

        public override ShapeType ShapeType
        {
            get { return ShapeType.TopPolyLine; }
        }

        #endregion

        #region ITopLevelShape 成员, ILabelShape 成员

        /// <summary>
        /// 图形ID
        /// </summary>
        public string ShapeId { get; set; }

        /// <summary>
        /// 参与分相建立
        /// </summary>
        public bool IsPhaseable
        {
            get { return true; }
        }

        /// <summary>
        /// 相别
        /// </summary>
        public string Phase
        {
            get { return (string)_phase; }
            set
            {
                // Null is stored as an empty string, and an unchanged value returns before any
                // write or event.
                if (value == null) value = string.Empty;
                if (_phase.Value == value)
                    return;

                SetPhase(value);
                OnPropertyChanged("Phase");
            }
        }

        /// <summary>
        /// 重合数
        /// </summary>
        public int Duplication
        {
            get { return _duplication.Value; }
            set
            {
                // Shape.ValidateDuplication runs first, and PropertyChanged is raised on every
                // assignment, even when the value is unchanged.
                SetDuplication(Shape.ValidateDuplication(value));
                OnPropertyChanged("Duplication");
            }
        }

        /// <summary>
        /// 启用
        /// </summary>
        public bool IsActive
        {
            get { return _isActive.Value; }
            // No equality check and no PropertyChanged event.
            set { SetIsActive(value); }
        }

        #endregion

        #region IXmlable 成员

        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);
            ShapeId = XmlToolkit.GetAttribute(xmlEle, "shapeId");
            // The phase attribute goes straight to SetPhase, without the null-to-empty step of the
            // Phase setter.
            SetPhase(XmlToolkit.GetAttribute(xmlEle, "phase"));
            // Missing duplication and isActive attributes fall back to 1 and true; the duplication
            // value is not passed through ValidateDuplication here.
            SetDuplication(XmlToolkit.GetInt32Attribute(xmlEle, "duplication", 1));
            SetIsActive(XmlToolkit.GetBoolAttribute(xmlEle, "isActive", true));
        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);
            XmlToolkit.SetAttribute(xmlEle, "shapeId", ShapeId);
            XmlToolkit.SetAttribute(xmlEle, "phase", (string)_phase);
            // Passes the same defaults, 1 and true, that FromXml falls back to.
            XmlToolkit.SetAttribute(xmlEle, "duplication", (int)_duplication, 1);
            XmlToolkit.SetAttribute(xmlEle, "isActive", _isActive.Value, true);
        }

        #endregion

        #region Method 方法

        protected void SetPhase(string value)
        {
            // Passes logOwnerWarning as true; the Duplication and IsActive chains repeat this
            // pattern.
            this.SetPhase(value, true);
        }

        protected void SetPhase(string value, bool logOwnerWarning)
        {
            _phase.SetValue(this, new SetShapeValue<string>(SetPhase_ValueInner), value, logOwnerWarning);
        }

        protected void SetPhaseLazy(string value, bool logOwnerWarning)
        {
            // Same callback, routed through ShapeValueSt.SetLazyValue.
            _phase.SetLazyValue(this, new SetShapeValue<string>(SetPhase_ValueInner), value, logOwnerWarning);
        }

        private void SetPhase_ValueInner(string value)
        {
            // Final write, invoked by ShapeValueSt through the delegate.
            _phase.SetValueInner(value);
        }

        protected void SetDuplication(int value)
        {
            this.SetDuplication(value, true);
        }

        protected void SetDuplication(int value, bool logOwnerWarning)
        {
            _duplication.SetValue(this, new SetShapeValue<int>(SetDuplication_ValueInner), value, logOwnerWarning);
        }

        protected void SetDuplicationLazy(int value, bool logOwnerWarning)
        {
            _duplication.SetLazyValue(this, new SetShapeValue<int>(SetDuplication_ValueInner), value, logOwnerWarning);
        }

        private void SetDuplication_ValueInner(int value)
        {
            _duplication.SetValueInner(value);
        }

        protected void SetIsActive(bool value)
        {
            this.SetIsActive(value, true);
        }

        protected void SetIsActive(bool value, bool logOwnerWarning)
        {
            _isActive.SetValue(this, new SetShapeValue<bool>(SetIsActive_ValueInner), value, logOwnerWarning);
        }

        protected void SetIsActiveLazy(bool value, bool logOwnerWarning)
        {
            _isActive.SetLazyValue(this, new SetShapeValue<bool>(SetIsActive_ValueInner), value, logOwnerWarning);
        }

        private void SetIsActive_ValueInner(bool value)
        {
            _isActive.SetValueInner(value);
        }

		#endregion 
	}
}
