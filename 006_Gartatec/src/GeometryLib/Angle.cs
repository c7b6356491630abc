/*
 * Holds a planar direction as a unit cosine/sine pair with a validity flag, so rotations and
 * comparisons use trigonometric identities instead of wrapped radian arithmetic. Constructors
 * normalize a vector, a point pair or an x/y pair, and the sum and difference operators combine
 * pairs while ANDing the flags. Quadrant drives Compare, which orders directions counterclockwise
 * from the positive X axis, whereas == compares radians with a wrap-around tolerance. ToString and
 * FromString exchange the pair as comma-separated text.
 */
using System;
using System.Text;

namespace Gartatec.GeometryLib
{
    public struct Angle : IComparable<Angle>
    {
        private readonly double _cos;
        private readonly double _sin;
        /// <summary>
        /// False for default(Angle) and for a zero-length source vector. Sin and Cos throw in that
        /// case, but the other members still compute from the raw fields.
        /// </summary>
        private readonly bool _valid;

        public Angle(double radian)
        {
            _cos = Math.Cos(radian);
            _sin = Math.Sin(radian);
            _valid = true;
        }

        internal Angle(double cos, double sin, bool valid)
        {
            _cos = cos;
            _sin = sin;
            _valid = valid;
        }

        public Angle(double x, double y)
        {
            double vectorLength = Math.Sqrt(x * x + y * y);
            _cos = x / vectorLength;
            _sin = y / vectorLength;
            // A zero-length vector makes both divisions 0/0, which is NaN, so validity comes from
            // GeoMath.IsFinite on the two results.
            _valid = GeoMath.IsFinite(_cos) && GeoMath.IsFinite(_sin);
        }

        public Angle(Vector2d vt)
        {
            double vectorLength = vt.Length;
            _cos = vt.I / vectorLength;
            _sin = vt.J / vectorLength;
            _valid = GeoMath.IsFinite(_cos) && GeoMath.IsFinite(_sin);
        }

        public Angle(Point2d from, Point2d to)
        {
            double dx = to.X - from.X;
            double dy = to.Y - from.Y;
            double vectorLength = Math.Sqrt(dx * dx + dy * dy);
            _cos = dx / vectorLength;
            _sin = dy / vectorLength;
            _valid = GeoMath.IsFinite(_cos) && GeoMath.IsFinite(_sin);
        }

        public static implicit operator Vector2d(Angle ang)
        {
            return new Vector2d(ang._cos, ang._sin);
        }

        public bool IsValid
        {
            get { return _valid; }
        }

        public bool IsOnAxis
        {
            get
            {
                if (!_valid)
                    return false;
                return GeoMath.AreGeoEqual(_cos, 0) || GeoMath.AreGeoEqual(_sin, 0);
            }
        }

        public double Sin
        {
            get
            {
                if (!_valid)
                    throw new InvalidOperationException("Invalid Angle");
                return _sin;
            }
        }

        public double Cos
        {
            get
            {
                if (!_valid)
                    throw new InvalidOperationException("Invalid Angle");
                return _cos;
            }
        }

        public static Angle operator +(Angle a1, Angle a2)
        {
            // Angle-sum identities. The result is not renormalized, so long chains of operations
            // can drift from unit length.
            double cos = a1._cos * a2._cos - a1._sin * a2._sin;
            double sin = a1._sin * a2._cos + a1._cos * a2._sin;
            return new Angle(cos, sin, a1._valid && a2._valid);
        }

        public static Angle operator -(Angle a1, Angle a2)
        {
            double cos = a1._cos * a2._cos + a1._sin * a2._sin;
            double sin = a1._sin * a2._cos - a1._cos * a2._sin;
            return new Angle(cos, sin, a1._valid && a2._valid);
        }

        public static Angle operator -(Angle ang)
        {
            // Negating the sine mirrors the direction across the X axis, which is the same as
            // negating the angle.
            return new Angle(ang._cos, -ang._sin, ang._valid);
        }

        public double Radian
        {
            get
            {
                // Example: sin -1, cos 0 gives Atan2 = -π/2, which is returned as 3π/2. Validity
                // is not checked here.
                double atan = Math.Atan2(_sin, _cos);
                // atan is in (-PI, PI]
                return atan < 0 ? atan + Math.PI * 2 : atan; // [0, 2PI)
            }
        }

        public double Degree
        {
            get
            {
                return GeoMath.RadianToDegree(this.Radian);
            }
        }
        /// <summary>
        /// 返回此角度所在的象限，从0开始计数。方向是从X轴正方向开始正旋。轴上的角度一律都代表靠前的那个象限。
        /// </summary>
        public int Quadrant
        {
            get
            {
                // Axis directions go to the quadrant that starts at them: +X is first, +Y second,
                // -X third and -Y fourth. The zero tests are exact, with no tolerance.
                if (!_valid)
                    return GeoMath.GEO_QUADRANT_NONE;
                if (_cos > 0)
                    return (_sin >= 0) ? GeoMath.GEO_QUADRANT_FIRST : GeoMath.GEO_QUADRANT_FOURTH;
                else if (_cos < 0)
                    return (_sin > 0) ? GeoMath.GEO_QUADRANT_SECOND : GeoMath.GEO_QUADRANT_THIRD;
                else if (_sin > 0)
                    return GeoMath.GEO_QUADRANT_SECOND;
                else if (_sin < 0)
                    return GeoMath.GEO_QUADRANT_FOURTH;
                else
                    return GeoMath.GEO_QUADRANT_NONE;
            }
        }

        public static int Compare(Angle lhs, Angle rhs)
        {
            int q1 = lhs.Quadrant;
            int q2 = rhs.Quadrant;
            // Quadrants are ordered by the numeric value of the GeoMath constants. Within a
            // quadrant, the sine rises with the angle in the first and fourth and falls in the
            // second and third. Example: 120° and 150° (both second) have sines 0.87 and 0.5, so
            // -1 is returned and 120° is the smaller.
            if (q1 > q2)
                return 1;
            else if (q1 < q2)
                return -1;
            else
                switch (q1)
                {
                    case GeoMath.GEO_QUADRANT_FIRST:
                    case GeoMath.GEO_QUADRANT_FOURTH:
                        if (GeoMath.AreClose(lhs._sin, rhs._sin))
                            return 0;
                        else if (lhs._sin > rhs._sin)
                            return 1;
                        else
                            return -1;
                    case GeoMath.GEO_QUADRANT_SECOND:
                    case GeoMath.GEO_QUADRANT_THIRD:
                        if (GeoMath.AreClose(lhs._sin, rhs._sin))
                            return 0;
                        else if (lhs._sin < rhs._sin)
                            return 1;
                        else
                            return -1;
                }
            // Equal quadrants outside the four cases, such as two invalid angles, compare as
            // equal.
            return 0;
        }

        public int CompareTo(Angle rhs)
        {
            return Compare(this, rhs);
        }

        public static bool operator >(Angle a1, Angle a2)
        {
            return (a1.CompareTo(a2) > 0);
        }

        public static bool operator <(Angle a1, Angle a2)
        {
            return (a1.CompareTo(a2) < 0);
        }

        public static bool operator ==(Angle a1, Angle a2)
        {
            // Takes the shorter way round the circle: 0.001 and 2π-0.001 differ by 0.002 here, not
            // by 2π-0.002. Compare uses a sine tolerance instead, so a 0 from Compare and a true
            // from == are separate tests.
            double diff = Math.Abs(a1.Radian - a2.Radian);
            return GeoMath.AreGeoEqual(Math.Min(diff, Math.PI * 2 - diff), 0, GeoMath.GEO_RADIAN_TOLERANCE);
        }

        public static bool operator !=(Angle a1, Angle a2)
        {
            return !(a1 == a2);
        }

        public Angle AngleToLeft(Angle rhs)
        {
            // This is the counterclockwise turn from this to rhs: Right to Up gives 90°.
            // AngleToRight from Right to Up gives 270°, which is the clockwise turn expressed as a
            // positive angle.
            return rhs - this;
        }

        public Angle AngleToRight(Angle rhs)
        {
            return this - rhs;
        }

        public Angle LeftAngle
        {
            get
            {
                // (cos, sin) rotated by +90° is (-sin, cos). RightAngle rotates by -90° and
                // Reverse by 180°.
                return new Angle(-_sin, _cos, _valid);
            }
        }

        public Angle RightAngle
        {
            get
            {
                return new Angle(_sin, -_cos, _valid);
            }
        }

        public Angle Reverse
        {
            get
            {
                return new Angle(-_cos, -_sin, _valid);
            }
        }

        public Angle Halve
        {
            get
            {
                int q = Quadrant;
                // Half-angle formulas. For θ in [0, 2π) the half lies in [0, π), so its sine is
                // never negative and its cosine is negative only when θ is in the third or fourth
                // quadrant. Example: 270° (cos 0, fourth quadrant) gives cos -√0.5 and sin √0.5,
                // which is 135°.
                double cos = Math.Sqrt((1 + _cos) / 2);
                double sin = Math.Sqrt((1 - _cos) / 2);
                if (q > GeoMath.GEO_QUADRANT_SECOND)
                    cos = -cos;
                return new Angle(cos, sin, _valid);
            }
        }

        public Angle Double
        {
            get
            {
                // Double-angle formulas. Example: 135° becomes cos 0 and sin -1, which is 270°.
                double cos = 2 * _cos * _cos - 1;
                double sin = 2 * _sin * _cos;
                return new Angle(cos, sin, _valid);
            }
        }

        #region 提供与字符串的序列化方法

        public override string ToString()
        {
            // The sine comes first, and FromString splits at the first comma in that same order.
            StringBuilder sb = new StringBuilder(GeoMath.ToString(_sin));
            sb.Append(',');
            sb.Append(GeoMath.ToString(_cos));
            return sb.ToString();
        }

        public static Angle? FromString(string str)
        {
            if (string.IsNullOrEmpty(str))
                return null;
            try
            {
                int pos = str.IndexOf(',');
                if (pos == -1)
                    return null;
                double sin = GeoMath.ToDouble(str.Substring(0, pos));
                double cos = GeoMath.ToDouble(str.Substring(pos + 1));
                // Goes through the x/y constructor, so the parsed pair is renormalized and "0,0"
                // gives an invalid Angle rather than null. Null comes only from empty input, a
                // missing comma or a parse exception, which is logged as a warning.
                return new Angle(cos, sin);
            }
            catch (Exception ex)
            {
                LogGeo.LogWarn("Angle.FromString", ex);
            }
            return null;
        }

        #endregion

        #region 预定义的常用角度值

        /// <summary>
        /// 表示正上，正Y轴方向的角度。
        /// </summary>
        public static Angle Up = new Angle(0, 1, true);
        /// <summary>
        /// 表示正右，正X轴方向的角度。
        /// </summary>
        public static Angle Right = new Angle(1, 0, true);
        /// <summary>
        /// 表示正下，负Y轴方向的角度。
        /// </summary>
        public static Angle Down = new Angle(0, -1, true);
        /// <summary>
        /// 表示正左，负X轴方向的角度。
        /// </summary>
        public static Angle Left = new Angle(-1, 0, true);

        #endregion
    }
}
