/*
 * Grab handles on a shape's outline for interactive editing: vertex handles at each line start and
 * line handles at each line midpoint, both addressing a line of one polygon of the floor region by
 * index. HandleHelper builds the handles for rooms and elevations from the region's PolyInfo and
 * hit-tests a device point against them. Handle locations are logical, and Contains converts them
 * to device space before comparing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gartatec.GeometryLib;
using Gartatec.Fep.Model;
using Gartatec.Collections;
using Gartatec.Fep.Alignments;
using Gartatec.Fep.Views;

namespace Gartatec.Fep.Handles
{
	public abstract class Handle
	{
		public IShape Shape { get; set; }

		public abstract Point2d Location { get; }

		/// <summary>
		/// Side length of the square hit area in device units; with 96, a point hits when it is
		/// within 48 of the centre on both axes.
		/// </summary>
		public virtual float Size { get { return 96f; } }

		protected Handle(IShape shape)
		{
			this.Shape = shape;
		}

		public virtual bool Contains(Point2d devicePoint, Coordinate coordinate)
		{
			// Converts the handle's location to device space so that it can be compared with
			// devicePoint.
			Point2d logicalPt = coordinate.LogicalToDevice(this.Location);

			return Math.Abs(devicePoint.X - logicalPt.X) <= this.Size / 2 &&
			       Math.Abs(devicePoint.Y - logicalPt.Y) <= this.Size / 2;
		}
	}

	public static class HandleHelper
	{
		/// <summary>
		/// The first handle in enumeration order wins, so for the same line index the vertex
		/// handle, which is added first, takes priority over the line handle.
		/// </summary>
		public static Handle HitTestAny(this IEnumerable<Handle> handles, Point2d point, Coordinate coordinate)
		{
			foreach (Handle handle in handles)
			{
				if (handle.Contains(point, coordinate))
					return handle;
			}

			return null;
		}

		/// <summary>
		/// Returns null for shapes that are neither rooms nor elevations, so callers must check for
		/// null.
		/// </summary>
		public static List<Handle> GetHandles(this IShape shape)
		{
			if (shape is IRoom)
				return GetRoomHandles(shape as IRoom);
			else if (shape is IElevation)
				return (shape as IElevation).GetElevationHandles();

			return null;

		}

		private static List<Handle> GetElevationHandles(this IElevation elevation)
		{
			List<Handle> handles = new List<Handle>();

			Poly2dInfo polyInfo = elevation.Floor.GeoRegion.PolyInfo;
			IList<Line2dObj> polyLines = polyInfo.PolyLines;

			for (int i = 0; i < polyLines.Count; i++)
			{
				int lineIndex = 0;
				Polygon2dObj polygon = null;
				// Resolves which polygon the region-wide line i belongs to and its index within
				// that polygon, writing both through the ref parameters.
				polyInfo.MapLineIndex(i, ref polygon, ref lineIndex);

				// The handle's shape is the elevation's floor, not the elevation itself.
				handles.Add(new VertexHandle(elevation.Floor, lineIndex, polygon));
				handles.Add(new LineHandle(elevation.Floor, lineIndex, polygon));
			}

			return handles;
		}

		private static List<Handle> GetRoomHandles(IRoom room)
		{
			List<Handle> handles = new List<Handle>();

			Poly2dInfo polyInfo = room.Floor.GeoRegion.PolyInfo;
			IList<Line2dObj> polyLines = polyInfo.PolyLines;

			for (int i = 0; i < polyLines.Count; i++)
			{
				int lineIndex = 0;
				Polygon2dObj polygon = null;
				polyInfo.MapLineIndex(i, ref polygon, ref lineIndex);

				handles.Add(new VertexHandle(room.Floor, lineIndex, polygon));
				handles.Add(new LineHandle(room.Floor, lineIndex, polygon));
			}

			return handles;
		}
	}

	public class LineHandle : PolygonHandle
	{
		public override Point2d Location
		{
			get { return this.FramePolygon.Lines[this.Index].MidPoint; }
		}


		public LineHandle(IShape shape, int index, Polygon2dObj framePolygon)
			: base(shape, index, framePolygon)
		{

		}
	}

	public abstract class PolygonHandle : Handle
	{
		public int Index { get; private set; }
		public Polygon2dObj FramePolygon { get; private set; }

		public Line2dObj CurrentLine { get { return this.FramePolygon.Lines[this.Index]; } }
		public Line2dObj PrevLine
		{
			get
			{
				int index = this.Index == 0 ? this.FramePolygon.Lines.Count - 1 : this.Index - 1;
				return this.FramePolygon.Lines[index];
			}
		}

		public Line2dObj NextLine
		{
			get
			{
				int index = this.Index == this.FramePolygon.Lines.Count - 1 ? 0 : this.Index + 1;
				return this.FramePolygon.Lines[index];
			}
		}

		/// <summary>
		/// For a vertex at CurrentLine.From, these give the vertices on either side: the start of
		/// the previous line and the end of the current one.
		/// </summary>
		public Point2d PrevPoint { get { return this.PrevLine.From; } }
		public Point2d NextPoint { get { return this.CurrentLine.To; } }

		protected PolygonHandle(IShape shape, int index, Polygon2dObj framePolygon)
			: base(shape)
		{
			this.Index = index;
			this.FramePolygon = framePolygon;
		}
	}

	public class VertexHandle : PolygonHandle
	{
		public override Point2d Location
		{
			get { return this.FramePolygon.Lines[this.Index].From; }
		}


		public VertexHandle(IShape shape, int index, Polygon2dObj framePolygon)
			: base(shape, index, framePolygon)
		{

		}
	}
}
