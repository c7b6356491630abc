/*
 * Hosts a cut view that draws the project's roll estimate and lets roll tools edit it. The
 * fragment is the tool host, and its context, coordinate and model-view properties read from the
 * cut view and its context, so they can only be used after OnCreateView. Menu actions pick a roll
 * product, relayout the sheet, push T-seam tools, or open the estimate-option activity, whose
 * result is applied in OnActivityResult inside a command scope. The shared view model's
 * roll-estimate live data pushes each new estimate into the cut view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

using Gartatec.Droid;
using Gartatec.Droid.App;
using Gartatec.Droid.Lifecycle;
using Gartatec.Revertible;
using Gartatec.Production;

using Gartatec.Fep.App.Diagram;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Tools;
using Gartatec.Fep.Views;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Model;
using Gartatec.Fep.Dialogs;
using Gartatec.Droid.Widget;
using Gartatec.Utilities;

namespace Gartatec.Fep.App
{
	public class CutSheetFragment : StackFragment, IRollToolHost
	{
		const string PROJECT_ID_KEY = "project_id_key";


		public static CutSheetFragment NewInstance(string projectId)
		{
			var args = new Bundle();
			args.PutString(PROJECT_ID_KEY, projectId);
			var fragment = new CutSheetFragment
			{
				Arguments = args
			};
			return fragment;
		}

		DiagramViewModel _viewModel;
		CutView _cutView;
		ToolManager _toolManager;

		public ModelContext ModelContext
		{
			get
			{
				return _viewModel.ModelContext;
			}
		}

		public Coordinate Coordinate
		{
			get
			{
				return _cutView.CutContext.Coord;
			}
		}

		public View DiagramView
		{
			get;
			set;
		}

		public View ModelView
		{
			get { return _cutView; }
		}

		public RollContext RollContext
		{
			get
			{
				return _cutView.CutContext;
			}
		}

		Activity IToolHost.Activity
		{
			get { return this.Activity; }
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			Activity.Title = GetString(Resource.String.cut_sheet);

			var projectId = Arguments.GetString(PROJECT_ID_KEY);

			_viewModel = DiagramViewModel.CreateViewModel(Activity, projectId);

			// Each new estimate published by the view model is handed to the cut view to draw.
			_viewModel.LdRollEstimate.Observe(this, new CustomObserver((ld) =>
			{
				_cutView.RollResult = _viewModel.RollEstimateResult;
			}));

			// The manager is built with the roll selection tool type, and PushTool adds further
			// tools through it with this fragment as host.
			_toolManager = new ToolManager(typeof(RollSelectTool))
			{
				Host = this
			};


			// Seeds the product that Optimize and OnActivityResult use with the product of any
			// estimate already present; it stays null when there is none.
			_currentProduct = _viewModel.RollEstimateResult?.RollProduct;

		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			this._cutView = new CutView(Activity)
			{
				ToolManager = _toolManager,
				LayoutParameters = new ViewGroup.LayoutParams(-1, -1)
			};
			return _cutView;
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			// On pads nothing is added to the menu here, not even the base entries.
			if (!ValvoLio.Setting.Setting.IsPad())
			{
				base.OnCreateOptionsMenu(menu, inflater);
				inflater.Inflate(Resource.Menu.cut_sheet_menu, menu);

				// The extra item uses an image action view, so its taps arrive through this Click
				// handler rather than OnOptionsItemSelected.
				var extraMenuIcon = (ImageView)(menu.FindItem(Resource.Id.menu_extra).ActionView);
				extraMenuIcon.SetImageResource(Resource.Drawable.more);
				extraMenuIcon.Click += CutSheetMenuClick;
			}
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Resource.Id.menu_cut_list:
					ShowCutListDialog();
					break;
				case Resource.Id.product_menu:
					ShowSelectProjectProductDialog();
					break;
			}
			return base.OnOptionsItemSelected(item);
		}

		void CutSheetMenuClick(object sender, EventArgs er)
		{
			var popupMenu = new PopupMenu(this.Context, sender as View);
			popupMenu.Inflate(Resource.Menu.cut_sheet_extra_menu);
            // The check mark mirrors the global overlap setting each time the popup is built, and
            // choosing that item flips the shared setting.
            popupMenu.Menu.FindItem(Resource.Id.menu_allow_cut_overlap).SetChecked(FepShapeSettings.GeneralSetting.AllowCutOverlapping);
            popupMenu.MenuItemClick += (s, e) =>
			{
				switch (e.Item.ItemId)
				{
					case Resource.Id.menu_relayout_cut_sheet:
						RelayoutCutSheet();
						break;
					case Resource.Id.menu_addT_seam:
						PushTool(typeof(CutSheetAddTSeamTool));
						break;
					case Resource.Id.menu_add_even_t_seam:
						PushTool(typeof(CutSheetAddEvenTSeamTool));
						break;
					case Resource.Id.menu_optimize:
						Optimize();
						break;
                    case Resource.Id.menu_allow_cut_overlap:
                        FepShapeSettings.GeneralSetting.AllowCutOverlapping = !FepShapeSettings.GeneralSetting.AllowCutOverlapping;
                        break;
				}
			};
			popupMenu.Show();
		}

		void ShowCutListDialog()
		{
			// Nothing happens unless a caller has set CutListItemClick, which receives the current
			// estimate and may get null.
			CutListItemClick?.Invoke(_viewModel.RollEstimateResult);
		}

		public Action<IRollEstimateResult> CutListItemClick;

		void RelayoutCutSheet()
		{
			_viewModel.RelayoutCutSheet();
		}

		void Optimize()
		{
			var model = ModelContext.Model as IFepModel;
			// The option screen is seeded from the model and the current product and is launched
			// with request code 1000, which OnActivityResult matches.
			var option = RollEstimateOptionActivity.CreateRollEstimateOption(model, _currentProduct);
			var product = this._viewModel.RollEstimateResult?.Product;
			var rollproducts = ProductExtensions.GetRollEstimateProduct(model, product);
			var intent = RollEstimateOptionActivity.CreateIntent(this.Context, option, model, new List<IProduct>() { _currentProduct }, string.Empty, true, false, rollproducts);
			this.StartActivityForResult(intent, 1000);
		}

		List<IProduct> _products;
		private IProduct _currentProduct;
		void ShowSelectProjectProductDialog()
		{
			// The product list is built once and then cached; it holds the model's roll products
			// that are assigned to some shape.
			if (_products == null)
			{
				var model = ModelContext.Model as IFepModel;
                var ps = Gartatec.Fep.FepModel.ShapeHelper.GetShapeAssignProduct(model);

                _products = model.Products.Where((p) => p is IRollProduct && ps.Contains(p)).ToList();
			}
			var dialog = new SelectProjectProductDialog(Activity)
			{
				Products = _products
			};
			dialog.ItemClicked += (s, e) =>
			{
				var product = dialog.GetItem(e.Position);
				var estimateArea = this.ModelContext.GetEstimateArea();
				SelectProduct(product, estimateArea);
				dialog.Dismiss();
			};
			dialog.Show();
		}
		public void ShowProductWaste(string waste)
		{
			
		}


		private void SelectProduct(IProduct product, IEstimateArea estimateArea)
		{	
			if (product != null)
			{
				// Products that are not area products leave the current estimate and product unchanged.
				if (product.AssignType != AssignType.Area)
				{
					return;
				}

				// Only a roll estimate replaces the view model's estimate; for any other result
				// the old estimate stays, but the waste text and _currentProduct still follow the
				// new product.
				var result = estimateArea.GetEstimateResult(product, false, false) as IRollEstimateResult;
				if (result != null)
				{
					_viewModel.RollEstimateResult = result;
				}

				var sheetResult = estimateArea.GetEstimateResult(product, false, false);
				var waste = sheetResult == null ? string.Empty : sheetResult.WasteRatioString;
				ShowProductWaste(waste);
				_currentProduct = product;
			}
			else
			{
				// Choosing no product clears the estimate in the view model.
				_viewModel.RollEstimateResult = null;
			}
		}

		public override void OnActivityResult(int requestCode, int resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			if (requestCode == 1000 && resultCode == (int)Result.Ok)
			{
				var option = RollEstimateOptionActivity.GetRollEstimateOptionData(data);
				// The re-estimate runs between Start and Commit of the model's command manager, so
				// the change is grouped in one committed command.
				using (ModelContext.Model.CommandMgr.Start())
				{
					ModelHelper.ReestimateRollResult(ModelContext.FepModel, true, new List<IProduct>() { _currentProduct }, option);
					ModelContext.Model.CommandMgr.Commit();
				}

				// Redraws the cut view so it shows the re-estimated result.
				this._cutView.Invalidate();
			}

		}

		public void PushTool(Type toolType, params object[] args)
		{
			_toolManager.Push(toolType, args);
		}

		public void HighLightRollCut(ICut cut)
		{
			// The highlighted cut is kept in the shared roll context, and the redraw lets the view
			// paint it.
			_cutView.CutContext.HighLightedCut = cut;
			_cutView.Invalidate();
		}

        public void LoginForAction(Action action)
        {
            // The action runs only when the user is logged in; otherwise a login tip is shown and
            // the action is dropped, not kept for later.
            if(M2AccountHelper.IsLogined())
            {
                if (action != null)
                {
                    action();
                }
            }
            else
            {
                LoginHelper.ShowLoginTip(this);
            }
        }
    }
}
