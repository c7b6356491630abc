/*
 * A concrete region that holds one frame polygon and an optional list of hole polygons, and
 * supplies them to the Region2dObj base through Frame and Holes. InitHolesList creates the hole
 * list on first need; until then Holes returns a shared empty read-only list and HoleCount reports
 * 0. The public constructors wrap each source polygon in a new Polygon2d and pass copyLineData on.
 * CreateDirect instead adopts the given Polygon2d itself as the frame.
 */
using System.Collections.Generic;

namespace Gartatec.GeometryLib{
    /// <summary>
    /// 区域,由多边形构成.不应该覆盖父类的Polygon2dObj方法，只重新定义本类特有的方法
    ///
    /// 闭合线框可(可自交,可重边等等)能会拥有相反缠绕方向的线框,比如
    /// 一个顺时针旋绕方向的线框,内部拥有一个顺时针旋绕方向的CCW,而这个CCW又内部拥有一个
    /// 逆时针方向的线框,这种情况也是允许的
    /// </summary>
    public class Region2d : Region2dObj{

        #region 变量及构造器

        /// <summary>
        /// 必须存在的外框
        /// </summary>
        protected readonly Polygon2d _frame;
        
        /// <summary>
        /// 内部构成区域内的线框(挖空部分)
        /// </summary>
        protected List<Polygon2d> _holes;

        /// <summary>
        /// _holes转换为Polygon2dObj的检视接口
        /// </summary>
        protected ListConverter<Polygon2dObj, Polygon2d> _polyObjHoles;

        /// <summary>
        /// 没有洞时使用的只读空列表
        /// </summary>
        private static readonly IList<Polygon2dObj> _emptyHoles = new List<Polygon2dObj>().AsReadOnly();

        /// <summary>
        /// 直接利用一个多段线创建区域
        /// </summary>
        protected Region2d(Polygon2d frame){
            // Stores the reference as is, with no new Polygon2d, so later changes to frame show in
            // this region.
            _frame = frame;
        }

        /// <summary>
        /// 使用一个可以任意构造的多边形进行构造
        /// </summary>
        public Region2d(Polygon2dObj frame, bool copyLineData){
            _frame = new Polygon2d(frame, copyLineData);
        }

        /// <summary>
        /// 使用一个可以任意构造的区域进行构造
        /// </summary>
        public Region2d(Region2dObj rhs, bool copyLineData){
            _frame = new Polygon2d(rhs.Frame, copyLineData);
            if (rhs.HoleCount == 0)
                return;
            InitHolesList();
            for (int i = 0; i < rhs.HoleCount; ++i){
                //每次都要重新得到，因为HolesCount有可能在循环内部被改变
                Polygon2dObj hole = rhs.GetHole(i);
                Holes.Add(new Polygon2d(hole, copyLineData));
            }
        }

        //用于构造内容
        protected void InitHolesList(){
            // Calling this again keeps the existing list and its holes.
            if (_holes != null)
                return;
            _holes = new List<Polygon2d>();
            // _polyObjHoles is built over _holes. AddHole adds through it while HoleCount reads
            // _holes, so the two are always created together.
            _polyObjHoles = new ListConverter<Polygon2dObj, Polygon2d>(_holes, false);
        }

        /// <summary>
        /// 基于Region2dObj构造Region2d,如果poly是实体,则构造的对象形式上还是一个Region2d,只不过没有Holes而已
        /// </summary>
        public static Region2d FromRegion(Polygon2dObj poly, bool copyLineData){
            // A solid polygon has no holes, so only its outline is copied. Any other type is read
            // as a Region2dObj, and its holes are copied too.
            if (poly.PolyType == PolyType.Solid)
                return new Region2d(poly, copyLineData);
            return new Region2d(poly as Region2dObj, copyLineData);
        }

        /// <summary>
        /// 基于一个Polygon2d直接构造区域,该Polygon2d对象直接作为区域中直接使用
        /// </summary>
        public static Region2d CreateDirect(Polygon2d poly){
            return new Region2d(poly);
        }
        #endregion

        #region 检视Region2d的数据
        public override Polygon2dObj Frame {
            get { return _frame; }
        }
        //_holes转换为Polygon2dObj的检视接口
        protected override IList<Polygon2dObj> Holes {
            // Before any hole exists this is the shared read-only list, so holes must be added
            // through AddHole, which allocates first.
            get { return _polyObjHoles ?? _emptyHoles; }
        }
        //IHolededShape2d：存在着几个Holes
        public override int HoleCount{
            get { return _holes == null ? 0 : _holes.Count; }
        }

        //IHolededShape2d：新建一个Holes
        public override void AddHole(Polygon2dObj hole, bool checkClockwise) {
            if (hole == null)
                return;
            // Allocates the list before adding, because until the first hole Holes is the shared
            // read-only list. With checkClockwise set, the hole is turned clockwise in place, as
            // in Region2dObj.
            InitHolesList();
            if (checkClockwise)
                hole.MakeClockwise();
            _polyObjHoles.Add(hole);
        }

        //IHolededShape2d：清除所有的holes
        public override void ClearHole(){
            if (_holes != null)
                _holes.Clear();
        }

        //清除形体
        public override void Clear() {
            // The frame is cleared in place; _frame is readonly, so the polygon object itself is
            // never replaced.
            _frame.Clear();
            if (_holes != null)
                _holes.Clear();
        }
        #endregion

        #region Polygon2dObj
        public override IList<Line2dObj> Lines{
            // Returns only the frame's lines; Region2dObjInfo counts hole lines separately.
            get { return _frame.Lines; }
        }

        public override Poly2dInfo PolyInfo{
            // Creates a new info object on each access, so its cached bounds and area start empty
            // every time.
            get { return new Region2dObjInfo(this); }
        }

        #endregion

    }//Region2d
}
