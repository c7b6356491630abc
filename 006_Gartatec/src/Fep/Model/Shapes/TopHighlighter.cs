/*
 * Abstract top-level highlighter that adds only a shape id to Highlighter and answers the
 * top-level and label members with fixed values. Phase is null, Duplication is 1 and IsActive is
 * true. The label is empty, sits at a default position and is not editable, and every setter
 * discards its value. XML adds a shapeId attribute around the base highlighter data.
 */
using System.Collections.Generic;
using System.Xml;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes
{
	/// <summary>
	/// 顶层标记工具
	/// </summary>
	public abstract class TopHighlighter : Highlighter, ITopHighlighter
	{
        /// <summary>
        /// 构造函数
        /// </summary>
        protected TopHighlighter() { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pts"></param>
        public TopHighlighter(IList<Point2d> pts) : base(pts) { }

        #region IShape 成员

        public override ShapeType ShapeType
        {
            get { return ShapeType.TopHighlighter; }
        }

        #endregion

        #region ITopLevelShape 成员

        public string ShapeId { get; set; }

        #endregion

		#region ILabelShape 成员

        public bool IsPhaseable
        {
            get { return false; }
        }

        public string Phase
        {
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
            get { return true; }
            // With no backing field, no isActive attribute is read or written for this shape.
            set { }
        }

		/// <summary>
		/// 标签位置
		/// </summary>
		public Point2d LabelPosition
		{
			get { return new Point2d(); }
			set { }
		}

		/// <summary>
		/// 标签文本
		/// </summary>
		public string Label
		{
			get { return string.Empty; }
			set { }
		}

		/// <summary>
		/// 检测标签是否可以编辑
		/// </summary>
		public bool IsLabelEditable
		{
			get { return false; }
		}

		#endregion ITopLevelShape 成员，ILabelShape 成员

		#region Method 方法

		/// <summary>
		/// Does nothing; LabelPosition always returns a new default point.
		/// </summary>
		public void UpdateLabelPos()
		{

		}

		#endregion Method 方法

		#region IXmlable 成员

        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // shapeId is read before base.FromXml, while ToXml writes it after the base data.
            ShapeId = XmlToolkit.GetAttribute(xmlEle, "shapeId");
            base.FromXml(xmlEle, cnt);
        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);
            XmlToolkit.SetAttribute(xmlEle, "shapeId", ShapeId);
        }

		#endregion IXmlable 成员
	}
}
