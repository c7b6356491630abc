using System.Collections.Generic;

namespace Gartatec.GeometryLib
{
	/// <summary>
	/// Intersection2d record the correct on the polyline obj by refferencing the IndexInLines
	/// The CrossPoint2d holds the 2 lines intersection points
	/// </summary>
	public struct Intersection2d
	{
		public CrossPoint2d cross;
		public int indexLhs;
		public int indexRhs;

		/// <summary>
		/// Both conversions drop indexLhs and indexRhs.
		/// </summary>
		public static implicit operator CrossPoint2d(Intersection2d inter)
		{
			return inter.cross;
		}

		public static implicit operator Point2d(Intersection2d inter)
		{
			return inter.cross.point;
		}

		public double X
		{
			get { return this.cross.point.X; }
		}

		public double Y
		{
			get { return this.cross.point.Y; }
		}

		#region Assisted Sort
		static InterLhsIndexCmper _lhsIndexCmper = new InterLhsIndexCmper();
		static InterRhsIndexCmper _rhsIndexCmper = new InterRhsIndexCmper();

		class InterLhsIndexCmper : IComparer<Intersection2d>
		{
			public int Compare(Intersection2d info1, Intersection2d info2)
			{
				return CompareInterByLhsIndex(info1, info2);
			}
		}//end InterLhsIndexCmper

		class InterRhsIndexCmper : IComparer<Intersection2d>
		{
			public int Compare(Intersection2d info1, Intersection2d info2)
			{
				return CompareInterByRhsIndex(info1, info2);
			}
		}//end InterRhsIndexCmper

		/// <summary>
		/// Orders by indexLhs, then by indexRhs. Records with the same index pair compare equal
		/// even at different points, and List.Sort is unstable, so their relative order is not
		/// kept.
		/// </summary>
		public static int CompareInterByLhsIndex(Intersection2d lhs, Intersection2d rhs)
		{
			//for the same line
			if (lhs.indexLhs > rhs.indexLhs) return 1;
			else if (lhs.indexLhs < rhs.indexLhs) return -1;
			//for different line, RhsIndex
			else if (lhs.indexRhs > rhs.indexRhs) return 1;
			else if (lhs.indexRhs < rhs.indexRhs) return -1;
			else return 0;
		}

		/// <summary>
		/// Same as CompareInterByLhsIndex with the keys reversed: indexRhs first, then indexLhs.
		/// </summary>
		public static int CompareInterByRhsIndex(Intersection2d lhs, Intersection2d rhs)
		{
			//for the same line, rhsLine
			if (lhs.indexRhs > rhs.indexRhs) return 1;
			else if (lhs.indexRhs < rhs.indexRhs) return -1;
			//for different line, lhsIndex
			else if (lhs.indexLhs > rhs.indexLhs) return 1;
			else if (lhs.indexLhs < rhs.indexLhs) return -1;
			else return 0;
		}

		public static IComparer<Intersection2d> LhsIndexCmper { get { return _lhsIndexCmper; } }
		public static IComparer<Intersection2d> RhsIndexCmper { get { return _rhsIndexCmper; } }
		#endregion
	}//end struct Intersection2d
}
