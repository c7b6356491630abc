/*
 * Applies the same segment-count choice as the floor manager, for elevations. The edge list comes
 * either directly or from a prism's floor region and is split at two points. The run with fewer
 * segments is stored in AutoImplements, replacing the previous result.
 */
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using System.Collections.Generic;

namespace Gartatec.Fep.AutoClose
{
    /// <summary>
    /// 立面图自动闭合曲线
    /// </summary>
    public class AutoCloseElevationManager
    {
        private readonly List<Line2dObj> _autoImplements;

        public AutoCloseElevationManager()
        {
            _autoImplements = new List<Line2dObj>();
        }

        public IList<Line2dObj> AutoImplements { get { return _autoImplements; } }

        public void Reset()
        {
            _autoImplements.Clear();
        }

        public void DetectLineImplement(Point2d p1, Point2d p2, List<Line2dObj> lines)
        {
            // An empty list returns before Reset, leaving the previous result in place.
            if (lines.Count == 0)
            {
                return;
            }

            Reset();
            Line2dObj[] clockwise, anticlockwise;
            if (LinesSplitAPI.GetSplitTwo(lines, p1, p2, out clockwise, out anticlockwise))
            {
                // Equal lengths choose the anticlockwise run, as in the prism overload.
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
        public void DetectLineImplement(Point2d p1, Point2d p2, IPrism prism)
        {
            // A null prism returns without clearing; otherwise the edges are read through
            // prism.Floor.GeoRegion.
            if (prism == null)
            {
                return;
            }

            IList<Line2dObj> lines = prism.Floor.GeoRegion.Lines;

            Reset();
            Line2dObj[] clockwise, anticlockwise;
            if (LinesSplitAPI.GetSplitTwo(lines, p1, p2, out clockwise, out anticlockwise))
            {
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
