/*
 * Keeps a freehand drawing as a list of point pairs plus the pen it is drawn with, on top of an
 * ArrowBorder that supplies the note and label positions. Constructors create both the list and
 * the pen with the shape as owner. FromXml and ToXml extend the base serialization with a pps
 * attribute and a pen child element, and the label is fixed empty and not editable.
 */
using System.Collections.Generic;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes
{
}
namespace Gartatec.Fep.Model.Shapes
{
    #region Nonpartial
    public abstract partial class Handwriting : ArrowBorder
    {
        #region Construct
        protected Handwriting()
        {
            // The list is readonly, so it is built once here and later filled in place, never
            // replaced.
            _pps = new ShapeDataList<Point2dPair>(this);
            _pen = new ModelPen(this);
        }

        public Handwriting(Point2d notePos, Point2d labelPos)
            : this(notePos, labelPos, new List<Point2dPair>())
        {
        }
        /// <summary>
        /// The given pairs are copied into the shape's own list, so adding to or removing from pps
        /// later does not affect the shape.
        /// </summary>
        public Handwriting(Point2d notePos, Point2d labelPos, IList<Point2dPair> pps)
            : base(notePos, labelPos)
        {
            _pps = new ShapeDataList<Point2dPair>(this);
            _pps.AddRange(pps);
            _pen = new ModelPen(this);
        }
        #endregion
    }
    #endregion
}

namespace Gartatec.Fep.Model.Shapes
{
    #region Partial class Handwriting
    public abstract partial class Handwriting
    {
        #region Fields
        protected readonly ShapeDataList<Point2dPair> _pps;
        protected ModelPen _pen;
        #endregion
    }
    #endregion
}

namespace Gartatec.Fep.Model.Shapes
{
}

namespace Gartatec.Fep.Model.Shapes
{
    #region IXmlable
    public abstract partial class Handwriting : IHandwriting
    {
        #region IShapeXmlable
        public override ShapeType ShapeType
        {
            get { return ShapeType.Handwriting; }
        }
        #endregion

        #region IXmlable
        public override void FromXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);
            // Point pairs are parsed into the existing list, since _pps cannot be reassigned.
            Point2dPair.FromString(XmlToolkit.GetAttribute(xmlEle, "pps"), _pps);

            // A missing pen element, or one that does not load as a ModelPen, is replaced by a
            // fresh pen owned by this shape, so _pen is not null after loading.
            _pen = XmlToolkit.FromChildElement(xmlEle, cnt, "pen") as ModelPen;
            if (_pen == null)
                _pen = new ModelPen(this);
            OnPropertyChanged(null);
        }

        public override void ToXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);
            XmlToolkit.SetAttribute(xmlEle, "pps", Point2dPair.ToString(_pps));

            xmlEle.ToChildElement(cnt, "pen", _pen);
        }
        #endregion
    }
    #endregion

    #region IPaintable implementation
    partial class Handwriting : IHandwriting
    {
    }

    #endregion

    #region IHandwriting implementation
    partial class Handwriting : IHandwriting
    {
        #region IHandwriting
        /// <summary>
        /// Returns the shape's own list, not a copy, so callers that edit it change the drawing.
        /// </summary>
        public IList<Point2dPair> PointPairs
        {
            get { return _pps; }
        }

        /// <summary>
        /// Null when there are no pairs. Otherwise it starts from the rectangle spanned by the
        /// first pair's two points and widens it for every later point. For example, pairs
        /// ((0,0),(2,1)) and ((5,-1),(3,3)) give a box from (0,-1) to (5,3).
        /// </summary>
        public Rect2d? PpsRect
        {
            get
            {
                if (_pps.Count == 0)
                    return null;
                var pp = _pps[0];
                var result = new Rect2d(pp.Pt1, pp.Pt2);
                for (int i = 1; i < _pps.Count; i++)
                {
                    pp = _pps[i];
                    result.ExpandToInclude(pp.Pt1);
                    result.ExpandToInclude(pp.Pt2);
                }
                return result;
            }
        }
        #endregion
    }
    #endregion

    #region Annotation implementation
    partial class Handwriting : ILabelShape, ITextShape
    {
        /// <summary>
        /// Always empty, and assignments are ignored.
        /// </summary>
        public override string Label
        {
            get
            {
                return string.Empty;
            }
            set
            {
                // nothing
            }
        }

        public override bool IsLabelEditable
        {
            get { return false; }
        }
    }
    #endregion

    #region UpdatablePen
    partial class Handwriting
    {
        #region IHandwriting
        /// <summary>
        /// FromXml may replace _pen, so a pen fetched before loading is not the one in use
        /// afterwards.
        /// </summary>
        public ModelPen WritingPen
        {
            get { return _pen; }
        }
        #endregion
    }
    #endregion
}
