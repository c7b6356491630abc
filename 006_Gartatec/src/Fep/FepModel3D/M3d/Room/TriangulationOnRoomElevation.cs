/*
 * Builds the flat list of surfaces for a room elevation: a floor and a ceiling from its outline
 * with holes, then a wall for every outline edge and every hole edge. It then recurses into each
 * nested ceiling elevation, raised to this elevation's height. A straight edge gives one wall part
 * wrapped in a SurfaceLine, and an arc gives several parts wrapped in a SurfaceArc. The overload
 * without a frame uses the world axes at the origin.
 */
using System.Collections.Generic;
using System.Linq;
using Gartatec.Fep.FepModel3D.M3d;
using Gartatec.Fep.FepModel3D.Geometry3D;
using Gartatec.Fep.FepModel3D.Geometry2D;
using Gartatec.Fep.FepModel3D.Toolkits;

namespace Gartatec.Fep.FepModel3D.M3d.Room
{
  internal static class TriangulationOnRoomElevation
  {
    public static void GetSurfaces(M3dElevation elevation, ZFightingOption option, out Surface[] surfaces)
    {
      // This default frame keeps coordinates unchanged, so callers without a frame of their own
      // work in world space.
      var originPT = new Point3D(0, 0, 0);
      var axisX = new Vector3D(1, 0, 0);
      var axisY = new Vector3D(0, 1, 0);
      var axisZ = new Vector3D(0, 0, 1);
      var coord = new Coordinate3D(originPT, axisX, axisY, axisZ);

      GetSurfaces(coord, elevation, option, out surfaces);
    }

    public static void GetSurfaces(Coordinate3D coord, M3dElevation elevation, ZFightingOption option, out Surface[] surfaces)
    {
      var list = new List<Surface>();

      // Each edge is split into lines, and an arc may give several. Only each line's From point is
      // kept, which gives one vertex per line.
      var ptsFloorOuter = elevation.Polygon
        .SelectMany(edge => edge.Edge.GetLines())
        .Select(ln => ln.From)
        .ToArray()
        ;

      // Each hole goes through the same reduction, producing one point array per hole in the same
      // order as elevation.Holes.
      var ptsFloorHoles = elevation.Holes
        .Select(hole => hole
          .SelectMany(ln => ln.Edge.GetLines())
          .ToArray()
          )
        .Select(lines => lines
          .Select(ln => ln.From)
          .ToArray()
          )
        .ToArray()
        ;

      {
        SurfacePart surf1;

        // The floor lies at z 0 of the frame and gets a null texture image.
        TriangulationCube.GenerateFloor(coord, ptsFloorOuter, ptsFloorHoles, 0, TriangulationCube.Style.Outer, out surf1);
        list.Add(new SurfaceLine(surf1, null));
      }
      {
        SurfacePart surf1;

        // The ceiling uses the same outline and holes, placed at elevation.Height.
        TriangulationCube.GenerateCeiling(coord, ptsFloorOuter, ptsFloorHoles, elevation.Height, TriangulationCube.Style.Outer, out surf1);
        list.Add(new SurfaceLine(surf1, elevation.CeilingOuterTextureImage));
      }

      foreach (var edge in elevation.Polygon)
      {
        // Any edge that is not an M3dEdgeLine is cast to M3dEdgeArc.
        if (edge.Edge is M3dEdgeLine)
        {
          SurfacePart surf1;

          TriangulationCube.GenerateWall(coord, edge.Edge as M3dEdgeLine, 0, elevation.Height, TriangulationCube.Style.Outer, option.WallOuterOffsetZ, out surf1);
          list.Add(new SurfaceLine(surf1, edge.OuterTextureImage));
        }
        else
        {
          SurfacePart[] surfs1;

          TriangulationCube.GenerateWall(coord, edge.Edge as M3dEdgeArc, 0, elevation.Height, TriangulationCube.Style.Outer, option.WallOuterOffsetZ, out surfs1);
          list.Add(new SurfaceArc(surfs1, edge.OuterTextureImage));
        }
      } // foreach

      // Hole walls span the same 0 to Height range and use the same style and Z offset as the
      // outline walls.
      foreach (var hole in elevation.Holes)
      {
        foreach (var edge in hole)
        {
          if (edge.Edge is M3dEdgeLine)
          {
            SurfacePart surf1;

            TriangulationCube.GenerateWall(coord, edge.Edge as M3dEdgeLine, 0, elevation.Height, TriangulationCube.Style.Outer, option.WallOuterOffsetZ, out surf1);
            list.Add(new SurfaceLine(surf1, edge.OuterTextureImage));
          }
          else
          {
            SurfacePart[] surfs1;

            TriangulationCube.GenerateWall(coord, edge.Edge as M3dEdgeArc, 0, elevation.Height, TriangulationCube.Style.Outer, option.WallOuterOffsetZ, out surfs1);
            list.Add(new SurfaceArc(surfs1, edge.OuterTextureImage));
          }
        } // foreach
      } // foreach

      foreach (var ceiling_hole in elevation.CeilingOuterElevations.ToArray())
      {
        // The nested frame keeps the axes and lifts the origin along AxisZ by Height, so the
        // nested floor sits on this ceiling. For example, with an origin at z 0 and a Height of
        // 2.5, the child starts at 2.5, and a grandchild under a child of height 3 starts at 5.5.
        var coord2 = new Coordinate3D(coord.OriginPT + (coord.AxisZ * elevation.Height), coord.AxisX, coord.AxisY, coord.AxisZ);

        Surface[] surfs1;
        // The recursion stops at elevations with no ceiling outer elevations.
        GetSurfaces(coord2, ceiling_hole, option, out surfs1);
        list.AddRange(surfs1);
      }

      surfaces = list.ToArray();
    }

  } // class

} // namespace
