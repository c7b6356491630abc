using System;
using System.Collections.Generic;
using System.Text;

namespace Gartatec.GeometryLib
{
	/// <summary>
	/// Interval = [min, max]
	/// </summary>
	public struct Interval
	{
		/// <summary>
		/// Invariant: _min &lt;= _max. Constructors and Set swap reversed bounds. A default
		/// Interval is [0, 0].
		/// </summary>
		double _min;
		double _max;

		#region Constructiors
		public Interval(double v)
		{
			_max = _min = v;
		}

		public Interval(double min, double max)
		{
			if (min < max)
			{
				_min = min;
				_max = max;
			}
			else
			{
				_min = max;
				_max = min;
			}
		}

		public Interval(Interval rhs)
		{
			_min = rhs._min;
			_max = rhs._max;
		}
		#endregion

		#region Assignment
		public void Set(double val)
		{
			_min = _max = val;
		}

		public void Set(double min, double max)
		{
			if (min < max)
			{
				_min = min;
				_max = max;
			}
			else
			{
				_min = max;
				_max = min;
			}
		}

		public void Set(Interval rhs)
		{
			_min = rhs._min;
			_max = rhs._max;
		}
		#endregion

		#region Properties
		public double Min
		{
			get { return _min; }
		}

		public double Max
		{
			get { return _max; }
		}

		public double Length
		{
			get { return _max - _min; }
		}

		public double Center
		{
			get { return (_min + _max) / 2; }
		}
		#endregion

		/// <summary>
		/// check the double value if contained in the interval.<br/>
		/// return:0, on boundary, return 1, in, return -1, out of the interval
		/// </summary>
		public int Contains(double dValue)
		{
			// The boundary test comes first and uses tolerance, so a value just outside, within
			// GEO_LEN_TOLERANCE, reports 0 instead of -1.
			if (GeoMath.AreGeoEqual(dValue, _min) || GeoMath.AreGeoEqual(dValue, _max))
				return 0;
			else if (_min < dValue && dValue < _max)
				return 1;
			else
				return -1;
		}

		/// <summary>
		/// Gets the distance from the specified value to the interval
		/// </summary>
		/// <param name="dValue"></param>
		/// <returns></returns>
		public double Distance(double dValue)
		{
			if (dValue > _max)
				return dValue - _max;
			else if (dValue < _min)
				return _min - dValue;
			else
				return 0;
		}

		/// <summary>
		/// this interval contains the rhs (the rhs is in this interval)<br/>
		/// same means contains itself<br/>
		/// return <br/>
		/// -1, if it not contained.
		/// 0, not contains, but <may> have common overlaps part: the Min in, Max in, Both=>go to else 
		/// 0, same and! contains, lhs = [0,100] = rhs[0,100]
		/// 0, contains on the boundary!!!, lhs=[0,100] .contains = rhs[0,100]
		/// 1, contains not on the boundary, lhs=[0, 100] contains rhs = [1, 99]
		/// </summary>
		public int Contains(Interval rhs)
		{
			//the min&max none contained return -1
			int nMinContains = this.Contains(rhs._min);
			// The result is the product of the two end results. It is 1 only when both ends lie
			// strictly inside and 0 when either end touches a boundary. [0,100] against [0,50]
			// gives 0 * 1 = 0.
			if (nMinContains < 0) return -1;
			int nMaxContains = this.Contains(rhs._max);
			if (nMaxContains < 0) return -1;

			//on boundary will return 0, all other situation
			//this interval hold the rhs interval
			return nMinContains * nMaxContains;
		}

		/// <summary>
		/// this interval distance from the rhs interval<br/>
		/// return 0 means the two the same or have overlaps
		/// </summary>
		public double Distance(Interval rhs)
		{
			// Distance, IsAbove and IsBelow use exact comparisons with no tolerance.
			if (_max < rhs._min)
				return rhs._min - _max;
			else if (_min > rhs._max)
				return _min - rhs._max;
			else
				return 0;
		}

		/// <summary>
		/// LhsInterval.IsAbove(rhs) means LhsInterval is above the RhsInterval, and
		/// there's no overlaps, if there are overlaps, return false.
		/// </summary>
		public bool IsAbove(Interval rhs)
		{
			return _min > rhs._max;
		}

		public bool IsAbove(double pos)
		{
			return _min > pos;
		}

		/// <summary>
		/// LhsInterval.IsBelow(rhs) means LhsInterval is below the RhsInterval,and
		/// there's no overlaps, if there are overlaps, return false.
		/// </summary>
		public bool IsBelow(Interval rhs)
		{
			return _max < rhs._min;
		}

		public bool IsBelow(double pos)
		{
			return _max < pos;
		}

		/// <summary>
		/// to include a value<br/>
		/// change the interval to include the dValue
		/// </summary>
		public void ExpandToInclude(double dValue)
		{
			// On a default Interval this grows from [0, 0], so 0 stays included.
			_max = (dValue > _max) ? dValue : _max;
			_min = (dValue < _min) ? dValue : _min;
		}

		/// <summary>
		/// to conclude a interval.<br/>
		/// change the interval to conclude the interval
		/// </summary>
		/// <param name="rhs"></param>
		public void ExpandToInclude(Interval rhs)
		{
			_max = (rhs._max > _max) ? rhs._max : _max;
			_min = (rhs._min < _min) ? rhs._min : _min;
		}

		/// <summary>
		/// check if this Interval intersects another Interval, 
		/// including the intersecting point
		/// </summary>
		public bool IsIntersect(Interval rhs)
		{
			// Intervals that touch within tolerance count as intersecting.
			return GeoMath.AreGeoLessOrEqual(_min, rhs._max)
					&& GeoMath.AreGeoGreaterOrEqual(_max, rhs._min);
		}

		/// <summary>
		/// get the result intersection interval of an other arg interval<br/>
		/// this includes the end points.
		/// </summary>
		public bool Intersect(Interval rhs, ref Interval result)
		{
			//以前的要求，相切也算交
			double min = (_min > rhs._min) ? _min : rhs._min;
			double max = (_max < rhs._max) ? _max : rhs._max;
			// Tolerance lets min exceed max slightly. [0,1] and [1+5e-9, 2] intersect, and Set
			// swaps the bounds into [1, 1+5e-9]. When false, result is left unchanged.
			if (GeoMath.AreGeoLessOrEqual(min, max))
			{
				result.Set(min, max);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Offset one interval<br/>
		/// for example, interval[1, 2] offset 2.1, the interval changes to [3.1, 4.1]
		/// </summary>
		/// <param name="dValue"></param>
		public void Offset(double dValue)
		{
			_min += dValue;
			_max += dValue;
		}

		/// <summary>
		/// Inverse of the interval vector<br/>
		/// for example, interval[1, 2] Inverse is [-2, -1]
		/// </summary>
		/// <param name="vt"></param>
		/// <returns></returns>
		public static Interval operator -(Interval vt)
		{
			return new Interval(-vt._max, -vt._min);
		}

		/// <summary>
		/// <para>
		/// This method is something like Offset, but not the same
		/// </para>
		/// <para>
		/// It will not cause Min or Max to change, but make an interval to be narrower &
		/// combine two lines to be one line;
		/// </para>
		/// <para>
		/// Such intervals are: [min(Expand to), max(Shrink to)]
		/// </para>
		/// </summary>
		/// <param name="dValue"></param>
		public void Inflate(double dValue)
		{
			// A negative value shrinks the interval. If the bounds cross they collapse to the
			// midpoint: [0,10] inflated by -6 gives [6,4], stored as [5,5].
			_min -= dValue;
			_max += dValue;

			if (_min > _max)
				_min = _max = (_min + _max) / 2;
		}
		
		public override string ToString()
		{
			// The "min,max" form uses GeoMath.ToString, so FromString reads it back without loss.
			StringBuilder sb = new StringBuilder(GeoMath.ToString(_min));
			sb.Append(',');
			sb.Append(GeoMath.ToString(_max));
			return sb.ToString();
		}

		static public Interval? FromString(string str)
		{
			if (string.IsNullOrEmpty(str)) return null;

			try
			{
				// Splits at the first comma, and text without one returns null. An unparsable half
				// becomes 0 instead of an error.
				int nIndex = str.IndexOf(',');
				if (nIndex == -1) return null;

				double min, max;
				min = GeoMath.ToDouble(str.Substring(0, nIndex));
				max = GeoMath.ToDouble(str.Substring(nIndex + 1));

				return new Interval(min, max);
			}
			catch(Exception e)
			{
				Gartatec.GeometryLib.LogGeo.LogWarn("Interval.FromString", e);
			}

			return null;
		}

		#region GetOverlaps & Merge
		struct IntervalInfo
		{
			public Interval _interv;
			public bool _lhs;

			public IntervalInfo(Interval interv, bool lhs)
			{
				_interv = interv;
				_lhs = lhs;
			}

			public static int IntervalInfoCompareMinAsc(IntervalInfo lhs, IntervalInfo rhs)
			{
				if(lhs._interv.Min > rhs._interv.Min) return 1;
				else if(lhs._interv.Min < rhs._interv.Min) return -1;
				
				return 0;
			}
		}

		public static void GetOverlaps(IList<Interval> lhs, IList<Interval> rhs, IList<Interval> result)
		{
			// result is cleared even when an input is empty. The list[0] read below relies on both
			// inputs being non-empty. The inputs are copied before result is cleared, so result may
			// be one of them.
			if (lhs.Count == 0 || rhs.Count == 0) { result.Clear(); return; }

			List<IntervalInfo> list = new List<IntervalInfo>();
			for (int i = 0; i < lhs.Count; ++i)
				list.Add(new IntervalInfo(lhs[i], true));

			for (int i = 0; i < rhs.Count; ++i)
				list.Add(new IntervalInfo(rhs[i], false));

			// Sorted by Min only. List.Sort is unstable, so equal Min values may come in either
			// order.
			list.Sort(IntervalInfo.IntervalInfoCompareMinAsc);
			
			result.Clear();
			IntervalInfo lastInfo = list[0];
			for (int i = 1; i < list.Count; ++i)
			{
				var iinfo = list[i];
				//try to find two or more intervals from lhs or rhs to intersect
				//the order of intervals from lhs and rhs is important.
				//the current interval imust from the other side
				if (lastInfo._lhs == iinfo._lhs)
				{
					lastInfo = iinfo;
					continue;
				}

				Interval interv = new Interval();
				if (lastInfo._interv.Intersect(iinfo._interv, ref interv))
				{
					result.Add(interv);
				}

				// lastInfo keeps the interval that reaches furthest right, so one long interval
				// can overlap several later ones from the other side.
				if (iinfo._interv.Max > lastInfo._interv.Max)
					lastInfo = iinfo;
			}//end for
		}

		/// <summary>
		/// Absorbs every interval that intersects rhs and appends the union at the end; list order
		/// is not kept. [0,2],[5,6] merged with [1,3] gives [5,6],[0,3]. A null list does nothing.
		/// </summary>
		public static void Merge(IList<Interval> lst, Interval rhs)
		{
			if (lst == null) return;
			//find out all the intersec intervals
			for (int i = 0; i < lst.Count; ++i)
			{
				Interval interv = lst[i];
				if (interv.IsIntersect(rhs))
				{
					// rhs is a local copy, so growing it leaves the caller's value unchanged. The
					// --i re-checks the element that shifts into slot i.
					rhs.ExpandToInclude(interv);
					lst.RemoveAt(i);
					--i;
				}
			}//end for

			//finnaly expand all the intersect intervals to one
			lst.Add(rhs);
		}
		#endregion
	}//end struct Interval
}
