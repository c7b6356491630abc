/*
 * Wraps a geometric polygon as a frame polygon of draw lines owned by a draw region. The copying
 * constructor converts each source edge, in order, into a draw arc or a draw line through the
 * shape factory.
 */
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using System.Collections.Generic;

namespace Gartatec.Fep.Model.Shapes {
	[Xmlable("DrawPolygon", IsUnique = false, OnlyRefByOwner = true)]
   class DrawPolygon : FramePolygon<IDrawLine> {

      #region Constructor
      protected DrawPolygon() { }
      public DrawPolygon(IDrawRegion rgn) : base(rgn) { }
      public DrawPolygon(IDrawRegion rgn, Polygon2dObj rhs, bool copyLineData)
         : this(rgn) {
         for (int i = 0; i < rhs.Lines.Count; ++i) {
            Line2dObj geoLine = rhs.Lines[i];
            IDrawLine line;
            Arc2dAbs arc = geoLine as Arc2dAbs;
            if (arc != null)
               line = Shape.Factory.CreateDrawArc(arc);
            else
               line = Shape.Factory.CreateDrawLine(geoLine.From, geoLine.To);
            // The source edge's Data is carried over only when copyLineData is set; otherwise Data
            // is not copied.
            if (copyLineData)
               line.GeoLine.Data = geoLine.Data;
            _frameLines.Add(line);
         }
      }
      #endregion

      /// <summary>
      /// The region lives in the shared parent slot, so reading this yields null whenever that
      /// parent is not an IDrawRegion.
      /// </summary>
      internal IDrawRegion DrawRegion { get { return _parentShape as IDrawRegion; } set { _parentShape = value; } }

      public IList<IDrawLine> DrawLines { get { return _frameLines; } }
   }
}
