using System.Collections.Generic;
using System.Linq;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.FepModel3D.ShapeConvert
{
    static class Mapping
    {
        /// <summary>
        /// Maps the walls. If some wall is missing, create artificial wall from the inner
        /// area (i.e. FloorLine) and set it to be the outer wall.
        /// </summary>
        /// <param name="m2Room">The m2 room.</param>
        public static WallMap[] MapWallsIncludeMissing(IRoom m2Room)
        {
            var w = m2Room.Floor.FloorLines.Select(fl => fl.Wall).ToArray();
            int nWalls = w.Length;

            var arr = new List<WallMap>();    
            for (int i = 0; i < w.Length; i++)
            {

                // we go over all the walls of the room, we will add the wall if there is wall section info
                // for the wall if not, we add a flat wall

                var innerInFloor = w[i].FloorLine.GeoLine; //this is the inner side of the room

                // if the floor line is degenerate, the wall is skipped
                if (innerInFloor.From == innerInFloor.To)
                    continue;

                // if wall section is empty, we do it separately, creating artificia outer wall
                // using inner wall
                if (w[i].FloorLine.WallSection.GeoRegion.Lines.Count == 0)
                {
                    //the curcular inner wall

                    // for the flat-missing wall we don't move it (taking the floor line as the inner)
                    // since it helps deal with an input bug
                    var innerWall = ((ILineShape)w[i].FloorLine).GeoLine.CloneAsLine2dArc2d();
                    // Each line is cloned separately so reversing inner leaves innerWall and outer
                    // untouched.
                    var inner = ((ILineShape)w[i].FloorLine).GeoLine.CloneAsLine2dArc2d();
                    inner.ReverseDirection();
                    var outer = ((ILineShape)w[i].FloorLine).GeoLine.CloneAsLine2dArc2d();

                    // outer is also geoLines[1], which keeps outer equal to geoLines[outerIndex].
                    arr.Add(new WallMap(w[i], new[] { inner, outer }, innerWall, outer, 1 ));
                }
                else
                {
                    // since the room is from the gartatec engine, the wall section will be reversed:
                    // if the wall section overlap with the start of the inner wall, take them as they are.
                    // otherwise, fix inner wall section accoring to the diff
                    var geoLines = w[i].FloorLine.WallSection.GeoRegion.Lines.ToArray();
                    var geoOuter = geoLines[0];
                    if (innerInFloor.From != geoOuter.To)
                    {
                        // Shifts every section line by the gap between the floor line's start and
                        // the first section line's end, so the two meet. For example, From (0,0)
                        // and geoOuter.To (0.5,0) give an offset of (-0.5,0).
                        geoLines = CloneAndFixWallSection(geoLines, innerInFloor.From - geoOuter.To);
                    }
                    var inner = innerInFloor;
                    Line2dObj outer;
                    int outerIndex;

                    // geoLines may be replaced by the collapsed array, so outerIndex refers to the
                    // new array.
                    GetRoomWallInnerOuter(ref geoLines, inner, out outer, out outerIndex);
                    if (outer != null)
                        arr.Add(new WallMap(w[i], geoLines, inner, outer, outerIndex));
                }

            }

            return arr.ToArray();
        }

        public static void GetRoomWallInnerOuter(ref Line2dObj[] geoLines, Line2dObj inner, out Line2dObj outer, out int outerIndex)
        {
            bool isSchematic = geoLines.Length > 0;
            if(isSchematic)
            {
                if (inner is Arc2dAbs)
                { 
                    // if the source is at regular radius (pomi-new may be irregular) drop the arc with the wrong center
                    // and replace it with arc to the correct center
                    var riregularCount = geoLines.Length;
                    var nIrregular = -1;
                    for (var i = 1; i < riregularCount; i++)
                        if(geoLines[i] is Arc2dAbs)
                        {
                            nIrregular = i;
                            if(riregularCount > 8) //this is mess, I should put it in the object readin gartatec layer
                            {
                                var p0 = geoLines[1].To;
                                var p1 = geoLines[riregularCount - 1].From;
                                var arc = new Arc2d(p0, p1, geoLines[i].MidPoint);
                                geoLines = new[] { geoLines[0], geoLines[1], arc, geoLines[riregularCount - 1] };
                                nIrregular = 2;
                            }
                            break;
                        }
                    if (nIrregular == -1)
                        if (riregularCount > 8)
                        {
                            var p0 = geoLines[2].To;
                            var p1 = geoLines[riregularCount - 2].From;
                            var arc = new Arc2d(p0, p1, geoLines[riregularCount / 2].MidPoint);
                            geoLines = new[] { geoLines[0], geoLines[1], geoLines[2], arc, geoLines[riregularCount - 2], geoLines[riregularCount - 1] };
                            nIrregular = 3;
                        }
                    // With 8 or fewer lines and no arc after index 0, this stays -1, so outer is
                    // null and the caller drops the wall.
                    outerIndex = nIrregular;
                }
                else
                {
                    var riregularLength = geoLines.Length;
                    var maxInner = geoLines.Length/2;
                    double max = double.MinValue;
                    // The first longest line among indices 2 to Length-2 becomes the outer. With
                    // fewer than 4 lines the loop never runs, so the outer is the line at
                    // Length/2.
                    for (var i = 2; i < riregularLength - 1; i++)
                    {
                        var length = geoLines[i].Length;
                        if (length > max)
                        {
                            max = length;
                            maxInner = i;
                        }
                    }
                    outerIndex = maxInner;
                }
            }
            else
                outerIndex = -1; // indication for "no outer"

            if (outerIndex < 0)
                outer = null;
            else
                outer = isSchematic ? geoLines[outerIndex] : inner;
        }

        private static Line2dObj[] CloneAndFixWallSection(Line2dObj[] wallSectionLines, Vector2d vtOffset)
        {
             int count = wallSectionLines.Length;
            Line2dObj[] innerColl = new Line2dObj[count];
            for (int i = 0; i < count; i++)
            {
                // Offsets are applied to clones, so the wall section's own lines are not moved.
                var clone = wallSectionLines[i].CloneAsLine2dArc2d();
                clone.Offset(vtOffset);  // this is meant to keep everything right in the rust:
                                         // this is valid until the wallSection is truly out of sync.
                innerColl[i] = clone;
            }
            return innerColl;
        }

        /// <summary>
        /// outer is geoLines[outerIndex] whenever outer is set.
        /// </summary>
        public sealed class WallMap
        {
            internal readonly IWall wall;
            internal readonly Line2dObj[] geoLines;
            internal readonly Line2dObj inner;
            internal readonly Line2dObj outer;
            internal readonly int outerIndex;

            public WallMap(IWall wall, Line2dObj[] geoLines, Line2dObj inner, Line2dObj outer, int outerIndex)
            {
                this.wall = wall;
                this.geoLines = geoLines;
                this.inner = inner;
                this.outer = outer;
                this.outerIndex = outerIndex;
            }
        }
    }
}
