/*
 * Draws the on-screen guides for alignment rules that are currently aligned, choosing a drawing
 * routine by the rule's exact runtime type. The static constructor fills a type-to-drawer table,
 * and the public Draw entry checks its arguments, splits OrRule and AndRule into their two
 * children, looks up a drawer and calls it only when the rule reports IsAligned. Every drawer
 * takes the same canvas, shared Paint, Coordinate for logical-to-device conversion, the current
 * logical point and the canvas size in pixels. The drawers overwrite the caller's Paint settings
 * and share one static Path, so nothing set on the Paint before a call survives it.
 */
using System;
using System.Collections.Generic;

using Android.Graphics;

using Gartatec.Fep.Alignments;
using Gartatec.Fep.Model;
using Gartatec.Fep.Modeling;
using Gartatec.Fep.Views;
using Gartatec.Geometries;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Drawing
{
	public static class AlignRuleDrawManager
	{
		#region static fields

		/// <summary>
		/// Keyed by exact Type, so a subclass of a registered rule type gets no drawer unless it is
		/// registered itself.
		/// </summary>
		private static Dictionary<Type, Action<AlignRule, Canvas, Paint, Coordinate, Point2d, Single, Single>> s_drawers;
		/// <summary>
		/// One Path reused across calls instead of allocating one per frame; it keeps its previous
		/// contents until a drawer resets or rebuilds it.
		/// </summary>
		private static Path _path;
		/// <summary>
		/// Dash pattern of 3 on and 3 off, used only by the almost-horizontal/vertical guide.
		/// </summary>
		private static DashPathEffect _dashPathEffect;

		#endregion

		#region constructors and destructors

		static AlignRuleDrawManager()
		{
			s_drawers = new Dictionary<Type, Action<AlignRule, Canvas, Paint, Coordinate, Point2d, Single, Single>>();
			_path = new Path();
			_dashPathEffect = new DashPathEffect(new Single[] { 3, 3 }, 0);


			// Thirteen rule types get drawers here; OrRule and AndRule are absent because Draw
			// unpacks them before any lookup.
			RegisterDrawer(typeof(CornerRule), new Action<AlignRule, Canvas, Paint, Coordinate, Point2d, Single, Single>(DrawCornerRule));
			RegisterDrawer(typeof(OrthoParallelRule), new Action<AlignRule, Canvas, Paint, Coordinate, Point2d, Single, Single>(DrawOrthoParallelRule));
			RegisterDrawer(typeof(PointToPointRule), new Action<AlignRule, Canvas, Paint, Coordinate, Point2d, Single, Single>(DrawPointToPointRule));
			RegisterDrawer(typeof(AlmostHorVertRule), new Action<AlignRule, Canvas, Paint, Coordinate, Point2d, Single, Single>(DrawAlmostHorVertRule));
			RegisterDrawer(typeof(LayoutDirectionRule), new Action<AlignRule, Canvas, Paint, Coordinate, Point2d, Single, Single>(DrawLayoutDirectionRule));
			RegisterDrawer(typeof(SnapToLineRule), new Action<AlignRule, Canvas, Paint, Coordinate, Point2d, Single, Single>(DrawSnapToLineRule));
			RegisterDrawer(typeof(SnapToCornerRule), new Action<AlignRule, Canvas, Paint, Coordinate, Point2d, Single, Single>(DrawSnapToCornerRule));
			RegisterDrawer(typeof(SnapPrismWallRule), new Action<AlignRule, Canvas, Paint, Coordinate, Point2d, Single, Single>(SnapRoomWallRule));
			RegisterDrawer(typeof(SnapPrismCornerRule), new Action<AlignRule, Canvas, Paint, Coordinate, Point2d, Single, Single>(SnapRoomCornerRule));
			RegisterDrawer(typeof(PolygonToPolygonCornerRule), new Action<AlignRule, Canvas, Paint, Coordinate, Point2d, Single, Single>(DrawPolygonToPolygonCornerRule));
			RegisterDrawer(typeof(SeamRule), new Action<AlignRule, Canvas, Paint, Coordinate, Point2d, Single, Single>(DrawSeamRule));
			RegisterDrawer(typeof(SnapToInnerWallRule), new Action<AlignRule, Canvas, Paint, Coordinate, Point2d, Single, Single>(DrawSnapToInnerWallRule));
			RegisterDrawer(typeof(Almost45DegreeRule), new Action<AlignRule, Canvas, Paint, Coordinate, Point2d, Single, Single>(DrawAlmost45DegreeRule));
		}

		#endregion

		#region static methods

		private static void RegisterDrawer(Type type, Action<AlignRule, Canvas, Paint, Coordinate, Point2d, Single, Single> drawer)
		{
			// The indexer replaces an earlier entry, so registering a type twice keeps only the
			// later drawer.
			s_drawers[type] = drawer;
		}

		private static Action<AlignRule, Canvas, Paint, Coordinate, Point2d, Single, Single> GetDrawer(Type type)
		{
			Action<AlignRule, Canvas, Paint, Coordinate, Point2d, Single, Single> drawer;
			// TryGetValue leaves drawer null for an unregistered type, which Draw treats as
			// nothing to draw.
			s_drawers.TryGetValue(type, out drawer);

			return drawer;
		}

		public static void Draw(this AlignRule rule, Canvas canvas, Paint paint, Coordinate coordinate, Point2d? point, Single width, Single height)
		{
            // A missing point draws nothing and raises no exception, unlike the null checks in the
            // other overload.
            if (point.HasValue)
            {
                Draw(rule, canvas, paint, coordinate, point.Value, width, height);
            }
		}

		public static void Draw(this AlignRule rule, Canvas canvas, Paint paint, Coordinate coordinate, Point2d point, Single width, Single height)
		{
			if (rule == null)
			{
				throw new ArgumentNullException(nameof(rule));
			}

			if (canvas == null)
            {
				throw new ArgumentNullException(nameof(canvas));
			}

			if (coordinate == null)
            {
				throw new ArgumentNullException(nameof(coordinate));
			}

			// Compound rules are drawn by recursing into both children; each child is then checked
			// for IsAligned on its own, and the compound rule's own IsAligned is not read.
			if (rule is OrRule)
            {
				OrRule orRule = rule as OrRule;

				Draw(orRule.Rule1, canvas, paint, coordinate, point, width, height);
				Draw(orRule.Rule2, canvas, paint, coordinate, point, width, height);
				return;
			}
			else if (rule is AndRule)
            {
				AndRule andRule = rule as AndRule;

				Draw(andRule.Rule1, canvas, paint, coordinate, point, width, height);
				Draw(andRule.Rule2, canvas, paint, coordinate, point, width, height);
				return;
			}

			var drawer = GetDrawer(rule.GetType());
			// Unregistered rule types are skipped without error.
			if (drawer == null)
			{
				return;
			}

			if (rule.IsAligned)
			{
				drawer.Invoke(rule, canvas, paint, coordinate, point, width, height);
			}
		}

		#endregion

		#region static private methods

		private static void DrawCornerRule(AlignRule rule, Canvas canvas, Paint paint, Coordinate coordinate, Point2d point, Single width, Single height)
		{
			Point2d corner = (rule as CornerRule).Corner.Value;
			DrawerManager.DrawScheme.SetDefaultStrokePaint(paint);
			paint.Color = Color.Gray;
			paint.SetPathEffect(DrawScheme.Dash10_10);

			var snapPosition = coordinate.LogicalToDevice(corner);
			// Exact double equality decides the orientation: corner (5,3) with point (5,8) gives a
			// vertical line at the corner's device X from 0 to height; any other X gives a
			// horizontal line across the full width.
			if (point.X == corner.X)
			{
				_path.CreateLinePathByTwoPoint((Single)snapPosition.X, 0, (Single)snapPosition.X, height);
			}
			else
            {
				_path.CreateLinePathByTwoPoint(0, (Single)snapPosition.Y, width, (Single)snapPosition.Y);
			}

			canvas.DrawPath(_path, paint);
		}

		private static void DrawOrthoParallelRule(AlignRule rule, Canvas canvas, Paint paint, Coordinate coordinate, Point2d point, Single width, Single height)
		{
			OrthoParallelRule orthoParallelRule = rule as OrthoParallelRule;

			//計算顯示範圍 d = 24 pixel
			Double displayLength = coordinate.DeviceToLogical(24);

			// When P3 is absent, drawing needs both P2 and P1; either one missing ends the method.
			Point2d? linePoint1 = orthoParallelRule.P3;
			if (linePoint1 == null)
			{
				linePoint1 = orthoParallelRule.P2;
				if (linePoint1 == null)
				{
					return;
				}

				linePoint1 = orthoParallelRule.P1;
				if (linePoint1 == null)
				{
					return;
				}
			}

			linePoint1 = orthoParallelRule.P3;
			// The anchor is P3 when present, otherwise P2.
			var linePoint2 = linePoint1.HasValue ? orthoParallelRule.P3 : orthoParallelRule.P2;

            if (!linePoint2.HasValue)
            {
				return;
            }

			// Example with anchor (0,0), point (10,0), P1 (0,5) and displayLength 2: line1toPoint
			// is (2,0), linePoint1Virtual (2,0), line2toLine1 (0,2), linePoint12 (2,2),
			// linePoint22 (0,2), so the two lines drawn form a small corner mark 24 pixels out
			// from the anchor.
			Vector2d line1toPoint = point - linePoint2.Value; 			     // line1 to current
			line1toPoint.SetLength(displayLength);
            Point2d linePoint1Virtual = linePoint2.Value + line1toPoint;	 // virtual line1

            linePoint1 = orthoParallelRule.P1;
            Vector2d line2toLine1 = linePoint1.Value - linePoint2.Value;  // line2 to line1
            line2toLine1.SetLength(displayLength);
			Point2d linePoint12 = linePoint1Virtual + line2toLine1;			// line2 to virtual line1

            Point2d linePoint22 = linePoint12 - line1toPoint;				// line2 to virtual line1 for drawing
            DrawerManager.DrawScheme.SetDefaultStrokePaint(paint);
            DrawHelper.DrawLine(canvas, linePoint1Virtual, linePoint12, coordinate, paint);
            DrawHelper.DrawLine(canvas, linePoint12, linePoint22, coordinate, paint);
		}

		private static void DrawPointToPointRule(AlignRule rule, Canvas canvas, Paint paint, Coordinate coordinate, Point2d point, Single width, Single height)
		{
			PointToPointRule pointToPointRule = rule as PointToPointRule;

            if (!pointToPointRule.ReferencePoint.HasValue)
            {
				return;
            }

			var corner = coordinate.LogicalToDevice(pointToPointRule.ReferencePoint.Value);

            DrawerManager.DrawScheme.SetDefaultFillPaint(paint);
            paint.Color = Color.Blue;
            // Alpha 102 of 255 leaves the blue marker about 40 percent opaque.
            paint.Alpha = 102;
            DrawHelper.DrawCircle(canvas, corner, 32, paint);
		}

		private static void DrawAlmostHorVertRule(AlignRule rule, Canvas canvas, Paint paint, Coordinate coordinate, Point2d point, Single width, Single height)
		{
			AlmostHorVertRule almostHorVertRule = rule as AlmostHorVertRule;
			DrawerManager.DrawScheme.SetDefaultStrokePaint(paint);
			paint.StrokeWidth = 3;
			paint.Color = Color.DarkGray;
			paint.SetPathEffect(_dashPathEffect);

			// The canvas area is converted to logical space so the guide through ReferencePoint
			// and the current point can be clipped to the visible edges.
			Rect2d deviceRect = new Rect2d(0, height, width, 0);
			Rect2d logicalRect = coordinate.DeviceToLogical(deviceRect);

			//求交點
			List<Point2d> intersections = RectHelper.IntersectWithLine(logicalRect, almostHorVertRule.ReferencePoint, point);
			_path.Reset();

			// The first two intersections become the ends of a dashed line that crosses the whole
			// view.
			_path.MoveTo(coordinate.LogicalToDevice(intersections[0]));
			_path.LineTo(coordinate.LogicalToDevice(intersections[1]));
			canvas.DrawPath(_path, paint);
		}

		private static void DrawLayoutDirectionRule(AlignRule rule, Canvas canvas, Paint paint, Coordinate coordinate, Point2d point, Single width, Single height)
		{
			var pivotRect = new Rect2d(0, height, width, 0);

			// The canvas bounds are passed along so AlignmentDrawing can size the direction guide
			// to the view.
			AlignmentDrawing.Draw(rule as LayoutDirectionRule, canvas, coordinate, pivotRect, paint);
		}

		private static void DrawSnapToCornerRule(AlignRule rule, Canvas canvas, Paint paint, Coordinate coordinate, Point2d point, Single width, Single height)
		{
			SnapToCornerRule snapToCornerRule = rule as SnapToCornerRule;
			// SnapPoint is read with .Value, so this drawer assumes the rule carries a snap point
			// once aligned.
			var snapPosition = coordinate.LogicalToDevice(snapToCornerRule.SnapPoint.Value);

			Single diameter = 16;

			DrawerManager.DrawScheme.SetDefaultFillPaint(paint);
			paint.Color = Color.Green;
			paint.Alpha = 128;
			DrawHelper.DrawCircle(canvas, snapPosition, diameter, paint);
		}

		private static void SnapRoomWallRule(AlignRule rule, Canvas canvas, Paint paint, Coordinate coordinate, Point2d point, Single width, Single height)
		{
			Line2dObj wallLine = (rule as SnapPrismWallRule).SnapFloorLine.GeoLine;
			Point2d from = coordinate.LogicalToDevice(wallLine.From);
			Point2d to = coordinate.LogicalToDevice(wallLine.To);

			DrawerManager.DrawScheme.SetDefaultFillPaint(paint);

			// Reset discards what SetDefaultFillPaint just set, and any dash or alpha left by
			// earlier drawers, so the wall is drawn with Paint defaults plus green and width 8.
			paint.Reset();
			paint.Color = Color.Green;
			paint.StrokeWidth = 8;
			canvas.DrawLine((Single)from.X, (Single)from.Y, (Single)to.X, (Single)to.Y, paint);
		}

		private static void SnapRoomCornerRule(AlignRule rule, Canvas canvas, Paint paint, Coordinate coordinate, Point2d point, Single width, Single height)
		{
			SnapPrismCornerRule snapPrismCornerRule = rule as SnapPrismCornerRule;
			var snapPosition = coordinate.LogicalToDevice(snapPrismCornerRule.SnapPoint.Value);

            DrawerManager.DrawScheme.SetDefaultFillPaint(paint);
            paint.Color = Color.Green;
            paint.Alpha = 102;
            DrawHelper.DrawCircle(canvas, snapPosition, 32, paint);
		}

		private static void DrawSnapToLineRule(AlignRule rule, Canvas canvas, Paint paint, Coordinate coordinate, Point2d point, Single width, Single height)
		{
			SnapToLineRule snapToLineRule = rule as SnapToLineRule;
			const Single dPixel = 12;
			// The marker sits at the current point, not at a point stored on the rule.
			var snapPosition = coordinate.LogicalToDevice(point);

			// circle
			DrawerManager.DrawScheme.SetDefaultFillPaint(paint);

			// Resetting first clears dash, alpha and stroke state left by earlier drawers before
			// the filled blue dot.
			paint.Reset();
			paint.Color = Color.Blue;
			DrawHelper.DrawCircle(canvas, snapPosition, dPixel, paint);

			// Drawing the same circle again as a black stroke gives the blue dot a dark outline.
			DrawerManager.DrawScheme.SetDefaultStrokePaint(paint);

			paint.Color = Color.Black;
			DrawHelper.DrawCircle(canvas, snapPosition, dPixel, paint);

			// Only straight aligned lines get the two dimensions, from the line's From to the
			// point and from the point to its To; arcs show just the dot.
			if (snapToLineRule.AlignedLine.IsValidArc == false)
			{
				Color endLineAlignedColor = Color.Blue;
				paint.Color = endLineAlignedColor;
				const Single lineAlignedStrokeWidth = 2;
				paint.StrokeWidth = lineAlignedStrokeWidth;
				paint.SetPathEffect(DrawScheme.Dash10_10);
				MeasurementDrawer.DrawSingleDimensionWithArrow(canvas, coordinate, snapToLineRule.AlignedLine.From, point, paint);

				// The Paint is rebuilt from scratch so the second dimension looks the same as the
				// first whatever the first call left on it.
				paint.Reset();
				paint.Color = endLineAlignedColor;
				paint.StrokeWidth = lineAlignedStrokeWidth;
				paint.SetPathEffect(DrawScheme.Dash10_10);
				MeasurementDrawer.DrawSingleDimensionWithArrow(canvas, coordinate, point, snapToLineRule.AlignedLine.To, paint);
			}
		}

		private static void DrawSeamRule(AlignRule rule, Canvas canvas, Paint paint, Coordinate coordinate, Point2d point, Single width, Single height)
		{
			SeamRule seamRule = rule as SeamRule;
			if (seamRule.Corner == null)
			{
				return;
			}

			Rect2d deviceRect = new Rect2d(0, height, width, 0);
			Rect2d logicalRect = coordinate.DeviceToLogical(deviceRect);
			// The seam guide is the line through the corner and the current point, clipped to the
			// visible area.
			List<Point2d> intersections = RectHelper.IntersectWithLine(logicalRect, seamRule.Corner.Value, point);

			// Fewer than two intersections means the line misses the view, so nothing is drawn.
			if (intersections.Count > 1)
			{
				DrawerManager.DrawScheme.SetDefaultStrokePaint(paint);

				DrawHelper.DrawLine(canvas, intersections[0], intersections[1], coordinate, paint);
			}
		}

		private static void DrawPolygonToPolygonCornerRule(AlignRule rule, Canvas canvas, Paint paint, Coordinate coordinate, Point2d point, Single width, Single height)
		{
			PolygonToPolygonCornerRule polygonToPolygonCornerRule = rule as PolygonToPolygonCornerRule;
			Point2d? corner = polygonToPolygonCornerRule.Corner;

			DrawerManager.DrawScheme.SetDefaultFillPaint(paint);
			paint.Color = Color.Blue;
			paint.Alpha = 102;
			// Corner is read with .Value, so an aligned rule is expected to have a corner.
			DrawHelper.DrawCircle(canvas, coordinate.LogicalToDevice(corner.Value) , 32, paint);
		}

		private static void DrawSnapToInnerWallRule(AlignRule rule, Canvas canvas, Paint paint, Coordinate coordinate, Point2d point, Single width, Single height)
		{
			// Same drawing as the prism wall snap, but SnapLine is used directly as the wall
			// segment.
			Line2dObj wallLine = (rule as SnapToInnerWallRule).SnapLine;
			Point2d from = wallLine.From;
			Point2d to = wallLine.To;

			Point2d from2 = coordinate.LogicalToDevice(from);
			Point2d to2 = coordinate.LogicalToDevice(to);

			DrawerManager.DrawScheme.SetDefaultFillPaint(paint);

			paint.Reset();
			paint.Color = Color.Green;
			paint.StrokeWidth = 8;
			canvas.DrawLine((Single)from2.X, (Single)from2.Y, (Single)to2.X, (Single)to2.Y, paint);
		}

		private static void DrawAlmost45DegreeRule(AlignRule rule, Canvas context, Paint paint, Coordinate coordinate, Point2d point, Single width, Single height)
		{
			Almost45DegreeRule almost45DegreeRule = rule as Almost45DegreeRule;
			Rect2d deviceRect = new Rect2d(0, height, width, 0);

			// Unlike the layout-direction drawer, this one also passes the current point so the
			// guide can pass through it.
			AlignmentDrawing.Draw(almost45DegreeRule, context, coordinate, point, deviceRect, paint);
		}

		#endregion
	}
}
