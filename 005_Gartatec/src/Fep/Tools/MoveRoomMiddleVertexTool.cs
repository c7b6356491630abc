/*
 * Lets the user drag one edge of the selected room's floor outline. Enter reads the start point,
 * configures a wall-alignment rule and decides whether each neighbouring edge is collinear with
 * the dragged one. Every pan sample is snapped by that rule and previewed through PanMove, which
 * sets two crossing points according to that state. When the gesture ends or fails, PanUp turns
 * the crossing points into moved or new frame lines inside one undoable command. An intersection
 * check, or a negative signed area when no neighbour is collinear, rejects the edit, and the tool
 * finishes and reinitialises in every case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Java.Lang;
using Android.Media;
using Android.Graphics;
using Android.Util;

using Gartatec.GeometryLib;
using Gartatec.Geometries;
using Gartatec.Fep.Model;
using Gartatec.Revertible;
using Gartatec.Fep.Handles;
using Gartatec.Fep.Alignments;
using Gartatec.Fep.Views;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Preferences;
using Gartatec.Droid;
using Gartatec.Commands;

namespace Gartatec.Fep.Tools
{
	public class MoveRoomMiddleVertexTool : MoveMiddleVertexTool
	{
		/// <summary>
		/// Prev and Next mean the edge before or after the dragged one lies on the dragged edge's
		/// line. For each such side, PanUp inserts a connector edge instead of moving the shared
		/// vertex.
		/// </summary>
		enum CollineationState
        {
			BothSidesCollineation,
			PrevSideCollineation,
			NextSideCollineation,
			NonCollineation,
		}

		protected Point2d _startPoint;
		AlignWallRule _rule = new AlignWallRule();
		CollineationState _state;
		public MoveRoomMiddleVertexTool(ToolManager toolManager) : base(toolManager)
		{
		}
		public override void Enter(params object[] args)
		{
			base.Enter(args);

			// args[1] must be a boxed Point2d, or the unboxing cast throws.
			_startPoint = (Point2d)args[1];

            // The rule and the state are only set up when exactly one room is selected. Otherwise
            // _state keeps its earlier value, which on a fresh instance is BothSidesCollineation,
            // the enum's zero value.
            if (LayerContext.Selection.Count == 1)
            {
				if(LayerContext.Selection[0].ShapeType == ShapeType.Room)
                {
					IFloorLine floorLine1;
					// The dragged edge is the frame line at the handle's index. If that line is
					// not an IFloorLine, the rule stays unconfigured but the state is still
					// computed.
					floorLine1 = ((_handle as PolygonHandle).FramePolygon.Lines[(_handle as PolygonHandle).Index]) as IFloorLine;
					if (floorLine1 != null)
					{
						_rule.FloorLine1 = floorLine1;
						_rule.Layer = LayerContext.Layer;
						_rule.Room = LayerContext.Selection[0] as IRoom;
						_rule.StartPoint = _startPoint;
					}

					_state = SetCollineationState();
				}
			}
		}
		public override void Pan(PanGestureRecognizer gestureRecognizer)
		{
			// _movePoint stays in device coordinates; only the local copy is converted and snapped
			// before being passed to PanMove and PanUp.
			_movePoint = gestureRecognizer.GetLocation(0);
			Point2d logicMovePoint = Coordinate.DeviceToLogical(_movePoint.ToPoint2d());
			logicMovePoint = _rule.Align(logicMovePoint);
			// Perform operation according flags
			PanMove(logicMovePoint);

			//If Gesture is ended, then Pan ended.
			if (
				gestureRecognizer.State == GestureRecognizerState.Ended
				|| gestureRecognizer.State == GestureRecognizerState.Failed
				)
			{
				// Perform operation according flags
				PanUp(logicMovePoint);
			}
			RefreshToolView();
		}


		/// <summary>
		/// Projects pt onto the line through logicMovePoint that runs parallel to the current edge.
		/// The turned, normalised direction is a unit normal, and the dot product gives the move
		/// point's signed distance from the edge. Example: with edge (0,0)-(10,0), move point (4,3)
		/// and pt (10,0), the result is (10,3) whichever way the normal points.
		/// </summary>
		private Point2d MapToParallelLineOfCurrLive(Point2d logicMovePoint, Point2d pt)
        {
			Vector2d vDirection = new Vector2d(_currLine.From, _currLine.To);
			vDirection.TurnRight();
			vDirection.Normalize();
			Vector2d v = new Vector2d(_currLine.From, logicMovePoint);
			var offsetValue = v.Dot(vDirection);
			return pt.Offset(offsetValue, vDirection);
		}
		/// <summary>
		/// Neither neighbour moves, so both ends of the dragged edge slide perpendicular to it.
		/// </summary>
		private void PanMoveWithBothSidesCollineation(Point2d logicMovePoint)
		{
			_cross1 = MapToParallelLineOfCurrLive(logicMovePoint, _pt1);
			_cross2 = MapToParallelLineOfCurrLive(logicMovePoint, _pt2);
		}
		/// <summary>
		/// The previous side is collinear, so that end slides perpendicular to the edge, while the
		/// other end is taken from NextLineCrossPoint.
		/// </summary>
		private void PanMoveWithPrevSideCollineation(Point2d logicMovePoint)
        {
			_cross1 = MapToParallelLineOfCurrLive(logicMovePoint, _pt1);
			_cross2 = NextLineCrossPoint(logicMovePoint);
		}
		private void PanMoveWithNextSideCollineation(Point2d logicMovePoint)
        {
			_cross2 = MapToParallelLineOfCurrLive(logicMovePoint, _pt2);
			_cross1 = PrevLineCrossPoint(logicMovePoint);
		}
		/// <summary>
		/// In the three collinear states only _cross1 and _cross2 change, and the model is not
		/// edited until PanUp.
		/// </summary>
		public override void PanMove(Point2d logicMovePoint)
		{
            switch (_state)
            {
                case CollineationState.BothSidesCollineation:
					PanMoveWithBothSidesCollineation(logicMovePoint);
                    return;
                case CollineationState.PrevSideCollineation:
					PanMoveWithPrevSideCollineation(logicMovePoint);
                    return;
                case CollineationState.NextSideCollineation:
					PanMoveWithNextSideCollineation(logicMovePoint);
                    return;
                case CollineationState.NonCollineation:
					base.PanMove(logicMovePoint);
                    return;
            }
		}

		public override void Draw(Canvas canvas)
		{
            switch (_state)
            {
                case CollineationState.BothSidesCollineation:
					CustomDraw(canvas, _pt1, _pt2);
                    break;
                case CollineationState.PrevSideCollineation:
					CustomDraw(canvas, _pt1, _pt3);
                    break;
                case CollineationState.NextSideCollineation:
					CustomDraw(canvas, _pt0, _pt2);
                    break;
                case CollineationState.NonCollineation:
					CustomDraw(canvas, _pt0, _pt3);
                    break;
                default:
                    break;
            }

			// When the rule exposes an alignment floor line, a guide across the whole view is
			// drawn for it.
			if (_rule.AlignFloorLine1 != null)
			{
				DrawAlignLine(canvas, _rule.AlignFloorLine1.GeoLine);
			}
		}
		// Draw the alignment line
		void DrawAlignLine(Canvas canvas, Line2dObj line)
		{
			canvas.Save();

			DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);

			// Transform to device point and draw line.
			Point2d pt = LogicalToDevice(line.From);
			// Any line that is not horizontal is drawn as a vertical guide through its From point,
			// spanning the full view height.
			if (line.IsHorizontal())
			{
				canvas.DrawLine(0, (float)pt.Y, View.Width, (float)pt.Y, Paint);
			}
			else
			{
				canvas.DrawLine((float)pt.X, 0, (float)pt.X, View.Height, Paint);
			}
			canvas.Restore();
		}

		private void PanUpWithPrevSideCollineation(Point2d logicMovePoint)
        {
			IRoom room = ((_handle.Shape as IFloor) as IShape).Parent as IRoom;
            IList<Line2dObj> lines = (_handle as PolygonHandle).FramePolygon.Lines;
			Line2dObj line2 = Shape.Factory.CreateFloorLine(_cross1, _cross2) as Line2dObj;
			Line2dObj line3 = Shape.Factory.CreateFloorLine(_pt1, _cross1) as Line2dObj;

			using (CommandManagerDisposer cmdDisposer = room.Model.CommandMgr.Start())
			{
				// The previous edge keeps its end at _pt1, so only it and the new connector from
				// _pt1 to _cross1 are tested against the outline.
				_prevLine.To = _pt1;

				// Check Intersection
				if (IsIntersect(_handle, _prevLine, line3))
				{
					room.Model.CommandMgr.Cancel();
				}
				else
				{
					lines.RemoveAt((_handle as PolygonHandle).Index);
					_nextLine.From = _cross2;

					// Both inserts use the same index, so the later one lands first. The outline
					// then reads: previous edge, _pt1 to _cross1, _cross1 to _cross2, and the next
					// edge now starting at _cross2.
					lines.Insert((_handle as PolygonHandle).Index, line2);
					lines.Insert((_handle as PolygonHandle).Index, line3);

					Shape.UpdateFloor((room as IPrism).Floor);
					room.UpdateWallSection();
					LayerContext.Layer.UpdateDoorWindow(true);

					// Add the command for undo/redo
					room.Model.CommandMgr.Commit();
					// After the commit, a discrete tool on top of the pushed stack, if there is
					// one, is asked to wrap the model command.
					if (this.ToolManager.GetTopPushedTool() is DiscreteTool ParentTool)
					{
						ParentTool.WrapModelCommand();
					}
				}
			}
            // Finish and Initialize run whether the edit was committed or cancelled.
            Finish();
            Initialize();
        }
		private void PanUpWithNextSideCollineation(Point2d logicMovePoint)
        {
			IRoom room = ((_handle.Shape as IFloor) as IShape).Parent as IRoom;
            IList<Line2dObj> lines = (_handle as PolygonHandle).FramePolygon.Lines;
			Line2dObj line2 = Shape.Factory.CreateFloorLine(_cross2, _pt2) as Line2dObj;
			Line2dObj line3 = Shape.Factory.CreateFloorLine(_cross1, _cross2) as Line2dObj;

			using (CommandManagerDisposer cmdDisposer = room.Model.CommandMgr.Start())
			{
				_nextLine.From = _pt2;

				// Check Intersection
				// The next wall keeps its geometry, so only the new connector is tested; the
				// reversed copy makes touches at _pt2 count as connection points.
				Line2dObj line2Back = Shape.Factory.CreateFloorLine(_pt2, _cross2) as Line2dObj;
				if (IsIntersect(_handle, line2Back, line2))
				{
					room.Model.CommandMgr.Cancel();
				}
				else
				{
					lines.RemoveAt((_handle as PolygonHandle).Index);

					// Inserted in reverse, so the outline reads _cross1 to _cross2 and then
					// _cross2 to _pt2 before the unchanged next edge, with the previous edge now
					// ending at _cross1.
					lines.Insert((_handle as PolygonHandle).Index, line2);
					lines.Insert((_handle as PolygonHandle).Index, line3);
					_prevLine.To = _cross1;
					LayerContext.Layer.UpdateDoorWindow(true);
					Shape.UpdateFloor((room as IPrism).Floor);
					room.UpdateWallSection();

					// Add the command for undo/redo
					room.Model.CommandMgr.Commit();
					if (this.ToolManager.GetTopPushedTool() is DiscreteTool ParentTool)
					{
						ParentTool.WrapModelCommand();
					}
				}
			}
			Finish();
			Initialize();
		}
		private void PanUpWithBothSidesCollineation(Point2d logicMovePoint)
		{
			IRoom room = ((_handle.Shape as IFloor) as IShape).Parent as IRoom;
			IList<Line2dObj> lines = (_handle as PolygonHandle).FramePolygon.Lines;
			Line2dObj line1 = Shape.Factory.CreateFloorLine(_pt1, _cross1) as Line2dObj;
			Line2dObj line2 = Shape.Factory.CreateFloorLine(_cross1, _cross2) as Line2dObj;
			Line2dObj line3 = Shape.Factory.CreateFloorLine(_cross2, _pt2) as Line2dObj;
			// The check runs before any command starts, using two connectors that are not yet in
			// the outline. If they intersect, the model is left unchanged.
			if (!IsIntersect(_handle, line1, line3))
			{
				using (CommandManagerDisposer cmdDisposer = room.Model.CommandMgr.Start())
				{
					lines.RemoveAt((_handle as PolygonHandle).Index);
					// Reverse insertion at one index leaves the order line1, line2, line3. The
					// dragged edge becomes _pt1 to _cross1 to _cross2 to _pt2, and both neighbours
					// are left untouched.
					lines.Insert((_handle as PolygonHandle).Index, line3);
					lines.Insert((_handle as PolygonHandle).Index, line2);
					lines.Insert((_handle as PolygonHandle).Index, line1);
					LayerContext.Layer.UpdateDoorWindow(true);
					Shape.UpdateFloor((room as IPrism).Floor);
					room.UpdateWallSection();

					// Add the command for undo/redo
					room.Model.CommandMgr.Commit();
					if (this.ToolManager.GetTopPushedTool() is DiscreteTool ParentTool)
					{
						ParentTool.WrapModelCommand();
					}
				}
			}
			Finish();
			Initialize();
		}
		// Check intersection. Ignore connection point.
		private bool IsIntersect(LineHandle lineHandle, Line2dObj prevLine, Line2dObj currLine)
		{
            CrossPoint2d cp1 = default(CrossPoint2d);
			CrossPoint2d cp2 = default(CrossPoint2d);

			// Lines starting at either tested line's From point are skipped. A crossing counts
			// only when it is not at prevLine's start or currLine's end, so joints at those two
			// points are ignored.
			foreach (var line in (lineHandle as PolygonHandle).FramePolygon.Lines)
			{
				if (line.From == prevLine.From || line.From == currLine.From)
				{
					continue;
				}
				if (GeoApiLine.Line_Crosses(prevLine.From, prevLine.To, line.From, line.To, ref cp1, LinePart.Segment, LinePart.Segment))
				{
					if (cp1 != prevLine.From)
					{
						return true;
					}
				}
				if (GeoApiLine.Line_Crosses(currLine.From, currLine.To, line.From, line.To, ref cp2, LinePart.Segment, LinePart.Segment))
				{
					if (cp2 != currLine.To)
					{
						return true;
					}
				}
			}
			return false;
		}
		private void PanUpWithNonCollineation(Point2d logicMovePoint)
		{
			IFloor floor = (_handle.Shape as IFloor);
			IRoom room = (floor as IShape).Parent as IRoom;
			IModel model = (room as IShape).Model;

			using (CommandManagerDisposer cmdDisposer = model.CommandMgr.Start())
			{
				// The edges are moved inside the started command before the checks, so both the
				// intersection test and the signed area see the new shape. A rejected edit is
				// cancelled instead of committed.
				_prevLine.To = _cross1;
				_currLine.From = _cross1;
				_currLine.To = _cross2;
				_nextLine.From = _cross2;

				if (IsIntersect(_handle, _prevLine, _currLine))
				{
					model.CommandMgr.Cancel();
				}
				else if (floor.GeoRegion.SignedArea < 0)
				{
					// A negative signed area means the floor outline now winds the opposite way,
					// so that shape is rejected as well.
					model.CommandMgr.Cancel();
				}
				else
				{
					LayerContext.Layer.UpdateDoorWindow(true);
					Shape.UpdateFloor((room as IPrism).Floor);
					room.UpdateWallSection();

					// Add the command for undo/redo
					model.CommandMgr.Commit();
					if (this.ToolManager.GetTopPushedTool() is DiscreteTool ParentTool)
					{
						ParentTool.WrapModelCommand();
					}
				}
			}
			Finish();
			Initialize();
		}
		/// <summary>
		/// Tests whether the far end of each neighbour lies on the dragged edge's line. Example:
		/// with previous edge (0,0)-(5,0) and dragged edge (5,0)-(10,0), _prevLine.From (0,0) is on
		/// that line, giving at least PrevSideCollineation.
		/// </summary>
		private CollineationState SetCollineationState()
        {
			bool isCollinear1 = _prevLine.From.IsOnLine(_currLine.From, _currLine.To);
			bool isCollinear2 = _nextLine.To.IsOnLine(_currLine.From, _currLine.To);
			if(isCollinear1 && isCollinear2)
            {
				return CollineationState.BothSidesCollineation;
			}
			else if(isCollinear1)
            {
				return CollineationState.PrevSideCollineation;
			}
			else if(isCollinear2)
            {
				return CollineationState.NextSideCollineation;
			}
            else
            {
				return CollineationState.NonCollineation;
			}
		}
		public override void PanUp(Point2d logicMovePoint)
		{
			// Runs once per drag, called from Pan when the gesture ends or fails.
			switch (_state)
			{
				case CollineationState.BothSidesCollineation:
					PanUpWithBothSidesCollineation(logicMovePoint);
					break;
				case CollineationState.PrevSideCollineation:
					PanUpWithPrevSideCollineation(logicMovePoint);
					break;
				case CollineationState.NextSideCollineation:
					PanUpWithNextSideCollineation(logicMovePoint);
					break;
				case CollineationState.NonCollineation:
					PanUpWithNonCollineation(logicMovePoint);
					break;
			}
		}
	}
}
