/*
 * Lets the user rotate one shape by dragging around its center, with a live preview and optional
 * snapping. Enter takes the shape, computes its logical center and resets the rotation state. Each
 * Pan step recomputes the drag angle. While the drag continues, the angle is checked against the
 * shape's outline edges for a snap. When the drag ends, the angle is applied to the model inside a
 * command transaction. Draw shows the shape rotated by the current angle, plus the drag circle;
 * Leave hands the shape back to the tool view as the tapped shape.
 */
using System;
using Android.Graphics;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Alignments;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Modeling;
using Gartatec.Fep.Model;
using Gartatec.Fep.Preferences;
using Gartatec.GeometryLib;
using Gartatec.Utilities;
using AAlignColor = Android.Graphics.Color;
using AAlignPaint = Android.Graphics.Paint;

namespace Gartatec.Fep.Tools
{
	public class RotateTool : DiscreteTool
	{
		private IShape? _shape;
		private Point2d _logicalCenterPoint;
		private bool _hitTapRegion = false;
		/// <summary>
		/// Raw drag angle in degrees, recomputed on every pan event and reset to 0 after each
		/// applied rotation.
		/// </summary>
		private float _degree = 0f;     // 校正前的角度
		/// <summary>
		/// Snapped angle found by CalibratePolygon; RotateShape prefers it over _degree when it is
		/// set.
		/// </summary>
		private float? _calibrateDegree;    //若不為null，則校正後的角度；否則未校正
		private Line2dObj? _calibrateLine;
		private const int ROTATE_RADIUS = 3000;  // 旋轉的圓半徑
		private const int CALIBRATE_DEGREE = 45; // 旋轉校正的角度
		private const int MIN_CALIBRATE_DEGREE = 5; // 取得有效校正的最小角度

		public RotateTool(ToolManager toolManager) :
			base(toolManager)
		{
		}

		public override void Enter(params Object[] args)
		{
			base.Enter(args);

			if (args == null || args.Length != 1)
			{
				throw new ArgumentException();
			}

			// Enter requires exactly one argument, and the rest of the tool assumes it is an
			// IShape.
			_shape = args[0] as IShape;
			_logicalCenterPoint = GetLogicalCenterPoint(_shape);
			_degree = 0f;
			_hitTapRegion = false;
			_calibrateDegree = null;
			_calibrateLine = null;

			// TapShape stays cleared while rotating and is restored from _shape in Leave.
			ModelToolHost.ToolView.TapShape = null;
			RefreshToolView();
		}

		public override void Leave()
		{
			base.Leave();
			ModelToolHost.ToolView.TapShape = _shape;
		}

		public override void Draw(Canvas canvas)
		{
			base.Draw(canvas);

			Point2d devicePoint = LogicalToDevice(_logicalCenterPoint);
			float deviceRadius = LogicalToDevice(ROTATE_RADIUS);
			// One alpha value is shared by the scheme, the shape preview and both circle passes;
			// RestoreAlpha undoes the scheme change at the end of Draw.
			int alpha = 76; // 0.3 * 255 = 76.5, alpha 取 0.3

			DrawScheme scheme = DrawerManager.DrawScheme;
			scheme.Alpha = alpha;

			canvas.Save();

			// The shape and snap line are drawn in a canvas rotated by the negated drag angle
			// around the device center, so the model is untouched until the drag ends.
			canvas.Rotate(-_degree, devicePoint.X, devicePoint.Y);
			_shape.Draw(canvas, Coordinate);

			scheme.SetDefaultPaint(Paint);
			if (_calibrateLine != null)
			{
				Paint.Color = AAlignColor.Blue;
				Paint.StrokeWidth = 8;
				Paint.AntiAlias = true;
				DrawHelper.DrawLine(canvas, _calibrateLine, Coordinate, Paint);
			}

			canvas.Restore();

			// 繪製旋轉使用的虛線圓
			scheme.SetDefaultPaint(Paint);
			Paint.Color = AAlignColor.Orange;
			Paint.Alpha = alpha;
			canvas.DrawCircle((float)devicePoint.X, (float)devicePoint.Y, deviceRadius, Paint);
			Paint.SetStyle(AAlignPaint.Style.Stroke);
			Paint.SetPathEffect(DrawScheme.Dash10_10);
			Paint.StrokeWidth = 5;
			Paint.Color = AAlignColor.Black;
			Paint.Alpha = alpha;
			canvas.DrawCircle((float)devicePoint.X, (float)devicePoint.Y, deviceRadius, Paint);
			scheme.RestoreAlpha();
		}

		public override void Pan(PanGestureRecognizer gestureRecognizer)
		{
			base.Pan(gestureRecognizer);

			// Whether the drag started within ROTATE_RADIUS of the center is decided once, when
			// the gesture begins; a drag that starts outside is ignored until it ends.
			if (gestureRecognizer.IsBegan)
			{
				_hitTapRegion = HitTapRegion(gestureRecognizer.FocusX, gestureRecognizer.FocusY);
			}

			if (!_hitTapRegion)
			{
				return;
			}

			// 取得旋轉角度，並套用在 RenderingView 的 Model 中，再顯示在 UI 上
			_degree = GetDegree(gestureRecognizer);

			// On release no new snap is searched, so RotateShape uses whatever snap the last
			// in-progress event found.
			if (gestureRecognizer.IsDone)
			{
				// 触发旋转的时机
				//		1、是否使用旋转
				//		2、若使用校正後的旋转，則每 CALIBRATE_DEGREE 校正一次旋转角度

				//给Hit到的Shape添加旋转命令
				RotateShape();
			}
			else
			{
				// 校正角度
				Calibrate(_shape, _degree);
			}

			RefreshToolView();
		}

		private Point2d GetLogicalCenterPoint(IShape shape)
		{
			Point2d pt;
			// Only the five listed shape types can be rotated; any other type throws here, which
			// makes Enter fail. For example, a dimension from (0,0) to (100,40) rotates about
			// (50,20).
			switch (shape.ShapeType)
			{
				case ShapeType.Elevation:
					{
						IElevation elevation = _shape as IElevation;
						pt = elevation.GetBounds(Coordinate).Center;

						break;
					}
				case ShapeType.Room:
					{
						IPrism prism = _shape as IPrism;
						pt = prism.Floor.GeoRegion.BoundingRect.Center;

						break;
					}
				case ShapeType.Stairway:
					{
						IStairway stairway = _shape as IStairway;
						pt = StairwayHelper.GetStairwayBounds(stairway).Center;

						break;
					}
				case ShapeType.Dimensioning:
				case ShapeType.TopDimensioning:
					{
						IDimensioning dimensioning = _shape as IDimensioning;
						pt = new Point2d((dimensioning.From.X + dimensioning.To.X) / 2, (dimensioning.From.Y + dimensioning.To.Y) / 2);

						break;
					}
				case ShapeType.Note:
					{
						INote note = _shape as INote;
						pt = new Point2d((note.ArrowPosition.X + note.LabelPosition.X) / 2,
							(note.ArrowPosition.Y + note.LabelPosition.Y) / 2);

						break;
					}
				default:
					throw new global::Java.Lang.RuntimeException("Shape no support!");
			}

			return pt;
		}

		private float GetDegree(PanGestureRecognizer gestureRecognizer)
		{
			// The result is the angle from the center to the current focus minus the angle from
			// the center to the recognizer's location at index 0. For example, 90° minus 30° gives
			// 60°.
			Point2d devicePoint = LogicalToDevice(_logicalCenterPoint);
			Angle bg = new Angle(devicePoint, new Point2d(gestureRecognizer.FocusX, gestureRecognizer.FocusY));
			Angle ed = new Angle(devicePoint, gestureRecognizer.GetLocation(0).ToPoint2d());

			return (float)(bg.Degree - ed.Degree);
		}

		private bool HitTapRegion(float x, float y)
		{
			Point2d logicalPoint = DeviceToLogical(new Point2d(x, y));

			return _logicalCenterPoint.Distance(logicalPoint) <= ROTATE_RADIUS;
		}

		private void Calibrate(IShape shape, float degree)
		{
			Polygon2dObj? polygon = null;
			// Room and Elevation snap against the prism floor outline, and Stairway against its
			// first unit if it has one. Dimensions and notes get a null polygon, which clears any
			// snap.
			switch (shape.ShapeType)
			{
				case ShapeType.Elevation:
				case ShapeType.Room:
					{
						IPrism prism = (IPrism)shape;
						polygon = prism.Floor.GeoRegion;
						break;
					}
				case ShapeType.Stairway:
					{
						IStairway stairway = (IStairway)shape;
						if (stairway.Units.Count > 0)
						{
							polygon = stairway.Units[0].GeoRegion;
						}
						break;
					}
			}

			CalibratePolygon(polygon, degree, out _calibrateDegree, out _calibrateLine);
		}

		public override void Finish()
		{
			// 确保在例行操作中，RenderView.Model 把 UI 端的Shape改變加到操作歷程中。
			// 换句话说，确保Tool结束时，RenderView.Model处于未编辑状态。
			// 避免在编辑操作中途，又在新的Tool中开启编辑操作，造成操作混乱。			
			RefreshToolView();

			base.Finish();
		}

		private void CalibratePolygon(Polygon2dObj? polygon, float degree, out float? calibrateDegree, out Line2dObj? calibrateLine)
		{
			if (polygon == null)
			{
				calibrateDegree = null;
				calibrateLine = null;
				return;
			}

			foreach (var line in polygon.Lines)
			{
				Angle angel = new Angle(line.From, line.To);

				// One addition of 360 brings sums in (-360, 0) into range before the remainder is
				// taken.
				double calibrateAngle = angel.Degree + degree;
				if (calibrateAngle < 0)
				{
					calibrateAngle += 360;
				}

				// u is how far the rotated edge sits past the previous multiple of 45°. For
				// example, an edge at 10° with a drag of 33° gives 43. Then 45 − 43 = 2 is below
				// 5, so the snap is 33 − 43 + 45 = 35 and the edge lands at 45°.
				double u = calibrateAngle % CALIBRATE_DEGREE;
				if (u < MIN_CALIBRATE_DEGREE)
				{
					// Snaps back down: an edge at 0° dragged 47° gives u = 2, so the snap is 45°.
					// The first edge in Lines order that qualifies wins.
					calibrateDegree = (degree - (float)u);
					calibrateLine = line;
					return;
				}
				else if (CALIBRATE_DEGREE - u < MIN_CALIBRATE_DEGREE)
				{
					calibrateDegree = (degree - (float)u + CALIBRATE_DEGREE);
					calibrateLine = line;
					return;
				}
			}

			calibrateDegree = null;
			calibrateLine = null;
		}

		private void RotateShape()
		{
			// 依据角度是否有校正来决定最后旋转的角度大小
			float degree = _calibrateDegree ?? _degree;

			// ITopLevelShape is tested first, so a shape matching several interfaces takes that
			// branch. Each branch converts degrees to radians and wraps its changes in one
			// started-and-committed command.
			if (_shape is ITopLevelShape)
			{
				ITopLevelShape topLevelShape = _shape as ITopLevelShape;
				using (var cmdMgr = topLevelShape.Model.CommandMgr.Start())
				{
					topLevelShape.RotateAt(_logicalCenterPoint, new Angle(Java.Lang.Math.ToRadians(degree)));
					topLevelShape.Model.CommandMgr.Commit();
				}
			}
			else if (_shape is IElevation)
			{
				IElevation elevation = _shape as IElevation;
				IPrism prism = elevation.Parent as IPrism;
				using (var cmdMgr = elevation.Model.CommandMgr.Start())
				{
					// An elevation is rotated through its parent prism's floor outline. Its
					// elevation lines, the floor and any wall hosting it are then refreshed so
					// that the dependent geometry follows.
					prism.Floor.GeoRegion.RotateAt(_logicalCenterPoint, new Angle(Java.Lang.Math.ToRadians(degree)));
					ElevationUpdater.UpdateElevationLinesActived(elevation);
					prism.Floor.Update();

					IWall wall = elevation.Deck as IWall;
					if (wall != null)
					{
						wall.NeedUpdateHole = true;
						wall.Update();
					}
					elevation.Model.CommandMgr.Commit();
				}
			}
			else if (_shape is IAnnotation)
			{
				var annotaion = _shape as IAnnotation;
				using (annotaion.Model.CommandMgr.Start())
				{
					annotaion.RotateAt(_logicalCenterPoint, new Angle(Java.Lang.Math.ToRadians(degree)));
					annotaion.Model.CommandMgr.Commit();
				}
			}
			// Clearing the angle and snap keeps the preview from adding a second rotation on top
			// of the one just applied to the model.
			_degree = 0;
			_calibrateDegree = null;
			_calibrateLine = null;
			WrapModelCommand();
		}
	}
}
