/*
 * Abstract top-level markup that adds only a shape id to Markup and answers the top-level and
 * label members with fixed values. Phase is null, Duplication is 1 and IsActive is true. The label
 * is empty, sits at a default point and is not editable, and each setter discards its value. XML
 * adds a shapeId attribute around the base markup data.
 */
using System.Collections.Generic;
using System.Xml;
using Gartatec.Xmlable;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model.Shapes
{
	/// <summary>
	/// TOP层标记类的基类。
	/// </summary>
	public abstract class TopMarkup : Markup, ITopMarkup
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		protected TopMarkup() { }

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="pts"></param>
		public TopMarkup(IList<Point2d> pts) : base(pts) { }

		#region IShape 成员

		public override ShapeType ShapeType
		{
			get { return ShapeType.TopMarkup; }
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
            // Nothing is stored, so the active state never reaches XML.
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
		/// Does nothing; LabelPosition always yields a new default point.
		/// </summary>
		public void UpdateLabelPos()
		{

		}

		#endregion Method 方法

		#region IXmlable 成员

        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // Read before base.FromXml, while ToXml writes it after the base data.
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
