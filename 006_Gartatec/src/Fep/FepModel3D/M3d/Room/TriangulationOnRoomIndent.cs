/*
 * Builds the inner surfaces of an indent, which is a recess sunk from the inner frame toward the
 * outer frame. It first computes a floor frame and a depth that are clamped to the gap between the
 * two frames. From these it makes a floor with no holes and walls rising from that floor back to
 * the inner surface, all in Inner style with inner textures. GetSurface triangulates a four-corner
 * part through TriangulationHole3D.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gartatec.Fep.FepModel3D.M3d;
using Gartatec.Fep.FepModel3D.Geometry2D;
using Gartatec.Fep.FepModel3D.Geometry3D;
using Gartatec.Fep.FepModel3D.Toolkits;

namespace Gartatec.Fep.FepModel3D.M3d.Room
{
  internal static class TriangulationOnRoomIndent
  {
    public static void GetSurfaces(M3dIndent indent, ZFightingOption option, Coordinate3D innerCoord, Coordinate3D outerCoord, out Surface[] surfaces)
    {
      var list = new List<Surface>();

      Coordinate3D coord;
      double height;

      ComputeIndentFloorCoord(indent, option, innerCoord, outerCoord, out coord, out height);

      var ptsFloorOuter = indent.Polygon
        .SelectMany(edge => edge.Edge.GetLines())
        .Select(ln => ln.From)
        .ToArray()
        ;

      {
        SurfacePart surf1;

        // The empty hole array gives the indent floor no openings.
        TriangulationCube.GenerateFloor(coord, ptsFloorOuter, new Point2D[][] { }, 0, TriangulationCube.Style.Inner, out surf1);
        list.Add(new SurfaceLine(surf1, indent.FloorInnerTextureImage));
      }

      foreach (var edge in indent.Polygon)
      {
        if (edge.Edge is M3dEdgeLine)
        {
          SurfacePart surf1;

          TriangulationCube.GenerateWall(coord, edge.Edge as M3dEdgeLine, 0, height, TriangulationCube.Style.Inner, option.WallOuterOffsetZ, out surf1);
          list.Add(new SurfaceLine(surf1, edge.InnerTextureImage));
        }
        else
        {
          SurfacePart[] surfs1;

          TriangulationCube.GenerateWall(coord, edge.Edge as M3dEdgeArc, 0, height, TriangulationCube.Style.Inner, option.WallOuterOffsetZ, out surfs1);
          list.Add(new SurfaceArc(surfs1, edge.InnerTextureImage));
        }
      } // foreach

      surfaces = list.ToArray();
    }

    private static void ComputeIndentFloorCoord(M3dIndent indent, ZFightingOption option, Coordinate3D innerCoord, Coordinate3D outerCoord, out Coordinate3D coord, out double height)
    {
      // This projects the offset between the two origins onto the inner Z axis, which gives how
      // far the inner origin lies from the outer one along the inner normal.
      double distance = Vector3D.Dot(innerCoord.OriginPT - outerCoord.OriginPT, innerCoord.AxisZ);

      // The clamp keeps the recess from passing the outer frame. For example, a Depth of 0.3 with
      // a distance of 0.2 gives 0.2.
      var indentDepth = Math.Min(indent.Depth, distance);

      // Moving against AxisZ puts the floor below the inner surface, and the returned height lets
      // the walls reach back up to it.
      var origin = innerCoord.OriginPT - (innerCoord.AxisZ * indentDepth);

      var indentCoord = new Coordinate3D(origin, innerCoord.AxisX, innerCoord.AxisY, innerCoord.AxisZ);

      coord = indentCoord;
      height = indentDepth;
    }

    private static SurfacePart GetSurface(Coordinate3D coord, Point3D ptFrom1, Point3D ptTo1, Point3D ptTo2, Point3D ptFrom2)
    {
      // The corners are passed in From1, To1, To2, From2 order, and the triangles are read from
      // the out parameter.
      var vecs = new Point3D[] { ptFrom1, ptTo1, ptTo2, ptFrom2 };
      Triangle3D[] tries;

      var ret = TriangulationHole3D.Process(coord, vecs, out tries);

      return new SurfacePart(coord, vecs, tries);
    }
  }
}
