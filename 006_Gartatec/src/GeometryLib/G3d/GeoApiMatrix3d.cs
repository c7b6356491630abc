/*
 * Applies 3D affine transforms stored as a 4x3 row-vector matrix, where rows 1 to 3 hold the
 * linear part and row 4 (m41..m43) holds the translation. Multiply composes two such matrices so
 * that applying the result equals applying lhs first and then rhs. MultiplyPoint applies the full
 * transform including translation, while MultiplyVector uses only the linear rows, so directions
 * are not shifted.
 */
namespace Gartatec.GeometryLib.G3d
{
    public static class GeoApiMatrix3d
    {
        public static void Multiply(ref Matrix3dData lhs, ref Matrix3dData rhs, ref Matrix3dData ret)
        {
            // https://mathcracker.com/matrix-multiplication-calculator mxn
            double m11 = lhs.m11 * rhs.m11 + lhs.m12 * rhs.m21 + lhs.m13 * rhs.m31;
			double m12 = lhs.m11 * rhs.m12 + lhs.m12 * rhs.m22 + lhs.m13 * rhs.m32;
			double m13 = lhs.m11 * rhs.m13 + lhs.m12 * rhs.m23 + lhs.m13 * rhs.m33;

			double m21 = lhs.m21 * rhs.m11 + lhs.m22 * rhs.m21 + lhs.m23 * rhs.m31;
			double m22 = lhs.m21 * rhs.m12 + lhs.m22 * rhs.m22 + lhs.m23 * rhs.m32;
			double m23 = lhs.m21 * rhs.m13 + lhs.m22 * rhs.m23 + lhs.m23 * rhs.m33;

			double m31 = lhs.m31 * rhs.m11 + lhs.m32 * rhs.m21 + lhs.m33 * rhs.m31;
			double m32 = lhs.m31 * rhs.m12 + lhs.m32 * rhs.m22 + lhs.m33 * rhs.m32;
			double m33 = lhs.m31 * rhs.m13 + lhs.m32 * rhs.m23 + lhs.m33 * rhs.m33;

			// The translation row takes lhs's translation through rhs's linear part and then adds
			// rhs's own translation; the implicit fourth column is (0,0,0,1), so no other term
			// appears.
			double m41 = lhs.m41 * rhs.m11 + lhs.m42 * rhs.m21 + lhs.m43 * rhs.m31 + rhs.m41;
			double m42 = lhs.m41 * rhs.m12 + lhs.m42 * rhs.m22 + lhs.m43 * rhs.m32 + rhs.m42;
			double m43 = lhs.m41 * rhs.m13 + lhs.m42 * rhs.m23 + lhs.m43 * rhs.m33 + rhs.m43;


			ret.m11 = m11;
			ret.m12 = m12;
			ret.m13 = m13;

			ret.m21 = m21;
			ret.m22 = m22;
			ret.m23 = m23;

			ret.m31 = m31;
			ret.m32 = m32;
			ret.m33 = m33;

			ret.m41 = m41;
			ret.m42 = m42;
			ret.m43 = m43;
        }

		public static void MultiplyPoint(ref Matrix3dData matrix, ref double x, ref double y, ref double z)
		{
			// Each output uses all three input coordinates, so all three are computed before x, y
			// and z are overwritten.
			double xRet = x * matrix.m11 + y * matrix.m21 + z * matrix.m31 + matrix.m41;
			double yRet = x * matrix.m12 + y * matrix.m22 + z * matrix.m32 + matrix.m42;
			double zRet = x * matrix.m13 + y * matrix.m23 + z * matrix.m33 + matrix.m43;

			x = xRet;
			y = yRet;
			z = zRet;
		}

		public static void MultiplyPoint(ref Matrix3dData matrix, ref Point3d pt)
        {
			double xRet = pt.X * matrix.m11 + pt.Y * matrix.m21 + pt.Z * matrix.m31 + matrix.m41;
			double yRet = pt.X * matrix.m12 + pt.Y * matrix.m22 + pt.Z * matrix.m32 + matrix.m42;
			double zRet = pt.X * matrix.m13 + pt.Y * matrix.m23 + pt.Z * matrix.m33 + matrix.m43;

			pt = new Point3d(xRet, yRet, zRet);
		}

		public static void MultiplyVector(ref Matrix3dData matrix, ref double i, ref double j, ref double k)
		{
			double iRet = i * matrix.m11 + j * matrix.m21 + k * matrix.m31;
			double jRet = i * matrix.m12 + j * matrix.m22 + k * matrix.m32;
			double kRet = i * matrix.m13 + j * matrix.m23 + k * matrix.m33;

			i = iRet;
			j = jRet;
			k = kRet;
		}

		public static void MultiplyVector(ref Matrix3dData matrix, ref Vector3d vt)
		{
			double iRet = vt.I * matrix.m11 + vt.J * matrix.m21 + vt.K * matrix.m31;
			double jRet = vt.I * matrix.m12 + vt.J * matrix.m22 + vt.K * matrix.m32;
			double kRet = vt.I * matrix.m13 + vt.J * matrix.m23 + vt.K * matrix.m33;

			vt.I = iRet;
			vt.J = jRet;
			vt.K = kRet;
		}
	}
}
