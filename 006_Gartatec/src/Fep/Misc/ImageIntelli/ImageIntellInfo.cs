/*
 * Keeps traced line segments and door rectangles read from XML in untransformed coordinates, and
 * serves copies of the lines mapped through the matrix of an attached reference image. The
 * transformed lines and their combined bounding box form a cache. It is rebuilt on the first read
 * after it was cleared or the image matrix changed, and emptied on MatrixChanged or Clear. Queries
 * find the nearest transformed line to a point and estimate a wall width from parallel lines
 * beside an axis-aligned segment. ImageLine wraps one straight or arc segment with two link lists,
 * round-tripped through XML attributes and child elements.
 */
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Gartatec.Fep.Misc.ImageIntelli
{
    /// <summary>
    /// Xmlable
    /// </summary>
    [Xmlable("M2II_ImageIntelli", IsUnique = false, OnlyRefByOwner = true)]
    public class ImageIntellinfo : IXmlable
    {
        /// <summary>
        /// This is the current format version; new objects start with it, while FromXml replaces it
        /// with the stored value, or with 0 when the attribute is missing.
        /// </summary>
        public const int s_version = 3;
        private int _version = s_version;

        /// <summary>
        /// 版本
        /// </summary>
        public int Version
        {
            get { return _version; }
            set { _version = value; }
        }

        private IDrawImage _drawImage = null;
        /// <summary>
        /// 操作参考图片
        /// </summary>
        public IDrawImage DrawImage
        {
            set
            {
                // Returning early on the same image avoids subscribing the handler twice.
                // Switching images moves the subscription, so only the current image can clear the
                // cache.
                if (_drawImage == value) return;

                if (_drawImage != null) _drawImage.MatrixChanged -= _drawImage_MatrixChanged;
                _drawImage = value;
                if (_drawImage != null) _drawImage.MatrixChanged += _drawImage_MatrixChanged;
            }
            get
            {
                return _drawImage;
            }
        }

        /// <summary>
        /// 图片坐标被改变：清空变换坐标
        /// </summary>
        private void _drawImage_MatrixChanged(object sender, EventArgs e)
        {
            //清空变换缓存（线段、包围体、矩阵）
            _transformedLines.Clear();
            _transformedBoundingRect = null;
            _transformedMatrix = null;
        }

        /// <summary>
        /// 线段。未变换（从XML读取）
        /// </summary>
        private List<ImageLine> _lines = new List<ImageLine>();
        /// <summary>
        /// 门。未变换（从XML读取）
        /// </summary>
        private List<Rect2d> _doors = new List<Rect2d>();

        /// <summary>
        /// 已变换数据线段
        /// </summary>
        private List<ImageLine> _transformedLines = new List<ImageLine>();

        /// <summary>
        /// 已变换线段包围体
        /// </summary>
        private Rect2d? _transformedBoundingRect = null;

        /// <summary>
        /// 已变换数据变换矩阵
        /// </summary>
        private Matrix2dData? _transformedMatrix = null;

        /// <summary>
        /// 已变换允许访问
        /// </summary>
        public IList<ImageLine> TransformedLines
        {
            get
            {
                // Reading this rebuilds the cache first when needed. Without an image it returns
                // whatever the cache holds, which is empty after Clear or a matrix change.
                UpdateTransformed();
                return _transformedLines;
            }
        }

        /// <summary>
        /// 更新变换数据
        /// </summary>
        private bool UpdateTransformed()
        {
            // A false result means the cache was left as it is: either no image is attached, or
            // the cache was already built for the image's current matrix.
            if (DrawImage == null) return false;
            if (_transformedMatrix.HasValue && _transformedMatrix.Value == _drawImage.MatrixData) return false;

            //复制数据位置
            ImageIntellinfo intelli = XmlableFactory.CreateXmlFormatter().Clone(this) as ImageIntellinfo;
            _transformedLines.Clear();
            _transformedLines.AddRange(intelli._lines);
            // Storing the matrix that was used lets later reads skip the rebuild until the image's
            // MatrixData differs.
            _transformedMatrix = _drawImage.MatrixData;
            Matrix2d matrix = new Matrix2d(_drawImage.MatrixData);
            // The box starts null and grows to the union of every transformed line's box; with no
            // lines it stays null.
            _transformedBoundingRect = null;
            foreach (var ln in _transformedLines)
            {
                ln.Line.Transform(matrix);
                if (!_transformedBoundingRect.HasValue)
                {
                    _transformedBoundingRect = ln.Line.BoundingRect;
                }
                else
                {
                    Rect2d bounds = ln.Line.BoundingRect;
                    bounds.ExpandToInclude(_transformedBoundingRect.Value);
                    _transformedBoundingRect = bounds;
                }
            }
            return true;
        }
        /// <summary>
        /// 已变换线段包围体
        /// </summary>
        public Rect2d? TransformedBoundingRect
        {
            get 
            {
                UpdateTransformed();
                return _transformedBoundingRect;
            }
        }

        /// <summary>
        /// 线段。未变换（从XML读取）
        /// </summary>
        public IList<ImageLine> Lines
        {
            get { return _lines; }
        }
        /// <summary>
        /// 门。未变换（从XML读取）
        /// </summary>
        public IList<Rect2d> Doors
        {
            get { return _doors; }
        }

        /// <summary>
        /// 清空
        /// </summary>
        public void Clear()
        {
            //清空变换缓存（线段、包围体、矩阵）
            _transformedLines.Clear();
            _transformedBoundingRect = null;
            _transformedMatrix = null;

            //清空数据
            _lines.Clear();
            _doors.Clear();
        }

        /// <summary>
        /// 取最近线段
        /// </summary>
        public ImageLine GetNearestLine(Point2d pt, Rect2d viewArea, double distance)
        {
            //快速判断
            Rect2d? boundingRect = TransformedBoundingRect;
            // Quick reject: when even the box of all lines is farther than distance, no line can
            // qualify. Squared values are compared, e.g. distance 10 against 100. The remaining
            // lines must overlap viewArea and lie within distance; they are ordered by squared
            // distance and the closest is returned, or null if none qualify. OrderBy is stable, so
            // on a tie the earlier line wins.
            if (boundingRect == null || boundingRect.Value.DistanceSqr(pt) > distance * distance) return null;

            //======
            return TransformedLines.Where(ln => ln.Line.BoundingRect.Overlaps(viewArea)).Where(ln => ln.Line.DistanceSqr(pt) <= distance * distance).Select(ln => Tuple.Create(ln, ln.Line.DistanceSqr(pt))).OrderBy(t => t.Item2).Select(t => t.Item1).FirstOrDefault();
        }

        /// <summary>
        /// 墙垂直线段宽度
        /// </summary>
        public double? GetWallSectWidth(Line2dAbs ln)
        {
            //判断条件
            if (ln == null) return null;
            Angle ang = ln.Vector.Angle;
            // Only horizontal or vertical segments are measured; a null segment or any other angle
            // gives null.
            if (!ang.IsOnAxis) return null;

            //墙指向内侧做偏移
            bool isLeftOrRight = (ang == Angle.Right || ang == Angle.Left);
            // The segment length is the unit for each overlap, so every part is a fraction of ln.
            double distance = ln.Length;
            // The segment and its offset 500 to the right span the box that is searched. For a
            // horizontal segment this is a band 500 deep on its right side.
            Line2dObj offset = GeoApiLine.GetOffsetOnRight(ln, 500);

            //搜索包围体
            Rect2d boundingRect = ln.BoundingRect;
            boundingRect.ExpandToInclude(offset.BoundingRect);
            List<Tuple<double, double>> totalParts = new List<Tuple<double, double>>(); //t1=距中线距离，t2=墙宽部分（墙宽=t2 * Distance）
            foreach (var line in TransformedLines)
            {
                Line2dAbs ln2 = line.Line as Line2dAbs;
                if (ln2 == null) continue;
                // Candidates must be straight, on an axis, and have the same orientation as ln.
                // Right and Left count as horizontal, and any other on-axis angle counts as
                // vertical.
                Angle ang2 = ln2.Vector.Angle;
                if (!ang2.IsOnAxis) continue;
                bool isLeftOrRight2 = (ang2 == Angle.Right || ang2 == Angle.Left);
                if (isLeftOrRight2 != isLeftOrRight) continue; //方向不一致

                //和此部分线相交
                Rect2d boundingRect2 = line.Line.BoundingRect;
                Rect2d overlap = new Rect2d();
                // overlap receives the overlap of the two boxes. Lines whose box misses the strip are
                // skipped.
                if (!boundingRect2.Intersect(boundingRect, ref overlap)) continue;

                // Overlap is measured along ln's direction: width for a horizontal segment, height
                // for a vertical one.
                double totalPart = isLeftOrRight ? overlap.Width : overlap.Height;
                double part = totalPart / distance;

                //两线段中线距离过短
                double d = GeoApiLine.Line_Infinite_Point_DistanceSqr(ln.From, ln.To, line.Line.From);
                d = Math.Sqrt(d);
                if (d < 100) continue;

                totalParts.Add(Tuple.Create(d, part));
            }

            //不存在墙体
            if (totalParts.Count == 0) return null;

            //加权平均宽度
            double totalPart2 = totalParts.Sum(t => t.Item2);
            // The distances are averaged, weighted by overlap share. Example: ln is 1000 long, one
            // line overlaps 1000 at d 200 and another overlaps 500 at d 300. The parts are 1 and
            // 0.5, so width = (200×1 + 300×0.5) / 1.5 ≈ 233.3.
            double width = totalParts.Sum(t => t.Item1 * t.Item2 / totalPart2);
            return width;
        }
        #region IXmlable Members

        /// <summary>
        /// The reference image is not read back, so DrawImage must be set after loading before any
        /// transformed data can be built.
        /// </summary>
        public void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            //不再读取参考图片

            //lines
            _version = XmlToolkit.GetInt32Attribute(xmlEle, "version", 0);
            XmlToolkit.FromChildElement<ImageLine>(xmlEle, cnt, "lines", _lines);
            // Doors are stored as Rect2d strings in attributes of the doors child elements and
            // parsed back with Rect2d.FromString.
            XmlToolkit.FromChildElement<Rect2d>(xmlEle, cnt, "doors", _doors, (XmlElement e, string n) => { return Rect2d.FromString(e.GetAttribute(n)); });
        }

        public void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            //不再写入参考图片

            //lines
            XmlToolkit.SetAttribute(xmlEle, "version", _version);
            // Only the untransformed lines are written; the transformed cache is rebuilt from them
            // after loading.
            XmlToolkit.ToChildElement<ImageLine>(xmlEle, cnt, "lines", _lines, null);
            XmlToolkit.ToChildElement<Rect2d>(xmlEle, cnt, "doors", _doors, (XmlElement e, string n, Rect2d v) => { e.SetAttribute(n, v.ToString()); });
        }

        #endregion
    }

    /// <summary>
    /// Wraps one traced segment, straight or arc, plus two lists of other ImageLine instances it
    /// links to. A list is only created on the first add, or when XML brings entries for it.
    /// </summary>
    [Xmlable("M2II_ImageLine", IsUnique = true)]
    public class ImageLine : IXmlable, IObjData
    {
        #region 静态数据成员
        /// <summary>
        /// 静态数据
        /// </summary>
        private static IList<ImageLine> _emptyList = new List<ImageLine>().AsReadOnly();
        /// <summary>
        /// ThreadStatic FromXml使用
        /// </summary>
        [ThreadStatic]
        private static List<ImageLine> s_lstFromXml;
        #endregion

        /// <summary>
        /// 线段、线段对象，可是直线，可为null
        /// </summary>
        private Line2dObj _line;
        /// <summary>
        /// 线段。不可为null(修改为protected，导出调用カットボードクラスのReadFileの読み込みの順番 改修Ver1.5.0.0)
        /// </summary>
        protected ImageLine()
        {
        }
        /// <summary>
        /// The protected parameterless constructor leaves the line null until FromXml fills it;
        /// this one sets it directly.
        /// </summary>
        public ImageLine(Line2dObj line)
        {
            _line = line;            
        }


        /// <summary>
        /// 线段
        /// </summary>
        public Line2dObj Line { get { return _line; } }

        /// <summary>
        /// 弧
        /// </summary>
        public Arc2dAbs Arc
        {
            //把默认能转换的Line转换为直线（从FromXml读取可疑）
            get
            {
                // Returns null unless the line reports itself a valid arc; a valid arc that is not
                // an Arc2dAbs also gives null through the as cast.
                if (!_line.IsValidArc) return null;

                return _line as Arc2dAbs;
            }
        }

        /// <summary>
        /// 包括此线段的线段
        /// </summary>
        private List<ImageLine> _ins = null;
        /// <summary>
        /// 包括此线段的线段
        /// </summary>
        public IList<ImageLine> Ins
        {
            // With nothing added, the shared read-only empty list is returned, so calling Add on
            // it throws instead of linking anything.
            get { return (_ins != null) ? _ins : _emptyList; }
        }

        /// <summary>
        /// 包含此线段的线段
        /// </summary>
        private List<ImageLine> _outs = null;
        /// <summary>
        /// 包含此线段的线段
        /// </summary>
        public IList<ImageLine> Outs
        {
            get { return (_outs != null) ? _outs : _emptyList; }
        }

        /// <summary>
        /// 通用额外数据
        /// </summary>
        public object Data
        {
            get;
            set;
        }


        /// <summary>
        /// 指向自己
        /// </summary>
        public void AddIn(ImageLine seg)
        {
            // The list is made on the first add. Duplicates are not checked, so adding the same
            // segment twice lists it twice.
            if (_ins == null) _ins = new List<ImageLine>();
            _ins.Add(seg);
        }

        /// <summary>
        /// 自己指向外边
        /// </summary>
        public void AddOut(ImageLine seg)
        {
            if (_outs == null) _outs = new List<ImageLine>();
            _outs.Add(seg);
        }

        #region IXmlable Members

        public void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            //读取线，有可能读取不到线（取消ENTITY循环引用）
            Point2dPair? ptPair = Point2dPair.FromString(XmlToolkit.GetAttribute(xmlEle, "line"));
            Point2d? arcMid = Point2d.FromString(XmlToolkit.GetAttribute(xmlEle, "arcMid"));
            // When ptPair is null, a zero-length line at the default point is used, so Line is not
            // null after loading.
            if (ptPair != null)
            {
                // When arcMid is present, the two ends and that mid point build an Arc2d;
                // otherwise a straight Line2d is built.
                if (arcMid != null)
                    _line = new Arc2d(ptPair.Value.Pt1, ptPair.Value.Pt2, arcMid.Value); //弧形线段
                else
                    _line = new Line2d(ptPair.Value.Pt1, ptPair.Value.Pt2); //直线
            }
            else
            {
                _line = new Line2d(new Point2d(), new Point2d()); //构造，有可能不会被用到
            }

            //包含它们的线段
            if (s_lstFromXml == null) s_lstFromXml = new List<ImageLine>();
            XmlToolkit.FromChildElement<ImageLine>(xmlEle, cnt, "ins", s_lstFromXml);
            // If nothing is read, existing links are cleared; otherwise the entries read are
            // appended after any already in _ins.
            if (s_lstFromXml.Count == 0 && _ins != null) _ins.Clear();
            if (s_lstFromXml.Count != 0)
            {
                _ins = (_ins == null) ? new List<ImageLine>() : _ins;
                _ins.AddRange(s_lstFromXml);
            }

            //线段包含的线段
            XmlToolkit.FromChildElement<ImageLine>(xmlEle, cnt, "outs", s_lstFromXml);
            if (s_lstFromXml.Count == 0 && _outs != null) _outs.Clear();
            if (s_lstFromXml.Count != 0)
            {
                _outs = (_outs == null) ? new List<ImageLine>() : _outs;
                _outs.AddRange(s_lstFromXml);
            }
        }

        public void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            //此算法导致弧形线段转为直线
            Point2dPair ptPair = new Point2dPair(_line.From, _line.To);
            XmlToolkit.SetAttribute(xmlEle, "line", ptPair.ToString());
            if (this.Arc != null) XmlToolkit.SetAttribute(xmlEle, "arcMid", this.Arc.MidPoint.ToString());

            // A link list is written only once it exists, so a line that never had links writes no
            // ins or outs element.
            if (_ins != null) XmlToolkit.ToChildElementLazy<ImageLine>(xmlEle, cnt, "ins", _ins);
            if (_outs != null) XmlToolkit.ToChildElementLazy<ImageLine>(xmlEle, cnt, "outs", _outs);
        }

        #endregion
    }
}
