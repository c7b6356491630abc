/*
 * Stores a quaternion as four doubles, x, y, z and w, with helpers aimed at rotations. The
 * axis-angle constructor builds a unit rotation quaternion, and Axis and Angle read it back.
 * Conjugate, Invert and Normalize change the value in place, while Inverse returns a changed copy.
 * Sum, difference and product are available both as operators and as named methods. ToString
 * writes the four components separated by commas, and FromString parses that form back, giving
 * null when it fails.
 */
using System;
using System.Text;

namespace Gartatec.GeometryLib.G3d
{
    /*!
        @brief Quaternion类表示数学中的四元数.
        @details 本类为一个简易的四元数实现.
    */
    public struct Quaternion3d
    {
        public Quaternion3d(double x, double y, double z, double w)
        {
            _x = x;
            _y = y;
            _z = z;
            _w = w;
        }

        /// <summary>
        /// The axis is divided by its own length, so any nonzero length works, and a zero axis
        /// throws. The vector part is the unit axis times sin of half the angle, and w is cos of
        /// half the angle: a half turn about z gives (0, 0, 1, 0).
        /// </summary>
        public Quaternion3d(Vector3d axis, Angle ang)
        {
            double length = axis.Length;

            if (length == (double)0)
            {
                throw new System.InvalidOperationException("Quaternion_ZeroAxisSpecified");
            }

            // 旋转角度一半
            Angle halfAngle = ang.Halve;

            // 向量
            Vector3d vt = axis / length * halfAngle.Sin;

            _x = vt.I;
            _y = vt.J;
            _z = vt.K;
            _w = halfAngle.Cos;
        }

        public Quaternion3d(Quaternion3d rhs)
        {
            _x = rhs._x;
            _y = rhs._y;
            _z = rhs._z;
            _w = rhs._w;
        }

        /*! 
            @brief 取得单位四元数代表的旋转轴
            @return 返回该四元数代表的旋转轴
        */
        public Vector3d Axis
        {
            get
            {
                // A zero vector part, as in the identity, leaves the axis undefined, so the Y unit
                // vector is returned.
                if (!(_x == 0 && _y == 0 && _z == 0))
                {
                    Vector3d vt = new Vector3d(_x, _y, _z);
                    vt.Normalize();

                    return vt;
                }

                return new Vector3d(0, 1, 0);
            }
        }

        /*! 
            @brief 取得单位四元数代表的旋转角度
            @details 如果代表该类的四元数的二阶范数不接近于1,则返回的旋转角度将不确定.
            @return 返回该四元数代表的旋转角度
        */
        public Angle Angle
        {
            get
            {
                // The angle is 2·atan2(|xyz|, w), which stays the same for any positive scaling of
                // the quaternion; for example (0, 0, 1, 0) gives 2·atan2(1, 0) = π.
                double length = Math.Sqrt(_x * _x + _y * _y + _z * _z);
                double w = _w;

                // If the squares overflow, the components are first divided by the largest
                // absolute vector component; the ratio of length to w, and so the angle, does not
                // change.
                if (!GeoMath.IsFinite(length))
                {
                    double t = Math.Max(Math.Abs(_x), Math.Max(Math.Abs(_y), Math.Abs(_z)));
                    double x = _x / t;
                    double y = _y / t;
                    double z = _z / t;
                    length = Math.Sqrt(x * x + y * y + z * z);
                    w = _w / t;
                }

                return new Angle(Math.Atan2(length, w) * (double)2);
            }
        }

        public double X
        {
            get
            {
                return _x;
            }
        }

        public double Y
        {
            get
            {
                return _y;
            }
        }

        public double Z
        {
            get
            {
                return _z;
            }
        }

        public double W
        {
            get
            {
                return _w;
            }
        }

        /*!
            @brief 个这个四元数进行共轭运算.
        */
        public void Conjugate()
        {
            // Only the vector part is negated; for a unit quaternion this alone gives the inverse.
            _x = -_x;
            _y = -_y;
            _z = -_z;
        }

        /*! 
            @brief 对这个四元数取逆.
            @details 如果这是一个单位四元数, Inverse会比Conjugate开销高.
        */
        public void Invert()
        {
            Conjugate();

            // Dividing the conjugate by the squared norm gives the inverse; for a zero quaternion
            // t is zero.
            double t = _x * _x + _y * _y + _z * _z + _w * _w;

            _x = _x / t;
            _y = _y / t;
            _z = _z / t;
            _w = _w / t;
        }

        /*! 
            @brief 这个四元数的逆四元数
        */
        public Quaternion3d Inverse
        {
            get
            {
                // The work is done on a copy, so this value is left unchanged.
                Quaternion3d rt = new Quaternion3d(this);
                rt.Invert();
                return rt;
            }
        }

        /*! 
            @brief Normalization方法返回一个和这个四元数对应的单位四元数。
            @details 如果这个四元数的大小接近于0, 那么基于对数据表示精度的考虑，该方法所返回的单位四元数是随机的
        */
        public void Normalize()
        {
            double t = _x * _x + _y * _y + _z * _z + _w * _w;
            double scale;

            // Dividing by the largest absolute component first keeps the squares from overflowing
            // or underflowing, and the final scale brings the norm to 1. Example: (0, 0, 3, 4)
            // becomes (0, 0, 0.75, 1), t = 1.5625 and scale = 0.8, giving (0, 0, 0.6, 0.8).
            if (GeoMath.AreGeoGreater(t, 0))
            {
                double maxVal = 1 / Max(Math.Abs(_x), Math.Abs(_y), Math.Abs(_z), Math.Abs(_w));
                _x *= maxVal;
                _y *= maxVal;
                _z *= maxVal;
                _w *= maxVal;

                t = _x * _x + _y * _y + _z * _z + _w * _w;
            }

            scale = 1 / Math.Sqrt(t);
            _x *= scale;
            _y *= scale;
            _z *= scale;
            _w *= scale;
        }

        private static double Max(double a, double b, double c, double d)
        {
            if (b > a)
            {
                a = b;
            }

            if (c > a)
            {
                a = c;
            }

            if (d > a)
            {
                a = d;
            }

            return a;
        }

        public static Quaternion3d operator +(Quaternion3d left, Quaternion3d right)
        {
            return new Quaternion3d(left._x + right._x, left._y + right._y, left._z + right._z, left._w + right._w);
        }

        public static Quaternion3d Add(Quaternion3d left, Quaternion3d right)
        {
            return left + right;
        }

        public static Quaternion3d operator -(Quaternion3d left, Quaternion3d right)
        {
            return new Quaternion3d(left._x - right._x, left._y - right._y, left._z - right._z, left._w - right._w);
        }

        public static Quaternion3d Subtract(Quaternion3d left, Quaternion3d right)
        {
            return left - right;
        }

        public static Quaternion3d operator *(Quaternion3d left, Quaternion3d right)
        {
            // Hamilton product, which is not commutative. For rotations, left * right applies the
            // rotation in right before the one in left.
            double new_x = left._w * right._x + left._x * right._w + left._y * right._z - left._z * right._y;
            double new_y = left._w * right._y + left._y * right._w + left._z * right._x - left._x * right._z;
            double new_z = left._w * right._z + left._z * right._w + left._x * right._y - left._y * right._x;
            double new_w = left._w * right._w - left._x * right._x - left._y * right._y - left._z * right._z;

            return new Quaternion3d(new_x, new_y, new_z, new_w);
        }

        public static Quaternion3d Multiply(Quaternion3d left, Quaternion3d right)
        {
            return left * right;
        }

        private void Scale(double scale)
        {
            _x *= scale;
            _y *= scale;
            _z *= scale;
            _w *= scale;
        }

        private double Length()
        {
            double t = _x * _x + _y * _y + _z * _z + _w * _w;

            // The same overflow guard as in Angle: scale by the largest absolute component, take
            // the root, then scale back up.
            if (!GeoMath.IsFinite(t))
            {
                double max = Math.Max(Math.Max(Math.Abs(_x), Math.Abs(_y)), Math.Max(Math.Abs(_z),
                    Math.Abs(_w)));

                double x = _x / max;
                double y = _y / max;
                double z = _z / max;
                double w = _w / max;

                double tt = Math.Sqrt(x * x + y * y + z * z + w * w);

                return tt * max;
            }
            else
            {
                return Math.Sqrt(t);
            }
        }

        /*!
            @brief 四元数转化为字符串
        */
        public override string ToString()
        {
            // Components are joined by commas with no spaces, the form FromString expects.
            StringBuilder sb = new StringBuilder(GeoMath.ToString(_x));

            sb.Append(',');
            sb.Append(GeoMath.ToString(_y));
            sb.Append(',');
            sb.Append(GeoMath.ToString(_z));
            sb.Append(',');
            sb.Append(GeoMath.ToString(_w));

            return sb.ToString();
        }
        /*!
            @brief 字符串转化为四元数
        */
        public static Quaternion3d? FromString(String str)
        {
            if (String.IsNullOrEmpty(str))
                return null;

            try
            {
                // At least three commas are needed, and everything after the third comma is parsed
                // as w; for example "1,2,3,4" gives x 1, y 2, z 3 and w 4.
                int iFirstSplitter = str.IndexOf(',');
                int iSecSplitter = str.IndexOf(',', iFirstSplitter + 1);
                int iThirdSplitter = str.IndexOf(',', iSecSplitter + 1);
                if (iFirstSplitter == -1 || iSecSplitter == -1 || iThirdSplitter == -1)
                    return null;

                double x = GeoMath.ToDouble(str.Substring(0, iFirstSplitter));
                double y = GeoMath.ToDouble(str.Substring(iFirstSplitter + 1, iSecSplitter - iFirstSplitter - 1));
                double z = GeoMath.ToDouble(str.Substring(iSecSplitter + 1, iThirdSplitter - iSecSplitter - 1));
                double w = GeoMath.ToDouble(str.Substring(iThirdSplitter + 1));

                return new Quaternion3d(x, y, z, w);
            }
            catch (Exception ex)
            {
                // Parse errors are logged and fall through to a null result instead of
                // propagating.
                LogGeo.LogWarn("Quaternion3d.FromString",ex);
            }

            return null;
        }

        private double _x;
        private double _y;
        private double _z;
        private double _w;
    }
}
