/*
 * Lets the user pick one, two or three edges of a plan region, or a whole room, and then builds a
 * curb elevation along those edges. Enter sets the side count, each Pan event hit-tests under the
 * finger and stores the picked line and its neighbours in fields, and the end of the gesture opens
 * a dialog whose confirm callback runs AddCurbs. DoAddCurbs gathers the chosen geometry lines and
 * can first move the floor edges by the curb thickness. It then runs a weighted straight-skeleton
 * offset and subtracts the result from the region to get the curb strip, which it adds to the room
 * as an elevation inside one command. Draw shows either a dashed hint icon or the picked lines,
 * and Clear resets every selection field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Dialogs;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.GeometryLib.Skeleton;
using Gartatec.Utilities;
using IElevation = Gartatec.Fep.Model.IElevation;

namespace Gartatec.Fep.Tools
{
    public class AssignCurbsTool : DiagramTool
    {
        /// <summary>
        /// Used both as the default thickness and as the default height that prefill the curb
        /// dialog.
        /// </summary>
        private const double _curbDefaultThickness = 114.3;
        /// <summary>
        /// Selection mode: 1, 2 or 3 means that many edges and 4 means the whole room. Clear sets
        /// it to 0, and then Pan selects nothing and Draw draws nothing of its own.
        /// </summary>
        private ushort _sides;
        private Point2d _currentPoint;
        private IRoom _room;
        private Fep.FepModel.IPlanLine _planLine;
        /// <summary>
        /// The edge before _planLine in the region's line order. It is only filled in three-side
        /// mode.
        /// </summary>
        private Fep.FepModel.IPlanLine _lastPlanLine;
        /// <summary>
        /// In three-side mode this is the edge after _planLine. In two-side mode it holds whichever
        /// neighbour shares the endpoint nearer the touch, so it can be the previous edge.
        /// </summary>
        private Fep.FepModel.IPlanLine _nextPlanLine;
        private Fep.FepModel.IPlanRegion _planRegion;
        /// <summary>
        /// Half and quarter sizes, in device units, of the dashed hint icons drawn around the touch
        /// point.
        /// </summary>
        private readonly float _halfSide = 40f;
        private readonly float _quarterSide = 20f;

        public AssignCurbsTool(ToolManager toolManager) : base(toolManager)
        {}

        public override void Enter(params object[] args)
        {
            // Only a ushort first argument changes the mode. Any other argument type, or no
            // argument, leaves _sides as it was.
            base.Enter(args);
            if (args.Length == 0)
                return;

            if (args[0] is ushort sides)
            {
                _sides = sides;
            }
        }

        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            base.Pan(gestureRecognizer);
            // The selection is worked out again on every pan event, so the fields always describe
            // what is under the finger right now.
            _currentPoint = GetOffsetedPoint(gestureRecognizer.MotionEvent);
            if (_sides == 1 || _sides == 3)
            {
                _planLine = LayerContext.HitTestRoomsPlanLine(_currentPoint);
                Fep.FepModel.IPlanRegion parent = _planLine.GetParentShape<Fep.FepModel.IPlanRegion>();
                if (parent != null)
                {
                    _planRegion = parent;
                    if (_sides == 3)
                    {
                        // Neighbours wrap around the closed outline. With 4 lines and the hit at
                        // index 0, nIndex is 1 and lIndex is (0+4-1)%4 = 3.
                        var lines = parent.PlanLines.ToArray();
                        int index = Array.IndexOf(lines, _planLine);
                        int nIndex = (index + 1) % lines.Length;
                        int lIndex = (index + lines.Length - 1) % lines.Length;
                        _nextPlanLine = lines[nIndex];
                        _lastPlanLine = lines[lIndex];
                    }
                }
            }
            else if (_sides == 2)
            {
                _planLine = LayerContext.HitTestRoomsPlanLine(_currentPoint);
                Fep.FepModel.IPlanRegion parent = _planLine.GetParentShape<Fep.FepModel.IPlanRegion>();
                if (parent != null)
                {
                    _planRegion = parent;
                    var lines = parent.PlanLines.ToArray();
                    int index = Array.IndexOf(lines, _planLine);
                    // Chooses the neighbour at the end nearer the touch. If From is 9 units
                    // squared away and To is 1, then 9 > 1 and the following edge, which joins at
                    // To, is taken.
                    if (_planLine.GeoLine.From.DistanceSqr(_currentPoint) > _planLine.GeoLine.To.DistanceSqr(_currentPoint))
                    {
                        int nIndex = (index + 1) % lines.Length;
                        _nextPlanLine = lines[nIndex];
                    }
                    else
                    {
                        int lIndex = (index + lines.Length - 1) % lines.Length;
                        _nextPlanLine = lines[lIndex];
                    }
                }
            }
            else if(_sides == 4)
            {
                _room = LayerContext.HitTest(_currentPoint, s => s is IRoom) as IRoom;
            }

            // Only the final event of the gesture commits the selection. Earlier events only
            // update the preview.
            if (gestureRecognizer.IsDone)
            {
                // If nothing was hit for the current mode, the tool exits without opening the
                // dialog.
                if ((_sides == 4 && _room == null) || (_sides < 4 && _planLine == null))
                {
                    Clear();
                    Finish();
                }
                else
                {
                    var activity = Host.Activity as AndroidX.Fragment.App.FragmentActivity;
                    // Confirm dismisses the dialog and builds the curbs from its edited CurbsInfo.
                    // Cancel drops the selection and ends the tool.
                    var dialog = CurbDetailDialogFragment.Create(activity, new CurbsInfo { Thickness = _curbDefaultThickness, Height = _curbDefaultThickness, MissingWall = true },
                        dialog =>
                        {
                            dialog.Dismiss();
                            AddCurbs(dialog.DataContext);
                        },
                        dialog =>
                        {
                            dialog.Dismiss();
                            Clear();
                            Finish();
                        });
                    dialog.Show(activity.SupportFragmentManager, string.Empty);
                }
            }

            // Redraws the preview after every pan event so the highlight follows the finger.
            RefreshToolView();
        }

        private void AddCurbs(CurbsInfo curbsInfo)
        {
            // Must run before Clear, because Clear zeroes _sides and nulls the lines that
            // DoAddCurbs reads.
            DoAddCurbs(curbsInfo);
            Clear();
            Finish();
        }

        private void Clear()
        {
            _room = null;
            _planLine = null;
            _planRegion = null;
            _lastPlanLine = null;
            _nextPlanLine = null;
            _sides = 0;
            (Host as IModelToolHost)?.ToolView.Invalidate();
        }

        /// <summary>
        /// Turns the stored selection into a curb elevation. It does nothing when neither a region
        /// nor a room was picked.
        /// </summary>
        private void DoAddCurbs(Fep.Dialogs.CurbsInfo curbsInfo)
        {
            if (_planRegion == null && _room == null)
                return;

            // The capacity is only a hint. In mode 4 the list grows to the room's full floor-line
            // count.
            List<Line2dObj> polyLines = new List<Line2dObj>(_sides);
            if (_sides == 1)
            {
                polyLines.Add(_planLine.GeoLine);
            }
            else if (_sides == 2)
            {
                polyLines.Add(_planLine.GeoLine);
                polyLines.Add(_nextPlanLine.GeoLine);
            }
            else if(_sides == 3)
            {
                polyLines.Add(_planLine.GeoLine);
                polyLines.Add(_lastPlanLine.GeoLine);
                polyLines.Add(_nextPlanLine.GeoLine);
            }
            else if(_sides == 4)
            {
                // Whole-room mode takes every floor edge, so the curb runs around the full
                // outline.
                foreach (var floorLine in _room.Floor.FloorLines)
                {
                    polyLines.Add(floorLine.GeoLine);
                }
            }

            // Inflate mode edits the floor outline first, inside the same command. That way a
            // Cancel below also rolls back the moved edges.
            if (curbsInfo.Inflate)
            {
                IRoom room = _room ?? _planRegion.GetParentShape<IRoom>();
                var model = room.Model;
                using (var cdm = model.CommandMgr.Start(""))
                {
                    // The room's own outline lines are used here, so the edits below move the
                    // actual floor edges.
                    IList<Line2dObj> pls = room.Floor.GeoRegion.PolyInfo.PolyLines;
                    List<int> hitIndex = new List<int>(_sides);
                    // Finds the outline indices whose endpoints equal a chosen line in either
                    // direction. The match needs exact point equality, and each index is recorded
                    // at most once because of the break.
                    for (int i = 0; i < pls.Count; i++)
                    {
                        foreach (Line2dObj polyLine in polyLines)
                        {
                            if (!polyLine.From.Equals(pls[i].From) || !polyLine.To.Equals(pls[i].To))
                            {
                                if (!polyLine.From.Equals(pls[i].To))
                                    continue;

                                if (!polyLine.To.Equals(pls[i].From))
                                    continue;
                            }

                            hitIndex.Add(i);
                            break;
                        }
                    }

                    // The chosen lines are replaced by the outline's own line objects, so the
                    // skeleton weights later see the edges with their moved endpoints.
                    polyLines.Clear();
                    for (int i = 0; i < pls.Count; i++)
                    {
                        if (!hitIndex.Contains(i))
                            continue;

                        polyLines.Add(pls[i]);

                        // Wraps at both ends: with 5 edges, i = 0 gives lastIndex 4 and nextIndex
                        // 1.
                        int lastIndex = (i - 1 + pls.Count) % pls.Count;
                        int nextIndex = (i + 1) % pls.Count;
                        bool isOfLastClockwise = IsClockwise(pls, lastIndex, i);
                        bool isOfNextClockwise = IsClockwise(pls, i, nextIndex);

                        // The hit edge's endpoints slide along the adjacent edges by Thickness.
                        // The neighbours' shared endpoints move the same amount, so the corners
                        // stay joined.
                        Vector2d vfl = pls[lastIndex].To - pls[lastIndex].From;
                        vfl.SetLength(curbsInfo.Thickness);
                        Vector2d vfn = pls[nextIndex].From - pls[nextIndex].To;
                        vfn.SetLength(curbsInfo.Thickness);
                        // The turn direction at each corner decides the sign, so the slide runs
                        // the same way relative to the outline whatever its winding.
                        if (isOfLastClockwise)
                        {
                            vfl = -vfl;
                        }
                        if (isOfNextClockwise)
                        {
                            vfn = -vfn;
                        }

                        pls[i].From += vfl;
                        pls[lastIndex].To += vfl;
                        pls[i].To += vfn;
                        pls[nextIndex].From += vfn;
                    }

                    // Rebuilds the floor from the edited lines before its GeoRegion is read for
                    // the offset.
                    room.Floor.Update(true);

                    Polygon2dObj floorRegion = room.Floor.GeoRegion;
                    var poly = CreateCurbsPoly(polyLines, floorRegion);
                    // An empty offset aborts the whole command, which also undoes the edge moves
                    // above.
                    if (poly == null)
                    {
                        model.CommandMgr.Cancel();
                        return;
                    }

                    if (curbsInfo.MissingWall)
                    {
                        // Flags walls by index, relying on FloorLines keeping the same order as
                        // the PolyLines that hitIndex was built from.
                        var floorLines = room.Floor.FloorLines.ToArray();
                        for (int i = 0; i < floorLines.Length; i++)
                        {
                            if (hitIndex.Contains(i))
                            {
                                floorLines[i].MissingWall = true;
                            }
                        }
                    }

                    Polygon2d polyRegion = new Polygon2d(poly.PolyLines);
                    IElevation elevation = Shape.Factory.CreateElevation(polyRegion, curbsInfo.Height, false);
                    // Picks a "Curbs" label that differs from every existing floor-elevation label
                    // in the room.
                    elevation.Label = StringExtension.AllocateName("Curbs", room.FloorElevations.Select(e => e.Label));
                    elevation.Deck = room.Floor;

                    room.AddElevation(elevation);

                    room.Floor.Update(true);
                    elevation.Floor.Update(true);

                    // All model changes above become one undoable command.
                    model.CommandMgr.Commit(false);
                }
            }
            else
            {
                // Without inflation the curb is cut from the room floor in mode 4, or from the
                // picked plan region otherwise.
                Polygon2dObj region = _room?.Floor.GeoRegion ?? _planRegion.GeoRegion;
                var poly = CreateCurbsPoly(polyLines, region);
                // Returns before any command starts, so a failed offset leaves the model
                // untouched.
                if (poly == null)
                    return;

                Polygon2d polyRegion = new Polygon2d(poly.PolyLines);
                IRoom room = _room ?? _planRegion.GetParentShape<IRoom>();
                IElevation elevation = Shape.Factory.CreateElevation(polyRegion, curbsInfo.Height, false);
                elevation.Label = StringExtension.AllocateName("Curbs", room.FloorElevations.Select(e => e.Label));
                elevation.Deck = room.Floor;

                using (var cdm = room.Model.CommandMgr.Start(""))
                {
                    if (curbsInfo.MissingWall)
                    {
                        // Marks the walls of the picked edges as missing. An edge matches a floor
                        // line when the endpoints are equal in either direction, and an edge with
                        // no match is skipped quietly.
                        void invokeMissingWall(IRoom room)
                        {
                            if (_sides == 4)
                            {
                                foreach (var flr in room.Floor.FloorLines)
                                {
                                    flr.MissingWall = true;
                                }
                            }
                            else
                            {
                                var firstFloorLine = room.Floor.FloorLines.FirstOrDefault(fl => fl.GeoLine.From.Equals(_planLine.GeoLine.From) && fl.GeoLine.To.Equals(_planLine.GeoLine.To)
                                                                                        || fl.GeoLine.From.Equals(_planLine.GeoLine.To) && fl.GeoLine.To.Equals(_planLine.GeoLine.From));
                                if (firstFloorLine != null)
                                {
                                    firstFloorLine.MissingWall = true;
                                }

                                // In two-side mode the only neighbour is stored in _nextPlanLine,
                                // so _lastPlanLine is checked only when three sides were picked.
                                if (_sides > 1)
                                {
                                    var secondFloorLine = room.Floor.FloorLines.FirstOrDefault(fl => fl.GeoLine.From.Equals(_nextPlanLine.GeoLine.From) && fl.GeoLine.To.Equals(_nextPlanLine.GeoLine.To)
                                                                                            || fl.GeoLine.From.Equals(_nextPlanLine.GeoLine.To) && fl.GeoLine.To.Equals(_nextPlanLine.GeoLine.From));
                                    if (secondFloorLine != null)
                                    {
                                        secondFloorLine.MissingWall = true;
                                    }
                                }

                                if (_sides > 2)
                                {
                                    var thirdFloorLine = room.Floor.FloorLines.FirstOrDefault(fl => fl.GeoLine.From.Equals(_lastPlanLine.GeoLine.From) && fl.GeoLine.To.Equals(_lastPlanLine.GeoLine.To)
                                                                                            || fl.GeoLine.From.Equals(_lastPlanLine.GeoLine.To) && fl.GeoLine.To.Equals(_lastPlanLine.GeoLine.From));
                                    if (thirdFloorLine != null)
                                    {
                                        thirdFloorLine.MissingWall = true;
                                    }
                                }
                            }
                        }

                        invokeMissingWall(room);
                    }

                    room.AddElevation(elevation);

                    room.Floor.Update(true);
                    elevation.Floor.Update(true);

                    room.Model.CommandMgr.Commit(false);
                }
            }

            // Computes twice the signed area of the triangle first.From, first.To, second.To,
            // which assumes the two edges share a corner. A negative result means a clockwise
            // turn. For (0,0)→(1,0)→(1,1) the sum is 0 + 1 + 0 = 1, so the result is false.
            static bool IsClockwise(IList<Line2dObj> polyLines, int firstIndex, int secondIndex) =>
                polyLines[firstIndex].From.X * polyLines[firstIndex].To.Y - polyLines[firstIndex].To.X * polyLines[firstIndex].From.Y
                + polyLines[secondIndex].From.X * polyLines[secondIndex].To.Y - polyLines[secondIndex].To.X * polyLines[secondIndex].From.Y
                + polyLines[secondIndex].To.X * polyLines[firstIndex].From.Y - polyLines[firstIndex].From.X * polyLines[secondIndex].To.Y < 0;

            // Offsets only the chosen edges by Thickness, because the weight object gives 1 to
            // them and 0 to all other edges. It then subtracts the first offset polygon from the
            // region, which leaves the strip between the chosen edges and their offset. It returns
            // null when the skeleton yields no polygon.
            Poly2dInfo CreateCurbsPoly(List<Line2dObj> lines, Polygon2dObj region)
            {
                Skeleton skeleton = new Skeleton(region, true);
                CurbsOffsetWeight curbsOffsetWeight = new CurbsOffsetWeight();
                skeleton.GetOffsetWeightObj = curbsOffsetWeight;
                curbsOffsetWeight.Lines = lines;
                skeleton.Process(curbsInfo.Thickness);
                List<Polygon2dObj> polygons = new List<Polygon2dObj>();
                skeleton.GetOffset(polygons);
                if (polygons.Count == 0)
                    return null;

                return region.PolyInfo - polygons[0].PolyInfo;
            }
        }

        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);

            // Each mode has its own preview. Mode 0, after Clear, adds nothing to the base
            // drawing.
            if (_sides == 1)
            {
                DrawCurb(canvas);
            }
            else if (_sides == 2)
            {
                DrawTwoSidesCurbs(canvas);
            }
            else if (_sides == 3)
            {
                DrawThreeSidesCurbs(canvas);
            }
            else if(_sides == 4)
            {
                DrawClosedCurbs(canvas);
            }
        }

        /// <summary>
        /// Once an edge is hit, that edge is highlighted in model coordinates. Otherwise an 80-unit
        /// dashed horizontal line is drawn 20 units above the touch point as a hint.
        /// </summary>
        private void DrawCurb(Canvas context)
        {
            if (_planLine != null)
            {
                InitPlanLinePaint();
                DrawHelper.DrawLine(context, _planLine.GeoLine, Coordinate, Paint);
            }
            else
            {
                InitDragPaint();
                var centerDevice = LogicalToDevice(_currentPoint);
                context.Save();
                DrawHelper.DrawLine(context, new Point2d(centerDevice.X - _halfSide, centerDevice.Y - _quarterSide), new Point2d(centerDevice.X + _halfSide, centerDevice.Y - _quarterSide), Paint);
                context.Restore();
            }
        }

        /// <summary>
        /// Until both edges are known, an L-shaped hint is drawn: a vertical stroke from 60 below
        /// to 20 above the touch at x−20, then a horizontal stroke from x−20 to x+60.
        /// </summary>
        private void DrawTwoSidesCurbs(Canvas context)
        {
            if (_planLine == null || _nextPlanLine == null)
            {
                context.Save();
                InitDragPaint();
                var centerDevice = LogicalToDevice(_currentPoint);
                DrawHelper.DrawLine(context, new Point2d(centerDevice.X - _quarterSide, centerDevice.Y + _quarterSide * 3), new Point2d(centerDevice.X - _quarterSide, centerDevice.Y - _quarterSide), Paint);
                DrawHelper.DrawLine(context, new Point2d(centerDevice.X - _quarterSide, centerDevice.Y - _quarterSide), new Point2d(centerDevice.X + _quarterSide * 3, centerDevice.Y - _quarterSide), Paint);
                context.Restore();
            }
            else
            {
                InitPlanLinePaint();
                DrawHelper.DrawLine(context, _planLine.GeoLine, Coordinate, Paint);
                DrawHelper.DrawLine(context, _nextPlanLine.GeoLine, Coordinate, Paint);
            }
        }

        private void DrawThreeSidesCurbs(Canvas context)
        {
            // Three-side mode sets all three lines together, so a non-null _planLine implies the
            // neighbours were set as well.
            if (_planLine != null)
            {
                InitPlanLinePaint();
                DrawHelper.DrawLine(context, _nextPlanLine.GeoLine, Coordinate, Paint);
                DrawHelper.DrawLine(context, _lastPlanLine.GeoLine, Coordinate, Paint);
                DrawHelper.DrawLine(context, _planLine.GeoLine, Coordinate, Paint);
            }
            else
            {
                // The hint is an open U: two 80-unit uprights at x±40, joined across the top 20
                // units above the touch.
                var centerDevice = LogicalToDevice(_currentPoint);
                context.Save();
                InitDragPaint();
                DrawHelper.DrawLine(context, new Point2d(centerDevice.X - _halfSide, centerDevice.Y + _halfSide + _quarterSide), new Point2d(centerDevice.X - _halfSide, centerDevice.Y - _quarterSide), Paint);
                DrawHelper.DrawLine(context, new Point2d(centerDevice.X - _halfSide, centerDevice.Y - _quarterSide), new Point2d(centerDevice.X + _halfSide, centerDevice.Y - _quarterSide), Paint);
                DrawHelper.DrawLine(context, new Point2d(centerDevice.X + _halfSide, centerDevice.Y - _quarterSide), new Point2d(centerDevice.X + _halfSide, centerDevice.Y + _halfSide + _quarterSide), Paint);
                context.Restore();
            }
        }

        private void DrawClosedCurbs(Canvas context)
        {
            // The hint is an 80×80 dashed square centred on the touch. Once a room is hit, its
            // floor outline is drawn instead.
            if (_room == null)
            {
                var centerDevice = LogicalToDevice(_currentPoint);
                InitDragPaint();
                context.Save();
                DrawHelper.DrawLine(context, new Point2d(centerDevice.X - _halfSide, centerDevice.Y + _halfSide), new Point2d(centerDevice.X - _halfSide, centerDevice.Y - _halfSide), Paint);
                DrawHelper.DrawLine(context, new Point2d(centerDevice.X - _halfSide, centerDevice.Y - _halfSide), new Point2d(centerDevice.X + _halfSide, centerDevice.Y - _halfSide), Paint);
                DrawHelper.DrawLine(context, new Point2d(centerDevice.X + _halfSide, centerDevice.Y - _halfSide), new Point2d(centerDevice.X + _halfSide, centerDevice.Y + _halfSide), Paint);
                DrawHelper.DrawLine(context, new Point2d(centerDevice.X - _halfSide, centerDevice.Y + _halfSide), new Point2d(centerDevice.X + _halfSide, centerDevice.Y + _halfSide), Paint);
                context.Restore();
            }
            else
            {
                InitPlanLinePaint();
                DrawHelper.DrawPolygon(context, _room.Floor.GeoRegion, Coordinate, Paint);
            }
        }

        private void InitDragPaint()
        {
            Paint.Reset();
            // A dash of 4 on and 2 off with phase 1. Stroke widths scale with the view so they
            // look the same at every zoom level.
            Paint.SetPathEffect(new DashPathEffect(new float[] { 4, 2 }, 1));
            Paint.StrokeWidth = 2 * Coordinate.Scale;
            Paint.Color = Color.DarkGray;
        }
        private void InitPlanLinePaint()
        {
            Paint.Reset();
            Paint.Color = Color.Blue;
            Paint.StrokeWidth = 3 * Coordinate.Scale;
        }
    }

    /// <summary>
    /// Skeleton weight that picks which outline edges move: 1 for an edge that matches a listed
    /// line in either direction, and 0 for all others.
    /// </summary>
    class CurbsOffsetWeight : IGetOffsetWeight
    {
        public IList<Line2dObj> Lines { get; set; }
        public double GetOffsetWeight(Line2dObj line)
        {
            // With no list set, every edge gets weight 0, so the offset moves nothing.
            if (Lines != null)
            {
                foreach (var polyLine in Lines)
                {
                    // A match in the same direction falls through to return 1. Otherwise both
                    // reversed endpoints must match, or the loop tries the next listed line.
                    if (!line.From.Equals(polyLine.From) || !line.To.Equals(polyLine.To))
                    {
                        if (!line.From.Equals(polyLine.To))
                            continue;

                        if (!line.To.Equals(polyLine.From))
                            continue;
                    }

                    return 1;
                }
            }

            return 0;
        }
    }
}
