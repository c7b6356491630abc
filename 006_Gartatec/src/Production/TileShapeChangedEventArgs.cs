/*
 * Immutable event data carrying a tile's polygon shape before and after a change, set once in the
 * constructor and exposed read-only.
 */
using System;
using Gartatec.GeometryLib;

namespace Gartatec.Production
{
	public class TileShapeChangedEventArgs : EventArgs
	{
		readonly Polygon2d _oldShape;
		readonly Polygon2d _newShape;

		public TileShapeChangedEventArgs ( Polygon2d oldShape, Polygon2d newShape )
		{
			_oldShape = oldShape;
			_newShape = newShape;
		}

		public Polygon2d OldShape
		{
			get
			{
				return _oldShape;
			}
		}
		public Polygon2d NewShape
		{
			get
			{
				return _newShape;
			}
		}
	}
}
