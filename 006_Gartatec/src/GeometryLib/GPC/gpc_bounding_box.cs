/*
 * Describes an axis-aligned rectangle by its minimum and maximum x and y, and tests whether two
 * such rectangles overlap.
 */
using System;
using Gartatec.GeometryLib.GPC;


namespace Gartatec.GeometryLib.GPC
{
    /*===========================================================================

                               Public Type Declarations

    ===========================================================================*/

    internal struct gpc_bounding_box
    {
        public double xmin;
        public double ymin;
        public double xmax;
        public double ymax;

        public bool Overlaps(gpc_bounding_box rhs)
        {
            // The comparisons are strict, so boxes that only touch count as overlapping: xmax 5
            // against rhs.xmin 5 passes the x test.
            return (!(xmax < rhs.xmin) && !(xmin > rhs.xmax) && !(ymax < rhs.ymin) && !(ymin > rhs.ymax))
                  ;
        }
    }
}
