/*
 * Stores a 3D affine transform as a 3x3 linear block plus a translation row, with the implicit
 * fourth column left out. It can invert itself in place, convert to and from a quaternion, and
 * round-trip through a twelve-value comma-separated text. Points behave as row vectors, so the
 * translation m41-m43 sits in the bottom row. Failure is reported by a false or null result
 * instead of an exception.
 */
using System;
using System.Linq;
using System.Text;

namespace Gartatec.GeometryLib.G3d {
	/*
	 * This file represents an affine transformation. m11-33 represent linear transformation, and m41-43 represents translation
	 * 
	 *    [ m11  m12  m13  m14 ]
	 *    [ m21  m22  m23  m24 ]
	 *    [ m31  m32  m33  m34 ]
	 *    [ m41  m42  m43  m44 ]
	 * since affine transformation is always 4x4 with an implicit 4th column, that colummn is removed so data will be smaller
	 */
	public struct Matrix3dData {
		//m11-33 represent linear transformation, and m41-43 represents translation
		public double m11, m12, m13;
		public double m21, m22, m23;
		public double m31, m32, m33;
		public double m41, m42, m43;

		public Matrix3dData(double n11, double n12, double n13,
							double n21, double n22, double n23,
							double n31, double n32, double n33,
							double dx, double dy, double dz) {
			m11 = n11; m12 = n12; m13 = n13;
			m21 = n21; m22 = n22; m23 = n23;
			m31 = n31; m32 = n32; m33 = n33;
			m41 = dx; m42 = dy; m43 = dz;
		}

		/// <summary>
		/// Identity returns this struct by value, so a caller that mutates the result, for example
		/// with Invert, changes its own copy and never the shared field.
		/// </summary>
		private static Matrix3dData _identity = new Matrix3dData(1, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0);
		public static Matrix3dData Identity { get { return _identity; } }

		/// <summary>
		/// Expands the 3x3 linear block along its first row and ignores the translation row; for
		/// the identity this gives 1*(1*1-0*0) = 1.
		/// </summary>
		public double Determinant {
			get {
				return m11 * (m22 * m33 - m23 * m32) - m12 * (m21 * m33 - m23 * m31) + m13 * (m21 * m32 - m22 * m31);
			}
		}
		/// <summary>
		/// invert the current 3dMatrix, returning if it was possible to do so
		/// </summary>
		public bool Invert() {
			//calculate determinant, if it is zero inversion is not possible
			double d = Determinant;
			// Every value is checked before any field is written, so when Invert returns false the
			// matrix is left exactly as it was.
			if (!GeoMath.IsFinite(d)) return false;
			//use 1/d for precision and performance
			double d1 = 1 / d;
			//each item is inverse multiply determinant of 3x3 matrix with the other values
			if (!GeoMath.IsFinite(d1)) return false;
			// A zero determinant makes 1/d infinite in double arithmetic rather than throwing, so
			// the d1 test catches it. Each nij is the cofactor of mji times 1/d; for a uniform
			// scale of 2, d = 8, d1 = 0.125 and n11 = (2*2-0)*0.125 = 0.5.
			double n11 = (m22 * m33 - m23 * m32) * d1;
			if (!GeoMath.IsFinite(n11)) return false;
			double n12 = -(m12 * m33 - m13 * m32) * d1;
			if (!GeoMath.IsFinite(n12)) return false;
			double n13 = (m12 * m23 - m13 * m22) * d1;
			if (!GeoMath.IsFinite(n13)) return false;

			double n21 = -(m21 * m33 - m23 * m31) * d1;
			if (!GeoMath.IsFinite(n21)) return false;
			double n22 = (m11 * m33 - m13 * m31) * d1;
			if (!GeoMath.IsFinite(n22)) return false;
			double n23 = -(m11 * m23 - m13 * m21) * d1;
			if (!GeoMath.IsFinite(n23)) return false;

			double n31 = (m21 * m32 - m22 * m31) * d1;
			if (!GeoMath.IsFinite(n31)) return false;
			double n32 = -(m11 * m32 - m12 * m31) * d1;
			if (!GeoMath.IsFinite(n32)) return false;
			double n33 = (m11 * m22 - m12 * m21) * d1;
			if (!GeoMath.IsFinite(n33)) return false;
			//copy into the matrix
			m11 = n11;
			m12 = n12;
			m13 = n13;

			m21 = n21;
			m22 = n22;
			m23 = n23;

			m31 = n31;
			m32 = n32;
			m33 = n33;

			//invert the translation part

			double n41 = -(m41 * n11 + m42 * n21 + m43 * n31);
			// The new translation is minus the old one times the inverted block, using the n
			// values and the still-unchanged m41-m43. With the scale-2 example and translation
			// (4,0,0), n41 = -(4*0.5) = -2.
			double n42 = -(m41 * n12 + m42 * n22 + m43 * n32);
			double n43 = -(m41 * n13 + m42 * n23 + m43 * n33);

			m41 = n41;
			m42 = n42;
			m43 = n43;
			return true;
		}

		/// <summary>
		/// Chooses a formula by the trace or by the largest diagonal entry so that S is not taken
		/// from a small term. For the identity, tr = 3, S = 4, qw = 1 and qx = qy = qz = 0. The
		/// signs match the quaternion constructor below, where m23-m32 = 4xw.
		/// </summary>
		public void GetQuaternion(out double qx, out double qy, out double qz, out double qw) {
			double tr = m11 + m22 + m33;
			if (tr > 0) {
				double S = System.Math.Sqrt(tr + 1.0) * 2; // S=4*qw 
				qw = 0.25 * S;
				qx = (m23 - m32) / S;
				qy = (m31 - m13) / S;
				qz = (m12 - m21) / S;
			} else if ((m11 > m22) & (m11 > m33)) {
				double S = System.Math.Sqrt(1.0 + m11 - m22 - m33) * 2; // S=4*qx 
				qw = (m23 - m32) / S;
				qx = 0.25 * S;
				qy = (m21 + m12) / S;
				qz = (m31 + m13) / S;
			} else if (m22 > m33) {
				double S = System.Math.Sqrt(1.0 + m22 - m11 - m33) * 2; // S=4*qy
				qw = (m31 - m13) / S;
				qx = (m21 + m12) / S;
				qy = 0.25 * S;
				qz = (m32 + m23) / S;
			} else {
				double S = System.Math.Sqrt(1.0 + m33 - m11 - m22) * 2; // S=4*qz
				qw = (m12 - m21) / S;
				qx = (m31 + m13) / S;
				qy = (m32 + m23) / S;
				qz = 0.25 * S;
			}
		}
		/// <summary>
		/// Divides by the squared length so a non-unit quaternion gives the same rotation:
		/// (0,0,0,2) has sqw = 4 and invs = 0.25, so m11 = 1, which is the identity. An all-zero
		/// quaternion makes invs infinite and the block entries NaN. The translation is zeroed
		/// because a struct constructor must assign every field.
		/// </summary>
		public Matrix3dData(Quaternion3d q) {
			double sqw = q.W * q.W;
			double sqx = q.X * q.X;
			double sqy = q.Y * q.Y;
			double sqz = q.Z * q.Z;

			// invs (inverse square length) is only required if quaternion is not already normalised
			double invs = 1 / (sqx + sqy + sqz + sqw);
			m11 = (sqx - sqy - sqz + sqw) * invs;
			m22 = (-sqx + sqy - sqz + sqw) * invs;
			m33 = (-sqx - sqy + sqz + sqw) * invs;

			double tmp1 = q.X * q.Y;
			double tmp2 = q.Z * q.W;
			m12 = 2.0 * (tmp1 + tmp2) * invs;
			m21 = 2.0 * (tmp1 - tmp2) * invs;

			tmp1 = q.X * q.Z;
			tmp2 = q.Y * q.W;
			m13 = 2.0 * (tmp1 - tmp2) * invs;
			m31 = 2.0 * (tmp1 + tmp2) * invs;
			tmp1 = q.Y * q.Z;
			tmp2 = q.X * q.W;
			m23 = 2.0 * (tmp1 + tmp2) * invs;
			m32 = 2.0 * (tmp1 - tmp2) * invs;
			m43 = m42 = m41 = 0;
		}

		/// <summary>
		/// Writes the fields row by row from m11 to m43, which is the order FromString reads.
		/// </summary>
		public override string ToString() {
			StringBuilder sb;
			sb = new StringBuilder(GeoMath.ToString(m11));
			sb.Append(',');
			sb.Append(GeoMath.ToString(m12));
			sb.Append(',');
			sb.Append(GeoMath.ToString(m13));
			sb.Append(',');
			sb.Append(GeoMath.ToString(m21));
			sb.Append(',');
			sb.Append(GeoMath.ToString(m22));
			sb.Append(',');
			sb.Append(GeoMath.ToString(m23));
			sb.Append(',');
			sb.Append(GeoMath.ToString(m31));
			sb.Append(',');
			sb.Append(GeoMath.ToString(m32));
			sb.Append(',');
			sb.Append(GeoMath.ToString(m33));
			sb.Append(',');
			sb.Append(GeoMath.ToString(m41));
			sb.Append(',');
			sb.Append(GeoMath.ToString(m42));
			sb.Append(',');
			sb.Append(GeoMath.ToString(m43));
			return sb.ToString();
		}
		/// <summary>
		/// Returns null for null or empty text, for a part count other than twelve, or for a parse
		/// exception, which is logged through LogGeo.
		/// </summary>
		public static Matrix3dData? FromString(string str) {
			if (string.IsNullOrEmpty(str)) return null;
			try {
				string[] arr = str.Split(',');
				if (arr.Length != 12) return null;
				double m11 = GeoMath.ToDouble(arr[0]);
				double m12 = GeoMath.ToDouble(arr[1]);
				double m13 = GeoMath.ToDouble(arr[2]);
				double m21 = GeoMath.ToDouble(arr[3]);
				double m22 = GeoMath.ToDouble(arr[4]);
				double m23 = GeoMath.ToDouble(arr[5]);
				double m31 = GeoMath.ToDouble(arr[6]);
				double m32 = GeoMath.ToDouble(arr[7]);
				double m33 = GeoMath.ToDouble(arr[8]);
				double m41 = GeoMath.ToDouble(arr[9]);
				double m42 = GeoMath.ToDouble(arr[10]);
				double m43 = GeoMath.ToDouble(arr[11]);
				return new Matrix3dData(m11, m12, m13, m21, m22, m23, m31, m32, m33, m41, m42, m43);
			} catch (Exception ex) {
				LogGeo.LogWarn("Matrix3d.FromString", ex);
				return null;
			}
		}

		#region comparison

		/// <summary>
		/// Compares all twelve fields with GeoMath.AreGeoEqual instead of exact equality, stopping
		/// at the first pair that differs.
		/// </summary>
		public static bool operator ==(Matrix3dData lhs, Matrix3dData rhs) {
			return GeoMath.AreGeoEqual(lhs.m11, rhs.m11) && GeoMath.AreGeoEqual(lhs.m12, rhs.m12) && GeoMath.AreGeoEqual(lhs.m13, rhs.m13)
				&& GeoMath.AreGeoEqual(lhs.m21, rhs.m21) && GeoMath.AreGeoEqual(lhs.m22, rhs.m22) && GeoMath.AreGeoEqual(lhs.m23, rhs.m23)
				&& GeoMath.AreGeoEqual(lhs.m31, rhs.m31) && GeoMath.AreGeoEqual(lhs.m32, rhs.m32) && GeoMath.AreGeoEqual(lhs.m33, rhs.m33)
				&& GeoMath.AreGeoEqual(lhs.m41, rhs.m41) && GeoMath.AreGeoEqual(lhs.m42, rhs.m42) && GeoMath.AreGeoEqual(lhs.m43, rhs.m43);
		}
		public static bool operator !=(Matrix3dData lhs, Matrix3dData rhs) {
			return !(lhs == rhs);
		}
		#endregion
	}
}
