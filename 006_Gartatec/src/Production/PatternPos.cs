/*
 * Immutable pair of integer positions with value equality and an ordering that sorts by the first
 * position, then by the second.
 */
using System;

namespace Gartatec.Production
{
	public struct PatternPos : IComparable<PatternPos>, IEquatable<PatternPos>
	{
		readonly int _pos1;
		readonly int _pos2;

		public PatternPos( int pos1, int pos2 )
		{
			_pos1 = pos1;
			_pos2 = pos2;
		}

		public int Position1
		{
			get { return _pos1; }
		}

		public int Position2
		{
			get { return _pos2; }
		}

		/// <summary>
		/// Compares the first positions and falls back to the second only on a tie: (1,5) precedes
		/// (2,0), and (2,3) precedes (2,4).
		/// </summary>
		public int CompareTo( PatternPos rhs )
		{
			if( _pos1 < rhs._pos1 ) return -1;
			else if( _pos1 > rhs._pos1 ) return +1;
			else if( _pos2 < rhs._pos2 ) return -1;
			else if( _pos2 > rhs._pos2 ) return +1;
			else return 0;
		}

		/// <summary>
		/// For (1,2) this gives 17*31+1 = 528, then 528*31+2 = 16370.
		/// </summary>
		public override int GetHashCode()
		{
			int hashValue = 17; 
			hashValue = hashValue*31 + _pos1;
			hashValue = hashValue*31 + _pos2;
			return hashValue;
		}

		public override bool Equals( object other )
		{
			return other is PatternPos ? Equals( (PatternPos)other ) : false;
		}

		public bool Equals( PatternPos other )
		{
			return _pos1 == other._pos1 && _pos2 == other._pos2;
		}
	}
}
