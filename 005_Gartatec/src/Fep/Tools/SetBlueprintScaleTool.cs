/*
 * Rescales a blueprint image so that a segment drawn on it matches a length the user enters. The
 * first drag release fixes the start point, which becomes the alignment rule's reference. The
 * second release fixes the end point, hit-tests for an image at either end and opens a dialog
 * seeded with the measured logical length. Confirming the dialog rewrites the image matrix inside
 * a command transaction, scaling about the image center, then finishes the tool. Finish and Leave
 * clear all three points.
 */
using Android.Graphics;
using Android.Util;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Alignments;
using Gartatec.Fep.App;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Model;
using Gartatec.Fep.Modeling;
using Gartatec.Fep.Preferences;
using Gartatec.GeometryLib;
using Gartatec.Revertible;
using Gartatec.Utilities;
using AAlignColor = Android.Graphics.Color;

namespace Gartatec.Fep.Tools
{
	/// <summary>
	/// 設定藍圖比例尺工具。使用者首先依次確定老，位置1和位置2（表示比例尺在藍圖上的位置），
	/// 若位置1和位置2重合（繪製的是一點而非一條線），則首先在位置1放置一點（按一下的方式）；位置1放置後，再放置位置2一個點（按一下的方式）；
	/// 接着使用者設定藍圖比例尺的精确長度（以”公尺“为单位），然後確定即完成設定的操工作。
	/// </summary>
	public class SetBlueprintScaleTool : DiagramTool
	{
		/// <summary>
		/// Image found by SetLength's hit test; the dialog's OK callback later reads it in
		/// SetBlueprintScale.
		/// </summary>
		private IDrawImage? _drawImage;
		// 表示位置1的位置。
		private Point2d? _startPoint;

		// 表示位置2的位置
		private Point2d? _endPoint;
		// 表示拖拽位置
		private Point2d? _movingPoint;
		/// <summary>
		/// Gets its ReferencePoint from the first point and corrects the second point while it is
		/// dragged; it is reset after the second point is placed.
		/// </summary>
		private AlmostHorVertRule _rule = new AlmostHorVertRule();

		public SetBlueprintScaleTool(ToolManager toolManager) :
			base(toolManager)
		{
		}

		private void Clear()
		{
			_startPoint = null;
			_endPoint = null;
			_movingPoint = null;
		}

		public override void Draw(Canvas canvas)
		{
			canvas.Save();

			if (_movingPoint != null)
			{
				Android.Graphics.Point pos = Coordinate.LogicalToDevice(_movingPoint.Value).ToPoint();
				PathExtension.CreateCrosshairPath(ReusePath, pos.X, pos.Y, View.Width, View.Height);

				DrawerManager.DrawScheme.SetCrosshairPaint(Paint);
				canvas.DrawPath(ReusePath, Paint);
			}

			if (_startPoint != null)
			{
				Point2d p1 = Coordinate.LogicalToDevice(_startPoint.Value);

				DrawerManager.DrawScheme.SetDefaultPaint(Paint);
				Paint.Color = AAlignColor.Blue;
				canvas.DrawCircle((float)p1.X, (float)p1.Y, 10, Paint);

				Paint.StrokeWidth = 3f;
				Paint.Color = AAlignColor.Brown;

				// During a drag the line follows the moving point; once the drag is released it
				// goes to the fixed end point.
				if (_movingPoint != null)
				{
					Point2d p2 = Coordinate.LogicalToDevice(_movingPoint.Value);

					DrawHelper.DrawLine(canvas, p1, p2, Paint);
				}
				else if (_endPoint != null)
				{
					Point2d p2 = Coordinate.LogicalToDevice(_endPoint.Value);

					DrawHelper.DrawLine(canvas, p1, p2, Paint);
				}
			}

			canvas.Restore();

			// Draws the rule's guide with the end point, which is still null while the second
			// point is being dragged.
			AlignRuleDrawManager.Draw(_rule, canvas, Paint, Coordinate, _endPoint, View.Width, View.Height);
		}

		public override void Pan(PanGestureRecognizer gestureRecognizer)
		{
			if (!gestureRecognizer.IsDone)
			{
				// 根据拖拽前的坐标和偏移，计算对应的逻辑坐标
				_movingPoint = GetOffsetedPoint(gestureRecognizer.MotionEvent);

				// 加强偏移效果
				double length = Coordinate.DeviceToLogical(48);
				// The point is shifted by 48 device pixels, converted to logical units, along (-L,
				// +L), so it is not hidden under the finger.
				_movingPoint += new Vector2d(-length, length);

				if (_startPoint != null)
				{
					// 对可移动位置根据对应规则的参考点进行对齐对应矫正。
					_movingPoint = _rule.Align(_movingPoint.Value);
				}
			}
			else
			{
				if (_startPoint == null)
				{
					// A release with no start point sets one. The next release sets the end point,
					// so two separate drags define the segment.
					_startPoint = _movingPoint;
					_rule.ReferencePoint = _startPoint.Value;
				}
				else
				{
					_endPoint = _movingPoint;

					SetLength();

					_rule.Reset();
				}

				_movingPoint = null;
			}

			RefreshToolView();
		}

		private void EndTool()
		{
			Finish();
			RefreshToolView();
		}

		public override void Leave()
		{
			base.Leave();
			Clear();
		}

		public override void Finish()
		{
			base.Finish();
			Clear();
		}

		/// <summary>
		/// 取得線段長度並啟動 Dialog
		/// </summary>
		private void SetLength()
		{
			// The image may be hit at either end; the start point is tried first.
			_drawImage = DrawImageHelper.HitTestDrawImage(LayerContext, Coordinate.LogicalToDevice(_startPoint.Value));
			if (_drawImage == null)
			{
				_drawImage = DrawImageHelper.HitTestDrawImage(LayerContext, Coordinate.LogicalToDevice(_endPoint.Value));
			}

			if (_drawImage == null)
			{
				// 未碰到藍圖圖層，則結束工具
				EndTool();
				return;
			}

			// Measured in logical units, and passed to the dialog as its length.
			double length = _startPoint.Value.Distance(_endPoint.Value);

			var activity = Host.Activity as AndroidX.Fragment.App.FragmentActivity;

			SetScaleDialogFragment.Create(activity, length, okAction: dlg =>
			{
				var setScaleInfo = dlg.DataContext;
				SetBlueprintScale(setScaleInfo.Length, setScaleInfo.ScaleDirection);
				dlg.Dismiss();
				EndTool();
			})
			.Show(activity.SupportFragmentManager, string.Empty);
		}

		/// <summary>
		/// 此时设置藍圖的比例尺（将会把绘制的线段按照给定的长度，更新到对应的Model中）。
		/// </summary>
		private void SetBlueprintScale(double length, ScaleDirection direction)
		{
			// 取得 Drawing 與 Model 座標系統之間的比例
			double scale = _startPoint.Value.Distance(_endPoint.Value);
			// The entered length is compared with the logical distance without any unit
			// conversion. An equal value returns before a command starts, so nothing is recorded.
			if (length == scale)
			{
				return;
			}

			// For example, a measured 200 with an entered 500 gives a factor of 2.5.
			scale = length / scale;

			using (var cmd = CommandManager.Start())
			{
				Matrix2d tx = new Matrix2d(_drawImage.MatrixData);

				// 移動模型中心到原點，進行放大、縮小 (指向或背離原點)，再移動到原來的位置
				Point2d pt = Coordinate.DeviceToLogical(_drawImage.GetCenter(Coordinate));
				// Each step is appended after the image's own transform, so the translate to the
				// origin runs first, then the scale, then the translate back. This keeps the image
				// center fixed while it scales.
				tx.Translate(-pt.X, -pt.Y, Matrix2dOrder.Matrix2dOrderAppend);

				// Any direction other than the three listed adds no scale step, so the translate
				// out and back leaves the image unchanged.
				switch (direction)
				{
					case ScaleDirection.Both:
						tx.Scale(scale, scale, Matrix2dOrder.Matrix2dOrderAppend);
						break;
					case ScaleDirection.Horizontal:
						tx.Scale(scale, 1, Matrix2dOrder.Matrix2dOrderAppend);
						break;
					case ScaleDirection.Vertical:
						tx.Scale(1, scale, Matrix2dOrder.Matrix2dOrderAppend);
						break;
				}

				tx.Translate(pt.X, pt.Y, Matrix2dOrder.Matrix2dOrderAppend);

				_drawImage.MatrixData = tx.MatrixData;
				CommandManager.Commit();

				FirebaseAnalyticsHelper.LogEvent(FirebaseEvent.SetScale);
			}
		}
	}
}
