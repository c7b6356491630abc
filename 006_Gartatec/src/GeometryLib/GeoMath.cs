using System;
using System.Collections.Generic;
using System.Globalization;

namespace Gartatec.GeometryLib
{
	public static class GeoMath
	{
		public const double PI = Math.PI;
		public const double PId2 = Math.PI / 2.0;
		public const double PIm2 = Math.PI * 2.0; //PI multiply by 2
		public const double DegreePerRadian = 180.0 / Math.PI;
		public const double RadianPerDegree = Math.PI / 180.0;

		/// <summary>
		/// Ten times the double machine epsilon. It is the fixed threshold for IsZero and the base
		/// tolerance of AreClose.
		/// </summary>
		public const double DBL_EPSILON_TEN = 2.220446049250313e-15;
		public const double ARC_INSCRIBED_ANG = 0.05235987755982988;

		/// <summary>Quadrants counted from 0, counterclockwise from the positive X axis; NONE for an invalid angle.</summary>
		public const int GEO_QUADRANT_NONE = -1;
		public const int GEO_QUADRANT_FIRST = 0;
		public const int GEO_QUADRANT_SECOND = 1;
		public const int GEO_QUADRANT_THIRD = 2;
		public const int GEO_QUADRANT_FOURTH = 3;
		
		//[ThreadStatic] the thread static, every thread will init one copy.
		[ThreadStatic] static double _len_torlerance;
		[ThreadStatic] static double _route_link_tolerance;
		[ThreadStatic] static double _len_torlerance_sqr;

		[ThreadStatic] static double _geo_radian_tolerance;
		
		[ThreadStatic] static bool _torlerancesInited;

		static void InitTorlerances()
		{
			// Runs once per thread. Every getter calls it first, so it must run before any altered
			// value is written, or that value would later be reset to the defaults.
			if (_torlerancesInited) return;
			
			_torlerancesInited = true;
			_len_torlerance = 1e-8;
			_route_link_tolerance = 1e-5;
			_len_torlerance_sqr = 1e-16;
			_geo_radian_tolerance = 1e-6;
		}

		public static double GEO_LEN_TOLERANCE
		{
			get
			{
				InitTorlerances();
				return _len_torlerance;
			}
			private set
			{
				// The route link and square tolerances are derived from the length tolerance and
				// the sign is dropped. For 0.01 the route link tolerance is sqrt = 0.1 and the
				// square is 1e-4; for 4 the route link tolerance is 2 * 4 = 8.
				_len_torlerance = Math.Abs(value);
				if (_len_torlerance < 1.0)
					_route_link_tolerance = Math.Sqrt(_len_torlerance);
				else _route_link_tolerance = 2 * _len_torlerance;
				
				_len_torlerance_sqr = _len_torlerance * _len_torlerance;
			}
		}

		public static double GEO_ROUTE_LINK_TOLERANCE
		{
			get
			{
				InitTorlerances();
				return _route_link_tolerance;
			}
		}
		
		public static double GEO_LEN_TOLERANCE_SQR
		{
			get
			{
				InitTorlerances();
				return _len_torlerance_sqr;
			}
		}

		/// <summary>
		/// 计算两个angle之间差值的tolerance，在处理laser region时如果以returnAngle为margin处理兼容性，精度要求保持和laser region精度一致
		/// (M2-2063, 相关修改CreateLaserRegion修改tolerance)
		/// </summary>
		public static double GEO_RADIAN_TOLERANCE
		{
			get
			{
				InitTorlerances();
				return _geo_radian_tolerance;
			}
			private set
			{
				_geo_radian_tolerance = Math.Abs(value);
			}
		}

		/// <summary>
		/// Nullable so that each thread lazily gets the default on first read. The public setter
		/// changes the value for the current thread only.
		/// </summary>
		[ThreadStatic] static double? _maxArcRadius;
		/// <summary>
		/// the max arc radius to switch the arc as line.
		/// </summary>
		public static double GEO_MAX_ARC_RADIUS
		{
			get
			{
				if (!_maxArcRadius.HasValue) _maxArcRadius = 1e+8;
				return _maxArcRadius.Value;
			}
			set
			{
				_maxArcRadius = value;
			}
		}

		[ThreadStatic] static double? _minArcRadius;
		/// <summary>
		/// the min arc radius to switch the arc as line.
		/// </summary>
		public static double GEO_MIN_ARC_RADIUS
		{
			get
			{
				if (!_minArcRadius.HasValue) _minArcRadius = 1e-5;
				return _minArcRadius.Value;
			}
			set
			{
				_minArcRadius = value;
			}
		}

		/// <summary>
		/// AlterTorlerances allow the len tolerance to alter in one scope by using wrap:<br/>
		/// using(GeoMath.AlterLenTolerance(tolerance)) {...}
		/// </summary>
		public static IDisposable AlterLenTolerance(double? value)
		{
			// A null value returns null, which a using statement accepts, so the scope leaves the
			// tolerance unchanged.
			if(!value.HasValue) return null;
			
			// The disposer must be created before the set. Its constructor reads the getters,
			// which initializes this thread's defaults and records the old values. Setting first
			// would let InitTorlerances overwrite the new value later. Nested scopes restore
			// correctly only when disposed in reverse order of creation.
			GeoLenToleranceDisp disp = new GeoLenToleranceDisp();
			GEO_LEN_TOLERANCE = value.Value;

			return disp;
		}

		/// <summary>
		/// AlterTorlerances allow the radian tolerance to alter in one scope by using wrap:<br/>
		/// using(GeoMath.AlterRadianTolerance(tolerance)) {...}
		/// </summary>
		public static IDisposable AlterRadianTolerance(double value)
		{
			// Created before the set for the same reason as in AlterLenTolerance.
			GeoRadianToleranceDisp disp = new GeoRadianToleranceDisp();
			GEO_RADIAN_TOLERANCE = value;

			return disp;
		}

		#region double functions
		/// <summary>
		/// DegreeToRadian, use PI = 180.
		/// </summary>
		public static double DegreeToRadian(double degree)
		{
			return degree * RadianPerDegree;
		}

		/// <summary>
		/// RadianToDegree, use PI = 180.
		/// </summary>
		public static double RadianToDegree(double radian)
		{
			return radian * DegreePerRadian;
		}

		/// <summary>
		/// use the math angle clockwise=true, CCW=false to compute the angle<br/>
		/// The value of GEO is cw=false, ccw=true<br/>
		/// Geo -angle means clockwise = true
		/// </summary>
		public static double GeoDegreeToClockwise(double degree)
		{
			//use the math angle clockwise=true, CCW=false to compute the angle
			//The value of GEO is cw=false, ccw=true
			double range = 360 - degree;
			//range = [0..360], 90 degree means west, 360-90=270, east is same angle
			if (range < 0)
				range += Math.Ceiling(Math.Abs(range) / 360) * 360; //small than 0
			else if (range >= PIm2)	//the range >= 360
			{
				range -= Math.Floor(range / 360) * 360; //big than 360
			}

			return range;
		}

		public static bool IsNan(double v)
		{
			return double.IsNaN(v);
		}

		public static bool IsInfinite(this double v)
		{
			return double.IsInfinity(v);
		}

		public static bool IsFinite(double v)
		{
			return !double.IsInfinity(v) && !double.IsNaN(v);
		}

		/// <summary>
		/// Fixed absolute threshold, independent of GEO_LEN_TOLERANCE.
		/// </summary>
		public static bool IsZero(double v)
		{
			return Math.Abs(v) < DBL_EPSILON_TEN;
		}

		public static bool IsZero(double v, double tolerance)
		{
			return Math.Abs(v) < tolerance;
		}

		/// <summary>
		/// use the static double.Epsilon, they don't have the scale property, the accuracy is too high
		/// </summary>
		public static bool AreClose(double v1, double v2)
		{
			//fast return
			if (v1 == v2)
				return true;

			// The tolerance scales with magnitude. For v1 and v2 near 1 it is (1 + 1 + 10) *
			// 2.22e-15 * 0.1, about 2.7e-15. The +10 keeps it nonzero near zero.
			double eps = (Math.Abs(v1) + Math.Abs(v2) + 10.0) * DBL_EPSILON_TEN * 0.1;
			double dt = (v1 - v2);
			return (-eps < dt) && (eps > dt);
		}

		/// <summary>
		/// Convert double to int using round
		/// </summary>
		public static int DoubleToInt(double val)
		{
			// Rounds half away from zero: 2.5 gives 3, -2.5 gives -3, and 0 gives 0.
			if (0 >= val)
			{
				return (int)(val - 0.5);
			}
			else
				return (int)(val + 0.5);
		}

		#region 
		public static bool AreGeoEqual(this double v1, double v2, double? tolerance = null)
		{
			// A null tolerance means the current thread's GEO_LEN_TOLERANCE. The test is
			// inclusive.
			double torlerance = (!tolerance.HasValue) ? GEO_LEN_TOLERANCE : tolerance.Value;
			return Math.Abs(v1 - v2) <= torlerance;
		}

		public static bool AreGeoGreater(this double v1, double v2, double? tolerance = null)
		{
			// The strict forms need a gap beyond tolerance. With 1e-8, 1.000000005 is not greater
			// than 1, but it is greater or equal.
			return (v1 > v2) && !GeoMath.AreGeoEqual(v1, v2, tolerance);
		}

		public static bool AreGeoGreaterOrEqual(this double v1, double v2, double? tolerance = null)
		{
			if (v1 > v2) return true;

			return GeoMath.AreGeoEqual(v1, v2, tolerance);
		}

		public static bool AreGeoLess(this double v1, double v2, double? tolerance = null)
		{
			return (v1 < v2) && !GeoMath.AreGeoEqual(v1, v2, tolerance);
		}

		public static bool AreGeoLessOrEqual(this double v1, double v2, double? tolerance = null)
		{
			if (v1 < v2) return true;

			return GeoMath.AreGeoEqual(v1, v2, tolerance);
		}
		#endregion

		/// <summary>
		/// A five-compare sorting network that leaves the four values in ascending order.
		/// </summary>
		public static void Sort4(ref double db1, ref double db2, ref double db3, ref double db4)
		{
			double tmp;
			if (db1 > db2)
			{
				tmp = db1;
				db1 = db2;
				db2 = tmp;
			}
			if (db3 > db4)
			{
				tmp = db3;
				db3 = db4;
				db4 = tmp;
			}
			if (db2 > db4)
			{
				tmp = db2;
				db2 = db4;
				db4 = tmp;
			}
			if (db1 > db3)
			{
				tmp = db1;
				db1 = db3;
				db3 = tmp;
			}
			if (db2 > db3)
			{
				tmp = db2;
				db2 = db3;
				db3 = tmp;
			}
		}
		
		/// <summary>
		/// sort and remove duplicate
		/// </summary>
		public static void SortAndUnique(List<double> dbls)
		{
			if (dbls == null) return;

			dbls.Sort();
			//remove duplicate
			for (int i = dbls.Count - 1; i > 0; --i)
			{
				double curr = dbls[i];
				double prev = dbls[i - 1];
				if (GeoMath.AreGeoEqual(curr, prev))
				{
					dbls.RemoveAt(i);
				}
			}//for
		}

		/// <summary>
		/// dbls contains value
		/// </summary>
		public static bool DoubleContains(List<double> dbls, double value)
		{
			if (dbls == null) return false;

			for (int i = 0; i < dbls.Count; ++i)
			{
				if (GeoMath.AreGeoEqual(dbls[i], value)) return true;
			}
			return false;
		}

		#region Convert
		/// <summary>
		/// Double.ToString() can drop the negative zero. We want to keep the negative zero.
		/// </summary>
		static readonly Int64 NegativeZeroBits = BitConverter.DoubleToInt64Bits(-0d);
		static readonly char[] WhitespaceChars = new char[] { ' ', '\t', '\n', '\r' };
		public static string ToString(double value)
		{
			//handle these exceptional cases explicitly for consistent cross-platform behavior
			if (Double.IsNegativeInfinity(value))
			{
				return "-INF";
			}
			else if (Double.IsPositiveInfinity(value))
			{
				return "INF";
			}
			else if (BitConverter.DoubleToInt64Bits(value) == NegativeZeroBits)
			{
				//Simply using comparison with Double.NegativeZero would have been too simple, since (0.0d == -0.0d) yields true
				return "-0";
			}

			//The hard part is getting double -> string -> double to round-trip without loss,
			//but also to get simplest-possible string in most cases.
			return value.ToString("R", NumberFormatInfo.InvariantInfo);
		}

		public static double ToDouble(string s)
		{
			// A null string throws here. Only these four whitespace characters are trimmed.
			s = s.Trim(WhitespaceChars);
			if (s == "-INF")
			{
				return Double.NegativeInfinity;
			}
			else if (s == "INF")
			{
				return Double.PositiveInfinity;
			}
			else
			{
				double d;
				// A failed parse leaves d at 0, so unparsable text yields 0 instead of an
				// exception.
				double.TryParse(s,
					NumberStyles.Float,
					NumberFormatInfo.InvariantInfo,
					out d);

				// A zero result with a leading '-' returns -0.0, to match the "-0" that ToString
				// writes. This also applies to unparsable text that starts with '-'.
				if (d == 0 && s.Length > 0 && s[0] == '-')
				{
					// '(double)Double.TryParse("-0")' incorrectly returns +0
					return -0.0;
				}
				return d;
			}
		}
		#endregion
		#endregion

		#region Round
		/// <summary>
		/// RoundUpInt, return int, the precision is 3, for 3.1234=>3.123=> 4, 3.1001=>3.100=>4, 3.123=>3.123=>4
		/// </summary>
		public static int RoundUpInt(this double dbl, int precision = 3)
		{
			// A precision below 1 is raised to 1, so the threshold is never more than 0.1.
			precision = Math.Max(1, precision);
			double lowR = Math.Floor(dbl);
			double slider = dbl - lowR;

			int rst = (int)lowR;
			// The fraction must reach 10^-precision, within length tolerance, to round up. With
			// precision 3, 3.0005 gives 3 and 3.0012 gives 4. Integers stay unchanged.
			if (GeoMath.AreGeoGreaterOrEqual(slider, Math.Pow(0.1, precision)))
				++rst;
			
			return rst;
		}

		/// <summary>
		/// RoundDownInt, return int, the precision is 3, for 3.1234=>3.123=> 3, 3.0999=>3.099=>3, 3.1=>3.100=> 3
		/// </summary>
		public static int RoundDownInt(double dbl, int precision = 3)
		{
			precision = Math.Max(1, precision);
			double higherR = Math.Ceiling(dbl);
			double slider = higherR - dbl;

			int rst = (int)higherR;
			// Mirror of RoundUpInt: with precision 3, 3.9995 gives 4 and 3.5 gives 3.
			if (GeoMath.AreGeoGreaterOrEqual(slider, Math.Pow(0.1, precision)))
				--rst;
			
			return rst;
		}
		#endregion

		#region helper class for GEO_LEN_TOLERANCE and GEO_RADIAN_TOLERANCE
		class GeoLenToleranceDisp : IDisposable
		{
			private double _old_len_torlerance;
			private double _old_route_link_tolerance;
			private double _old_len_torlerance_sqr;

			public GeoLenToleranceDisp()
			{
				_old_len_torlerance = GEO_LEN_TOLERANCE;
				_old_route_link_tolerance = GEO_ROUTE_LINK_TOLERANCE;
				_old_len_torlerance_sqr = GEO_LEN_TOLERANCE_SQR;
			}

			/// <summary>
			/// The finalizer passes false, so an undisposed scope never restores. The ThreadStatic
			/// fields it would write belong to the finalizer thread, not to the thread that altered
			/// them.
			/// </summary>
			~GeoLenToleranceDisp()
			{
				Dispose(false);
			}

			private bool _disposed = false;

			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}

			protected virtual void Dispose(bool disposing)
			{
				if(!_disposed)
				{
					if(disposing)
					{
						Restore();
					}
				}
				_disposed = true;
			}

			void Restore()
			{
				_len_torlerance = _old_len_torlerance;
				_route_link_tolerance = _old_route_link_tolerance;
				_len_torlerance_sqr = _len_torlerance * _len_torlerance;
			}
		}

		class GeoRadianToleranceDisp : IDisposable
		{
			private double _old_geo_radian_tolerance;
			
			public GeoRadianToleranceDisp()
			{
				_old_geo_radian_tolerance = GEO_RADIAN_TOLERANCE;
			}

			~GeoRadianToleranceDisp()
			{
				Dispose(false);
			}

			private bool _disposed = false;

			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}

			protected virtual void Dispose(bool disposing)
			{
				if(!_disposed)
				{
					if(disposing)
					{
						Restore();
					}
				}
				_disposed = true;
			}

			void Restore()
			{
				_geo_radian_tolerance = _old_geo_radian_tolerance;
			}
		}
		#endregion
	}//end GeoMath
}//end namespace Gartatec.GeometryLib
