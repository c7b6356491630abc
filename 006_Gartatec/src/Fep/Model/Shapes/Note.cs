/*
 * An abstract annotation shape built on ArrowBorder: it adds an editable text label and a font,
 * and reports its type as ShapeType.Note. The label is kept in a ShapeValueSt field and only
 * changes through the SetLabel overloads, which hand SetLabel_ValueInner to the field as the
 * callback that stores the value. Loading from XML reads the base data first, then the label
 * attribute and the font child, and finally raises one change notification. Saving writes the same
 * attribute and child element.
 */
using Gartatec.Xmlable;
using Gartatec.GeometryLib;
using System.Xml;

namespace Gartatec.Fep.Model.Shapes
{
	/// <summary>
	/// 注释图素
	/// </summary>
	public abstract class Note : ArrowBorder, INote
	{
		/// <summary>
		/// FromXml replaces this object, so a reference taken before a load can point to a font
		/// that is no longer used.
		/// </summary>
		protected ModelFont _font;

		#region Label

		protected ShapeValueSt<string> _label = new ShapeValueSt<string>(string.Empty);
		protected void SetLabel(string value)
		{
			SetLabel(value, true);
		}
		protected void SetLabel(string value, bool logOwnerWarning)
		{
			_label.SetValue(this, SetLabel_ValueInner, value, logOwnerWarning);
		}
		protected void SetLabelLazy(string value, bool logOwnerWarning)
		{
			_label.SetLazyValue(this, SetLabel_ValueInner, value, logOwnerWarning);
		}
		private void SetLabel_ValueInner(string value)
		{
			// A null label is stored as the empty string, so Label does not return null from
			// values set through this path.
			value = value == null ? string.Empty : value;
			_label.SetValueInner(value);
		}

		#endregion Label Implement

		/// <summary>
		/// Leaves the label at its empty initial value and only creates the font.
		/// </summary>
		protected Note()
		{
			_font = new ModelFont(this);
		}

		public Note(Point2d notePos, Point2d labelPos, string label)
			: base(notePos, labelPos)
		{
			SetLabel(label);

			_font = new ModelFont(this);
		}

		#region Gartatec.Fep.Model.IShape

		public override ShapeType ShapeType
		{
			get { return ShapeType.Note; }
		}

		#endregion Gartatec.Fep.Model.IShape

		#region Gartatec.Xmlable.IXmlable

		public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			base.FromXml(xmlEle, cnt);

			SetLabel(XmlToolkit.GetAttribute(xmlEle, "label"));

			_font = XmlToolkit.FromChildElement(xmlEle, cnt, "font") as ModelFont;
			// Falls back to a new font when the XML has no font child or the child does not load
			// as a ModelFont.
			if (_font == null) _font = new ModelFont(this);

			// A null property name follows the PropertyChanged convention for "all properties may
			// have changed".
			OnPropertyChanged(null);
		}

		public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			base.ToXml(xmlEle, cnt);

			XmlToolkit.SetAttribute(xmlEle, "label", _label);
			XmlToolkit.ToChildElement(xmlEle, cnt, "font", _font);
		}

		#endregion Gartatec.Xmlable.IXmlable

		#region Gartatec.Fep.Model.ILabelShape

		public override string Label
		{
			get { return _label.Value; }
			set
			{
				Shape.SetLabel(this, _label, SetLabel, value);
			}
		}

		public override bool IsLabelEditable
		{
			get { return true; }
		}

		public ModelFont NoteFont
		{
			get { return _font; }
		}

		#endregion Gartatec.Fep.Model.ILabelShape

		#region Gartatec.Fep.Model.ITextShape

		/// <summary>
		/// Neither ToXml nor FromXml here writes or reads this value, so it does not survive a save
		/// and load.
		/// </summary>
		public IShape ContextShape
		{
			get;
			set;
		}

		#endregion Gartatec.Fep.Model.ITextShape
	}
}
