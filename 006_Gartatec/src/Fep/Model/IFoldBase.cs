namespace Gartatec.Fep.Model {
   using Gartatec.GeometryLib;
   using System.Collections.Generic;

   /// <summary>
   /// Lists its foldables, and each IFoldable points back through FoldBase.
   /// </summary>
   public interface IFoldBase : IShape {
      UnfoldType UnflodType { get; }
      IEnumerable<IFoldable> Foldables { get; }
      Rect2d FoldBaseRect { get; }

      // the first level IFoldable who consists the model within.
      IFoldable UpLevelFoldable { get; }
   }
}
