/*
 * Lets the user drag a tile pattern across the plan and drop it on a wall layer region or a floor
 * plan region, showing a translucent preview while dragging. Pan tracks the finger and hit-tests a
 * wall first, falling back to a plan region. When the gesture ends, it either assigns the pattern
 * at once or opens a product-choice dialog whose callbacks finish the work. Draw shows a small
 * bitmap under the finger when nothing is hit; otherwise it shows tiles clipped to the region
 * outline. Assignment runs inside a command transaction, and Finish clears all cached state.
 */
using AndroidX.Fragment.App;
using Gartatec.Fep.App;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Preferences;
using System.Linq;
using Android.Graphics;
using Gartatec.GeometryLib;
using Gartatec.Droid.Utils;
using Gartatec.ValvoLio;
using Gartatec.Production;
using Gartatec.Measurement;
using Android.Graphics.Drawables;
using Gartatec.Droid.Gestures;
using Gartatec.Droid.DetailItems;
using System.Collections.Generic;
using Gartatec.Droid.Firebase;

namespace Gartatec.Fep.Tools
{
    public class AssignPatternTool : DiagramTool
    {
        ITilePattern _tilePattern = null;
        /// <summary>
        /// Cursor indicator bitmap, built once at the indicator size and kept until Clear.
        /// </summary>
        Bitmap _tileBitmap = null;
        /// <summary>
        /// Repeat-tiled drawable used for the region preview; it is rebuilt only when a larger area
        /// is requested.
        /// </summary>
        BitmapDrawable _tileBitmapDrawable = null;
        /// <summary>
        /// 100 dp converted to device pixels, used as both the width and the height of the
        /// indicator.
        /// </summary>
        int _indicatorSize;
        Point2d? _devicePoint = null;

        IPlanRegion _planRegion = null;
        IFepWall _wall = null;
        Matrix _wallMatrix = null;

        public AssignPatternTool(ToolManager toolManager) : base(toolManager)
        {
            _indicatorSize = DeviceUtil.Dip2Px(Host.Activity, 100);
        }

        public override void Enter(params object[] args)
        {
            base.Enter(args);
            if (args != null && args.Length > 0)
            {
                // The first argument must be an ITilePattern; any other type makes this cast
                // throw.
                var tilePattern = (ITilePattern)args[0];
                _tilePattern = tilePattern;
                // The pattern handled by this tool is no longer treated as a user or system
                // template.
                _tilePattern.IsTemplate = false;
                _tilePattern.IsSysTemplate = false;
            }
        }

        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            base.Pan(gestureRecognizer);

            _devicePoint = gestureRecognizer.GetLocation(0).ToPoint2d();
            var point = DeviceToLogical(_devicePoint.Value);

            // Walls are tested before the floor, so a region inside a wall's layer wins over a
            // plan region beneath it.
            _wall = LayerContext.HitTestWall(_devicePoint.Value) as IFepWall;
            _planRegion = LayerContext.HitTestWallLayerRegion(_wall, _devicePoint.Value, Coordinate);
            // With no wall under the finger, the floor is tested using the logical point rather
            // than the device point.
            if (_wall == null)
            {
                _planRegion = LayerContext.HitTestPlanRegion(point, false);
            }

            if (gestureRecognizer.IsDone)
            {
                if (_planRegion != null)
                {
                    // A pattern already in the model is assigned as it is. Otherwise the user
                    // picks products in a dialog, and the tool stays active until a dialog
                    // callback finishes it.
                    if (FepModel.TilePatterns.Contains(_tilePattern))
                    {
                        DoAssignPattern(_planRegion, _tilePattern);
                        Finish();
                    }
                    else
                    {
                        PreAssignPattern();
                    }
                }
                else
                {
                    // Released outside any region, so the drag is abandoned.
                    Clear();
                    Finish();
                }
            }

            RefreshToolView();
        }

        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);

            canvas.Save();

            if (_planRegion == null)
            {
                if (_devicePoint.HasValue)
                {
                    // The indicator is centred on the finger. For example, a size of 300 px with
                    // the finger at (500, 400) gives left 350 and top 250.
                    var left = (int)(_devicePoint.Value.X - _indicatorSize / 2);
                    var top = (int)(_devicePoint.Value.Y - _indicatorSize / 2);

                    DrawerManager.DrawScheme.SetDefaultPaint(Paint);
                    Paint.Alpha = 128;
                    var bitmap = GetTileBitmap(_indicatorSize, _indicatorSize);
                    canvas.DrawBitmap(bitmap, left, top, Paint);
                }
            }
            else
            {
                if (_wall != null)
                {
                    if (DrawerManager.ViewOption.WallVisible)
                    {
                        // A wall region is drawn in the wall's own frame, so its matrix is applied
                        // before the path. This happens only while walls are visible.
                        _wallMatrix = _wall.GetWallMatrix(LayerContext);
                        canvas.Concat(_wallMatrix);
                    }
                }

                var path = ShapeDrawHelper.CreatePath(_planRegion.GeoRegion, Coordinate, null);
                // The region's bounding box in device pixels sizes the drawable. The clip then
                // trims the tiled fill to the actual outline.
                var rect = Coordinate.LogicalToDevice(_planRegion.GeoRegion.BoundingRect).ToRect();
                var tileBitmap = GetTileBitmapDrawable(rect.Width(), rect.Height());
                canvas.ClipPath(path);
                tileBitmap.SetBounds(rect.Left, rect.Top, rect.Right, rect.Bottom);
                tileBitmap.Draw(canvas);
            }

            canvas.Restore();
        }

        public override void Finish()
        {
            base.Finish();
            Clear();
        }

        BitmapDrawable GetTileBitmapDrawable(int width, int height)
        {
            // Reuses the cached drawable unless it is missing or smaller than requested. A larger
            // cached bitmap is kept when the region shrinks. The tiles use the zoom scale at the
            // time they are created.
            if (_tileBitmapDrawable == null ||
                _tileBitmapDrawable.Bitmap.Width < width ||
                _tileBitmapDrawable.Bitmap.Height < height)
            {
                var tileBitmap = _tilePattern.CreateBitmap(Paint, width, height, Coordinate.Scale);
                _tileBitmapDrawable = new BitmapDrawable(tileBitmap);
                _tileBitmapDrawable.SetTileModeXY(Shader.TileMode.Repeat, Shader.TileMode.Repeat);
                _tileBitmapDrawable.Alpha = 128;
            }

            return _tileBitmapDrawable;
        }

        Bitmap GetTileBitmap(int width, int height)
        {
            // Width and height matter only on the first call; later calls return the same bitmap.
            if (_tileBitmap == null)
            {
                _tileBitmap = _tilePattern.CreateBitmap(Paint, width, height);
            }

            return _tileBitmap;
        }

        void PreAssignPattern()
        {
            // The dialog works on a clone, so its edits never touch _tilePattern. The callbacks
            // are, in order: confirm with the chosen products, cancel and exit, and quick-assign.
            var tilePattern = _tilePattern.Clone() as ITilePattern;
            var activity = Host.Activity as FragmentActivity;
            ChoosePatternProductDialogFragment.Create(
                activity,
                FepModel,
                tilePattern,
                d =>
                {
                    DoAssign(d.DataContext, false);

                    d.Dismiss();
                },
                d =>
                {
                    d.Dismiss();
                    Finish();
                    RefreshToolView();
                },
                d =>
                {
                    d.Dismiss();
                    QuickAssign(d.DataContext);
                }
                ).Show(activity.SupportFragmentManager, string.Empty);
        }

        void Clear()
        {
            _tilePattern = null;
            _planRegion = null;
            _devicePoint = null;
            _planRegion = null;
            _tileBitmapDrawable = null;
            // Recycle releases the bitmap's native pixel memory; the drawable is only dropped.
            _tileBitmap?.Recycle();
            _tileBitmap = null;
            _wallMatrix?.Reset();
        }

        void DoAssign(ITilePattern tilePattern, bool isQuickAssign = false)
        {
            // The pattern gets a fresh id that is unique within the model before it is assigned.
            tilePattern.FepID = FepModel.GetUniqueId(tilePattern.FepID);
            if (!isQuickAssign)
            {
                // The normal path resolves the pattern against the current product database. Quick
                // assign skips this step.
                tilePattern = FepModel.GetProductForAssignment(tilePattern, FepModel.CurrentProductDatabase) as ITilePattern;
            }

            DoAssignPattern(_planRegion, tilePattern);
            Finish();
            RefreshToolView();
        }

        void QuickAssign(ITilePattern tilePattern)
        {
            // The base name for generated product ids depends on whether the pattern is
            // plank-based.
            var id = tilePattern.IsPlank ? Resource.String.quick_wood : Resource.String.quick_tile;
            var fepId = Host.Activity.GetString(id);
            // The unit of the generated products follows the current measure system: centimetres
            // for metric, otherwise feet.
            var unit = MeasureSystem.Metric == Measure.CurrentSystem ? ProductUnit.Centimeter : ProductUnit.LinearFeet;

            //当前Pattern
            var pattern = tilePattern.Clone() as ITilePattern;
            pattern.GroutWidth = FepShape.Settings.GetTileSetting(tilePattern).GroutWidth;

            //数据库中没有的颜色
            var pList = new List<IProduct>();
            //循环使用的Pattern的Tile颜色
            var participationPatternTileProductList = pattern.TileProducts
                .Where(p => string.IsNullOrEmpty(p.FepID) || FepModel.IsConflictWithProject(p));
            foreach (ITileProduct tile in participationPatternTileProductList)
            {
                tile.FepID = FepModel.GetUniqueId(fepId);
                tile.Unit = unit;
                //添加到项目颜色中
                var addProduct = FepModel.AddProduct(tile);
                // Only products that AddProduct accepted are removed again below.
                if (addProduct)
                {
                    pList.Add(tile);
                }
            }
            foreach (var product in pList)
            {
                //将添加到项目颜色中又从项目中移除,主要用于背景色及其他不以使用到的颜色（复杂图层）
                FepModel.RemoveProduct(product, false);
            }

            // Passing true skips the product-database lookup in DoAssign.
            DoAssign(pattern, true);
        }

        private void DoAssignPattern(IPlanRegion planRegion, ITilePattern tilePattern)
        {
            // A null region does nothing, and no analytics event is logged.
            if (planRegion == null) return;

            using (var cd = planRegion.Model.CommandMgr.Start())
            {
                // The command is committed only if Assign reports success; otherwise it is
                // cancelled. The using block ends the command scope either way.
                if (planRegion.AreaAssignment.Assign(tilePattern, true))
                {
                    planRegion.Model.CommandMgr.Commit();
                }
                else
                {
                    planRegion.Model.CommandMgr.Cancel();
                }
            }

            // The event is logged whether the command was committed or cancelled.
            FirebaseAnalyticsHelper.LogAssignProductEvent(
                FirebaseContent.AreaProduct, 
                tilePattern.TradeString,
                FirebaseMethod.ShapeAssignment);
        }

    }
}
