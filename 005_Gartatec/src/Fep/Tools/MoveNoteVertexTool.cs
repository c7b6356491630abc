/*
 * Drags the arrow tip of a note. Enter must run first: it takes the handle from args[0] and the
 * note from that handle's shape. Each pan sample is converted to logical coordinates, shifted by a
 * fixed offset and snapped by the alignment rule around the label. When the gesture ends or fails,
 * the tip is written back inside one undoable command, and Draw previews the arrow from the label
 * to the current point.
 */
using Android.Graphics;
using Gartatec.Fep.Alignments;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.Fep.Model;
using Gartatec.Fep.Drawing;
using Gartatec.Revertible;

namespace Gartatec.Fep.Tools
{
	internal class MoveNoteVertexTool :DiagramTool
	{
		protected Handle handle;
		protected Point2d logicMovePoint;
		protected INote note;
		AlmostHorVertRule _rule = new AlmostHorVertRule();

		public MoveNoteVertexTool(ToolManager toolManager)
			: base(toolManager)
		{
		}

		public override void Enter(params object[] args)
		{
			base.Enter(args);
			handle = args[0] as Handle;
			note = handle.Shape as INote;
		}
		
		public override void Pan(PanGestureRecognizer gestureRecognizer)
		{
			PointF location = gestureRecognizer.GetLocation(0);
			logicMovePoint = Coordinate.DeviceToLogical(new Point2d(location.X, location.Y));
			// The offset is 48 device pixels in logical units, and the vector (offset, -offset)
			// moves the touch point by that amount, negative in X and positive in Y.
			double offset = -Coordinate.DeviceToLogical(48d);
			Vector2d offsetVector = new Vector2d(offset, -offset);
			logicMovePoint += offsetVector;
			// The rule is re-anchored on every sample, so the point is always aligned relative to
			// the note's current label position.
			_rule.ReferencePoint = note.LabelPosition;
			logicMovePoint = _rule.Align(logicMovePoint);

			//If Gesture is ended, then Pan ended. 
			if (gestureRecognizer.State == GestureRecognizerState.Ended
				|| gestureRecognizer.State == GestureRecognizerState.Failed
				)
			{
				// A failed gesture commits as well, so an interrupted drag still leaves the tip at
				// the last aligned point.
				var model = note.Model;
				using (CommandManagerDisposer cmdDisposer = model.CommandMgr.Start())
				{
					note.ArrowPosition = logicMovePoint;

					// Add the command for undo/redo
					model.CommandMgr.Commit();
				}

				//End
				Finish();
			}
			RefreshToolView();
		}

		//Draw the tool data on the Device Screen
		public override void Draw(Canvas canvas)
		{
			// Arrow line
			Point2d labelPoint = note.LabelPosition;
			double arrowLength = Coordinate.DeviceToLogical(10d);
			DrawerManager.DrawScheme.SetDefaultFillPaint(Paint);
			DrawHelper.DrawLineWithArrow(canvas, labelPoint, logicMovePoint, arrowLength, Coordinate, Paint);

			// The dotted overlay appears only when the tip is exactly level with or exactly above
			// or below the label, and { 3f, 2f } gives the dash pattern.
			if (labelPoint.X == logicMovePoint.X ||
				labelPoint.Y == logicMovePoint.Y)
			{
				DrawHelper.DrawDotLine(
					canvas, 
					LogicalToDevice(labelPoint),
					LogicalToDevice(logicMovePoint),
					Paint,
					new float[] { 3f, 2f });
			}
		}
	}
}
