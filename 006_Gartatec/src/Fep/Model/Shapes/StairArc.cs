/*
 * Abstract stair arc: a frame arc that also implements IStairLine and reports ShapeType.StairArc,
 * with constructors passing straight to the frame arc.
 */
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes {
   public abstract class StairArc : FrameArc, IStairLine {

      #region Ctor
      public StairArc() : base() { }
      public StairArc(Point2d ptFrom, Point2d ptTo, Point2d ptOn)
         : base(ptFrom, ptTo, ptOn) { }
      public StairArc(Arc2dAbs rhs)
         : base(rhs) { }
      #endregion

      #region IShape的类型和布局

      public override ShapeType ShapeType { get { return ShapeType.StairArc; } }

      #endregion

    }
}
