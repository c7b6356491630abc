/*
 * Holds the result of the last AutoCloseAPI.DetectLineImplement call: the edges hit by the first
 * and last clicks and the chosen closing run.
 */
using Gartatec.GeometryLib;
using System.Collections.Generic;

namespace Gartatec.Fep.AutoClose
{
    public sealed class AutoCloseManager
    {
        private readonly List<Line2dObj> _hitStarts;
        private readonly List<Line2dObj> _hitEnds;
        private readonly List<Line2dObj> _autoImplements;

        public AutoCloseManager()
        {
            _hitStarts = new List<Line2dObj>();
            _hitEnds = new List<Line2dObj>();
            _autoImplements = new List<Line2dObj>();
        }

        /// <summary>
        /// These expose the live lists, which the next DetectLineImplement call clears and refills.
        /// </summary>
        public IEnumerable<Line2dObj> HitStarts { get { return _hitStarts; } }
        public IEnumerable<Line2dObj> HitEnds { get { return _hitEnds; } }
        public IEnumerable<Line2dObj> AutoImplements { get { return _autoImplements; } }

        public void Reset()
        {
            _hitStarts.Clear();
            _hitEnds.Clear();
            _autoImplements.Clear();
        }

        public void DetectLineImplement(IEnumerable<Polygon2dObj> polygons, IEnumerable<Point2d> ptClicks, IEnumerable<Line2dObj> drawnLines)
        {
            Line2dObj[] hitStarts, hitEnds, implements;
            // The API is called before Reset, so an exception thrown there leaves the previous
            // result intact; hits are stored even when no closing run was found.
            AutoCloseAPI.DetectLineImplement(polygons, ptClicks, drawnLines, out hitStarts, out hitEnds, out implements);

            Reset();
            _hitStarts.AddRange(hitStarts);
            _hitEnds.AddRange(hitEnds);
            _autoImplements.AddRange(implements);
        }
    }
}
