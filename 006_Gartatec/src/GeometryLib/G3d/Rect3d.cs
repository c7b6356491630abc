/*
 * Represents an axis-aligned box as one Interval per axis and hands most work to those intervals
 * axis by axis: construction, in-place setters and growth, containment, overlap, intersection,
 * offsetting and inflating. Because the type is a struct, mutators change only the variable they
 * are called on. GetInflat relies on this to return an inflated copy and leave the original
 * untouched. ToString and FromString share the order XMin,XMax,YMin,YMax,ZMin,ZMax.
 */
using System;
using System.Text;

namespace Gartatec.GeometryLib.G3d {
	public struct Rect3d {
		#region data
		private Interval _x;
		private Interval _y;
		private Interval _z;
		#endregion

		//==================================
		// Constructors

		public Rect3d(double x1, double x2, double y1, double y2, double z1, double z2) {
			_x = new Interval(x1, x2);
			_y = new Interval(y1, y2);
			_z = new Interval(z1, z2);
		}

		public Rect3d(Rect3d rhs) {
			_x = rhs._x;
			_y = rhs._y;
			_z = rhs._z;
		}

		public Rect3d(Point3d pt) {
			_x = new Interval(pt.X); _y = new Interval(pt.Y); _z = new Interval(pt.Z);
		}

		public Rect3d(double x, double y, double z) {
			_x = new Interval(x); _y = new Interval(y); _z = new Interval(z);
		}

		public Rect3d(Point3d pt1, Point3d pt2) {
			_x = new Interval(pt1.X, pt2.X);
			_y = new Interval(pt1.Y, pt2.Y);
			_z = new Interval(pt1.Z, pt2.Z);
		}

		public Rect3d(Interval interX, Interval interY, Interval interZ) {
			_x = interX; _y = interY; _z = interZ;
		}

		/// <summary>
		/// Anchors the box at the origin, so a Size3d of (2,3,4) gives X from 0 to 2, Y from 0 to 3
		/// and Z from 0 to 4.
		/// </summary>
		public Rect3d(Size3d size) {
			_x = new Interval(0, size.X);
			_y = new Interval(0, size.Y);
			_z = new Interval(0, size.Z);
		}

		/// <summary>
		/// Copies the 2D X and Y intervals and gives Z the result of Interval's parameterless form.
		/// </summary>
		public Rect3d(Rect2d rc2d) {
			_x = new Interval(rc2d.XInterval);
			_y = new Interval(rc2d.YInterval);
			_z = new Interval();
		}


		//==================================
		// properties

		public Interval XInterval { get { return _x; } }
		public Interval YInterval { get { return _y; } }
		public Interval ZInterval { get { return _z; } }


		/// <summary>
		/// Size3d's constructor throws ArgumentException if any of the three lengths is negative.
		/// </summary>
		public Size3d Size {
			get { return new Size3d(_x.Length, _y.Length, _z.Length); }
		}
		//==================================
		// methods
		public void Set(Rect3d rhs) {
			_x.Set(rhs._x);
			_y.Set(rhs._y);
			_z.Set(rhs._z);
		}
		public void Set(double x1, double x2, double y1, double y2, double z1, double z2) {
			_x.Set(x1, x2);
			_y.Set(y1, y2);
			_z.Set(z1, z2);
		}
		public void SetX(double x1, double x2) {
			_x.Set(x1, x2);
		}
		public void SetXPosLen(double pos, double len) {
			_x.Set(pos, pos + len);
		}
		/// <summary>
		/// Keeps XMin and moves the other end: with XMin 2 and len 3 the X interval is set to (2,
		/// 5). SetYLen and SetZLen work the same way.
		/// </summary>
		public void SetXLen(double len) {
			SetXPosLen(XMin, len);
		}
		public void SetY(double y1, double y2) {
			_y.Set(y1, y2);
		}
		public void SetYPosLen(double pos, double len) {
			_y.Set(pos, pos + len);
		}
		public void SetYLen(double len) {
			SetYPosLen(YMin, len);
		}

		public void SetZ(double z1, double z2) {
			_z.Set(z1, z2);
		}
		public void SetZPosLen(double pos, double len) {
			_z.Set(pos, pos + len);
		}
		public void SetZLen(double len) {
			SetZPosLen(ZMin, len);
		}

		public double XMin { get { return _x.Min; } }
		public double XMax { get { return _x.Max; } }
		public double XSize { get { return _x.Length; } }

		public double YMin { get { return _y.Min; } }
		public double YMax { get { return _y.Max; } }
		public double YSize { get { return _y.Length; } }

		public double ZMin { get { return _z.Min; } }
		public double ZMax { get { return _z.Max; } }
		public double ZSize { get { return _z.Length; } }

		/// <summary>
		/// Keeps X and Y and drops the Z interval.
		/// </summary>
		public Rect2d RectXY {
			get { return new Rect2d(_x, _y); }
		}

		/// <summary>
		/// Returns -1 as soon as any axis reports a negative code. Otherwise it returns the product
		/// of the three per-axis codes, so a zero on one axis makes the whole result zero.
		/// </summary>
		public int Contains(Point3d pt) {
			int rx = _x.Contains(pt.X);
			if (rx < 0) return -1;
			int ry = _y.Contains(pt.Y);
			if (ry < 0) return -1;
			int rz = _z.Contains(pt.Z);
			if (rz < 0) return -1;
			return rx * ry * rz;
		}
		/// <summary>
		/// Same rule as the point overload, applied to each interval of rhs.
		/// </summary>
		public int Contains(Rect3d rhs) {
			int rx = _x.Contains(rhs._x);
			if (rx < 0) return -1;
			int ry = _y.Contains(rhs._y);
			if (ry < 0) return -1;
			int rz = _z.Contains(rhs._z);
			if (rz < 0) return -1;
			return rx * ry * rz;
		}

		public void ExpandToInclude(Point3d pt) {
			_x.ExpandToInclude(pt.X);
			_y.ExpandToInclude(pt.Y);
			_z.ExpandToInclude(pt.Z);
		}

		public void ExpandToInclude(double x, double y, double z) {
			_x.ExpandToInclude(x);
			_y.ExpandToInclude(y);
			_z.ExpandToInclude(z);
		}

		public void ExpandToInclude(Rect3d rhs) {
			_x.ExpandToInclude(rhs._x);
			_y.ExpandToInclude(rhs._y);
			_z.ExpandToInclude(rhs._z);
		}
		public void ExpandToIncludeX(double x) { _x.ExpandToInclude(x); }
		public void ExpandToIncludeY(double y) { _y.ExpandToInclude(y); }
		public void ExpandToIncludeZ(double z) { _z.ExpandToInclude(z); }

		/// <summary>
		/// True only when all three axes intersect; evaluation stops at the first axis that does
		/// not.
		/// </summary>
		public bool Overlaps(Rect3d rhs) {
			return _x.IsIntersect(rhs._x) && _y.IsIntersect(rhs._y) && _z.IsIntersect(rhs._z);
		}

		/// <summary>
		/// result is written only after all three axes intersect, so on a false return it keeps
		/// whatever the caller passed in.
		/// </summary>
		public bool Intersect(Rect3d rhs, ref Rect3d result) {
			Interval x = new Interval();
			if (!_x.Intersect(rhs._x, ref x)) return false;
			Interval y = new Interval();
			if (!_y.Intersect(rhs._y, ref y)) return false;
			Interval z = new Interval();
			if (!_z.Intersect(rhs._z, ref z)) return false;
			result._x.Set(x);
			result._y.Set(y);
			result._z.Set(z);
			return true;
		}
		/// <summary>
		/// Vector components I, J and K shift the X, Y and Z intervals.
		/// </summary>
		public void Offset(Vector3d vt) {
			_x.Offset(vt.I);
			_y.Offset(vt.J);
			_z.Offset(vt.K);
		}
		public void Inflate(double val) {
			_x.Inflate(val); _y.Inflate(val); _z.Inflate(val);
		}
		/// <summary>
		/// Inflates a copy of this struct and returns it, leaving the original unchanged; the
		/// three-value overload below does the same per axis.
		/// </summary>
		public Rect3d GetInflat(double val) {
			Rect3d rt = this; rt.Inflate(val);
			return rt;
		}
		public void Inflate(double xval, double yval, double zval) {
			_x.Inflate(xval); _y.Inflate(yval); _z.Inflate(zval);
		}
		public Rect3d GetInflat(double xval, double yval, double zval) {
			Rect3d rt = this; rt.Inflate(xval, yval, zval);
			return rt;
		}

		public override string ToString() {
			StringBuilder sb;
			sb = new StringBuilder(GeoMath.ToString(XMin));
			sb.Append(',');
			sb.Append(GeoMath.ToString(XMax));
			sb.Append(',');
			sb.Append(GeoMath.ToString(YMin));
			sb.Append(',');
			sb.Append(GeoMath.ToString(YMax));
			sb.Append(',');
			sb.Append(GeoMath.ToString(ZMin));
			sb.Append(',');
			sb.Append(GeoMath.ToString(ZMax));
			return sb.ToString();
		}


		/// <summary>
		/// Passes the six values as x1,x2,y1,y2,z1,z2. It returns null for empty text, for a part
		/// count other than six, or for a logged parse exception.
		/// </summary>
		public static Rect3d? FromString(string str) {
			if (string.IsNullOrEmpty(str)) return null;
			try {
				string[] arr = str.Split(',');
				if (arr.Length != 6) return null;
				double x1 = GeoMath.ToDouble(arr[0]);
				double x2 = GeoMath.ToDouble(arr[1]);
				double y1 = GeoMath.ToDouble(arr[2]);
				double y2 = GeoMath.ToDouble(arr[3]);
				double z1 = GeoMath.ToDouble(arr[4]);
				double z2 = GeoMath.ToDouble(arr[5]);
				return new Rect3d(x1, x2, y1, y2, z1, z2);
			} catch (Exception ex) {
				LogGeo.LogWarn("Rect3d.FromString", ex);
				return null;
			}
		}
	}
}
