/*
 * Places a counted product marker in a plan area at the touch point. Enter takes the product from
 * the first argument. Pan hit-tests a plan area either directly or through a wall, and on gesture
 * end it stores the point relative to that area and opens a count dialog. Confirming the dialog
 * creates the plan count in one committed transaction; both dialog outcomes finish the tool.
 */
using System.Linq;
using Android.Graphics;
using Gartatec.Fep.Dialogs;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Gestures;
using Gartatec.Droid.Utils;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Revertible;

namespace Gartatec.Fep.Tools
{
	public class AssignCountProductTool : DiagramTool
	{
		#region Constructors and Destructor

		public AssignCountProductTool(ToolManager toolManager)
			: base(toolManager)
		{
		}

		#endregion
		#region Public Methods

		public override void Enter(params object[] args)
		{
			base.Enter(args);
			if (args != null && args.Length != 0)
				_product = args[0] as IProduct;
		}

		public override void Pan(PanGestureRecognizer gestureRecognizer)
		{
			base.Pan(gestureRecognizer);

			var devicePoint = gestureRecognizer.GetLocation(0);
			// Shifts the point 96 pixels up and left so the marker shows beside the finger, and
			// hit-testing uses the shifted point too; a touch at (500,400) becomes (404,304).
			_devicePoint = new Point2d(devicePoint.X - 96, devicePoint.Y - 96);
			var logicPos = DeviceToLogical(_devicePoint.Value);
			// A plain area hit wins; otherwise the wall-based area is used. _wall is only updated
			// in that second case.
			_planArea = LayerContext.HitTest(logicPos, s => s is IPlanArea, 0) as IPlanArea;
			if (_planArea == null)
			{
				_wall = LayerContext.HitTestWall(_devicePoint.Value) as IFepWall;
				_planArea = LayerContext.HitTestWallPlanArea(_wall, _devicePoint.Value, Coordinate);
			}
			if (gestureRecognizer.IsDone)
			{
				if (_planArea != null)
				{
					// Wall layer regions need the point mapped into wall coordinates first; other
					// areas convert with DeviceToLogical.
					if (_planArea is IFepWallLayerRegion wallLayerRegion)
					{
						var logicWallPos = LayerContext.TranslateWallPoint(_wall, _devicePoint.Value, Coordinate);
						_planRelativePos = FepShape.GetRelativePos(_planArea, logicWallPos);
					}
					else _planRelativePos = FepShape.GetRelativePos(_planArea, DeviceToLogical(_devicePoint.Value));

					// The return skips RefreshToolView because the dialog callbacks refresh.
					PreAssignProduct(_planRelativePos, _planArea);
					return;
				}
				else
				{
					// With no area, the preview is cleared and the tool ends.
					_devicePoint = null;
					Finish();
				}
			}
			RefreshToolView();
		}

		public override void Draw(Canvas canvas)
		{
			base.Draw(canvas);
			if (_devicePoint == null)
				return;
			PlanCountDrawer.DrawPlanCount(canvas, _devicePoint.Value, _product.DisplayColor.ToColor(), Coordinate, Paint, 1);
		}

		#endregion
		#region Private members

		protected IProduct _product;
		private Point2d? _devicePoint;
		private Point2d? _planRelativePos;

		private IPlanArea _planArea;
		private IFepWall _wall;

		#endregion
		#region Private methods

		private void PreAssignProduct(Point2d? point, IPlanArea planArea)
		{
			var count = 1;
			// The proposed count defaults to 1; for a stairway area it is the sum of step counts,
			// so units with 5 and 7 steps propose 12.
			if (planArea.Parent is IStairway stairway)
				count = stairway.Units.Sum(u => u.StepCount);
			InputCountDialogBuilder.ShowEAProductDialog(Host.Activity, count,
			i =>
			{
				AssignProduct(point, i);
				Finish();
				RefreshToolView();
			},
			() =>
			{
				Finish();
				RefreshToolView();
			});
		}

		private void AssignProduct(Point2d? point, int count)
		{
			if (_planArea == null || point == null)
				return;

			// The stored relative point is turned back into an absolute position inside the area.
			var logicPos = FepShape.GetAbsolutePos(_planArea, point.Value);
			using (_planArea.Model.CommandMgr.Start("", false))
			{
				// Assign Product to selected area
				var planCount = FepShapeFactory.Instance.CreatePlanCount();
				planCount.Position = logicPos.Value;
				planCount.CountAssignment.Assign(_product, false);
				planCount.Repetition = count;
				_planArea.PlanCounts.Add(planCount);

				// Unlike the area tool, the commit here does not check whether Assign succeeded.
				_planArea.Model.CommandMgr.Commit(false);
			}

			FirebaseAnalyticsHelper.LogAssignProductEvent(FirebaseContent.CountProduct, _product.TradeString, FirebaseMethod.ShapeAssignment);
		}

		#endregion
	}
}
