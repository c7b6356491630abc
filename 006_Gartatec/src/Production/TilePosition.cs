/*
 * Extends a pattern position with a unit index and compares the result as a triple: pattern
 * position first, then unit index. Position1 and Position2 forward to the wrapped PatternPos.
 */
using System;

namespace Gartatec.Production
{
	public struct TilePosition : IComparable<TilePosition>, IEquatable<TilePosition>
	{
		readonly PatternPos _pos;
		readonly int _unitIndex;

		public TilePosition( int pos1, int pos2, int unitIndex )
		{
			_pos = new PatternPos( pos1, pos2 );
			_unitIndex = unitIndex;
		}

		public PatternPos PatternPos
		{
			get { return _pos; }
		}

		public int Position1
		{
			get { return _pos.Position1; }
		}

		public int Position2
		{
			get { return _pos.Position2; }
		}

		public int UnitIndex
		{
			get { return _unitIndex; }
		}

		public int CompareTo( TilePosition rhs )
		{
			// The pattern position decides first, so (1,2, unit 5) sorts before (1,3, unit 0). The
			// unit index matters only when both positions tie.
			int posComp = _pos.CompareTo( rhs._pos );
			if( posComp != 0 ) return posComp;
			else
			{
				if( _unitIndex < rhs._unitIndex ) return -1;
				else if( _unitIndex > rhs._unitIndex ) return +1;
				else return 0;
			}
		}

		public override int GetHashCode()
		{
			// Builds on the PatternPos hash using the same multiplier: for (1,2) with unit index
			// 3, this gives 16370*31+3 = 507473.
			int hashValue = _pos.GetHashCode();
			hashValue = hashValue*31 + _unitIndex;
			return hashValue;
		}

		public override bool Equals( object other )
		{
			return other is TilePosition ? Equals( (TilePosition)other ) : false;
		}

		public bool Equals( TilePosition other )
		{
			// Two tile positions are equal only when both the pattern position and the unit index
			// match.
			return _pos.Equals( other._pos ) && _unitIndex == other._unitIndex;
		}
	}
}
