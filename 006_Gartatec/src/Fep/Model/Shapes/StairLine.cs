/*
 * Abstract stair line: a frame line implementing IStairLine that reports ShapeType.StairLine, with
 * constructors passing endpoints or a source line through.
 */
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes {
   public abstract class StairLine : FrameLine, IStairLine {

       #region Ctor

      public StairLine() : base() { }
      public StairLine(Point2d from, Point2d to)
         : base(from, to) {
      }
      public StairLine(Line2dAbs rhs)
         : base(rhs) {
      }
      #endregion

      #region IShape的类型和布局

      public override ShapeType ShapeType { get { return ShapeType.StairLine; } }
      #endregion
}
}
