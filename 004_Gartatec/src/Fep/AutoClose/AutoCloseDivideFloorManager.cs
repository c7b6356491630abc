/*
 * Finds the boundary run of one polygon that closes a line drawn between two points, keeping
 * whichever of the two runs from LinesSplitAPI.GetSplitTwo has fewer segments.
 */
using Gartatec.GeometryLib;
using System.Collections.Generic;

namespace Gartatec.Fep.AutoClose
{
    /// <summary>
    /// Divide面线自动闭合曲线
    /// </summary>
    public class AutoCloseDivideFloorManager
    {
        private readonly List<Line2dObj> _autoImplements;
        public AutoCloseDivideFloorManager()
        {
            _autoImplements = new List<Line2dObj>();
        }

        public IList<Line2dObj> AutoImplements { get { return _autoImplements; } }

        public void Reset()
        {
            _autoImplements.Clear();
        }

        public void DetectLineImplement(Point2d p1, Point2d p2, Polygon2dObj polygon)
        {
            // A null polygon returns before Reset, so the previous AutoImplements are kept; a
            // failed split leaves the list empty.
            if (polygon == null)
            {
                return;
            }

            IList<Line2dObj> lines = polygon.Lines;

            Reset();
            Line2dObj[] clockwise, anticlockwise;
            if (LinesSplitAPI.GetSplitTwo(lines, p1, p2, out clockwise, out anticlockwise))
            {
                // Ties in segment count pick the anticlockwise run.
                if (clockwise.Length >= anticlockwise.Length)
                {
                    _autoImplements.AddRange(anticlockwise);
                }
                else
                {
                    _autoImplements.AddRange(clockwise);
                }
            }
        }
    }
}
