/*
 * Abstract stair stringer: a frame line that reports ShapeType.StairStringer and is foldable. Its
 * fold base comes from its parent and its foldable rectangle from its geometry's bounding box.
 */
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes {
   public abstract class StairStringer : FrameLine, IStairStringer, IFoldable {

      #region Ctor

      public StairStringer() : base() { }
      public StairStringer(Point2d from, Point2d to)
         : base(from, to) {
      }
      public StairStringer(Line2dAbs rhs)
         : base(rhs) {
      }
      #endregion

      #region IShape的类型和布局

      public override ShapeType ShapeType { get { return ShapeType.StairStringer; } }

      #endregion

      #region IFoldable Members

      /// <summary>
      /// Yields null when the parent is not an IFoldBase.
      /// </summary>
      public IFoldBase FoldBase { get { return Parent as IFoldBase; } }
      public Rect2d FoldableRect { get { return GeoLine.BoundingRect; } }
      /// <summary>
      /// Both offsets are reset to zero and no expand base line is given, so callers always receive
      /// null.
      /// </summary>
      public Line2dObj GetExpandBaseLine(ref double offsetX, ref double offsetY) {
         offsetX = 0; offsetY = 0;   //不平移。
         return null; //没有。
      }
      #endregion
   }
}
