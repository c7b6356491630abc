/*
 * Applies 2D affine transforms stored as Matrix2dData in row-vector form: a point (x, y, 1) times
 * the 3x2 matrix, with m31 and m32 as the translation. Multiply composes two matrices, and the
 * point and vector overloads update their arguments in place.
 */
namespace Gartatec.GeometryLib
{
    /// <summary>
    /// 矩阵操作工具
    /// </summary>
    public static class GeoApiMatrix2d
    {
        /// <summary>
        /// 乘积
        /// </summary>
        /// <param name="lhs"></param>
        /// <param name="rhs"></param>
        /// <param name="ret"></param>
        public static void Multiply(ref Matrix2dData lhs, ref Matrix2dData rhs, ref Matrix2dData ret)
        {
            // The product applies lhs first, then rhs. Results go to locals before ret is written,
            // so ret may be the same variable as lhs or rhs.
            double m11 = lhs.m11 * rhs.m11 + lhs.m12 * rhs.m21;
            double m12 = lhs.m11 * rhs.m12 + lhs.m12 * rhs.m22;

            double m21 = lhs.m21 * rhs.m11 + lhs.m22 * rhs.m21;
            double m22 = lhs.m21 * rhs.m12 + lhs.m22 * rhs.m22;

            // Translation row: lhs's offset is carried through rhs's linear part, then rhs's
            // offset is added.
            double m31 = lhs.m31 * rhs.m11 + lhs.m32 * rhs.m21 + rhs.m31;
            double m32 = lhs.m31 * rhs.m12 + lhs.m32 * rhs.m22 + rhs.m32;

            ret.m11 = m11; ret.m12 = m12;
            ret.m21 = m21; ret.m22 = m22;
            ret.m31 = m31; ret.m32 = m32;
        }

        /// <summary>
        /// 变换点
        /// </summary>
        /// <param name="matrix"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public static void MultiplyPoint(ref Matrix2dData matrix, ref double x, ref double y)
        {
            // Example: with m11 = m22 = 1, m12 = m21 = 0 and m31 = 5, the point (1, 2) maps to (6,
            // 2).
            double x1 = x * matrix.m11 + y * matrix.m21 + matrix.m31;
            double y1 = x * matrix.m12 + y * matrix.m22 + matrix.m32;

            x = x1;
            y = y1;
        }

        /// <summary>
        /// 变换点
        /// </summary>
        /// <param name="matrix"></param>
        /// <param name="pt"></param>
        public static void MultiplyPoint(ref Matrix2dData matrix, ref Point2d pt)
        {
            double x1 = pt.X * matrix.m11 + pt.Y * matrix.m21 + matrix.m31;
            double y1 = pt.X * matrix.m12 + pt.Y * matrix.m22 + matrix.m32;

            pt = new Point2d(x1, y1);
        }

        /// <summary>
        /// 变换向量
        /// </summary>
        /// <param name="matrix"></param>
        /// <param name="i"></param>
        /// <param name="j"></param>
        public static void MultiplyVector(ref Matrix2dData matrix, ref double i, ref double j)
        {
            // Vectors skip m31 and m32, so under that same matrix (1, 2) stays (1, 2).
            double i1 = i * matrix.m11 + j * matrix.m21;
            double j1 = i * matrix.m12 + j * matrix.m22;

            i = i1;
            j = j1;
        }

        /// <summary>
        /// 变换向量
        /// </summary>
        /// <param name="matrix"></param>
        /// <param name="vt"></param>
        public static void MultiplyVector(ref Matrix2dData matrix, ref Vector2d vt)
        {
            double i1 = vt.I * matrix.m11 + vt.J * matrix.m21;
            double j1 = vt.I * matrix.m12 + vt.J * matrix.m22;

            vt.I = i1;
            vt.J = j1;
        }
    }
}
