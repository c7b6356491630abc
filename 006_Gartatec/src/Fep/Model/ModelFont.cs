/*
 * Holds a shape's font settings (name, size, style, weight, stretch and packed colour), each in a
 * ShapeValue that is written through SetValue together with the owning shape. The property setters
 * skip unchanged values and raise PropertyChanged for each property. FromXml writes the fields
 * directly and raises one notification covering all of them, and ToXml writes the same attributes
 * back. ModelFontAttribute carries the same defaults, so a property can declare a font that
 * CreateFont turns into an ownerless ModelFont.
 */
using System;
using System.Xml;
using System.ComponentModel;
using Gartatec.Xmlable;
using Gartatec.Revertible;

namespace Gartatec.Fep.Model
{
	[Xmlable("ModelFont", IsUnique = true, OnlyRefByOwner = true)]
    public class ModelFont : IXmlable, INotifyPropertyChanged
	{
        /// <summary>
        /// The owner passed to every SetValue call. It is null for fonts built by
        /// ModelFontAttribute.CreateFont and is replaced by FromXml.
        /// </summary>
        protected IShape _shape;

		/// <summary>
		/// The initial values also serve as the defaults: Verdana, 12.0, Normal for style, weight
		/// and stretch, and opaque black.
		/// </summary>
		protected readonly ShapeValue<string> _fontName = new ShapeValue<string>("Verdana");
		protected readonly ShapeValue<double> _fontSize = new ShapeValue<double>(12.0);
		protected readonly ShapeValue<string> _fontStyle = new ShapeValue<string>("Normal");
		protected readonly ShapeValue<string> _fontWeight = new ShapeValue<string>("Normal");
		protected readonly ShapeValue<string> _fontStretch = new ShapeValue<string>("Normal");
		protected readonly ShapeValue<UInt32> _fontColor = new ShapeValue<UInt32>(ModelColor.Black);

        /// Notify
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Leaves _shape null and every field at its default until FromXml fills them.
        /// </summary>
        protected ModelFont() { }

        public ModelFont(IShape shape)
        {
            _shape = shape;
        }

        /// <summary>
        /// _shape is assigned before the setters run, so their SetValue calls carry the owner. If
        /// an argument equals the field default, its setter returns without notifying.
        /// </summary>
        public ModelFont(IShape shape, string name, double size, UInt32 color)
        {
            _shape = shape;
            Name = name;
            Size = size;
            Color = color;
        }

        public ModelFont(IShape shape, string name, double size, UInt32 color, string style, string weight, string stretch)
            : this(shape, name, size, color)
        {
            Style = style;
            Weight = weight;
            Stretch = stretch;
        }

        public IShape OwnerShape
        {
            get
            {
                return _shape;
            }
        }

		public string Name
		{
			get
			{
                return (string)_fontName;
			}
			set
			{
                if (_fontName.Value == value)
					return;
                _fontName.SetValue(_shape, value);
                OnPropertyChanged("Name");
			}
		}

		public double Size
		{
			get
			{
                return (double)_fontSize;
			}
			set
			{
                if (_fontSize.Value == value)
					return;
                // The equality test above compares the raw value, but the stored value is its
                // absolute value. So setting -12 while 12 is stored still calls SetValue with 12
                // and raises a Size change.
                _fontSize.SetValue(_shape, Math.Abs(value));
                OnPropertyChanged("Size");
			}
		}

		public string Style
		{
			get
			{
                return (string)_fontStyle;
			}
			set
			{
                if (_fontStyle.Value == value)
					return;
                _fontStyle.SetValue(_shape, value);
                OnPropertyChanged("Style");
			}
		}

		public string Weight
		{
			get
			{
                return (string)_fontWeight;
			}
			set
			{
                if (_fontWeight.Value == value)
					return;
                _fontWeight.SetValue(_shape, value);
                OnPropertyChanged("Weight");
			}
		}

		public string Stretch
		{
			get
			{
                return (string)_fontStretch;
			}
			set
			{
                if (_fontStretch.Value == value)
					return;
                _fontStretch.SetValue(_shape, value);
                OnPropertyChanged("Stretch");
			}
		}

		public UInt32 Color
		{
			get
			{
                return (UInt32)_fontColor;
			}
			set
			{
                if (_fontColor.Value == value)
					return;
                _fontColor.SetValue(_shape, value);
                OnPropertyChanged("Color");
			}
		}

        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // The owner is restored first so that the SetValue calls below receive it. These
            // writes bypass the property setters, so no per-property events fire and size is
            // stored without Math.Abs.
            _shape = xmlEle.FromChildElement(cnt, "shape") as IShape;
            _fontName.SetValue(_shape, XmlToolkit.GetAttribute(xmlEle, "name"));
            // Size and color fall back to the current value when the attribute is absent; the
            // string attributes are read with no fallback.
            _fontSize.SetValue(_shape, xmlEle.GetDoubleAttribute("size", (double)_fontSize));
            _fontStyle.SetValue(_shape, XmlToolkit.GetAttribute(xmlEle, "style"));
            _fontWeight.SetValue(_shape, XmlToolkit.GetAttribute(xmlEle, "weight"));
            _fontStretch.SetValue(_shape, XmlToolkit.GetAttribute(xmlEle, "stretch"));
            _fontColor.SetValue(_shape, xmlEle.GetUInt32Attribute("color", (UInt32)_fontColor));
            // A null property name tells listeners that every property may have changed.
            OnPropertyChanged(null);
        }

        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            xmlEle.ToChildElementLazy(cnt, "shape", (IXmlable)_shape);
            XmlToolkit.SetAttribute(xmlEle, "name", (string)_fontName);
            xmlEle.SetAttribute("size", (double)_fontSize);
            XmlToolkit.SetAttribute(xmlEle, "style", (string)_fontStyle);
            XmlToolkit.SetAttribute(xmlEle, "weight", (string)_fontWeight);
            XmlToolkit.SetAttribute(xmlEle, "stretch", (string)_fontStretch);
            xmlEle.SetAttribute("color", (UInt32)_fontColor);
        }

        /// <summary>
        /// A null argument is ignored. Copying goes through the setters, so only values that differ
        /// are written and notified, and this font keeps its own owner shape.
        /// </summary>
        public virtual void CopyFrom(ModelFont rhs)
        {
            if (rhs == null)
                return;
            
            Name = rhs.Name;
            Size = rhs.Size;
            Style = rhs.Style;
            Weight = rhs.Weight;
            Stretch = rhs.Stretch;
            Color = rhs.Color;
        }
	}

	[AttributeUsage(
			 AttributeTargets.Property,
			 AllowMultiple = false,
			 Inherited = false)]
	public class ModelFontAttribute : System.Attribute
	{
		public string Name
		{
			get;
			set;
		}

		public double Size
		{
			get;
			set;
		}

		public string Style
		{
			get;
			set;
		}

		public string Weight
		{
			get;
			set;
		}

		public string Stretch
		{
			get;
			set;
		}

		public UInt32 Color
		{
			get;
			set;
		}

		public ModelFontAttribute()
		{
			Name = "Verdana";
			Size = 12.0;
			Style = "Normal";
			Weight = "Normal";
			Stretch = "Normal";
            Color = ModelColor.Black;
		}

		/// <summary>
		/// The result has no owner shape, so its later SetValue calls pass null.
		/// </summary>
		public ModelFont CreateFont()
		{
			return new ModelFont((IShape)null, Name, Size, Color, Style, Weight, Stretch);
		}
	}
}
