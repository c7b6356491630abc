/*
 * Keeps a range of doubles and offers containment, distance, intersection, growth and text
 * conversion on it. Each method that takes two ends orders them, so callers may pass the ends
 * either way round. Boundary and overlap tests go through PrtMath's comparison helpers, while
 * ordering and expansion use plain comparisons. ToString and FromString share a "min,max" text
 * form.
 */
using System;
using System.Text;

namespace Gartatec.Print
{
    /// <summary>
    /// Compare to Gartatec.GeometryLib.Interval, use double directly,
    /// faster, and smaler in size
    /// </summary>
    public class IntervalPrt
    {
        /// <summary>
        /// With the default constructor both ends stay at 0, which is a zero-length interval at the
        /// origin.
        /// </summary>
        double _min;
        double _max;
        public IntervalPrt() { }
        public IntervalPrt(double v) { _max = _min = v; }
        /// <summary>
        /// Ends given in reverse are swapped: (5, 2) stores min 2 and max 5.
        /// </summary>
        public IntervalPrt(double min, double max)
        {
            if (min < max)
            { _min = min; _max = max; }
            else
            { _min = max; _max = min; }
        }
        public IntervalPrt(IntervalPrt rhs)
        { _min = rhs._min; _max = rhs._max; }
        public void Set(double val) { _min = _max = val; }
        public void Set(double min, double max)
        {
            if (min < max)
            { _min = min; _max = max; }
            else
            { _min = max; _max = min; }
        }
        public void Set(IntervalPrt rhs)
        { _min = rhs._min; _max = rhs._max; }
        public double Min { get { return _min; } }
        public double Max { get { return _max; } }
        /// <summary>
        /// Setting the length keeps Min and moves Max. Any value that PrtMath.IsNegative reports as
        /// negative throws ArgumentException.
        /// </summary>
        public double Length
        {
            get { return _max - _min; }
            set
            {
                if (PrtMath.IsNegative(value))
                    throw new ArgumentException();
                Set(_min, _min + value);
            }
        }
        public double Center { get { return (_min + _max) / 2; } }
        /// <summary>
        /// Emptiness is judged by length alone, so a single-point interval counts as empty.
        /// </summary>
        public bool IsEmpty { get { return PrtMath.IsZero(Length); } }
        public int Contains(double dValue)
        {
            // return 0 if dValue coincides with one interval bounadry,
            // -1 if not in the interval,
            // +1 if strictly inside the interval
            if (PrtMath.AreEqual(dValue, _min) || PrtMath.AreEqual(dValue, _max))
                return 0;
            return _min < dValue && dValue < _max ? 1 : -1;
        }
        /// <summary>
        /// The product of the two results is 1 only when both ends of rhs lie strictly inside, and
        /// 0 when either end touches a boundary: [0,10] tested against [0,5] gives 0 * 1 = 0.
        /// </summary>
        public int Contains(IntervalPrt rhs)
        {
            int left = Contains(rhs._min);
            if (left < 0) return -1; // not in the interval
            int right = Contains(rhs._max);
            if (right < 0) return -1; // not in the interval
            return left * right;
        }
        /// <summary>
        /// Returns the gap between the nearer ends: [0,1] and [3,5] give 2. Overlapping or touching
        /// intervals give 0.
        /// </summary>
        public double Distance(IntervalPrt rhs)
        {
            if (_max < rhs._min)
                return rhs._min - _max;
            if (_min > rhs._max)
                return _min - rhs._max;
            // intersected or inside
            return 0.0;
        }
        /// <summary>
        /// These are plain comparisons without PrtMath tolerance, so only values beyond the current
        /// ends move them.
        /// </summary>
        public void ExpandToInclude(double dValue)
        {
            _max = (dValue > _max) ? dValue : _max;
            _min = (dValue < _min) ? dValue : _min;
        }
        public void ExpandToInclude(IntervalPrt rhs)
        {
            _max = (rhs._max > _max) ? rhs._max : _max;
            _min = (rhs._min < _min) ? rhs._min : _min;
        }
        /// <summary>
        /// Ends that touch count as intersecting, within PrtMath's equality tolerance.
        /// </summary>
        public bool IsIntersect(IntervalPrt rhs)
        {
            // equal or intersect
            return PrtMath.AreLessOrEqual(_min, rhs._max) &&
                PrtMath.AreGreaterOrEqual(_max, rhs._min);
        }
        /// <summary>
        /// result must be a non-null instance because it is filled through Set. If the overlap is
        /// empty, the method returns false and leaves result unchanged. [0,4] with [2,6] sets
        /// result to [2,4].
        /// </summary>
        public bool Intersect(IntervalPrt rhs, ref IntervalPrt result)
        {
            double low = (_min > rhs._min) ? _min : rhs._min;
            double high = (_max < rhs._max) ? _max : rhs._max;
            if (PrtMath.AreLessOrEqual(low, high))
            {
                result.Set(low, high);
                return true;
            }
            return false;
        }
        public void Offset(double dValue)
        {
            _min += dValue;
            _max += dValue;
        }
        /// <summary>
        /// Mirrors the interval about zero by negating and swapping the ends: [1,3] becomes
        /// [-3,-1].
        /// </summary>
        public static IntervalPrt operator -(IntervalPrt vt)
        {
            return new IntervalPrt(-vt._max, -vt._min);
        }
        /// <summary>
        /// A negative amount shrinks the interval. If the ends would cross, both collapse onto
        /// their midpoint: [0,2] inflated by -3 gives min 3 and max -1, which become [1,1].
        /// </summary>
        public void Inflate(double dValue)
        {
            _min -= dValue;
            _max += dValue;
            if (_min > _max)
                _min = _max = (_min + _max) / 2;
        }
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(PrtMath.ToString(_min));
            sb.Append(',');
            sb.Append(PrtMath.ToString(_max));
            return sb.ToString();
        }
        public static IntervalPrt FromString(string str)
        {
            if (string.IsNullOrEmpty(str)) return null;
            try
            {
                int iComma = str.IndexOf(',');
                if (iComma == -1) return null;
                double dx = PrtMath.ToDouble(str.Substring(0, iComma));
                double dy = PrtMath.ToDouble(str.Substring(iComma + 1));
                IntervalPrt v2d = new IntervalPrt(dx, dy);
                return v2d;
            }
            catch (Exception ex)
            {
                LogPrint.LogWarn("IntervalPrt.FromString", ex);
            }
            return null;
        }
    }
}
