/*
 * Shows the project's tile patterns as a draggable list and keeps it in step with the model. The
 * list is rebuilt whenever the model reports a product-collection or estimate change, or the
 * fragment becomes visible. Each row has a popup menu: edit opens a dialog and applies the result
 * through the model's ModifyProduct, and delete asks for confirmation, then removes the pattern
 * inside a command-manager scope. Asynchronously loaded thumbnails redraw only their own row.
 * OnCreate builds the adapter and subscribes to events, OnDestroy unsubscribes, and OnCreateView
 * depends on the adapter already existing.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Widget;
using Gartatec.Fep;
using Gartatec.Fep.App;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Graphics;
using Gartatec.Production;
using Gartatec.Revertible;
using System;
using System.Collections.Generic;

namespace Gartatec.Fep.App
{
    public class ByPatternFragment : BaseProductsFragment
    {
        /// <summary>
        /// Built in OnCreate, before any view exists, so it outlives view recreation and keeps its
        /// data between OnCreateView calls.
        /// </summary>
        protected ByPatternAssignmentRecyclerViewAdapter _adapter;
        /// <summary>
        /// Null until OnCreateView runs; the thumbnail handler uses it to post row updates onto the
        /// UI thread.
        /// </summary>
        private Views.DragRecyclerView _dragRecyclerView;

        /// <summary>
        /// Shared app-wide loader, so the handler attached in OnCreate must be detached in
        /// OnDestroy or it keeps this fragment reachable.
        /// </summary>
        private Graphics.PatternThumbnailLoader PatternThumbnailLoader => AppContext.Default.PatternThumbnailLoader;

        public override bool UserVisibleHint
        {
            get { return base.UserVisibleHint; }
            set
            {
                base.UserVisibleHint = value;
                // The setter can run before OnCreate has built the adapter; the null check stops
                // RefreshData from touching a missing adapter.
                if (value && _adapter != null)
                {
                    RefreshData();
                }
            }
        }

        public static ByPatternFragment NewInstance(string projectId)
        {
            return new ByPatternFragment
            {
                Arguments = CreateArguments(projectId)
            };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _fepModel.ProductCollectionChanged += FepModelProductCollectionChanged;
            _fepModel.EstimateResultChanged += FepModelEstimateResultChanged;

            PatternThumbnailLoader.ImageLoaded += PTLoaderImageLoaded;

            _adapter = new ByPatternAssignmentRecyclerViewAdapter
            {
                Data = LoadData()
            };
            // The menu gets the row position as it is at click time; later actions re-resolve the
            // row because the list can be rebuilt meanwhile.
            _adapter.ItemMenuClicked += (s,e) => ShowTilePatternMenu(e.View,(int)e.Position);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // The model and the loader outlive the fragment, so the handlers are removed here to
            // stop refreshes reaching a destroyed fragment.
            _fepModel.ProductCollectionChanged -= FepModelProductCollectionChanged;
            _fepModel.EstimateResultChanged -= FepModelEstimateResultChanged;

            PatternThumbnailLoader.ImageLoaded -= PTLoaderImageLoaded;
        }

        private void FepModelProductCollectionChanged(object s, EventArgs e)
        {
            RefreshData();
        }

        private void FepModelEstimateResultChanged(object s, FepModel.EstimateResultChangedEventArgs e)
        {
            RefreshData();
        }

        private void PTLoaderImageLoaded(object s, ImageLoadedEventArgs<Gartatec.Production.ITilePattern> e)
        {
            // Post queues the lookup on the view's UI thread; if no view has been created yet, the
            // null-conditional skips the update entirely.
            _dragRecyclerView?.Post(() =>
            {
                // Rows are matched by reference equality of the product with the loaded id; only
                // that row is rebound, and -1 means the pattern is no longer listed.
                var i = _adapter.Data.FindIndex(p => p.Product == e.Id);
                if (i >= 0)
                {
                    _adapter.NotifyItemChanged(i);
                }
            });
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The drag payload is the row's product, but CanPerformDrag returns false here, so
            // dragging stays off unless a subclass overrides it.
            _dragRecyclerView = new Views.DragRecyclerView(this.Activity)
            {
                DragDataFunc = p => _adapter.GetItem(p).Product,
                CanPerformDragFunc = CanPerformDrag,
                DrawDragShadowAction = DrawDragShadow
            };

            _dragRecyclerView.SetLayoutManager(new LinearLayoutManager(this.Activity));
            _dragRecyclerView.SetAdapter(_adapter);         

            return _dragRecyclerView;
        }

        public override void RefreshData( )
        {
            // Replaces the whole list and rebinds every row, so any earlier position may now point
            // at a different pattern.
            _adapter.Data = LoadData();
            _adapter.NotifyDataSetChanged();
        }

        protected List<PatternItem> LoadData( )
        {
            // One PatternItem per model tile pattern in model order, so adapter positions match
            // TilePatterns indices as of this load.
            var data = new List<PatternItem>();

            foreach (var pp in _fepModel.TilePatterns)
            {
                var item = new PatternItem(pp);
                data.Add(item);
            }
            return data;
        }

        protected virtual bool CanPerformDrag(int position)
        {
            return false;
        }

        /// <summary>
        /// A single Paint is reused for every drag shadow; each draw resets it with SetDefaultPaint
        /// before changing the alpha.
        /// </summary>
        private Android.Graphics.Paint _paint = new Android.Graphics.Paint();
        private void DrawDragShadow(Android.Graphics.Canvas canvas, Android.Graphics.PointF point, int position)
        {
            var item = _adapter.GetItem(position);
            if (item == null)
            {
                return;
            }
            var tp = item.Product as ITilePattern;
            // w is 100 dip in pixels; at density 2.0 it is 200, and the shadow is a w-by-w square
            // centred on the touch point, e.g. touch (300,400) draws from (200,300).
            var w = Gartatec.Droid.Utils.DeviceUtil.Dip2Px(this.Activity, 100);

            // The cached thumbnail is preferred; without one, a bitmap of the pattern is rendered
            // at w by w for this draw.
            var bmp = PatternThumbnailLoader.GetImage(tp);
            if (bmp == null)
            {
                bmp = tp.CreateBitmap(_paint, w, w, null);
            }

            Gartatec.Fep.Drawing.DrawerManager.DrawScheme.SetDefaultPaint(_paint);
            // 128 of 255 gives roughly half-transparent shadows.
            _paint.Alpha = 128;
            canvas.DrawBitmap(bmp, point.X - w / 2, point.Y - w / 2, _paint);
        }

        private void ShowTilePatternMenu(View view, int position)
        {
            var popup = new PopupMenu(view.Context, view);
            popup.Inflate(Resource.Menu.pattern_assignment_context_controller);
            popup.MenuItemClick += (s, e) =>
            {
                var itemId = e.Item.ItemId;
                if (itemId == Resource.Id.action_delete)
                {
                    ConfirmToDeletePattern(position);
                }
                else if (itemId == Resource.Id.action_edit)
                {
                    EditPattern(position);
                }
            };
            popup.Show();

        }

        private void EditPattern(int position)
        {
            var pItem = _adapter.GetItem(position);
            // Rows whose product is not an ITilePattern are ignored.
            var tp = pItem?.Product as ITilePattern;
            if (tp == null)
            {
                return;
            }
            // On confirm, the dialog's DataContext holds the edited pattern; the model is flagged
            // modified only when ModifyProduct reports success, and the dialog closes in either
            // case.
            EditPatternDialogFragment.Create(this, tp, _fepModel.CurrentProductDatabase, (d)=>
            {
                var tp2 = d.DataContext;
                if (_fepModel.ModifyProduct(tp, tp2))
                {
                    _fepModel.Modified = true;
                }
                d.Dismiss();
            }).Show(this.ChildFragmentManager, string.Empty);
        }

        private void ConfirmToDeletePattern(int position)
        {
            // The product is captured now, not the position, because the list may be rebuilt while
            // the dialog is open; the index is looked up again on confirm.
            var target = _adapter.GetItem(position)?.Product;
            new AlertDialog.Builder(this.Activity)
                .SetTitle(Resource.String.confirm_to_delete)
                .SetMessage(Resource.String.confirm_to_delete_pattern)
                .SetPositiveButton(Resource.String.confirm, delegate (object a, DialogClickEventArgs b)
                {
                    var i = _adapter.Data.FindIndex(p => p.Product == target);
                    // If the product has left the list meanwhile, confirming does nothing.
                    if (target != null && i >= 0)
                    {
                        DeletePattern(i);
                    }
                })
                .SetNegativeButton(Resource.String.cancel, delegate (object a, DialogClickEventArgs b)
                {

                })
                .Show();
        }

        private void DeletePattern(int position)
        {
            var item = _adapter.GetItem(position);
            if (item == null)
            {
                return;
            }
            var tp = item.Product as ITilePattern;
            if (tp == null)
            {
                return;
            }
            // Stops a second removal of a pattern the model no longer holds.
            if (!_fepModel.TilePatterns.Contains(tp))
            {
                return;
            }

            // The removal runs inside a command-manager scope and is committed there, so it goes
            // through the model's command handling as one step.
            using (_fepModel.CommandMgr.Start("", false, nameof(DeletePattern)))
            {
                _fepModel.RemoveTilePattern(tp);
                _fepModel.CommandMgr.Commit(false);
            }
        }
    }

}
