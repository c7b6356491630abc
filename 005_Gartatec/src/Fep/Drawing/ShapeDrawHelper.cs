/*
 * Turns logical-space polygons, regions and arcs into Android Paths in device pixels through a
 * Coordinate, and finds a device-space centre for each shape kind. CreatePath clears or creates a
 * Path and hands it to BuildPolygonOrRegionPath, which traces a solid polygon's lines or, for a
 * region, the outline followed by each hole as its own closed contour. BuildPath walks the lines
 * in order, adding straight segments with LineTo and curved ones through BuildArc. GetShapeCenter
 * picks a centre rule by testing the shape against interfaces in a fixed order.
 */
using System;
using System.Collections.Generic;

using Android.Graphics;

using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Modeling;
using Gartatec.Fep.Views;
using Gartatec.Graphics;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Drawing
{
	public static class ShapeDrawHelper
	{
		public static RectF GetCircleRect(Point2d center, double radius)
		{
			// Returns the bounding square of the circle, the form ArcTo expects.
			return new RectF((float)(center.X - radius), (float)(center.Y - radius), (float)(center.X + radius), (float)(center.Y + radius));
		}

		// Convert a GeoPolygon into Path.
		public static Path CreatePath(this Polygon2dObj polygon, Coordinate coordinate, Path path = null)
		{
			// A caller-supplied Path is reused and cleared, so it never keeps old contours.
			if (path is null)
			{
				path = new Path();
			}

			path.Reset();

			// A null polygon or coordinate yields the cleared, empty path.
			if (polygon == null)
			{
				return path;
			}

			if (coordinate == null)
			{
				return path;
			}

			polygon.BuildPolygonOrRegionPath(path, coordinate);

			return path;
		}

		// append a GeoRegion into path.
		public static void BuildRegionPath(this Region2dObj region, Path path, Coordinate coordinate)
		{
			((Polygon2dObj)region).BuildPath(path, coordinate);

			// Each hole is appended after the outline as a separate closed contour in the same
			// Path.
			for (Int32 i = 0; i < region.HoleCount; i++)
			{
				region.GetHole(i).BuildPath(path, coordinate);
			}
		}

		// append a GeoPolygon into path.
		public static void BuildPolygonOrRegionPath(this Polygon2dObj polygon, Path path, Coordinate coordinate)
		{
			// Any PolyType other than Solid is handled as a Region2dObj so its holes are included.
			if (polygon.PolyType == PolyType.Solid)
			{
				polygon.BuildPath(path, coordinate);
			}
			else
			{
				(polygon as Region2dObj).BuildRegionPath(path, coordinate);
			}

			return;
		}

		public static void BuildPath(this Polygon2dObj polygon, Path path, Coordinate coordinate)
		{
			BuildPath(path, polygon.Lines, coordinate);
		}

		public static void BuildPath(Path path, IList<Line2dObj> lines, Coordinate coordinate)
		{
			// Nothing is appended for a null or empty line list or a null coordinate.
			if (lines == null || lines.Count == 0 || coordinate == null)
			{
				return;
			}

			// The contour starts at the first line's From and then follows each line's To, so the
			// lines are expected to chain end to start.
			var p3 = coordinate.LogicalToDevice(lines[0].From);
			path.MoveTo((Single)p3.X, (Single)p3.Y);

			for (Int32 i = 0; i < lines.Count; i++)
			{
				var logicalLine = lines[i];

				if (logicalLine.IsValidArc == false)
				{
					var p = coordinate.LogicalToDevice(logicalLine.To);
					path.LineTo((Single)p.X, (Single)p.Y);
				}
				else
				{
					BuildArc(path, logicalLine as Arc2dAbs, coordinate);
				}
			}

			path.Close();
		}

		public static void BuildArc(this Path path, Arc2dAbs arc, Coordinate coordinate)
		{
			double radius = coordinate.LogicalToDevice(arc.Radius);
			var center = coordinate.LogicalToDevice(arc.Center);
			// Logical angles are turned into 360 minus the angle for the canvas, where ArcTo
			// measures degrees clockwise from the positive x axis.
			Single startAngle = (Single)(360 - (arc.From - arc.Center).Angle.Degree);
			Single endAngle = (Single)(360 - (arc.To - arc.Center).Angle.Degree);

			Single sweepAngle;
			// C# % keeps the dividend's sign, so clockwise sweeps land in 0 to 359 and the others
			// in -359 to 0. Example: start 270 and end 360 give (360-270+360)%360 = 90 clockwise,
			// or (90-360)%360 = -270 otherwise; equal start and end give 0 either way.
			if (arc.IsClockwise)
			{
				sweepAngle = (endAngle - startAngle + 360) % 360;
			}
			else
			{
				sweepAngle = (endAngle - startAngle - 360) % 360;
			}

			RectF rect = GetCircleRect(center, radius);
			path.ArcTo(rect, startAngle, sweepAngle);
		}

		public static Point2d GetShapeCenter(IShape shape, Coordinate coordinate)
		{
			// Branches are tested in order and the first matching interface wins, so a shape
			// implementing several is centred by the earliest one.
			if (shape is IDimensioning)
			{
				Point2d pFrom = coordinate.LogicalToDevice((shape as IDimensioning).From);
				Point2d pTo = coordinate.LogicalToDevice((shape as IDimensioning).To);

				return ShapeDrawHelper.GetLineCenterPosition(pFrom, pTo);
			}
			else if (shape is IFloorLine)
			{
				return coordinate.LogicalToDevice((shape as IFloorLine).WallSection.FloorLine.GetCenter(coordinate));
			}
			else if (shape is IHandwriting)
			{
				return ShapeDrawHelper.GetRectCenterPosition(coordinate.LogicalToDevice(shape.GetBounds(coordinate)));
			}
			else if (shape is INote)
			{
				Point2d p1 = coordinate.LogicalToDevice((shape as INote).LabelPosition);
				Point2d p2 = coordinate.LogicalToDevice((shape as INote).ArrowPosition);

				return GetLineCenterPosition(p1, p2);
			}
			else if (shape is IStairUnit)
			{
				IStairUnit stair = shape as IStairUnit;
				return GetRectCenterPosition(coordinate.LogicalToDevice(stair.GeoRegion.BoundingRect));
			}
			else if (shape is IDrawImage)
			{
				// The image's own GetCenter result is returned as is, without a LogicalToDevice
				// call.
				return (shape as IDrawImage).GetCenter(coordinate);
			}
			else if (shape is IDoor)
			{
				return coordinate.LogicalToDevice((shape as IDoor).GeoRegion.BoundingRect.Center);
			}
			else if (shape is IWindow)
			{
				return coordinate.LogicalToDevice((shape as IWindow).GetCenter(coordinate));
			}
			else if (shape is IWall)
			{
				return coordinate.LogicalToDevice((shape as IWall).FoldableRect.Center);
			}
			else if (shape is IPlanCount || shape is IPlanLine)
			{
				// Plan counts and plan lines get the Center of a Rect2d built from four zeros, so
				// their geometry is not consulted.
				Rect2d rect2d = new Rect2d(0, 0, 0, 0);
				return rect2d.Center;
			}

			// Any other shape falls back to the centre of its bounds, converted to device space.
			return coordinate.LogicalToDevice(shape.GetBounds(coordinate).Center);
		}

		private static Point2d GetLineCenterPosition(Point2d p1, Point2d p2)
		{
			double x = (p1.X + p2.X) / 2;
			Double y = (p1.Y + p2.Y) / 2;

			return new Point2d(x, y);
		}

		private static Point2d GetRectCenterPosition(Rect2d rect)
		{
			Double x = (rect.Left + rect.Right) / 2;
			Double y = (rect.Top + rect.Bottom) / 2;

			return new Point2d(x, y);
		}
	}
}
