/*
 * Lets the user drag over the plan and give the current area product to the region, wall layer
 * region or stairway under the finger. Each Pan update hit-tests again and stores the targets in
 * fields. Draw reads those fields to preview the target with a half-transparent fill. When the
 * gesture ends, AssignProduct writes the product inside command-manager transactions. If an
 * underlay or adhesive would differ from one already on the target, the user is first asked
 * whether to append or replace. Finish clears the point and the product.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using AndroidX.AppCompat.App;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Preferences;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Gestures;
using Gartatec.Droid.Utils;
using Gartatec.ValvoLio;
using Gartatec.Production;
using Gartatec.Revertible;
using ShapeType = Gartatec.Fep.Model.ShapeType;

namespace Gartatec.Fep.Tools
{
	public class AssignAreaProductTool : BaseAssignProductTool
	{
		#region Constructors and Destructor

		public AssignAreaProductTool(ToolManager toolManager)
			: base(toolManager)
		{
		}

		#endregion
		#region Private members

		/// <summary>
		/// Targets of the latest Pan update; Draw and AssignProduct read them, so they always match
		/// the last touch position.
		/// </summary>
		private IPlanRegion _planRegion;
		private IStairway _stairway;
		private IFepWall _wall;
		private Matrix _wallMatrix;

		#endregion

		#region Public Methods

		public override void Pan(PanGestureRecognizer gestureRecognizer)
		{
			base.Pan(gestureRecognizer);

			_devicePoint = gestureRecognizer.GetLocation(0).ToPoint2d();
			var logicPos = DeviceToLogical(_devicePoint.Value);

			// Hit order: a wall, then a layer region on that wall; with no wall, a plan region at
			// the logical point; with no region, a stairway. A region whose parent is a stairway
			// also sets the stairway, so AssignProduct then treats it as a stairway.
			_stairway = null;
			_wall = LayerContext.HitTestWall(_devicePoint.Value) as IFepWall;
			_planRegion = LayerContext.HitTestWallLayerRegion(_wall, _devicePoint.Value, Coordinate);

			if (_wall == null)
				_planRegion = LayerContext.HitTestPlanRegion(logicPos);
			if (_planRegion == null)
				_stairway = LayerContext.HitTestStairway(logicPos);
			else if (_planRegion.Parent is Model.IStairway)
				_stairway = _planRegion.Parent as Model.IStairway;

			if (gestureRecognizer.IsDone)
			{
				// Two or more touches at the end of the gesture append without asking.
				if (gestureRecognizer.NumberOfTouches >= 2)
				{
					AssignProduct(true);
				}
				else
				{
					// The dialog cannot be dismissed, and each of its buttons finishes or cancels
					// on its own, so the return skips Finish and the refresh here.
					if (IsProductDifferentAndAssigned() &&
						IsProductUnderlayOrAdhesive(_product))
					{
						new AlertDialog.Builder(Host.Activity)
							.SetMessage(Resource.String.replace_product_prompt)
							.SetPositiveButton(Resource.String.append, (a, b) => AssignAndFinish(true))
							.SetNegativeButton(Resource.String.replace, (a, b) => AssignAndFinish(false))
							.SetNeutralButton(Resource.String.cancel, (a, b) => CancelAssign())
							.SetCancelable(false)
							.Show();
						return;
					}

					AssignProduct(false);
				}

				Finish();
			}

			RefreshToolView();
		}

		public override void Draw(Canvas canvas)
		{
			base.Draw(canvas);

			DrawerManager.DrawScheme.SetDefaultFillPaint(Paint);
			Paint.Color = _product.DisplayColor.ToColor();
			canvas.Save();

			// Half alpha keeps the plan under the preview visible.
			Paint.Alpha = 128; // fixed alpha
			// A region is previewed only if it accepts the product; otherwise the preview falls
			// back to the stairway units, or to a square around the touch point.
			if (_planRegion != null && _planRegion.AreaAssignment.CanAssign(_product))
			{
				if (_wall != null)
				{
					// The wall matrix maps the region path onto the drawn wall, and only when
					// walls are shown.
					if (DrawerManager.ViewOption.WallVisible)
					{
						_wallMatrix = _wall.GetWallMatrix(LayerContext);
						canvas.Concat(_wallMatrix);
					}
				}

				_planRegion.GeoRegion.CreatePath(Coordinate, _path);
				canvas.DrawPath(_path, Paint);
			}
			else if (_stairway != null)
			{
				foreach (var unit in _stairway.Units)
				{
					unit.GeoRegion.CreatePath(Coordinate, _path);
					canvas.DrawPath(_path, Paint);
				}
			}
			else if (_devicePoint.HasValue)
			{ // draw indicator rect
				canvas.DrawRect(
					(float)_devicePoint.Value.X - _indicatorSize,
					(float)_devicePoint.Value.Y - _indicatorSize,
					(float)_devicePoint.Value.X + _indicatorSize,
					(float)_devicePoint.Value.Y + _indicatorSize,
					Paint);
			}
			// Restore undoes the wall Concat so later drawing is not transformed.
			canvas.Restore();
		}

		public override void Finish()
		{
			base.Finish();
			_devicePoint = null;
			_product = null;
		}

		#endregion
		#region Private methods

		private void AssignProduct(bool append)
		{
			// All stair regions share one transaction, committed if any Assign returns true; for
			// example, if only one of three regions accepts the product, it still commits.
			if (_stairway != null)
			{
				using (_stairway.Model.CommandMgr.Start("", false))
				{
					var fepStairway = _stairway as IFepStairway;
					var succeeded = false;
					foreach (var stairPlanRegion in fepStairway.StairRegions)
					{
						if (stairPlanRegion.AreaAssignment.Assign(_product, append))
							succeeded = true;
					}
					if (succeeded)
						_stairway.Model.CommandMgr.Commit(false);
					else
						_stairway.Model.CommandMgr.Cancel();
				}

				FirebaseAnalyticsHelper.LogAssignProductEvent(FirebaseContent.AreaProduct, _product.TradeString, FirebaseMethod.ShapeAssignment);
				return;
			}

			if (_planRegion == null)
				return;

			DoAssignProduct(_planRegion, append);
			// With several shapes selected, the product also goes to every plan region of each
			// other selected room's floor. If the hit region lies under an elevation shape, the
			// method returns early and the analytics event is not logged.
			if (LayerContext.SelectionCount > 1)
			{
				var levelShape = Shape.GetParentShape(_planRegion, ShapeType.Elevation);
				if (levelShape != null)
					return;
				var seletedRoom = Shape.GetParentShape(_planRegion, ShapeType.Room);

				foreach (var selItem in LayerContext.Selection)
				{
					if (selItem != null && seletedRoom != selItem)
					{
						if (selItem is IFepRoom room)
						{
							var floor = room.Floor as IFepFloor;
							foreach (var planRegion in floor.PlanRegions)
							{
								DoAssignProduct(planRegion, append);
							}
						}
					}
				}
			}

			FirebaseAnalyticsHelper.LogAssignProductEvent(FirebaseContent.AreaProduct, _product.TradeString, FirebaseMethod.ShapeAssignment);
		}

		/// <summary>
		/// True when the target already holds an area adhesive or underlay whose model differs from
		/// _product. The region is checked before the stairway, and a null assignment gives false.
		/// </summary>
		private bool IsProductDifferentAndAssigned()
		{
			if (_planRegion is IPlanRegion planRegion)
			{
				var assignment = planRegion.AreaAssignment;
				if (assignment == null)
					return false;
				return IsProductDifferent(assignment.Products);
			}

			if (_stairway is Model.IStairway stairway)
			{
				var products = stairway.GetShapeAssignProduct();
				return IsProductDifferent(products);
			}
			return false;
		}

		private bool IsProductDifferent(IEnumerable<IProduct> products)
		{
			foreach (var areaProduct in products)
			{
				// Only products assigned by area and of adhesive or underlay type count; an empty
				// list gives false.
				var productType = areaProduct.ProdTypeExt.ProdType;
				if (areaProduct.AssignType == AssignType.Area &&
					productType is ProductType.AreaAdhesive or ProductType.AreaUnderlay)
				{
					// check the same product
					if (!areaProduct.IsSameWith(_product, ProdCompareType.Model))
						return true;
				}
			}
			return false;
		}

		private bool IsProductUnderlayOrAdhesive(IProduct p)
		{
			if (p == null)
				return false;
			return p.ProdTypeExt.ProdType is ProductType.AreaUnderlay or ProductType.AreaAdhesive;
		}

		private void AssignAndFinish(bool append)
		{
			AssignProduct(append);
			Finish();
			RefreshToolView();
		}

		/// <summary>
		/// Each region gets its own transaction, cancelled when Assign reports no change.
		/// </summary>
		private void DoAssignProduct(IPlanRegion planRegion, bool isAppend)
		{
			// Assign Product to selected area

			using (planRegion.Model.CommandMgr.Start("", false))
			{
				if (planRegion.AreaAssignment.Assign(_product, isAppend))
					planRegion.Model.CommandMgr.Commit(false);
				else
					planRegion.Model.CommandMgr.Cancel();
			}
		}

		#endregion
	}
}
