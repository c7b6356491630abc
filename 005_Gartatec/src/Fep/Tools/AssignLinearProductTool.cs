/*
 * A plan tool that lets the user drag over a floor plan, finds the shape under the finger,
 * previews the target in the current product's colour, and on release assigns the linear product
 * to it. Each Pan event reruns a chain of hit tests that fills the target fields, and Draw and
 * AssignProduct then read those same fields in their own priority order. Every assignment path
 * runs inside a command transaction that is committed only when at least one assignment succeeded,
 * and cancelled otherwise. A one-finger release may first ask whether to append or replace. Finish
 * clears the targets.
 */
using Android.Graphics;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Gestures;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Preferences;
using Gartatec.ValvoLio;
using Gartatec.Production;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.Tools
{
    public class AssignLinearProductTool : BaseAssignProductTool
    {
        /// <summary>
        /// Hit-test results written by Pan and read by Draw, ContainOtherNoSufaceProduct and
        /// AssignProduct. More than one can be set at once, for example _planShape together with
        /// _floor.
        /// </summary>
        IFloor _floor;
        IPlanShape _planShape;
        IFloorLine _floorLine;
        IStairway _stairway;
        /// <summary>
        /// The wall found by the last wall hit test. Draw uses its matrix when _planShape is a wall
        /// layer border, and this class's Finish does not clear it.
        /// </summary>
        IFepWall _wall;
        public AssignLinearProductTool(ToolManager toolManager)
            : base(toolManager)
        {

        }
        /// <summary>
        /// Highlights the current target at half alpha in the product's display colour. Only the
        /// first matching branch draws. When nothing was hit but a finger position is known, it
        /// falls back to a square under the finger.
        /// </summary>
        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);

            DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
            Color strokeColor = _product.DisplayColor.ToColor();
            Paint.Color = strokeColor;
            Paint.Alpha = 128;

            // Save and Restore keep the wall matrix concatenated below from leaking into later
            // drawing on this canvas.
            canvas.Save();

            if (_planShape is IWallLayerBorder border)
            {
                // The border's line is drawn through the wall's matrix rather than in plain plan
                // coordinates.
                var matrix = _wall.GetWallMatrix(LayerContext);
                canvas.Concat(matrix);

                Paint.StrokeWidth = 4f;
                DrawHelper.DrawLine(canvas, border.GeoLine, Coordinate, Paint);
            }
            else if (_planShape is IFepDoor door)
            {
                // Door, floor and floor-line widths scale with Coordinate.Scale, while border and
                // plan-line widths are fixed in pixels.
                Paint.StrokeWidth = 4 * (float)Coordinate.Scale;
                var line = door.GetMiddleLine();
                DrawHelper.DrawLine(canvas, line, Coordinate, Paint);
            }
            else if (_planShape is IPlanLine planLine)
            {
                Paint.StrokeWidth = 8;
                DrawHelper.DrawLine(canvas, planLine.GeoLine, Coordinate, Paint);
            }
            else if (_floor != null)
            {
                Paint.StrokeWidth = 8 * (float)Coordinate.Scale;
                DrawHelper.DrawPolygon(canvas, _floor.GeoRegion, Coordinate, Paint);
            }
            else if (_stairway != null)
            {
                foreach (var stairUnit in _stairway.Units)
                {
                    StairwayDrawer.DrawLinearAssignment(canvas, Coordinate, stairUnit, strokeColor, Paint);
                }
            }
            else if (_floorLine != null)
            {
                Paint.StrokeWidth = 8 * (float)Coordinate.Scale;
                DrawHelper.DrawLine(canvas, _floorLine.GeoLine, Coordinate, Paint);
            }
            else if (_devicePoint != null)
            {
                // The square spans _indicatorSize on each side of the device point, drawn without
                // the wall matrix. For example, a size of 10 at (100, 200) fills x 90 to 110 and y
                // 190 to 210.
                Paint.SetStyle(Paint.Style.Fill);
                canvas.DrawRect(
                    (float)_devicePoint.Value.X - _indicatorSize,
                    (float)_devicePoint.Value.Y - _indicatorSize,
                    (float)_devicePoint.Value.X + _indicatorSize,
                    (float)_devicePoint.Value.Y + _indicatorSize, Paint);
            }

            canvas.Restore();
        }
        /// <summary>
        /// Re-targets on every pan event and assigns on release. A two-finger release always
        /// appends. A one-finger release can open a dialog instead and then returns early, so the
        /// fields stay set until the dialog's callback uses them.
        /// </summary>
        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            base.Pan(gestureRecognizer);

            // Only the first touch is used. The device point feeds the wall hit tests, and its
            // logical conversion feeds the rest.
            _devicePoint = gestureRecognizer.GetLocation(0).ToPoint2d();
            var modelPoint = Coordinate.DeviceToLogical(_devicePoint.Value);

            // _planShape and _wall are not cleared here. Each is overwritten by its
            // own hit test, or only read when the earlier test missed.
            _floorLine = null;
            _floor = null;
            _stairway = null;

            _planShape = LayerContext.HitTestOpening(modelPoint) as IPlanShape;
            if (_planShape == null)
            {
                // Runs only when no opening was hit. The wall and border tests take device
                // coordinates, unlike the other hit tests.
                _wall = LayerContext.HitTestWall(_devicePoint.Value) as IFepWall;
                _planShape = LayerContext.HitTestWallBorder(_wall, _devicePoint.Value, Coordinate);
            }
            if (_planShape == null)
            {
                // Floor lines are searched only when neither an opening nor a wall border was hit.
                _floorLine = LayerContext.HitTest(modelPoint, s => s is IFloorLine, 0) as IFloorLine;
            }
            if (_planShape == null && _floorLine == null)
            {
                _planShape = LayerContext.HitTest(modelPoint, s => s is IPlanLine, 0) as IPlanLine;
            }
            // The floor is tested even when _planShape is set, so both can hold at once.
            // DoAssignProduct relies on this to reach the floor's prism from a plan line.
            if (_floorLine == null)
            {
                _floor = LayerContext.HitTest(modelPoint, s => s is IFloor, 0) as IFloor;
            }
            // A stairway is looked for only when no floor was found.
            if (_floor == null)
            {
                _stairway = LayerContext.HitTestStairway(modelPoint);
            }

            if (gestureRecognizer.IsDone)
            {
                // With two or more touches, the product is appended directly and no replace prompt
                // is shown.
                if (gestureRecognizer.NumberOfTouches >= 2)
                {
                    AssignProduct(true);
                }
                else
                {
                    // The prompt appears only when the target already carries a different linear
                    // product and the current product is not an eraser. Because
                    // SetCancelable(false) is set, the user must choose Append, Replace or Cancel.
                    if (ContainOtherNoSufaceProduct() && !FepShape.IsEraserProduct(_product))
                    {
                        new AndroidX.AppCompat.App.AlertDialog.Builder(Host.Activity)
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

            // Runs on every pan event, so the preview follows the finger while dragging.
            RefreshToolView();
        }
        /// <summary>
        /// Drops the targets so the next Draw or AssignProduct sees none of them. _wall is left
        /// unchanged here.
        /// </summary>
        public override void Finish()
        {
            base.Finish();

            _floor = null;
            _planShape = null;
            _floorLine = null;
            _stairway = null;
        }

        /// <summary>
        /// Decides whether to ask before assigning. It checks the target in this order: the floor
        /// line, then a floor with no plan shape, then a stairway, then a plan line. Each check
        /// reports whether that target already holds a linear product that differs from _product.
        /// </summary>
        bool ContainOtherNoSufaceProduct()
        {
            // && binds tighter than ||, so the Linear assign type is required only for
            // LinearRegular. Trim and Transition match regardless of assign type.
            if (_product.AssignType == AssignType.Linear && _product.ProdTypeExt.ProdType == ProductType.LinearRegular
                || _product.ProdTypeExt.ProdType == ProductType.Trim
                || _product.ProdTypeExt.ProdType == ProductType.Transition)
            {
                if (IsProductDifferent(_floorLine))
                {
                    return true;
                }
                else if (_floor != null && _planShape == null)
                {
                    // A floor triggers the prompt if any one of its floor lines has a wall base
                    // with a differing product.
                    foreach (var floorLine in _floor.FloorLines)
                    {
                        if (IsProductDifferent(floorLine))
                        {
                            return true;
                        }
                    }
                }
                else if (_stairway != null)
                {
                    var products = _stairway.GetShapeAssignProduct();
                    return IsProductDifferent(products);
                }
                else if (_planShape is IPlanLine line)
                {
                    var products = line.LinearAssignment?.Products;
                    return IsProductDifferent(products);
                }
            }
            return false;
        }
        /// <summary>
        /// Climbs two parent levels to a prism, finds the wall built on this floor line, and
        /// compares that wall's base-layer products. Any missing link in that chain yields false.
        /// </summary>
        bool IsProductDifferent(IFloorLine line)
        {
            if (line == null)
            {
                return false;
            }

            if (!(line.Parent.Parent is IPrism prism))
                return false;

            var wall = prism.Walls.FirstOrDefault(w => w.FloorLine == line);
            if (wall == null)
            {
                return false;
            }

            var wallBaseLayer = wall.WallBaseLayer;
            if (wallBaseLayer == null)
            {
                return false;
            }

            var products = wallBaseLayer.GetShapeAssignProduct();
            return IsProductDifferent(products);
        }
        /// <summary>
        /// Returns true at the first line-type product that is not the same as _product. Null or
        /// empty input yields false.
        /// </summary>
        bool IsProductDifferent(IEnumerable<IProduct> products)
        {
            if (products == null)
                return false;

            foreach (IProduct product in products)
            {
                // Same precedence as above, the other way round. LinearRegular counts for any
                // assign type, while Trim and Transition count only when assigned linearly. Products of other
                // kinds never trigger the prompt.
                bool isLine =
                    product.ProdTypeExt.ProdType == ProductType.LinearRegular ||
                    (product.ProdTypeExt.ProdType == ProductType.Trim ||
                    product.ProdTypeExt.ProdType == ProductType.Transition)
                    && product.AssignType == AssignType.Linear;

                if (isLine && !product.IsSameWith(_product))
                    return true;
            }

            return false;
        }
        /// <summary>
        /// Dialog callback. Append passes true and Replace passes false, and it then does the
        /// Finish and refresh that Pan skipped by returning early.
        /// </summary>
        void AssignAndFinish(bool append)
        {
            AssignProduct(append);

            Finish();
            RefreshToolView();
        }
        /// <summary>
        /// Picks one target in a different order from Draw: plan shape first, then floor line, then
        /// floor, then stairway. The analytics event is logged only when the chosen path reports a
        /// change.
        /// </summary>
        void AssignProduct(bool append)
        {
            bool assigned = false;
            if (_planShape != null)
            {
                assigned = DoAssignProduct(append);
            }
            else if (_floorLine != null)
            {
                assigned = DoAssignSingleWallbase(append);
            }
            else if (_floor != null)
            {
                assigned = AssignWallBase(append);
            }
            else if (_stairway != null)
            {
                assigned = AssignStairway(append);
            }

            if (assigned)
            {
                FirebaseAnalyticsHelper.LogAssignProductEvent(FirebaseContent.LinearProduct, _product.TradeString, FirebaseMethod.ShapeAssignment);
            }
        }
        /// <summary>
        /// Assigns the product linearly to the tread line of every step in every unit, all in one
        /// transaction. The transaction is committed if any tread accepted the product.
        /// </summary>
        bool AssignStairway(bool append)
        {
            var stairway = _stairway as IFepStairway;

            using (var trans = CommandManager.Start())
            {
                bool assigned = false;
                foreach (var stairUnit in stairway.Units)
                {
                    var assignments = stairUnit.Steps.Select(s => s.TreadLine as IPlanShape)
                        .Select(s => s.GetAssignment(AssignType.Linear));

                    foreach (var assignment in assignments)
                    {
                        if (assignment.Assign(_product, append))
                        {
                            assigned = true;
                        }
                    }
                }

                if (assigned)
                    CommandManager.Commit();
                else
                    CommandManager.Cancel();

                return assigned;
            }
        }

        /// <summary>
        /// Assigns through the wall whose floor line is _floorLine. When no such wall exists, it
        /// falls back to the floor line's own linear assignment in a separate transaction. Both
        /// paths return true without checking the result reported by the assign calls.
        /// </summary>
        bool DoAssignSingleWallbase(bool isAppend)
        {
            var prism = _floorLine.Parent.Parent as IPrism;
            if (prism != null)
            {
                var wall = prism.Walls.FirstOrDefault(w => w.FloorLine == _floorLine);
                if (wall != null)
                {
                    wall.Commit(_product, (w, p) => FepShapeCmds.AssignWallBase(w, p, isAppend));
                    return true;
                }
                else if (_floorLine is IFepFloorLine floorLine)
                {
                    using (var trans = floorLine.Model.CommandMgr.Start())
                    {
                        floorLine.LinearAssignment.Assign(_product, isAppend);

                        floorLine.Model.CommandMgr.Commit();
                    }

                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Assigns the wall base to every wall whose floor line has the same end points as the plan
        /// line, in either direction. For example, a line from (0,0) to (5,0) matches a wall
        /// running from (5,0) to (0,0). Points are compared by exact equality.
        /// </summary>
        bool DoAssignSingleWallbase(IPrism prism, bool isAppend)
        {
            if (prism == null || !(_planShape is IPlanLine line))
            {
                return false;
            }

            bool assigned = false;
            foreach (var wall in prism.Walls)
            {
                if ((wall.FloorLine.GeoLine.From == line.GeoLine.From && wall.FloorLine.GeoLine.To == line.GeoLine.To)
                    || (wall.FloorLine.GeoLine.To == line.GeoLine.From && wall.FloorLine.GeoLine.From == line.GeoLine.To))
                {
                    if (FepShapeCmds.AssignWallBase(wall, _product, isAppend))
                    {
                        assigned = true;
                    }
                }
            }

            return assigned;
        }
        /// <summary>
        /// Assigns to the plan shape itself when its linear assignment accepts the product, then
        /// also to matching wall bases of the floor's prism. For a room, it scans each floor
        /// elevation's region edges, and every edge equal to the plan line runs the wall match on
        /// that elevation. All of this happens in one transaction on the plan shape's model.
        /// </summary>
        bool DoAssignProduct(bool isAppend)
        {
            using (var trans = _planShape.Model.CommandMgr.Start())
            {
                bool assigned = false;
                var assignment = GetAssignment();
                if (assignment?.Assign(_product, isAppend) == true)
                {
                    assigned = true;
                }

                var prism = _floor?.Parent as IPrism;
                if (prism != null)
                {
                    if (prism is IRoom && _planShape is IPlanLine line)
                    {
                        foreach (var e in (prism as IFepRoom).FloorElevations)
                        {
                            foreach (var l in e.Floor.GeoRegion.Lines)
                            {
                                if (l.From == line.GeoLine.From && l.To == line.GeoLine.To ||
                                    l.From == line.GeoLine.To && l.To == line.GeoLine.From)
                                {
                                    if (DoAssignSingleWallbase(e, isAppend))
                                    {
                                        assigned = true;
                                    }
                                }
                            }
                        }
                    }
                    else if (DoAssignSingleWallbase(prism, isAppend))
                    {
                        assigned = true;
                    }
                }

                if (assigned)
                    _planShape.Model.CommandMgr.Commit();
                else
                    _planShape.Model.CommandMgr.Cancel();

                return assigned;
            }
        }
        /// <summary>
        /// Assigns the wall base to all walls of the touched floor's prism. When more than one
        /// shape is selected and that prism is a room, it also assigns to every other selected
        /// room. All of these changes share one transaction on the first prism's model.
        /// </summary>
        bool AssignWallBase(bool isAppend)
        {
            var prism = _floor.Parent as IPrism;
            if (prism == null)
                return false;

            using (var trans = prism.Model.CommandMgr.Start())
            {
                bool assigned = DoAssignWallBase(prism, isAppend);

                if (LayerContext.SelectionCount > 1 && prism is IFepRoom topRoom)
                {
                    foreach (var shape in LayerContext.Selection)
                    {
                        if (shape == null || prism == shape)
                        {
                            continue;
                        }

                        if (shape is IFepRoom room)
                        {
                            if (DoAssignWallBase(room, isAppend))
                            {
                                assigned = true;
                            }
                        }
                    }
                }

                if (assigned)
                    prism.Model.CommandMgr.Commit();
                else
                    prism.Model.CommandMgr.Cancel();

                return assigned;
            }
        }
        /// <summary>
        /// Every wall is tried even after one succeeds. The method returns true if at least one
        /// wall accepted the product.
        /// </summary>
        bool DoAssignWallBase(IPrism prism, bool isAppend)
        {
            bool assigned = false;
            foreach (var wall in prism.Walls)
            {
                if (FepShapeCmds.AssignWallBase(wall, _product, isAppend))
                {
                    assigned = true;
                }
            }

            return assigned;
        }

        /// <summary>
        /// Returns the plan shape's linear assignment only when it accepts _product, and null
        /// otherwise. On null, DoAssignProduct skips the direct assignment but still tries the wall
        /// bases.
        /// </summary>
        IAssignment GetAssignment()
        {
            if (_planShape == null)
                return null;

            var assignment = _planShape.GetAssignment(AssignType.Linear);
            if (assignment != null && assignment.CanAssign(_product))
                return assignment;

            return null;
        }
    }
}
