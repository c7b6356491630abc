/*
 * Holds a shape's line settings (dash style, thickness, packed colour and dash rate), each in a
 * ShapeValue that is written through SetValue with the owning shape. The setters ignore unchanged
 * values and raise PropertyChanged for each property. FromXml restores the owner and every field
 * directly and then raises a single notification for all of them; ToXml writes the same attributes
 * back. ModelPenAttribute supplies defaults for a property and builds an ownerless pen from them.
 */
using System;
using System.Xml;
using System.ComponentModel;
using Gartatec.Revertible;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model
{
    [Xmlable("ModelPen", IsUnique = true)]
    public class ModelPen : IXmlable, IModelPen, INotifyPropertyChanged
    {
        private IShape _shape;
        /// Notify
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(String name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// The defaults are Solid, thickness 1.0, opaque black and dash rate 1.0. ModelPenAttribute
        /// starts from the same values.
        /// </summary>
        private readonly ShapeValue<ModelPenStyle> _style = new ShapeValue<ModelPenStyle>(ModelPenStyle.Solid);
        private readonly ShapeValue<Double> _thickness = new ShapeValue<Double>(1.0);
        private readonly ShapeValue<UInt32> _color = new ShapeValue<UInt32>(ModelColor.Black);
        private readonly ShapeValue<Double> _dashRate = new ShapeValue<Double>(1.0);

        protected ModelPen()
        {
            
        }

        public ModelPen(IShape shape)
        {
            _shape = shape;

        }

        /// <summary>
        /// Copies another pen's values through the setters after the owner is set, so each write
        /// carries the owner. A null pen leaves every default in place.
        /// </summary>
        public ModelPen(IShape shape, IModelPen pen)
        {
            _shape = shape;
            if (pen != null)
            {
                Style = pen.Style;
                Thickness = pen.Thickness;
                Color = pen.Color;
                DashRate = pen.DashRate;
            }
        }

        public ModelPen(IShape shape, ModelPenStyle style, Double thickness, UInt32 color, Double dashRate)
        {
            _shape = shape;
            Style = style;
            Thickness = thickness;
            Color = color;
            DashRate = dashRate;
        }

        public IShape OwnerShape
        {
            get
            {
                return _shape;
            }
        }

        public ModelPenStyle Style
        {
            get
            {
                return (ModelPenStyle)_style;
            }
            set
            {
                if (_style.Value == value)
                    return;
                _style.SetValue(_shape, value);
                OnPropertyChanged("Style");
            }
        }

        public Double Thickness
        {
            get
            {
                return (Double)_thickness;
            }
            set
            {
                if (_thickness.Value == value)
                    return;
                // Stored as an absolute value, so -2.0 becomes 2.0. DashRate, by contrast, is
                // stored exactly as given.
                _thickness.SetValue(_shape, Math.Abs(value));
                OnPropertyChanged("Thickness");
            }
        }

        public UInt32 Color
        {
            get
            {
                return (UInt32)_color;
            }
            set
            {
                if (_color.Value == value)
                    return;
                _color.SetValue(_shape, value);
                OnPropertyChanged("Color");
            }
        }

        public Double DashRate
        {
            get
            {
                return (Double)_dashRate;
            }
            set
            {
                if (_dashRate.Value == value)
                    return;
                _dashRate.SetValue(_shape, value);
                OnPropertyChanged("DashRate");
            }
        }

        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // The owner comes first so the following SetValue calls get it. These writes skip the
            // setters, so thickness gets no Math.Abs and no per-field event fires; one null-named
            // notification comes at the end.
            _shape = xmlEle.FromChildElement(cnt, "shape") as IShape;

            // The style is kept in XML as its integer enum value and is read with the current
            // style as the fallback.
            _style.SetValue(_shape, (ModelPenStyle)xmlEle.GetInt32Attribute("style", (int)_style.Value));
            _thickness.SetValue(_shape, xmlEle.GetDoubleAttribute("thickness", (Double)_thickness));
            _color.SetValue(_shape, xmlEle.GetUInt32Attribute("color", (UInt32)_color));
            _dashRate.SetValue(_shape, xmlEle.GetDoubleAttribute("dashRate", (Double)_dashRate));
            OnPropertyChanged(null);
        }

        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            xmlEle.ToChildElementLazy(cnt, "shape", (IXmlable)_shape);
            // Written as an int, so FromXml can read it back with GetInt32Attribute.
            xmlEle.SetAttribute("style", (int)_style.Value);
            xmlEle.SetAttribute("thickness", (Double)_thickness);
            xmlEle.SetAttribute("color", (UInt32)_color);
            xmlEle.SetAttribute("dashRate", (Double)_dashRate);
        }

        /// <summary>
        /// A null argument is ignored. Each value goes through its setter, so only values that
        /// differ are written and notified, and the owner shape stays as it is.
        /// </summary>
        public virtual void CopyFrom(IModelPen rhs)
        {
            if (rhs == null)
                return;

            Style = rhs.Style;
            Thickness = rhs.Thickness;
            Color = rhs.Color;
            DashRate = rhs.DashRate;
        }
    }

    [AttributeUsage(
              AttributeTargets.Property,
              AllowMultiple = false,
              Inherited = false)]
    public class ModelPenAttribute : System.Attribute
    {
        public ModelPenStyle Style
        {
            get;
            set;
        }

        public Double Thickness
        {
            get;
            set;
        }

        public UInt32 Color
        {
            get;
            set;
        }

        public Double DashRate
        {
            get;
            set;
        }

        public ModelPenAttribute()
        {
            Style = ModelPenStyle.Solid;
            Thickness = 1.0;
            Color = ModelColor.Black;
            DashRate = 1.0;
        }

        /// <summary>
        /// Builds a pen with no owner shape from the attribute's values.
        /// </summary>
        public ModelPen CreatePen()
        {
            return new ModelPen((IShape)null, Style, Thickness, Color, DashRate);
        }
    }
}
