// Replacement for the ClipperLib polygon clipper (the patched build the app used, whose points carry the
// indexes of the source points they come from): the clipping is handed on to the Clipper2 package, and the
// indexes of each result point are found afterwards from the source paths.
using System;
using System.Collections.Generic;
using Clipper2Lib;

namespace ClipperLib
{
    public enum ClipType { ctIntersection, ctUnion, ctDifference, ctXor }

    public enum PolyType { ptSubject, ptClip }

    public enum PolyFillType { pftEvenOdd, pftNonZero, pftPositive, pftNegative }

    /// <summary>
    /// An integer point. S1..S4 (subject) and C1..C4 (clip) hold source point indexes plus one, so 0 is
    /// none: on input S1 or C1 names the point itself; on output a pair (1, 2) or (3, 4) names the source
    /// edge the point lies on, or the first of a pair alone the source point it is. SIndN/CIndN are the
    /// indexes themselves, -1 for none.
    /// </summary>
    public struct IntPoint
    {
        public long X;
        public long Y;
        public int S1, S2, S3, S4;
        public int C1, C2, C3, C4;

        public IntPoint(long x, long y) : this()
        {
            X = x;
            Y = y;
        }

        public IntPoint(double x, double y) : this(Clipper.Round(x), Clipper.Round(y)) { }

        public int SInd1 { get { return S1 - 1; } }
        public int SInd2 { get { return S2 - 1; } }
        public int SInd3 { get { return S3 - 1; } }
        public int SInd4 { get { return S4 - 1; } }
        public int CInd1 { get { return C1 - 1; } }
        public int CInd2 { get { return C2 - 1; } }
        public int CInd3 { get { return C3 - 1; } }
        public int CInd4 { get { return C4 - 1; } }

        public static bool operator ==(IntPoint a, IntPoint b) { return a.X == b.X && a.Y == b.Y; }
        public static bool operator !=(IntPoint a, IntPoint b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is IntPoint && this == (IntPoint)obj; }
        public override int GetHashCode() { return X.GetHashCode() ^ (Y.GetHashCode() * 31); }
    }

    /// <summary>An outline of the result; its children are the outlines directly inside it.</summary>
    public class PolyNode
    {
        public List<IntPoint> m_polygon = new List<IntPoint>();
        public List<PolyNode> m_Childs = new List<PolyNode>();
        public PolyNode Parent;

        public List<PolyNode> Childs { get { return m_Childs; } }
        public int ChildCount { get { return m_Childs.Count; } }
    }

    /// <summary>The root: its children are the outermost outlines.</summary>
    public class PolyTree : PolyNode
    {
        public void Clear()
        {
            m_polygon.Clear();
            m_Childs.Clear();
        }
    }

    public class Clipper
    {
        public const int ioReverseSolution = 1;
        public const int ioPreserveCollinear = 4;

        readonly int _options;
        readonly List<List<IntPoint>> _subjects = new List<List<IntPoint>>();
        readonly List<List<IntPoint>> _clips = new List<List<IntPoint>>();

        public Clipper(int initOptions = 0)
        {
            _options = initOptions;
        }

        /// <summary>When set, Execute fills the S and C indexes of every result point.</summary>
        public bool UsingIndexes { get; set; }

        public static long Round(double value)
        {
            return (long)Math.Round(value, MidpointRounding.AwayFromZero);
        }

        /// <summary>Only closed paths are clipped; the paths are read through their indexer.</summary>
        public bool AddPaths(IList<IList<IntPoint>> ppg, PolyType polyType, bool closed)
        {
            if (!closed)
                return false;
            bool added = false;
            for (int i = 0; i < ppg.Count; i++)
            {
                var src = ppg[i];
                if (src.Count < 3)
                    continue;
                var path = new List<IntPoint>(src.Count);
                for (int j = 0; j < src.Count; j++)
                    path.Add(src[j]);
                (polyType == PolyType.ptSubject ? _subjects : _clips).Add(path);
                added = true;
            }
            return added;
        }

        public bool Execute(ClipType clipType, PolyTree polytree, PolyFillType fillType)
        {
            var clipper = new Clipper64();
            clipper.PreserveCollinear = (_options & ioPreserveCollinear) != 0;
            clipper.ReverseSolution = (_options & ioReverseSolution) != 0;
            clipper.AddSubject(ToPaths64(_subjects));
            clipper.AddClip(ToPaths64(_clips));
            var tree = new PolyTree64();
            if (!clipper.Execute(ToClipType(clipType), ToFillRule(fillType), tree))
                return false;
            polytree.Clear();
            AddChildren(polytree, tree);
            return true;
        }

        void AddChildren(PolyNode node, PolyPath64 path)
        {
            for (int i = 0; i < path.Count; i++)
            {
                var child = path[i];
                var childNode = new PolyNode { Parent = node };
                foreach (var pt in child.Polygon)
                {
                    var ip = new IntPoint(pt.X, pt.Y);
                    if (UsingIndexes)
                    {
                        FindSource(ref ip, _subjects, true);
                        FindSource(ref ip, _clips, false);
                    }
                    childNode.m_polygon.Add(ip);
                }
                node.m_Childs.Add(childNode);
                AddChildren(childNode, child);
            }
        }

        /// <summary>
        /// A result point that is a source point takes its index; one that Clipper2 made on a source edge
        /// (within a unit, its rounding) takes the indexes of both edge ends, for at most two edges.
        /// </summary>
        static void FindSource(ref IntPoint ip, List<List<IntPoint>> paths, bool subject)
        {
            foreach (var path in paths)
                foreach (var src in path)
                    if (src == ip)
                    {
                        SetIndex(ref ip, subject, 1, subject ? src.S1 : src.C1, 0);
                        return;
                    }

            int found = 0;
            foreach (var path in paths)
                for (int i = 0; i < path.Count && found < 2; i++)
                {
                    var a = path[i];
                    var b = path[(i + 1) % path.Count];
                    if (!IsOnEdge(a, b, ip))
                        continue;
                    SetIndex(ref ip, subject, found == 0 ? 1 : 3, subject ? a.S1 : a.C1, subject ? b.S1 : b.C1);
                    found++;
                }
        }

        static void SetIndex(ref IntPoint ip, bool subject, int first, int from, int to)
        {
            if (subject)
            {
                if (first == 1) { ip.S1 = from; ip.S2 = to; }
                else { ip.S3 = from; ip.S4 = to; }
            }
            else
            {
                if (first == 1) { ip.C1 = from; ip.C2 = to; }
                else { ip.C3 = from; ip.C4 = to; }
            }
        }

        static bool IsOnEdge(IntPoint a, IntPoint b, IntPoint p)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y;
            double len2 = dx * dx + dy * dy;
            if (len2 == 0)
                return false;
            double t = ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len2;
            double len = Math.Sqrt(len2);
            if (t * len < -1 || t * len > len + 1)
                return false;
            double cross = (p.X - a.X) * dy - (p.Y - a.Y) * dx;
            return Math.Abs(cross) / len <= 1.0;
        }

        static Paths64 ToPaths64(List<List<IntPoint>> paths)
        {
            var result = new Paths64(paths.Count);
            foreach (var path in paths)
            {
                var p = new Path64(path.Count);
                foreach (var pt in path)
                    p.Add(new Point64(pt.X, pt.Y));
                result.Add(p);
            }
            return result;
        }

        static Clipper2Lib.ClipType ToClipType(ClipType type)
        {
            switch (type)
            {
                case ClipType.ctIntersection: return Clipper2Lib.ClipType.Intersection;
                case ClipType.ctDifference: return Clipper2Lib.ClipType.Difference;
                case ClipType.ctXor: return Clipper2Lib.ClipType.Xor;
                default: return Clipper2Lib.ClipType.Union;
            }
        }

        static FillRule ToFillRule(PolyFillType type)
        {
            switch (type)
            {
                case PolyFillType.pftNonZero: return FillRule.NonZero;
                case PolyFillType.pftPositive: return FillRule.Positive;
                case PolyFillType.pftNegative: return FillRule.Negative;
                default: return FillRule.EvenOdd;
            }
        }
    }
}
