/*
 * Declares a shape that belongs to a fold base and exposes its rectangle and an expand base line.
 */
namespace Gartatec.Fep.Model {
   using Gartatec.GeometryLib;

   public interface IFoldable : IShape {
      IFoldBase FoldBase { get; }
      Rect2d FoldableRect { get; }
      Line2dObj GetExpandBaseLine(ref double offsetX, ref double offsetY);
   }
}
