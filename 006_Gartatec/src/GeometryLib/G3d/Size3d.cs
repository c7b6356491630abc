/*
 * Holds a box's three dimensions in read-only fields, rejects negative values when constructed,
 * and converts to and from comma-separated text.
 */
using System;
using System.Text;

namespace Gartatec.GeometryLib.G3d {
	// value type for the dimensions of a box
	public struct Size3d {
		private readonly double _x;
		private readonly double _y;
		private readonly double _z;

		public Size3d(double x, double y, double z) {
			if (x < 0 || y < 0 || z < 0) throw new ArgumentException("Size cannot be negative.");
			_x = x; _y = y; _z = z;
		}

		public double X { get { return _x; } }
		public double Y { get { return _y; } }
		public double Z { get { return _z; } }

		public override string ToString() {
			StringBuilder sb = new StringBuilder(GeoMath.ToString(_x));
			sb.Append(',');
			sb.Append(GeoMath.ToString(_y));
			sb.Append(',');
			sb.Append(GeoMath.ToString(_z));
			return sb.ToString();
		}
		public static Size3d? FromString(string str) {
			if (string.IsNullOrEmpty(str)) return null;
			try {
				int comma = str.IndexOf(',');
				int comma2 = str.IndexOf(',', comma + 1);
				if (comma == -1 || comma2 == -1) return null;
				double x = GeoMath.ToDouble(str.Substring(0, comma));
				double y = GeoMath.ToDouble(str.Substring(comma + 1, comma2 - comma - 1));
				double z = GeoMath.ToDouble(str.Substring(comma2 + 1));
				return new Size3d(x, y, z);
			} catch (Exception ex) {
				LogGeo.LogWarn("Size3d.FromString", ex);
				return null;
			}
		}
	}
}
