/*
 * Represents 2D affine transforms as a 3x2 matrix and applies them to points, vectors and point
 * lists. Matrix2dData is the plain six-value record, with a determinant, in-place inversion,
 * tolerance-based equality and comma-separated text conversion. Matrix2d wraps one such record,
 * starting from identity, and builds transforms by composing elementary matrices into it through
 * Multiply, whose order argument chooses which side the new matrix goes on. GeoApiMatrix2d applies
 * the held record to points and vectors, and the static helpers derive matrices for a reflection
 * or from matching point sets.
 */
using System;
using System.Collections.Generic;
using Gartatec.GeometryLib.G3d;

namespace Gartatec.GeometryLib
{
    public struct Matrix2dData
    {
        public Matrix2dData(double n11, double n12,
            double n21, double n22, double dx, double dy)
        {
            m11 = n11;
            m12 = n12;
            m21 = n21;
            m22 = n22;
            m31 = dx;
            m32 = dy;
        }

        public static Matrix2dData Identity
        {
            get
            {
                return _identity;
            }
        }

        public double Determinant
        {
            get
            {
                // Only the 2x2 linear part counts; translation changes neither area nor
                // orientation.
                return m11*m22 - m21*m12;
            }
        }

        /// <summary>
        /// Every result is computed and checked for finiteness before any field is written, so a
        /// failed inversion leaves the matrix unchanged. Example: scale 2 with offset (4, 6) has
        /// det 4 and denom 0.25, and it inverts to m11 = m22 = 0.5, m31 = (0*6 - 4*2)*0.25 = -2 and
        /// m32 = (0*4 - 6*2)*0.25 = -3. So x' = 2x + 4 maps back by x = 0.5x' - 2.
        /// </summary>
        public bool Invert()
        {
            double det = Determinant;
            if (GeoMath.IsFinite (det) == false)
                return false;

            double denom = 1.0 / det;
            if (GeoMath.IsFinite (denom) == false)
                return false;

            double nm11 = m22*denom;
            if (GeoMath.IsFinite (nm11) == false)
                return false;

            double nm12 = -m12*denom;
            if (GeoMath.IsFinite (nm12) == false)
                return false;

            double nm21 = -m21*denom;
            if (GeoMath.IsFinite (nm21) == false)
                return false;

            double nm22 = m11*denom;
            if (GeoMath.IsFinite (nm22) == false)
                return false;

            // The new translation is minus the old translation pushed through the inverted linear
            // part.
            double nm31 = (m21*m32 - m31*m22)*denom;
            if (GeoMath.IsFinite (nm31) == false)
                return false;

            double nm32 = (m12*m31 - m32*m11)*denom;
            if (GeoMath.IsFinite (nm32) == false)
                return false;

            m11 = nm11;
            m12 = nm12;
            m21 = nm21;
            m22 = nm22;
            m31 = nm31;
            m32 = nm32;

            return true;
        }
        public override string ToString()
        {
            // Writes the six values in field order, comma separated, which is the order FromString
            // reads them back in.
            var pb = new System.Text.StringBuilder (GeoMath.ToString(m11));
            pb.Append (',');
            pb.Append (GeoMath.ToString(m12));
            pb.Append (',');
            pb.Append (GeoMath.ToString(m21));
            pb.Append (',');
            pb.Append (GeoMath.ToString(m22));
            pb.Append (',');
            pb.Append (GeoMath.ToString(m31));
            pb.Append (',');
            pb.Append (GeoMath.ToString(m32));
            
            return pb.ToString();
        }
        public static Matrix2dData? FromString(string str)
        {
            // Returns null for null or empty text, for anything other than exactly six
            // comma-separated items, and when a conversion throws; in that last case the exception
            // is logged as a warning.
            if (string.IsNullOrEmpty (str))
                return (Matrix2dData?)null;

            try
            {
                string[] items = str.Split (new Char[]{','});
                if (items.Length != 6)
                    return (Matrix2dData?)null;
                
                double n11 = GeoMath.ToDouble (items [0]);
                double n12 = GeoMath.ToDouble (items [1]);
                double n21 = GeoMath.ToDouble (items [2]);
                double n22 = GeoMath.ToDouble (items [3]);
                double dx = GeoMath.ToDouble (items [4]);
                double dy = GeoMath.ToDouble (items [5]);

                return new Matrix2dData(n11, n12, n21, n22, dx, dy);
            }
            catch (Exception ex)
            {
                LogGeo.LogWarn ("Matrix2d.FromString", ex);
            }
            return (Matrix2dData?)null;
        }

        public static bool operator ==(Matrix2dData lhs, Matrix2dData rhs)
        {
            // Each value is compared with GeoMath.AreGeoEqual, so nearly equal matrices count as
            // equal.
            return
                GeoMath.AreGeoEqual (lhs.m11, rhs.m11) &&
                GeoMath.AreGeoEqual (lhs.m12, rhs.m12) &&
                GeoMath.AreGeoEqual (lhs.m21, rhs.m21) &&
                GeoMath.AreGeoEqual (lhs.m22, rhs.m22) &&
                GeoMath.AreGeoEqual (lhs.m31, rhs.m31) &&
                GeoMath.AreGeoEqual (lhs.m32, rhs.m32);
        }

        public static bool operator !=(Matrix2dData lhs, Matrix2dData rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        /// The translation sits in m31 and m32. The center-keeping offsets of ScaleAt and RotateAt
        /// fit the form x' = x*m11 + y*m21 + m31, y' = x*m12 + y*m22 + m32.
        /// </summary>
        public double m11;
        public double m12;
        public double m21;
        public double m22;
        public double m31;
        public double m32;

        /// <summary>
        /// Identity has a unit diagonal and no translation. It is returned by value, so each caller
        /// gets its own copy.
        /// </summary>
        private static Matrix2dData _identity = new Matrix2dData(
            1.0, 0.0, 0.0, 1.0, 0.0, 0.0);
    }

    /// <summary>
    /// Mutable holder of one Matrix2dData. The builder methods change it in place, so code sharing
    /// an instance shares its changes.
    /// </summary>
    public sealed class Matrix2d
    {
        public Matrix2d()
        {
        }

        public Matrix2d(double m11, double m12, double m21, double m22, double dx, double dy)
        {
            _data.m11 = m11;
            _data.m12 = m12;
            _data.m21 = m21;
            _data.m22 = m22;
            _data.m31 = dx;
            _data.m32 = dy;
        }
        public Matrix2d(ref Matrix2dData data)
        {
            _data = data;
        }
        public Matrix2d(Matrix2dData data)
        {
            _data = data;
        }

        public Matrix2d(Matrix2d rhs)
        {
            // A null source leaves the identity set by the field initializer.
            if (rhs != null)
                _data = rhs._data;
        }

        public Matrix2d(Angle ang)
        {
            // These constructors start from identity and append one transform, so an invalid
            // angle, or one equal to Angle.Right, leaves the identity.
            Rotate (ang, Matrix2dOrder.Matrix2dOrderAppend);
        }
        public Matrix2d(Point2d pt, Angle ang)
        {
            RotateAt (pt, ang, Matrix2dOrder.Matrix2dOrderAppend);
        }
        public Matrix2d(Vector2d vt)
        {
            Translate (vt, Matrix2dOrder.Matrix2dOrderAppend);
        }

        public Matrix2dData MatrixData
        {
            get
            {
                return _data;
            }
        }
        
        public double M11
        {
            get
            {
                return _data.m11;
            }
        }
        public double M12
        {
            get
            {
                return _data.m12;
            }
        }
        public double M21
        {
            get
            {
                return _data.m21;
            }
        }
        public double M22
        {
            get
            {
                return _data.m22;
            }
        }
        public double DX
        {
            get
            {
                return _data.m31;
            }
        }
        public double DY
        {
            get
            {
                return _data.m32;
            }
        }

        public void SetElements(double m11, double m12, double m21,
                                double m22, double dx, double dy)
        {
            _data.m11 = m11;
            _data.m12 = m12;
            _data.m21 = m21;
            _data.m22 = m22;
            _data.m31 = dx;
            _data.m32 = dy;
        }
        public void SetElements(ref Matrix2dData data)
        {
            _data = data;
        }
        public void GetElements(out Matrix2dData data)
        {
            data = _data;
        }

        public void Set(Matrix2d rhs)
        {
            _data = rhs._data;
        }
        public void Reset()
        {
            _data.m11 = 1.0;
            _data.m12 = 0.0;
            _data.m21 = 0.0;
            _data.m22 = 1.0;
            _data.m31 = 0.0;
            _data.m32 = 0.0;
        }

        public void Multiply(ref Matrix2dData rhs, Matrix2dOrder order = Matrix2dOrder.Matrix2dOrderAppend)
        {
            // Prepend passes rhs as the left operand and the current data as the right, and Append
            // swaps them. The result is stored back into _data, which is also an operand.
            if (order == Matrix2dOrder.Matrix2dOrderPrepend)
            {
                GeoApiMatrix2d.Multiply (ref rhs, ref _data, ref _data);
            }
            else
            {
                GeoApiMatrix2d.Multiply (ref _data, ref rhs, ref _data);
            }
        }
        public void Multiply(Matrix2d rhs, Matrix2dOrder order = Matrix2dOrder.Matrix2dOrderAppend)
        {
            Multiply (ref rhs._data, order);
        }
        public void Translate(Vector2d vt, Matrix2dOrder order = Matrix2dOrder.Matrix2dOrderAppend)
        {
            Translate (vt.I, vt.J, order);
        }
        public void Translate(double offsetX, double offsetY, Matrix2dOrder order = Matrix2dOrder.Matrix2dOrderAppend)
        {
            Matrix2dData mat = new Matrix2dData (1, 0, 0, 1, offsetX, offsetY);
            Multiply (ref mat, order);
        }
        public void Scale(double scaleX, double scaleY, Matrix2dOrder order = Matrix2dOrder.Matrix2dOrderAppend)
        {
            Matrix2dData mat = new Matrix2dData (scaleX, 0, 0, scaleY, 0, 0);
            Multiply (ref mat, order);
        }
        public void ScaleAt(Point2d center, double scaleX, double scaleY, Matrix2dOrder order = Matrix2dOrder.Matrix2dOrderAppend)
        {
            // The offset center - scale*center keeps the center in place. Scaling by 2 about (1,
            // 1) gives offset (-1, -1), and 1*2 - 1 = 1.
            Matrix2dData mat = new Matrix2dData (
                scaleX, 
                0,
                0,
                scaleY,
                center.X - scaleX*center.X, 
                center.Y - scaleY*center.Y);
            
            Multiply (ref mat, order);
        }
        public void Rotate(double radian, Matrix2dOrder order = Matrix2dOrder.Matrix2dOrderAppend)
        {
            double cos = Math.Cos (radian);
            double sin = Math.Sin (radian);
            Matrix2dData mat = new Matrix2dData (cos, sin, -sin, cos, 0, 0);
            Multiply (ref mat, order);
        }
        public void Rotate(Angle ang, Matrix2dOrder order = Matrix2dOrder.Matrix2dOrderAppend)
        {
            // An invalid angle, or one equal to Angle.Right, returns without changing the matrix.
            if (ang.IsValid == false || ang == Angle.Right)
                return;

            Matrix2dData mat = new Matrix2dData 
                (ang.Cos, ang.Sin, 
                 -ang.Sin, ang.Cos, 0, 0);
            Multiply (ref mat, order);
        }
        public void RotateAt(Point2d center, double radian, Matrix2dOrder order = Matrix2dOrder.Matrix2dOrderAppend)
        {
            RotateAt (center, new Angle(radian), order);
        }
        public void RotateAt(Point2d center, Angle ang, Matrix2dOrder order = Matrix2dOrder.Matrix2dOrderAppend)
        {
            if (ang.IsValid == false || ang == Angle.Right)
                return;
            
            double cos = ang.Cos;
            double sin = ang.Sin;
            // dx and dy equal the center minus the rotated center, so the center maps onto itself.
            // For a quarter turn (cos 0, sin 1) about (1, 0), dx = 1 and dy = -1, and (1, 0) goes
            // to (1*0 + 0*(-1) + 1, 1*1 + 0*0 - 1) = (1, 0).
            double dx = center.X*(1 - cos) + center.Y*sin;
            double dy = center.Y*(1 - cos) - center.X*sin;
            Matrix2dData mat = new Matrix2dData 
                (cos, sin, -sin, cos, dx, dy);
            
            Multiply (ref mat, order);
        }
        public void Shear(double shearX, double shearY, Matrix2dOrder order = Matrix2dOrder.Matrix2dOrderAppend)
        {
            // shearX goes into m21 and shearY into m12, so x gains shearX*y and y gains shearY*x
            // under the layout of the fields.
            Matrix2dData mat = new Matrix2dData (1, shearY, shearX, 1, 0, 0);
            Multiply (ref mat, order);
        }

        public double Determinant
        {
            get
            {
                return _data.Determinant;
            }
        }
        public bool Invert()
        {
            // Forwards to the record's Invert; on false the matrix is left as it was.
            return _data.Invert ();
        }

        /// <summary>
        /// 点列表的矩阵转换
        /// </summary>
        /// <param name="pts">原始点列表,转换后点坐标修改了</param>
        public void Transform(Point2d[] pts)
        {
            if (pts == null)
                return;
            
            for (int ndx = 0; ndx < pts.Length; ndx++)
            {
                // Each point is transformed in place in the array.
                GeoApiMatrix2d.MultiplyPoint (ref _data, ref pts [ndx]);
            }
        }

        public void Transform(System.Collections.Generic.IList<Point2d> pts)
        {
            if (pts == null || pts.Count == 0)
                return;
            
            for (int ndx = 0; ndx < pts.Count; ndx++)
            {
                // An indexer cannot be passed by ref, so each element is copied into a local,
                // transformed and stored back.
                Point2d pt = pts [ndx];
                GeoApiMatrix2d.MultiplyPoint (ref _data, ref pt);
                pts [ndx] = pt;
            }
        }

        public void Transform(ref Point2d pt)
        {
            GeoApiMatrix2d.MultiplyPoint (ref _data, ref pt);
        }
        public void Transform(ref Point2dPair pp)
        {
            Point2d f = pp.Pt1;
            Transform (ref f);
            Point2d t = pp.Pt2;
            Transform (ref t);

            // The pair is rebuilt from its two transformed points and assigned back through pp.
            pp = new Point2dPair (f, t);
        }
        public void TransformPoint(ref double x, ref double y)
        {
            GeoApiMatrix2d.MultiplyPoint (ref _data, ref x, ref y);
        }
        public void Transform(Vector2d[] vts)
        {
            if (vts == null)
                return;

            for (int ndx = 0; ndx < vts.Length; ndx++)
            {
                GeoApiMatrix2d.MultiplyVector (ref _data, ref vts [ndx]);
            }
        }
        public void Transform(System.Collections.Generic.IList<Vector2d> vts)
        {
            if (vts == null || vts.Count == 0)
                return;
            
            for (int ndx = 0; ndx < vts.Count; ndx++)
            {
                Vector2d vt = vts [ndx];
                GeoApiMatrix2d.MultiplyVector (ref _data, ref vt);
                vts [ndx] = vt;
            }
        }
        public void Transform(ref Vector2d vt)
        {
            GeoApiMatrix2d.MultiplyVector (ref _data, ref vt);
        }
        public void TransformVector(ref double i, ref double j)
        {
            GeoApiMatrix2d.MultiplyVector (ref _data, ref i, ref j);
        }

        public override string ToString()
        {
            return _data.ToString();
        }
        public static Matrix2d FromString(string str)
        {
            var ret = Matrix2dData.FromString (str);
            // Returns null whenever Matrix2dData.FromString does.
            if (ret == null)
                return null;
            
            Matrix2dData data = ret.Value;
            return new Matrix2d (ref data);
        }
        
        public bool IsMatrixEqual(Matrix2d rhs)
        {
            // A null rhs is compared as if it were the identity, so an identity matrix counts as
            // equal to null.
            return _data == ((rhs == null) ? Matrix2dData.Identity : rhs._data);
        }

        public double? GetUniformScale()
        {
            // Pushes the two unit axis vectors through the matrix. Only if their images have equal
            // length and stay perpendicular is that common length returned; otherwise the result
            // is null. Example: Scale(3, 3) gives 3 and Scale(2, 3) gives null; a reflection also
            // passes, since it keeps lengths and right angles.
            Vector2d ptU = Vector2d.NormalUp;
            Vector2d ptR = Vector2d.NormalRight;

            Transform(ref ptU);
            Transform(ref ptR);

            double xScale = ptU.Length;
            double yScale = ptR.Length;

            if (GeoMath.AreGeoEqual(xScale, yScale) == false)
                return (double?)null;

            // The length is read before Normalize changes ptU.
            double nstApsect = ptU.Length;

            if (ptU.Normalize() == false)
                return (double?)null;
            if (ptR.Normalize() == false)
                return (double?)null;
            if (GeoMath.AreGeoEqual(ptU.Dot(ptR), 0.0) == false)
                return (double?)null;

            return nstApsect;
        }

        public double GetApproximateScale()
        {
            // Only the right axis is measured, so with unequal axis scales this reports one of
            // them and ignores the other.
            Vector2d ptR = Vector2d.NormalRight;
            Transform (ref ptR);
            return ptR.Length;
        }

        public static Matrix2d GetReflect(Point2d pt, Angle ang)
        {
            // Moves pt to the origin, turns the mirror line onto the X axis, flips Y, then undoes
            // the turn and the move. Each step is appended in turn, which gives a reflection
            // across the line through pt at angle ang.
            Matrix2d m = new Matrix2d();
            m.Translate(-pt.X, -pt.Y);
            m.Rotate(-ang);
            m.Scale(1, -1);
            m.Rotate(ang);
            m.Translate(pt.X, pt.Y);
            return m;
        }

        /// <summary>
        /// 判断矩阵是否按照reflect（X轴，Y轴，原点）翻转
        /// </summary>
        public Boolean IsReflected
        {
            get
            {
                // The unit triangle, closed by repeating the origin, has a signed-area sum of +1,
                // and after transforming a negative sum means its orientation flipped. Example:
                // Scale(1, -1) sends (0, 1) to (0, -1) and the sum to -1, so the result is true.
                Point2d[] pts = new Point2d[] { new Point2d(0, 0), new Point2d(1, 0), new Point2d(0, 1), new Point2d(0, 0)};
                Transform(pts);

                Double sum = 0.0;
                for (Int32 i = 0; i < 3; i++)
                {
                    Point2d lhs = pts[i];
                    Point2d rhs = pts[i + 1];
                    sum = sum + (lhs.X * rhs.Y - rhs.X * lhs.Y);
                }

                return sum < 0.0;
            }
        }

        public static Matrix2d GetMatrix(IList<Point2d> from, IList<Point2d> to)
        {
            // Solves for the affine transform that maps the first three source points onto the
            // first three target points, then checks any further pairs against it. Returns null
            // for fewer than three points, for source points that make the system singular
            // (collinear ones do), or when a further pair does not match.
            if (from == null || to == null || from.Count < 3 || to.Count < 3)
                return null;

            // Reference equality: the very same list maps onto itself, so identity is returned
            // without solving.
            if(from == to)
                return new Matrix2d();

            Point2d p1 = from[0];
            Point2d p2 = from[1];
            Point2d p3 = from[2];
            // Each row is (x, y, 1) for one source point. Combining its inverse with the target
            // rows solves for the coefficients, which the result holds in M11 to M32.
            Matrix3d m0 = new Matrix3d(
                p1.X, p1.Y, 1,
                p2.X, p2.Y, 1,
                p3.X, p3.Y, 1,
                0, 0, 0);

            if (m0.Invert() == false)
                return null;

            p1 = to[0];
            p2 = to[1];
            p3 = to[2];
            Matrix3d m1 = new Matrix3d(
                p1.X, p1.Y, 1,
                p2.X, p2.Y, 1,
                p3.X, p3.Y, 1,
                0, 0, 0);
            m0.Multiply(m1);
            

            Matrix2d mat = new Matrix2d(m0.M11, m0.M12, m0.M21, m0.M22, m0.M31, m0.M32);

            // Only pairs present in both lists are checked, and the comparison uses Point2d's !=
            // operator.
            int n = Math.Min(from.Count, to.Count);
            for(int i = 3; i < n; i++)
            {
                Point2d p = from[i];
                mat.Transform(ref p);

                if (p != to[i])
                    return null;
                    
            }
            return mat;
        }

        /// <summary>
        /// Starts as identity, so a default-constructed Matrix2d maps every point to itself.
        /// </summary>
        private Matrix2dData _data = Matrix2dData.Identity;
    }
}
