/*
 * Lets the user draw a wall path inside an existing room's floor and applies it either as a wall
 * cut into the floor or as a new room. While drawing, UpdateFloorLines finds the floor lines that
 * the path starts and ends on, and UpdateWallSection builds a preview polygon from the path and
 * those lines, which Draw paints. After each committed command, auto-close lines back to the room
 * are detected, and they are all discarded if any of them crosses the drawing. Finish and DoneTool
 * call Commit, which appends any auto-close points and then runs ApplyNewRoom for a point-aligned
 * or auto-closable shape and ApplyNewWall otherwise. Each of these runs inside a model command
 * that is committed only when the floor crop succeeds. Enter must receive the room first, because
 * most steps read _room or _floor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Gartatec.Commands;
using Command = Gartatec.Commands.Command;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.AutoClose;
using Gartatec.Fep.Alignments;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.GeometryLib.Skeleton;
using Gartatec.Measurement;
using Gartatec.Revertible;
using Core = Gartatec.Fep.Model.Shape;

namespace Gartatec.Fep.Tools
{
    public class AddInteriorWallTool : PolygonBaseTool
    {
        /// <summary>
        /// Holds the auto-close lines found between the drawing's first and last points.
        /// ClearMeasure resets it, and UpdateBarItems, Commit and PreAddInteriorWall read its
        /// AutoImplements.
        /// </summary>
        private readonly AutoCloseElevationManager _autoCloseManager =
            new AutoCloseElevationManager();

        private IFepRoom _room;
        private IFloor _floor;

        /// <summary>
        /// Floor lines that the path's start and end points lie on, or null. The section polygon is
        /// trimmed against them and follows them where they are arcs.
        /// </summary>
        private IFloorLine _lineFrom;
        private IFloorLine _lineTo;

        /// <summary>
        /// Preview polygon painted by Draw. It is null when there are no points or when the offset
        /// does not produce exactly one polygon.
        /// </summary>
        private Polygon2dObj _section;

        /// <summary>
        /// Result of the last PreAddInteriorWall. DoneTool reads it to decide whether to push an
        /// undoable model change.
        /// </summary>
        private bool _success;

        public AddInteriorWallTool(ToolManager toolManager) : base(toolManager)
        {

        }

        protected override void ConfigAlignArgs()
        {
            base.ConfigAlignArgs();

            // Snapping targets the room's floor base lines, so Enter must have set _room before
            // alignment is configured.
            _snapToLineRule.Coordinate = Coordinate;
            _snapToLineRule.Lines = _room.Floor.BaseLines;
        }

        public override void Enter(params object[] args)
        {
            base.Enter(args);

            // The first argument is expected to be the room; its floor is cached for the apply
            // steps.
            if (args.Length > 0)
            {
                _room = args[0] as IFepRoom;
                _floor = _room.Floor;
            }

            // Hides the product summary and assignments while the tool is active. Leave pops this
            // entry, so Enter and Leave must be paired.
            var viewOption = DrawerManager.ViewOption;
            viewOption.ProductSummaryVisible = false;
            viewOption.AssignmentVisible = false;
            DrawerManager.PushViewOption(viewOption);
            RefreshModelView();
        }

        public override void Leave()
        {
            base.Leave();

            DrawerManager.PopViewOption();
            RefreshModelView();
        }

        protected override void SetupBarItems()
        {
            OptionBarItems = new OptionBarItem[]
            {
                _distoItem,
                _keyboardItem,
                _switchStartPointItem,
                _triangleItem,
                _measureArcItem,
                _lockHorzVert45Item,
                _switchMeasureDirectionItem,
                _minusDistanceItem
            };
        }

        protected override void UpdateBarItems()
        {
            base.UpdateBarItems();

            // Enabled once two or more points exist, or when the measure can close and at least
            // one auto-close line was found.
            _closeShapeItem.Enabled = _measure.Points.Count > 1 ||
                                      (_measure.CanClose && _autoCloseManager.AutoImplements.Count >= 1);
        }

        protected override void InitializeAlignRules()
        {
            // Only point-to-point and snap-to-line are on, plus the horizontal, vertical and
            // 45-degree lock when that option is set. Whether point-to-point is aligned later
            // decides between a new room and a plain wall.
            _p2pRule.Enable = true;
            _orthoRule.Enable = false;
            _cornerRule.Enable = false;
            _horzVert45Rule.Enable = AlignOption.HorzVert45;
            _snapToCornerRule.Enable = false;
            _snapToLineRule.Enable = true;
        }

        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            base.Pan(gestureRecognizer);

            // The preview is refreshed only while the pan is still running; the final state is
            // rebuilt in CommandCommitted.
            if (!gestureRecognizer.IsDone)
            {
                UpdateFloorLines(true);
                UpdateWallSection();
            }
        }

        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);

            if (_section != null)
            {
                canvas.Save();

                // The wall stroke paint is applied before the section is drawn, so the preview
                // matches wall rendering.
                DrawerManager.DrawScheme.SetWallStrokePaint(Paint);

                DrawHelper.DrawPolygon(canvas, _section, Coordinate, Paint);

                canvas.Restore();
            }
        }

        protected override void ClearMeasure()
        {
            base.ClearMeasure();
            _lineFrom = null;
            _lineTo = null;
            _section = null;

            _autoCloseManager.Reset();
        }

        public override void RestoredFrom(Type toolType, params object[] args)
        {
            base.RestoredFrom(toolType, args);

            // With one argument, two points restore an arc: the arc command is queued and the
            // start point is then added. With two arguments, the undo and redo menu items are
            // restored.
            if (args.Length == 1)
            {
                if (args[0] is List<Point2d> points && points.Count == 2)
                {
                    // 0.0=from, 1.0=to
                    Point2d from = points[0], to = points[1];

                    Command addArc = _measure.CreateAddArcCommand(from, to);
                    CommandContainer.ExecuteQueue(addArc);

                    Command addPoint = _measure.CreateAddPointCommand(from);
                    CommandContainer.Execute(addPoint);
                }
            }
            else if (args.Length == 2)
            {
                _undoButton = args[0] as Android.Views.IMenuItem;
                _redoButton = args[1] as Android.Views.IMenuItem;
                SetMenuItemEnable(_undoButton, CommandContainer.CanUndo);
                SetMenuItemEnable(_redoButton, CommandContainer.CanRedo);

                RefreshToolView();
            }
        }

        protected override void CommandCommitted()
        {
            // Auto-close lines are detected before the base handling runs, so that handling sees
            // the current auto-close state.
            DetectAutoCloseLines();

            base.CommandCommitted();

            UpdateFloorLines(true);
            // Passing false leaves out the rubber-band segment to the pointer, because the measure
            // is now settled.
            UpdateWallSection(false);
        }

        public override void Finish()
        {
            Commit();
            ClearMeasure();

            base.Finish();
        }

        public override void DoneTool()
        {
            Commit();
            ClearMeasure();

            // The tool's own history is dropped. On success, a single command replaying
            // CommandManager redo and undo is pushed, so the model change can still be undone from
            // here.
            CommandContainer.Clear();
            if (_success)
            {
                Command modelChangeCommand = Command.Create(CommandManager.Redo,
                    CommandManager.Undo);
                CommandContainer.Push(modelChangeCommand);
            }
            else
            {
                RefreshToolView();
            }

            UpdateBarItems();
        }

        private void PreAddInteriorWall()
        {
            _success = false;

            // A point-aligned finish or a closable shape with auto-close lines becomes a new room;
            // anything else becomes a wall section cut into the floor.
            if (_p2pRule.IsAligned || (_measure.CanClose && _autoCloseManager.AutoImplements.Count >= 1))
            {
                _success = ApplyNewRoom();
            }
            else
            {
                _success = ApplyNewWall();
            }
        }

        private void Commit()
        {
            // Auto-close points are appended only when the shape was not closed by point
            // alignment.
            if (!_p2pRule.IsAligned && _autoCloseManager.AutoImplements.Count > 0)
            {
                var lines = _autoCloseManager.AutoImplements;
                // The loop walks the auto-close lines from last to first. With three lines, i=2
                // adds no point, i=1 adds lines[1].To and i=0 adds lines[0].To. An arc line
                // records its OnArc point against whatever point is last in the measure at that
                // step.
                for (int i = lines.Count - 1; i >= 0; i--)
                {
                    if (i != lines.Count - 1)
                    {
                        _measure.Points.Add(lines[i].To);
                    }

                    if (lines[i].IsValidArc)
                    {
                        _measure.ArcDictionary.Add(_measure.Points.Last(), ((Arc2dAbs)lines[i]).OnArc);
                    }
                }
            }

            PreAddInteriorWall();
        }

        private void DetectAutoCloseLines()
        {
            // Two points are needed to ask for a closing route; with fewer, any earlier auto-close
            // result is cleared.
            if (_measure.Points.Count >= 2)
            {
                var firstPoint = _measure.Points.First();
                var lastPoint = _measure.Points.Last();
                _autoCloseManager.DetectLineImplement(firstPoint, lastPoint, _room);
                ValidateAutoImplements();
            }
            else
            {
                _autoCloseManager.Reset();
            }
        }

        private void ValidateAutoImplements()
        {
            // One crossing discards the whole auto-close set, not just the crossing line.
            foreach (Line2dObj implement in _autoCloseManager.AutoImplements)
            {
                if (_measure.LineCrossesPolygon(implement))
                {
                    _autoCloseManager.Reset();
                    break;
                }
            }
        }

        private void UpdateFloorLines(bool preview)
        {
            IFloor floor = _room.Floor;
            var lines = _measure.ToOpenLines().ToList();

            Line2d currentLine = null;
            // With a live pointer, the test segment runs from the last point to the pointer.
            // Otherwise it is the last fixed segment, which needs at least two points.
            if (_measure.CurrentPoint.HasValue)
            {
                if (_measure.Points.Count > 0)
                    currentLine = new Line2d(_measure.GetLastPoint().Value, _measure.CurrentPoint.Value);
            }
            else
            {
                if (_measure.Points.Count > 1)
                    currentLine = new Line2d(_measure.GetLastButOnePoint().Value, _measure.GetLastPoint().Value);
            }

            if (null == floor)
            {
                _lineFrom = null;
                _lineTo = null;
                return;
            }

            // Nothing is drawn yet, so the previous floor lines are kept.
            if (null == currentLine && lines.Count == 0) return;

            // The start is tested on the first drawn segment, or on the test segment when no fixed
            // segments exist. FirstOrDefault runs its lambda immediately, so reassigning lnTest
            // afterwards does not change _lineFrom.
            Line2dObj lnTest = lines.Count == 0 ? currentLine : lines[0];
            _lineFrom = floor.FloorLines.FirstOrDefault(l =>
            {
                Point2d ptTest = lnTest.From;
                double checkDistanceToSqr =
                    (GeoApiLine.Line2dObj_Infinite_Point_DistanceSqr(l.GeoLine, ref ptTest));
                // The point must lie on the floor line's infinite extension within the squared
                // length tolerance.
                if (!GeoMath.AreGeoLessOrEqual(checkDistanceToSqr, 0.0, GeoMath.GEO_LEN_TOLERANCE_SQR))
                    return false;

                if (l.GeoLine.Crosses(lnTest, null, LinePart.To, LinePart.To))
                    return false;

                GeoApiLine.Point2dOnLine2dObjOrderCompare comparer =
                    new GeoApiLine.Point2dOnLine2dObjOrderCompare(false)
                    {
                        LineObj = l.GeoLine
                    };
                // The point must also fall between the floor line's From and To in the line's own
                // order, so a point on its extension beyond either end is rejected.
                if (comparer.Compare(ptTest, l.GeoLine.From) < 0 ||
                    comparer.Compare(ptTest, l.GeoLine.To) > 0)
                    return false;

                return true;
            });

            // In preview, the end is tested on the rubber-band or last fixed segment. Otherwise
            // the last drawn segment wins, with the test segment used only when none exists. An
            // earlier return guarantees that lines is not empty whenever currentLine is null.
            lnTest = preview ? currentLine ?? lines.Last() : lines.Count == 0 ? currentLine : lines.Last();
            _lineTo = floor.FloorLines.FirstOrDefault(l =>
            {
                Point2d ptTest = lnTest.To;
                double checkDistanceToSqr =
                    (GeoApiLine.Line2dObj_Infinite_Point_DistanceSqr(l.GeoLine, ref ptTest));
                if (!GeoMath.AreGeoLessOrEqual(checkDistanceToSqr, 0.0, GeoMath.GEO_LEN_TOLERANCE_SQR))
                    return false;

                if (l.GeoLine.Crosses(lnTest, null, LinePart.To, LinePart.To))
                    return false;

                GeoApiLine.Point2dOnLine2dObjOrderCompare comparer =
                    new GeoApiLine.Point2dOnLine2dObjOrderCompare(false)
                    {
                        LineObj = l.GeoLine
                    };
                if (comparer.Compare(ptTest, l.GeoLine.From) < 0 ||
                    comparer.Compare(ptTest, l.GeoLine.To) > 0)
                    return false;

                return true;
            });
        }

        private void UpdateWallSection(bool pan = true)
        {
            _section = null;
            if (_measure.Points.Count == 0) return;

            var lines = new List<Line2dObj>();
            // A single point produces no open lines, but the pointer segment can still make a
            // section.
            if (_measure.Points.Count > 1)
                lines.AddRange(_measure.ToOpenLines());
            if (pan)
            {
                if (_measure.CurrentPoint.HasValue)
                {
                    // On a reversed measure, the pointer segment runs into the first line rather
                    // than out of the last one.
                    if (_measure.IsReversed)
                        lines.Insert(0,
                            new Line2d(_measure.CurrentPoint.Value, _measure.GetLastPoint().Value));
                    else
                        lines.Add(new Line2d(_measure.GetLastPoint().Value, _measure.CurrentPoint.Value));
                }
            }

            _section = GetWallSectionPoly(lines);
        }

        private Polygon2dObj GetWallSectionPoly(IList<Line2dObj> lines)
        {
            var thickness = Shape.Settings.DefaultWallThickness;
            if (lines == null || lines.Count == 0)
                return null;

            // For a thickness of 0.2, the centre line is offset 0.1 to the right and epsilon is
            // 0.02. The low and high chains sit at 0.08 and 0.12, and the later skeleton offset of
            // 0.08 widens that band to 0.0–0.2. The wall therefore lies wholly to the right of the
            // drawn path.
            double halfWidth = thickness.Value / 2.0;
            var linesOnRight = GetLinesOnRight(lines, halfWidth);

            double epsilon = thickness.Value / 10.0;
            var lowLines = GetLinesOnRight(linesOnRight, -epsilon);
            var highLines = GetLinesOnRight(linesOnRight, epsilon);

            UpdateLines(lowLines);
            UpdateLines(highLines);

            // The low chain is reversed so that low, connector, high and connector form one closed
            // loop.
            GeoApiLineSet.ReverseDirection(lowLines);

            var polyLines = new List<Line2dObj>();
            polyLines.AddRange(lowLines);
            Line2dObj lineFrom;
            // A straight connector gets Data 0.0. An arc floor line is followed with GetSubRoute
            // instead, and its Data is the floor wall thickness / 10 / the default thickness,
            // never below 0.05. For example, 0.3 / 10 / 0.2 gives 0.15.
            if (_lineFrom == null || !_lineFrom.GeoLine.IsValidArc)
            {
                lineFrom = new Line2d(lowLines.Last().To, highLines.First().From) { Data = 0.0 };
            }
            else
            {
                lineFrom = GeoApiLine.GetSubRoute(_lineFrom.GeoLine, lowLines.Last().To,
                    highLines.First().From);
                lineFrom.Data = Math.Max(_lineFrom.WallSection.Thickness / 10.0 / thickness.Value, 0.05);
            }
            polyLines.Add(lineFrom);
            polyLines.AddRange(highLines);
            Line2dObj lineTo;
            if (_lineTo == null || !_lineTo.GeoLine.IsValidArc)
            {
                lineTo = new Line2d(highLines.Last().To, lowLines.First().From) { Data = 0.0 };
            }
            else
            {
                lineTo = GeoApiLine.GetSubRoute(_lineTo.GeoLine, highLines.Last().To,
                    lowLines.First().From);
                lineTo.Data = Math.Max(_lineTo.WallSection.Thickness / 10.0 / thickness.Value, 0.05);
            }
            polyLines.Add(lineTo);
            // Zero-length pieces, such as a connector whose ends coincide after trimming, are
            // dropped before the polygon is built.
            GeoApiLineSet.Remove0Lines(polyLines, GeoMath.GEO_LEN_TOLERANCE);

            var poly = new Polygon2d();
            poly.CreateDirect(polyLines);

            List<Polygon2dObj> outer = new List<Polygon2dObj>();
            var skl = new global::Gartatec.GeometryLib.Skeleton.Skeleton(poly, false);
            skl.Process(thickness.Value / 2.0 - epsilon);
            skl.GetOffset(outer);

            // Any result other than exactly one offset polygon counts as a failed section.
            if (outer.Count != 1)
                return null;

            return outer[0];
        }

        private List<Line2dObj> GetLinesOnRight(IList<Line2dObj> lines, double offset)
        {
            var rt = new List<Line2dObj>();
            for (int i = 0; i < lines.Count; i++)
            {
                // Segments whose offset returns null are dropped, so the result can hold fewer
                // lines than the input.
                Line2dObj ln = lines[i].GetOffsetOnRight(offset);
                if (null != ln) rt.Add(ln);
            }

            return rt;
        }

        private bool UpdateLines(List<Line2dObj> lines)
        {
            if (lines.Count == 0) return false;

            // The floor lines are cloned so that trimming changes only the copies, and they
            // bracket the chain so its ends get trimmed against them.
            List<Line2dObj> lns = new List<Line2dObj>();
            if (null != _lineFrom)
                lns.Add(GeoApiLine.CloneAsLine2dArc2d(_lineFrom.GeoLine));
            lns.AddRange(lines);
            if (null != _lineTo)
                lns.Add(GeoApiLine.CloneAsLine2dArc2d(_lineTo.GeoLine));
            for (int i = 1; i < lns.Count; i++)
            {
                // Each adjacent pair is trimmed. The flag is true when the second line belongs to
                // the wall chain rather than being the cloned end floor line.
                GeoApiLine.Trim(lns[i - 1], lns[i], lines.Contains(lns[i]));
            }

            return true;
        }

        private bool ApplyNewRoom()
        {
            // The drawn points, including any appended auto-close points, form a closed polygon
            // that is forced anticlockwise.
            var lines = _measure.ToClosedLines().ToArray();
            var poly = new Polygon2d();
            poly.CreateDirect(lines);
            poly.MakeAntiClockwise();

            var isAntiClockwise = poly.IsAntiClockwise;
            var thickness = Shape.Settings.DefaultWallThickness;
            // The polygon was just made anticlockwise, so isAntiClockwise should be true here and the
            // inner offset a full thickness. Otherwise a tiny 0.001 offset and a full-thickness
            // outer offset are used.
            double innerOffset = isAntiClockwise ? thickness.Value : 0.001;
            double outerOffset = isAntiClockwise ? 0.0 : thickness.Value;

            Polygon2dObj inner = null;
            if (GeoMath.AreGeoEqual(innerOffset, 0.0))
            {
                inner = poly;
            }
            else
            {
                // Line data is stored and cleared around the skeleton run and restored when the
                // using block ends.
                using (ObjDataStore.StoreAndClearLinesData(poly))
                {
                    var skl = new global::Gartatec.GeometryLib.Skeleton.Skeleton(poly, true);
                    skl.Process(innerOffset);
                    List<Polygon2dObj> outers = new List<Polygon2dObj>();
                    skl.GetOffset(outers);
                    if (outers.Count == 1)
                        inner = outers[0];
                }
            }

            if (inner == null)
                return false;

            var polyInners = new List<Polygon2dObj>();
            var polyOuters = new List<Polygon2dObj>();
            using (ObjDataStore.StoreAndClearLinesData(inner))
            using (ObjDataStore.StoreAndClearLinesData(_floor.GeoRegion, true))
            {
                // The shrunk polygon is combined with the floor region, and exactly one polygon
                // must come back in polyOuters.
                GeoApiPoly.GetBoolean(_floor.GeoRegion.PolyInfo, inner.PolyInfo, polyInners, polyOuters, true, true,
                    true, false, true);
            }

            if (polyOuters.Count != 1)
                return false;

            inner = polyOuters[0];

            Polygon2dObj outer = null;
            // With the anticlockwise outcome the outer offset is 0, so the new room takes the
            // drawn polygon itself.
            if (GeoMath.AreGeoEqual(outerOffset, 0.0))
            {
                outer = poly;
            }
            else
            {
                foreach (var line in poly.PolyInfo.PolyLines)
                {
                    if (!_measure.ToOpenLines().Contains(isAntiClockwise ? line : line.Data))
                        line.Data = 0.0;
                }

                var skl = new global::Gartatec.GeometryLib.Skeleton.Skeleton(poly, true);
                skl.Process(thickness.Value);
                var outers = new List<Polygon2dObj>();
                skl.GetOffset(outers);
                if (outers.Count == 1)
                    outer = outers[0];
            }

            if (outer == null)
                return false;

            // All model edits are grouped in one command. A failed crop cancels it, so the floor
            // is left unchanged.
            using (var cmd = _floor.Model.CommandMgr.Start())
            {
                if (_floor.Crop(inner.PolyInfo))
                {
                    _floor.Update(false);

                    var layer = _floor.GetParentShape<ILayer>();
                    if (null != outer && null != layer)
                    {
                        var tmpOuterPoly = new Polygon2d(outer);
                        var newRoomShape = Shape.Factory.CreateRoom(tmpOuterPoly);
                        var parentRoomShape = _floor.GetParentShape<IRoom>();
                        // The new room is labelled after the parent room with "-1" appended; for
                        // example, "Kitchen" becomes "Kitchen-1".
                        newRoomShape.Label = parentRoomShape.Label + "-1";
                        layer.Rooms.Add(newRoomShape);
                    }
                    if (layer != null)
                        layer.UpdateDoorWindow(true);

                    _floor.Model.CommandMgr.Commit();

                    return true;
                }

                _floor.Model.CommandMgr.Cancel();
                return false;
            }
        }

        private bool ApplyNewWall()
        {
            // Passing false recomputes the end floor line from the last drawn segment rather than
            // the pointer segment.
            UpdateFloorLines(false);
            var lines = _measure.ToOpenLines().ToArray();
            var thickness = Shape.Settings.DefaultWallThickness;
            var section = GetWallSectionPoly(lines);
            if (null == section)
                return false;

            // The command scope lasts until the method returns, covering both the commit path and
            // the cancel path.
            using var cmd = _floor.Model.CommandMgr.Start();

            if (_floor.Crop(section.PolyInfo))
            {
                _floor.Update(false);

                var layer = _floor.GetParentShape<ILayer>();
                if (null != layer)
                    layer.UpdateDoorWindow(true);

                _floor.Model.CommandMgr.Commit();

                return true;
            }

            _floor.Model.CommandMgr.Cancel();
            return false;
        }
    }
}
