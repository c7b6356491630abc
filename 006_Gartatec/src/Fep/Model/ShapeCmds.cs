/*
 * Static editing commands for a building model: bending, splitting and deleting floor lines and
 * polyline segments, joining polylines, merging and cropping rooms, rotating or mirroring shapes,
 * and reordering layers and phases. Most public commands open a transaction on the model's
 * CommandMgr, change shapes, refresh what depends on them (wall holes, floors, door and window
 * placement, annotations), and then either Commit or Cancel, so an edit becomes one undo step or
 * nothing. Private helpers such as MergeRoomsFun, the MergeBy methods, SplitSegment, MergeLines
 * and Reverse open no transaction of their own, so one command can run several of them inside a
 * single step. A room merge tries three geometric strategies in order: doors docked between the
 * rooms, doors lying inside the other room, and finally offsetting both floors by wall thickness.
 * When a shape has no model, some commands change the geometry directly, with no transaction.
 */
using System;
using System.Collections.Generic;
using Gartatec.GeometryLib;
using Gartatec.GeometryLib.Skeleton;
using Gartatec.Fep.Model.Shapes;
using Gartatec.Xmlable;
using Gartatec.Revertible;

namespace Gartatec.Fep.Model
{
    /// <summary>
    /// Every member is static and holds no state; the model is always reached through the Model
    /// property of the shapes passed in.
    /// </summary>
    public static class ShapeCmds
    {
        /// <summary>
        /// 删除墙体对应切面
        /// </summary>
        public static bool DeleteWallLayerLine(IWallLayerLine wl)
        {

            // The null-conditional lookups let a null argument fall through to the return false
            // below instead of throwing.
            var model = wl?.Model;
            var wall = wl?.GetParentShape<IWall>();
            if (model == null || wall == null) return false;
            // A line that is neither the root nor linked to a parent is not in the wall's layer
            // tree, so there is nothing to unlink and the call fails before any transaction opens.
            if (wl != wall.LayerTreeRoot && wl.ParentLine == null) return false;
            using (model.CommandMgr.Start("", false, "DeleteWallLayerLine"))
            {
                // Clearing the root empties the whole tree; otherwise only the parent's link is
                // cut, which detaches this line together with anything hanging below it.
                if (wl == wall.LayerTreeRoot)
                {
                    wall.LayerTreeRoot = null;
                }
                else
                {
                    // The earlier check guarantees a parent exists here; any line that is not the
                    // left child is cleared from the right slot.
                    if (wl.ParentLine.LeftChild == wl) wl.ParentLine.LeftChild = null;
                    else wl.ParentLine.RightChild = null;
                }

                // The hole flag is set before Update so that the update also rebuilds the wall's
                // openings, and both happen inside the transaction.
                wall.NeedUpdateHole = true;
                wall.Update(false);
                model.CommandMgr.Commit(false);
            }
            return true;
        }

        /// <summary>
        /// 遗漏墙体，直接执行
        /// </summary>
        public static void SetMissingWall(IFloorLine fl, bool missing)
        {
            // Returning when the flag already matches avoids opening a transaction that would
            // change nothing.
            if (fl.MissingWall == missing) return;
            var model = fl.Model;
            // Without a model there is no command manager, so only the flag is set, and none of
            // the room, layer or floor refresh in SetMissingWallFun runs.
            if (model == null)
            {
                fl.MissingWall = missing;
                return;
            }
            using (model.CommandMgr.Start("", false, "SetMissingWall"))
            {
                // The change and its refresh chain sit in SetMissingWallFun, which opens no
                // transaction itself.
                SetMissingWallFun(fl, missing);
                model.CommandMgr.Commit(false);
            }
        }

        /// <summary>
        /// Sets the flag and refreshes dependents with no transaction of its own, so changes made
        /// outside an open transaction are not grouped for undo.
        /// </summary>
        public static void SetMissingWallFun(IFloorLine fl, bool missing)
        {
            if (fl.MissingWall == missing) return;
            fl.MissingWall = missing;
            if (fl.GetParentShape(ShapeType.Room) is IRoom room)
            {
                // Marking the wall missing removes every wall unit owned by this line from the
                // room; clearing the flag adds none back.
                if (missing)
                {
                    bool needUpdateWall = false;
                    // Iterating over a snapshot keeps the loop valid even if removing a unit
                    // changes the original collection.
                    foreach (IWallUnit wu in new List<IWallUnit>(fl.OwnWallUnits))
                    {
                        needUpdateWall = true;
                        room.RemoveWallUnit(wu);
                    }
                    // The wall is rebuilt only if at least one unit was removed; a line with no
                    // units goes straight to the layer refresh.
                    if (needUpdateWall)
                    {
                        fl.Wall.NeedUpdateHole = true;
                        fl.Wall.Update(false);
                    }
                }
                // Door and window placement is refreshed for both values of the flag, but only
                // when the line belongs to a room.
                if (fl.GetParentShape(ShapeType.Layer) is ILayer layer) layer.UpdateDoorWindow(true);
            }
            // The floor update runs whether or not a room was found.
            if (fl.Parent is IFloor floor) floor.Update(true);
        }

        /// <summary>
        /// Bends a floor line through ptArc: an existing arc only gets its on-arc point moved,
        /// while a straight line is replaced by a new arc floor line with the same ends, and its
        /// wall units are moved over to it.
        /// </summary>
        public static bool SetArcPoint(IFloorLine fl, Point2d ptArc)
        {
            if (fl == null) return false;
            var prism = fl.GetParentShape<IPrism>();
            var model = prism?.Model;
            // With no model, an existing arc is updated but a straight line stays unchanged, and
            // true is returned in both cases.
            if (model == null)
            {
                //reopen view, but model is null
                if (fl.GeoLine is Arc2dAbs arc) arc.OnArc = ptArc;
                return true;
            }

            var layer = fl.GetParentShape(ShapeType.Layer) as ILayer;
            var room = fl.GetParentShape(ShapeType.Room) as IRoom;
            var floor = fl.Parent as IFloor;
            using (model.CommandMgr.Start("", false, "SetArcPoint"))
            {
                if (fl.GeoLine is Arc2dAbs arc) arc.OnArc = ptArc;
                else
                {
                    // The arc keeps the straight line's From and To, so its neighbours in the
                    // polygon stay connected, and ptArc sets the bulge.
                    Arc2d newArc = new Arc2d(fl.GeoLine.From, fl.GeoLine.To, ptArc);
                    IFloorLine newFl = Shape.Factory.CreateFloorArc(newArc);
                    IFloorLine old = fl;
                    // The missing-wall flag and wall height are copied so the replacement wall
                    // matches the old one.
                    newFl.MissingWall = old.MissingWall;
                    newFl.Wall.Height = old.Wall.Height;
                    // The owned units are snapshotted before they are removed from the room,
                    // because the clones added below are made from this list.
                    List<IWallUnit> owls = new List<IWallUnit>(old.OwnWallUnits);

                    if (room != null)
                        foreach (IWallUnit wu in owls)
                            room.RemoveWallUnit(wu);

                    // PolyInfo gives one flat line list for the floor region; MapLineIndex turns
                    // the flat index back into the owning polygon and its local index, so the line
                    // can be replaced in the same slot.
                    Poly2dInfo pInfo = floor.GeoRegion.PolyInfo;
                    int lineIndex = pInfo.PolyLines.IndexOf(fl.GeoLine);
                    Polygon2dObj poly = null;
                    int lineIndex2 = 0;
                    pInfo.MapLineIndex(lineIndex, ref poly, ref lineIndex2);
                    poly.Lines[lineIndex2] = newFl.GeoLine;
                    // Each unit is cloned, filled with CopyFrom, pointed at the new line and added
                    // back to the room, so its settings move to the arc.
                    foreach (IWallUnit wu in owls)
                    {
                        IWallUnit newWu = wu.Clone();
                        newWu.CopyFrom(wu);
                        newWu.FloorLine = newFl;
                        room.AddWallUnit(newWu);
                    }
                }
                // A negative signed area is rejected: the cancel undoes the arc edit and any line
                // replacement, and false is returned.
                if (floor.GeoRegion.SignedArea < 0)
                {
                    model.CommandMgr.Cancel();
                    return false;
                }

                // UpdateFloor runs only after the area check, so a rejected arc never reaches the
                // floor refresh.
                Shape.UpdateFloor(floor, true);
                model.CommandMgr.Commit(false);
                return true;
            }
        }

        /// <summary>
        /// Same bending as the floor-line overload, but for one segment of a polyline; the
        /// replacement keeps the Walk3DLine kind and the active flag, and no wall units are
        /// involved.
        /// </summary>
        public static bool SetArcPoint(ISegmentLine sl, Point2d ptArc)
        {
            if (sl == null) return false;
            var polyline = sl.GetParentShape<IPolyLine>();
            var model = polyline?.Model;
            if (model == null)
            {
                //reopen view, but model is null
                if (sl.GeoLine is Arc2dAbs arc) arc.OnArc = ptArc;
                return true;
            }

            using (model.CommandMgr.Start("", false, "SetArcPoint"))
            {
                if (sl.GeoLine is Arc2dAbs arc) arc.OnArc = ptArc;
                else
                {
                    Arc2d newArc = new Arc2d(sl.GeoLine.From, sl.GeoLine.To, ptArc);
                    ISegmentLine newSl = Shape.Factory.CreateSegmentLineOrArc(newArc, sl.ShapeType == ShapeType.Walk3DLine);
                    newSl.IsActive = sl.IsActive;

                    int index = -1;
                    // Reference scan for the segment's slot in its polyline.
                    for (int i = 0; i < polyline.Segments.Count; ++i)
                    {
                        if (polyline.Segments[i] == sl)
                        {
                            index = i;
                            break;
                        }
                    }
                    // The new segment takes the old one's slot, so segment order and the ends
                    // shared with neighbours stay the same.
                    polyline.Segments[index] = newSl;
                }

                // Annotations are refreshed only when the polyline belongs to an annotation area.
                if (polyline.Parent is IAnnotationArea area) area.UpdateAnnotations();
                model.CommandMgr.Commit(false);
                return true;
            }
        }

        /// <summary>
        /// Rotates every shape by ang about pt in one transaction, then refreshes door and window
        /// placement on the given layer only.
        /// </summary>
        public static void RotateAtCenter(ILayer layer, IEnumerable<ITopLevelShape> ts, Point2d pt, Angle ang)
        {
            if (layer == null || ts == null) return;
            // The enumerator is advanced once to test for emptiness and to take the first shape,
            // whose model supplies the command manager; the foreach below starts a new
            // enumeration, so that shape is rotated too.
            var oe = ts.GetEnumerator();
            if (!oe.MoveNext()) return;

            var sample = oe.Current;
            using (sample.Model.CommandMgr.Start("", false, "RotateAtCenter"))
            {
                foreach (ITopLevelShape s in ts) s.RotateAt(pt, ang);

                layer.UpdateDoorWindow(true);
                sample.Model.CommandMgr.Commit(false);
            }
        }

        /// <summary>
        /// Mirrors the shapes with a single reflection matrix built from pt and ang, shared by all
        /// shapes.
        /// </summary>
        public static void Reflect(ILayer layer, IEnumerable<ITopLevelShape> ts, Point2d pt, Angle ang)
        {
            if (layer == null || ts == null) return;
            var oe = ts.GetEnumerator();
            if (!oe.MoveNext()) return;
            var reflect = Matrix2d.GetReflect(pt, ang);

            // The command manager comes from the layer's model here, unlike RotateAtCenter, so a
            // layer without a model makes the call do nothing.
            var model = layer.Model;
            if (model == null) return;
            using (model.CommandMgr.Start("", false, "Reflect"))
            {
                foreach (ITopLevelShape s in ts) s.Transform(reflect);

                layer.UpdateDoorWindow(true);
                model.CommandMgr.Commit(false);
            }
        }

        /// <summary>
        /// Crops every other room on the layer by the union of the given rooms' wall-section
        /// outlines and returns how many floors changed; 0 means nothing was committed.
        /// </summary>
        public static int CropOtherRooms(ILayer layer, List<IRoom> rooms)
        {
            if (layer == null || rooms == null || rooms.Count == 0) return 0;
            List<Poly2dInfo> regions = new List<Poly2dInfo>();
            for (int i = 0; i < rooms.Count; ++i)
            {
                Polygon2dObj p = rooms[i].WallSectionFrame;
                // For a region only the outer frame is used, so inner holes take no part in the
                // union.
                if (p is Region2dObj reg) p = reg.Frame;
                // A single room without a usable outline ends the command with 0 before any
                // transaction opens.
                if (p == null || p.IsEmpty) return 0;
                regions.Add(p.PolyInfo);
            };

            Poly2dInfo res = GeoApiPoly.MergePoly2dInfos(regions, false);

            if (res == null) return 0;
            int ret = 0;
            using (layer.Model.CommandMgr.Start("", false, "CropOtherRooms"))
            {
                foreach (IRoom r in layer.Rooms)
                {
                    // The selected rooms are skipped so they are never cropped by their own
                    // outline.
                    if (rooms.IndexOf(r) != -1) continue;
                    // Crop reports whether the floor changed, and only those floors are updated
                    // and counted; if two of five other rooms overlap the union, 2 is returned.
                    if (r.Floor.Crop(res))
                    {
                        ret++;
                        r.Floor.Update(false);
                    }
                }

                // When nothing was cropped the transaction is cancelled rather than committed as
                // an empty step.
                if (ret > 0)
                {
                    layer.UpdateDoorWindow(true);
                    layer.Model.CommandMgr.Commit(false);
                }
                else
                {
                    layer.Model.CommandMgr.Cancel();
                }
            }

            return ret;
        }

        /// <summary>
        /// Merges rhs into lhs in one transaction: lhs stays and rhs is removed from its layer, and
        /// any failure cancels so no partial merge remains.
        /// </summary>
        public static bool MergeRooms(IRoom lhs, IRoom rhs, ProcessDoors pd)
        {
            var model = lhs?.Model;
            if (model == null) return false;
            using (lhs.Model.CommandMgr.Start("", false, "MergeRooms"))
            {
                if (!MergeRoomsFun(lhs, rhs, pd))
                {
                    model.CommandMgr.Cancel();
                    return false;
                }
                model.CommandMgr.Commit(false);
                return true;
            }
        }

        /// <summary>
        /// Runs the merge with no transaction; the rooms must be two different rooms on the same
        /// layer. After any strategy succeeds, rhs's elevations move to lhs's floor, rhs leaves the
        /// layer, and lhs's wall units and the layer's doors are refreshed.
        /// </summary>
        private static bool MergeRoomsFun(IRoom lhs, IRoom rhs, ProcessDoors pd)
        {
            if (lhs == null || rhs == null || lhs == rhs
                || !(lhs.GetParentShape<ILayer>() is ILayer layer)
                || layer != rhs.GetParentShape<ILayer>())
                return false;
            List<IDoor> dockedDoors = GetDockDoors(lhs, rhs);
            bool ret = false;
            // Docked doors take precedence; when there are any, the inside-doors strategy is not
            // tried.
            if (dockedDoors.Count > 0) ret = MergeByDockDoors(lhs.Floor, rhs.Floor, dockedDoors, pd);
            else
            {
                List<IDoor> insideDoorsLhs = new List<IDoor>();
                List<IDoor> insideDoorsRhs = new List<IDoor>();
                GetInsideDoors(lhs, rhs, insideDoorsLhs, insideDoorsRhs);
                // The inside-doors merge runs only when exactly one side has doors inside the
                // other room: counts of 2 and 0 qualify, while 1 and 1 or 0 and 0 do not.
                if ((insideDoorsLhs.Count > 0) != (insideDoorsRhs.Count > 0))
                    ret = MergeByInsideDoors(lhs, rhs, insideDoorsLhs, insideDoorsRhs, pd);
            }
            // The offset merge is the fallback after any earlier failure, including a failed
            // docked-door merge.
            if(!ret) ret = MergeByOffset(lhs.Floor, rhs.Floor);

            if (ret)
            {
                var formatter = XmlableFactory.CreateXmlFormatter();
                // Each elevation is cloned without its deck and given lhs's floor as the new deck,
                // because rhs is about to be removed.
                foreach (IElevation e in rhs.FloorElevations)
                {
                    IElevation newE = e.CloneWithoutDeck();
                    newE.Deck = lhs.Floor;
                    lhs.AddElevation(newE, true);
                }
                rhs.Floor.Update(false);
                // Removing rhs from the layer's rooms is what deletes it; lhs now holds the
                // combined floor.
                layer.Rooms.Remove(rhs);
                lhs.Floor.Update(false);
                (lhs as Room).UpdateOwnWallUnit();
                (lhs as Room).UpdateDockWallUnit();
                layer.UpdateDoorWindow(true);
            }
            return ret;
        }

        /// <summary>
        /// Collects the doors owned by either room whose dock line belongs to the other room; lhs's
        /// doors come first in the list.
        /// </summary>
        private static List<IDoor> GetDockDoors(IRoom lhs, IRoom rhs)
        {
            List<IDoor> ret = new List<IDoor>();
            foreach (IWallUnit wu in lhs.OwnWallUnits)
            {
                if (!(wu is IDoor door)) continue;
                IRoom parentRoom = door.DockLine.GetParentShape<IRoom>();
                if (parentRoom == rhs) ret.Add(door);
            }

            foreach (IWallUnit wu in rhs.OwnWallUnits)
            {
                if (!(wu is IDoor door)) continue;
                IRoom parentRoom = door.DockLine.GetParentShape<IRoom>();
                if (parentRoom == lhs) ret.Add(door);
            }

            return ret;
        }

        /// <summary>
        /// Fills inLhs with rhs's doors whose region lies wholly inside lhs's floor, and inRhs with
        /// lhs's doors inside rhs's floor, so each list is named after the containing room. Any
        /// null input leaves both lists unchanged.
        /// </summary>
        private static void GetInsideDoors(IRoom lhs, IRoom rhs, List<IDoor> inLhs, List<IDoor> inRhs)
        {
            if (lhs == null || lhs.Floor == null || rhs == null || rhs.Floor == null || inLhs == null || inRhs == null) return;
            Poly2dInfo po1 = lhs.Floor.GeoRegion.PolyInfo;
            Poly2dInfo po2 = rhs.Floor.GeoRegion.PolyInfo;
            foreach (IWallUnit wu in rhs.OwnWallUnits)
            {
                if (!(wu is IDoor door)) continue;
                if (GeoApiPoly.ContainsWholePoly(po1, door.GeoRegion.PolyInfo) > 0) inLhs.Add(door);
            }

            foreach (IWallUnit wu in lhs.OwnWallUnits)
            {
                if (!(wu is IDoor door)) continue;
                if (GeoApiPoly.ContainsWholePoly(po2, door.GeoRegion.PolyInfo) > 0) inRhs.Add(door);
            }
        }

        /// <summary>
        /// Joins two floors that are separated only by a wall: both outlines are offset by more
        /// than the thicker wall, combined, and offset again, and the single result replaces lhs's
        /// floor lines.
        /// </summary>
        private static bool MergeByOffset(IFloor lhs, IFloor rhs)
        {
            if (lhs == null || rhs == null || lhs == rhs) return false;
            // The thicker of the two walls plus 0.01 is used, so 0.2 and 0.24 give 0.25, which is
            // enough to reach across a wall of either thickness.
            double t1 = new WallSectionGetOffsetWeight(lhs).Thickness;
            double t2 = new WallSectionGetOffsetWeight(rhs).Thickness;
            var thickness = Math.Max(t1, t2) + 0.01;
            Polygon2dObj lhsOfs = GetFloorOffset(lhs, thickness);
            Polygon2dObj rhsOfs = GetFloorOffset(rhs, thickness);
            if (lhsOfs == null || rhsOfs == null) return false;
            List<Polygon2dObj> lhss = new List<Polygon2dObj>();
            List<Polygon2dObj> rhss = new List<Polygon2dObj>();

            // Only the second output list is read, and it must hold exactly one polygon; anything
            // else means the floors did not combine into one piece.
            GeoApiPoly.GetBoolean(lhsOfs.PolyInfo, rhsOfs.PolyInfo,
                lhss, rhss, false, false, true, true, true);
            if (rhss.Count != 1) return false;
            // A second skeleton offset by the same thickness, built with true where GetFloorOffset
            // passes false, turns the combined outline into the final floor shape.
            Skeleton skeleton = new Skeleton(rhss[0], true);
            skeleton.Process(thickness);
            List<Polygon2dObj> offsets = new List<Polygon2dObj>();
            skeleton.GetOffset(offsets);
            // A result with two lines or fewer is not a usable polygon and is rejected.
            if (offsets.Count != 1 || offsets[0].PolyInfo.PolyLineCount <= 2) return false;
            // When an offset line's Data holds a Line2dObj, it is replaced by that line's own
            // Data, skipping one level of indirection.
            foreach (Line2dObj ld in offsets[0].PolyInfo.PolyLines)
            {
                Line2dObj old = ld.Data as Line2dObj;
                if (old != null) ld.Data = old.Data;
            }
            lhs.UpdateByBooleanResult(offsets[0]);
            return true;
        }

        /// <summary>
        /// Merges a list of rooms in one transaction. The first room absorbs the first later room
        /// it can merge with and then tries again; a first room that can absorb none is dropped.
        /// With A, B, C where A merges only with C: A absorbs C, then A fails with B and is
        /// dropped, leaving B alone, so the loop ends. The step commits if at least one merge
        /// happened.
        /// </summary>
        public static bool MergeRooms(IList<IRoom> rms, ProcessDoors pd)
        {
            if (rms == null || rms.Count < 2) return false;
            var model = rms[0].Model;
            if (model == null) return false;
            using (model.CommandMgr.Start("", false, "MergeRooms"))
            {
                bool ret = false;
                // A working copy, so the caller's list is never modified.
                List<IRoom> rooms = new List<IRoom>(rms);
                while (rooms.Count > 1)
                {
                    IRoom lhs = rooms[0];
                    bool find = false;
                    for (int i = 1; i < rooms.Count; ++i)
                    {
                        if (MergeRoomsFun(lhs, rooms[i], pd))
                        {
                            rooms.RemoveAt(i);
                            find = true;
                            ret = true;
                            break;
                        }
                    }
                    if (!find) rooms.RemoveAt(0);
                };

                if (ret) model.CommandMgr.Commit(false);
                else model.CommandMgr.Cancel();
                return ret;
            }
        }


        /// <summary>
        /// Offsets the floor outline by thickness through a skeleton and returns null unless
        /// exactly one polygon results; the lines' data is stored and cleared only for the scope of
        /// the using block.
        /// </summary>
        private static Polygon2dObj GetFloorOffset(IFloor floor, double thickness)
        {
            using (ObjDataStore.StoreAndClearLinesData(floor.GeoRegion, true))
            {
                Skeleton skeleton = new Skeleton(floor.GeoRegion, false);
                skeleton.Process(thickness);
                List<Polygon2dObj> offsets = new List<Polygon2dObj>();
                skeleton.GetOffset(offsets);
                if (offsets.Count != 1) return null;
                return offsets[0];
            }
        }

        /// <summary>
        /// Combines both floor regions with each shared door's region, offset by 0.01, into a
        /// single polygon that replaces lhs's floor lines; it fails unless the merge gives exactly
        /// one polygon.
        /// </summary>
        private static bool MergeByDockDoors(IFloor lhs, IFloor rhs, List<IDoor> doors, ProcessDoors pd)
        {
            if (lhs == null || rhs == null || lhs == rhs || doors == null || doors.Count == 0) return false;
            List<Polygon2dObj> its = new List<Polygon2dObj>();
            its.Add(lhs.GeoRegion);
            its.Add(rhs.GeoRegion);
            foreach (IDoor door in doors)
            {
                List<Polygon2dObj> ofss = new List<Polygon2dObj>();
                Skeleton skeleton = new Skeleton(door.GeoRegion, false);
                skeleton.Process(0.01);
                skeleton.GetOffset(ofss);
                its.AddRange(ofss);
            }

            // With only the two floor regions and no door offsets, nothing links the floors, so
            // the merge is not tried.
            if (its.Count <= 2) return false;
            using (ObjDataStore.StoreAndClearLinesData(lhs.GeoRegion, true))
            using (ObjDataStore.StoreAndClearLinesData(rhs.GeoRegion, true))
            {
                var results = GeoApiPoly.MergePolygons(its, true, true);
                if (results.Count != 1) return false;
                rhs.ClearAllLines();   //avoid link lines be deleted
                lhs.UpdateByBooleanResult(results[0]);
                // The optional callback receives the merged floor and the doors used to join it,
                // once the geometry is final.
                pd?.Invoke(lhs, doors);
                return true;
            }
        }

        /// <summary>
        /// For rooms where one room's doors lie inside the other: the containing floor is combined
        /// with the other room's wall-section frame, and all pieces, plus the doors offset by 0.01,
        /// are merged into one outline for lhs.
        /// </summary>
        private static bool MergeByInsideDoors(IRoom lhs, IRoom rhs, List<IDoor> inLhs, List<IDoor> inRhs, ProcessDoors pd)
        {
            // Exactly one side must have inside doors, the same condition MergeRoomsFun checks
            // before calling.
            if (lhs == null || rhs == null || inLhs == null || inRhs == null || (inLhs.Count > 0) == (inRhs.Count > 0)) return false;
            if (lhs.Floor == null || lhs.WallSectionFrame == null || lhs.WallSectionFrame.IsEmpty
                || rhs.Floor == null || rhs.WallSectionFrame == null || rhs.WallSectionFrame.IsEmpty)
                return false;
            IFloor lhsF = lhs.Floor;
            IFloor rhsF = rhs.Floor;
            Polygon2dObj lhsP = lhsF.GeoRegion;
            Polygon2dObj rhsP = rhsF.GeoRegion;
            List<Polygon2dObj> yPolys = new List<Polygon2dObj>();
            using (ObjDataStore.StoreAndClearLinesData(lhsP, true))
            using (ObjDataStore.StoreAndClearLinesData(rhsP, true))
            {
                bool lhsInterSected = false;
                if (inLhs.Count > 0)
                {
                    List<Polygon2dObj> yPolys1 = new List<Polygon2dObj>();
                    List<Polygon2dObj> yPolys2 = new List<Polygon2dObj>();
                    // Both output lists of the boolean call are kept; if both are empty, the
                    // unchanged lhs floor region is used below instead.
                    GeoApiPoly.GetBoolean(lhsP.PolyInfo, rhs.WallSectionFrame.PolyInfo,
                        yPolys1, yPolys2, false, true, true, true, true);
                    if (yPolys1.Count + yPolys2.Count != 0)
                    {
                        lhsInterSected = true;
                        yPolys.AddRange(yPolys1);
                        yPolys.AddRange(yPolys2);
                    }
                }
                if (!lhsInterSected) yPolys.Add(lhsP);

                bool rhsInterSected = false;
                if (inRhs.Count > 0)
                {
                    List<Polygon2dObj> yPolys1 = new List<Polygon2dObj>();
                    List<Polygon2dObj> yPolys2 = new List<Polygon2dObj>();
                    GeoApiPoly.GetBoolean(rhsP.PolyInfo, lhs.WallSectionFrame.PolyInfo,
                        yPolys1, yPolys2, false, true, true, true, true);
                    if (yPolys1.Count + yPolys2.Count != 0)
                    {
                        rhsInterSected = true;
                        yPolys.AddRange(yPolys1);
                        yPolys.AddRange(yPolys2);
                    }
                }
                if (!rhsInterSected) yPolys.Add(rhsP);

                List<IDoor> doors = new List<IDoor>();
                doors.AddRange(inLhs);
                doors.AddRange(inRhs);
                foreach (IDoor door in doors)
                {
                    List<Polygon2dObj> ofss = new List<Polygon2dObj>();
                    Skeleton skeleton = new Skeleton(door.GeoRegion, false);
                    skeleton.Process(0.01);
                    skeleton.GetOffset(ofss);
                    yPolys.AddRange(ofss);
                }

                // At least three pieces are required before merging, and the merge must give
                // exactly one polygon.
                if (yPolys.Count <= 2) return false;
                var results = GeoApiPoly.MergePolygons(yPolys, true, true);
                if (results.Count != 1) return false;

                // Only a successful single-polygon merge reaches this point, so the earlier
                // returns never clear rhs's lines or change lhs's floor.
                rhs.Floor.ClearAllLines();   //avoid link lines be deleted
                lhs.Floor.UpdateByBooleanResult(results[0]);
                pd?.Invoke(lhs.Floor, doors);
                return true;
            }
        }

        /// <summary>
        /// Splits a floor line at pt: the part from From to pt becomes a new floor line inserted
        /// before the source, and the source keeps the part from pt to To.
        /// </summary>
        public static bool SplitFloorLine(IFloorLine fl, Point2d pt)
        {
            if (fl == null || fl.Model == null) return false;
            Line2dObj src = fl.GeoLine;
            // pt is passed by ref and may be moved by this call; the on-line check uses the
            // adjusted point, and false is returned if it is off the line.
            GeoApiLine.Line2dObj_Infinite_Point_DistanceSqr(src, ref pt);
            if (GeoApiLine.CheckOnLinePart(src, pt, LinePart.OnLine) == LinePart.None) return false;

            var floor = fl.GetParentShape<IFloor>();
            Poly2dInfo pInfo = floor.GeoRegion.PolyInfo;
            int lineIndex = pInfo.PolyLines.IndexOf(src);
            Polygon2dObj poly = null;
            int lineIndex2 = 0;
            pInfo.MapLineIndex(lineIndex, ref poly, ref lineIndex2);

            // loff is the first part's length and roff, below, the remaining length; splitting a
            // line of length 5 at 2 gives loff 2 and roff 3.
            Line2dObj line = GeoApiLine.GetSubLine(src, src.From, pt);
            var loff = line.Length;
            var model = fl.Model;
            using (model.CommandMgr.Start("", false, "SplitFloorLine"))
            {
                IFloorLine newFl = Shape.Factory.CreateFloorLineOrArc(line);
                newFl.WallSection.Thickness = fl.WallSection.Thickness;
                // Inserting at the source's own index places the new line just before it in the
                // polygon, which keeps the loop in order.
                poly.Lines.Insert(lineIndex2, newFl.GeoLine);

                IRoom room = fl.GetParentShape<IRoom>();
                newFl.CopyContentsFromSource(fl.Model, fl);
                bool isArc = src.IsValidArc;
                // For an arc, the new on-arc point is the midpoint of the sub-arc from pt to To,
                // taken before From moves, so the shortened arc stays on the original curve.
                Point2d midPt = src.MidPoint;
                if (isArc) midPt = GeoApiLine.GetSubLine(src, pt, src.To).MidPoint;

                src.From = pt;
                if (isArc) (src as Arc2dAbs).OnArc = midPt;
                var roff = src.Length;
                // Units with FromLeft keep their position and are removed if it exceeds roff; the
                // others lose loff and are removed if they lay in the first part. With loff 2 and
                // roff 3, a unit of the second kind at 2.5 moves to 0.5 and one at 1.5 is removed.
                foreach (IWallUnit wu in new List<IWallUnit>(fl.OwnWallUnits))
                {
                    if (wu.FromLeft)
                    {
                        if (wu.Position > roff) WallUnit.RemoveOwnWallUnit(fl, wu);
                    }
                    else
                    {
                        if (wu.Position < loff) WallUnit.RemoveOwnWallUnit(fl, wu);
                        else wu.Position -= loff;
                    }
                }
                floor.Update(false);
                ILayer layer = fl.GetParentShape<ILayer>();
                if (layer != null) layer.UpdateDoorWindow(true);
                model.CommandMgr.Commit(false);
            }
            return true;
        }

        /// <summary>
        /// Splits a polyline at pt into two: the original keeps the segments up to the split, a
        /// clone keeps the rest, and the clone is added to the annotation area's list or to the
        /// layer's polylines or walk routes, depending on its kind.
        /// </summary>
        public static bool SplitSegmentLine(ISegmentLine sl, Point2d pt)
        {
            if (sl == null) return false;
            var model = sl.Model;
            if (model == null) return false;
            Line2dObj line = sl.GeoLine;
            GeoApiLine.Line2dObj_Infinite_Point_DistanceSqr(line, ref pt);
            if (GeoApiLine.CheckOnLinePart(line, pt, LinePart.OnLine) == LinePart.None) return false;

            using (model.CommandMgr.Start("", false, "SplitSegmentLine"))
            {
                IAnnotationArea parent = sl.GetParentShape<IAnnotationArea>();
                if (parent != null)
                {
                    IPolyLine p = sl.Parent as IPolyLine;
                    IPolyLine clone = null;
                    if (p != null && SplitSegment(p, sl, pt, out clone))
                    {
                        parent.PolyLines.Add(clone);
                        model.CommandMgr.Commit(false);
                        return true;
                    }

                    model.CommandMgr.Cancel();
                    return false;
                }

                IPolyLine tl = sl.Parent as IPolyLine;
                ILayer layer = tl?.Parent as ILayer;
                IPolyLine cl = null;
                if (tl != null && layer != null && SplitSegment(tl, sl, pt, out cl))
                {
                    if (cl is ITopPolyLine tpl)
                    {
                        layer.PolyLines.Add(tpl);
                    }
                    else if (cl is IWalk3DRoute wr)
                    {
                        layer.Walk3DRoutes.Add(wr);
                    }
                    else
                    {
                        // A clone of any other kind has no list on the layer to join, so the whole
                        // split is cancelled.
                        model.CommandMgr.Cancel();
                        return false;
                    }
                    model.CommandMgr.Commit(false);
                    return true;
                }
                model.CommandMgr.Cancel();
                return false;
            }
        }

        /// <summary>
        /// Segments after sl are removed from pl and sl is trimmed to run from From to pt; the
        /// sibling drops the segments before sl, and its first segment, the copy of sl, is trimmed
        /// to run from pt to To. With s0, s1, s2 split inside s1, pl keeps s0 and the left part of
        /// s1, and the sibling holds the right part of s1 and s2.
        /// </summary>
        private static bool SplitSegment<T>(T pl, ISegmentLine sl, Point2d pt, out T sibling) where T : class, IPolyLine
        {
            sibling = null;
            Line2dObj line = sl.GeoLine;
            Line2dObj left = GeoApiLine.GetSubLine(sl.GeoLine, line.From, pt);
            if (left == null) return false;
            Line2dObj right = GeoApiLine.GetSubLine(sl.GeoLine, pt, line.To);
            if (right == null) return false;

            // The clone is made before pl is shortened, because the sibling needs the full segment
            // list.
            sibling = XmlableFactory.CreateXmlFormatter().Clone(pl) as T;
            if (sibling == null) return false;
            int lineIndex = pl.Segments.IndexOf(sl);
            if (lineIndex < 0) return false;

            for (int i = pl.Segments.Count - 1; i > lineIndex; --i) pl.Segments.RemoveAt(i);
            // CopyGeoFrom writes the sub-line into the existing geometry, so the segment objects
            // stay in place and are not replaced.
            if (!CopyGeoFrom(left, line)) return false;
            pl.UpdateLabelPos();

            for (int i = 0; i < lineIndex; ++i) sibling.Segments.RemoveAt(0);
            if (!CopyGeoFrom(right, sibling.Segments[0].GeoLine)) return false;
            sibling.UpdateLabelPos();
            return true;
        }

        /// <summary>
        /// Joins walk routes end to end on the first route's layer; routes absorbed by others are
        /// removed from that layer's walk routes.
        /// </summary>
        public static bool MergeWalk3DRoute(IList<IWalk3DRoute> pls)
        {
            if (pls == null || pls.Count <= 1 || pls[0] == null) return false;
            ILayer layer = pls[0].Parent as ILayer;
            if (layer == null) return false;
            return MergePolyLines(pls, layer.Walk3DRoutes);
        }

        /// <summary>
        /// Joins top-level polylines end to end; absorbed polylines are removed from the layer's
        /// polylines.
        /// </summary>
        public static bool MergePolyLines(IList<ITopPolyLine> pls)
        {
            if (pls == null || pls.Count <= 1 || pls[0] == null) return false;
            ILayer layer = pls[0].Parent as ILayer;
            if (layer == null) return false;

            return MergePolyLines(pls, layer.PolyLines);
        }

        /// <summary>
        /// Repeatedly finds two lines in the worklist that share an endpoint and appends one to the
        /// other, reversing one when needed, until no pair connects. Absorbed lines are removed
        /// from removeFrom only at the end; a failed append or zero merges cancels everything.
        /// </summary>
        private static bool MergePolyLines<T>(IList<T> pls, IList<T> removeFrom) where T : class, IPolyLine, ITopLevelShape
        {
            if (pls == null || pls.Count <= 1 || pls[0] == null) return false;
            T sample = pls[0];
            IModel model = sample.Model;
            ILayer layer = sample.Parent as ILayer;
            if (model == null || layer == null) return false;

            List<T> lines = new List<T>(pls);
            List<T> toDel = new List<T>();
            using (model.CommandMgr.Start("", false, "MergePolyLines"))
            {
                bool goOn = true;
                bool error = false;
                // After each merge the scan starts again from the beginning, because removals have
                // shifted the indices in lines.
                while (goOn && lines.Count > 1 && !error)
                {
                    goOn = false;
                    for (int i = 0; i < lines.Count && !goOn && !error; ++i)
                    {
                        T src = lines[i];
                        // Lines whose parent is not the first line's layer are skipped, so only
                        // lines on one layer are joined.
                        if (src == null || src.Parent != layer) continue;

                        Point2d sf = src.Segments[0].GeoLine.From;
                        Point2d st = src.Segments[src.Segments.Count - 1].GeoLine.To;
                        for (int k = i + 1; k < lines.Count && !goOn && !error; ++k)
                        {
                            T tar = lines[k];
                            if (tar == null || src == tar || tar.Parent != layer) continue;

                            Point2d tf = tar.Segments[0].GeoLine.From;
                            Point2d tt = tar.Segments[tar.Segments.Count - 1].GeoLine.To;
                            // Four endpoint cases, compared with Point2d's == operator: src end
                            // meets tar start, tar end meets src start, both starts meet (src is
                            // reversed first), or both ends meet (tar is reversed first).
                            if (st == tf)
                            {
                                lines.RemoveAt(k);
                                toDel.Add(tar);
                                error = !MergeLines(src, tar);
                                goOn = true;
                            }
                            else if (tt == sf)
                            {
                                // Here src itself is absorbed and removed at index i; setting goOn
                                // ends both inner loops before the stale index is used again.
                                lines.RemoveAt(i);
                                toDel.Add(src);
                                error = !MergeLines(tar, src);
                                goOn = true;
                            }
                            else if (sf == tf)
                            {
                                lines.RemoveAt(k);
                                toDel.Add(tar);
                                Reverse(src);
                                error = !MergeLines(src, tar);
                                goOn = true;
                            }
                            else if (st == tt)
                            {
                                lines.RemoveAt(k);
                                toDel.Add(tar);
                                Reverse(tar);
                                error = !MergeLines(src, tar);
                                goOn = true;
                            }
                        }
                    }
                }

                if (error || toDel.Count == 0)
                {
                    model.CommandMgr.Cancel();
                    return false;
                }

                foreach (T sr in toDel) removeFrom.Remove(sr);
                model.CommandMgr.Commit(false);
                return true;
            }
        }

        /// <summary>
        /// Removes a floor line by stretching the previous line over it, so the polygon stays
        /// closed.
        /// </summary>
        public static bool DeleteFloorLine(IFloorLine fl)
        {
            if (fl == null || fl.Model == null) return false;
            IFloor floor = fl.GetParentShape<IFloor>();
            Poly2dInfo pInfo = floor.GeoRegion.PolyInfo;
            Line2dObj line = fl.GeoLine;
            int lineIndex = pInfo.PolyLines.IndexOf(line);
            Polygon2dObj poly = null;
            int lineIndex2 = 0;
            pInfo.MapLineIndex(lineIndex, ref poly, ref lineIndex2);
            // A polygon must keep at least three lines, so a line of a triangle cannot be deleted.
            if (poly.Lines.Count <= 3) return false;

            // The previous line wraps around: in a 5-line polygon, deleting index 0 extends index
            // 4.
            int pre= (lineIndex2 == 0) ? poly.Lines.Count - 1 : (lineIndex2 - 1);
            var model = fl.Model;
            using (model.CommandMgr.Start("", false, "DeleteFloorLine"))
            {
                poly.Lines[pre].To = line.To;
                poly.Lines.Remove(line);
                Shape.UpdateFloor(floor, false);
                model.CommandMgr.Commit(false);
            }

            return true;
        }

        /// <summary>
        /// Removes a segment from a polyline, joining its neighbours when it is not the first
        /// segment.
        /// </summary>
        public static bool DeleteSegmentLine(ISegmentLine sl)
        {
            if (sl == null || sl.Model == null) return false;
            IPolyLine pl = sl.GetParentShape<IPolyLine>();
            // Polylines with a single segment are refused, so a polyline always keeps at least
            // one.
            if (pl == null || pl.Segments.Count < 2) return false;
            var model = sl.Model;
            using (model.CommandMgr.Start("", false, "DeleteSegmentLine"))
            {
                int index = pl.Segments.IndexOf(sl);
                if (index < 0)
                {
                    model.CommandMgr.Cancel();
                    return false;
                }
                // An inner or last segment is bridged by extending its predecessor to its end; a
                // deleted first segment is simply dropped, so the polyline then starts where the
                // old second segment starts.
                if (index > 0) pl.Segments[index - 1].GeoLine.To = sl.GeoLine.To;
                pl.Segments.RemoveAt(index);
                model.CommandMgr.Commit(false);
            }

            return true;
        }

        /// <summary>
        /// Copies the endpoints and, for arcs, the on-arc point; when one line is an arc and the
        /// other is not, nothing is changed and false is returned.
        /// </summary>
        internal static bool CopyGeoFrom(Line2dObj src, Line2dObj tar)
        {
            if (src.IsValidArc != tar.IsValidArc) return false;
            tar.From = src.From;
            tar.To = src.To;
            if (src.IsValidArc) (tar as Arc2dAbs).OnArc = (src as Arc2dAbs).OnArc;
            return true;
        }

        /// <summary>
        /// Moves all of r's segments, in order, onto the end of l; l's last end must equal r's
        /// first start. r is left empty, and callers remove it.
        /// </summary>
        internal static bool MergeLines<T>(T l, T r) where T : class, IPolyLine, ITopLevelShape
        {
            if (l == r || l.Segments[l.Segments.Count - 1].GeoLine.To != r.Segments[0].GeoLine.From)
            {
                return false;
            }
            while (r.Segments.Count > 0)
            {
                ISegmentLine seg = r.Segments[0];
                r.Segments.RemoveAt(0);
                l.Segments.Add(seg);
            }
            return true;
        }

        /// <summary>
        /// Reverses a polyline in place: segments swap pairwise from both ends inward and each
        /// one's direction is flipped, and the middle segment of an odd count is only flipped; a,
        /// b, c becomes reversed c, b, a.
        /// </summary>
        internal static void Reverse<T>(T polyLine) where T : class, IPolyLine, ITopLevelShape
        {
            int start = 0;
            int end = polyLine.Segments.Count - 1;
            while (start < end)
            {
                ISegmentLine sl1 = polyLine.Segments[start];
                ISegmentLine sl2 = polyLine.Segments[end];
                sl1.GeoLine.ReverseDirection();
                sl2.GeoLine.ReverseDirection();
                // The slots are nulled before reassignment, so a segment never occupies two slots
                // at the same time.
                polyLine.Segments[start] = null;
                polyLine.Segments[end] = null;
                polyLine.Segments[start] = sl2;
                polyLine.Segments[end] = sl1;
                ++start;
                --end;
            }
            if (start == end) polyLine.Segments[start].GeoLine.ReverseDirection();
        }

        /// <summary>
        /// Moves source to target's position in the model's layer list; the flag says whether
        /// target lies before source, so indexes 3 for source and 1 for target give true.
        /// </summary>
        public static bool MoveLayer(ILayer source, ILayer target)
        {
            if (target == null || source == null || target == source || source.Model != target.Model) return false;
            IModel model = target.Model;
            if (model == null) return false;

            using (model.CommandMgr.Start(string.Empty, true, "MoveLayer"))
            {
                int sourceIndex = model.Layers.IndexOf(source);
                int targetIndex = model.Layers.IndexOf(target);
                model.MoveLayer(source, target, (targetIndex < sourceIndex));
                model.CommandMgr.Commit(false);
            }
            return true;
        }

        /// <summary>
        /// The same reordering as MoveLayer, applied to the model's phases.
        /// </summary>
        public static bool MovePhase(IPhase source, IPhase target)
        {
            if (target == null || source == null || target == source || source.Model != target.Model) return false;
            IModel model = target.Model;
            if (model == null) return false;

            using (model.CommandMgr.Start(string.Empty, true, "MovePhase"))
            {
                int sourceIndex = model.Phases.IndexOf(source);
                int targetIndex = model.Phases.IndexOf(target);
                model.MovePhase(source, target, (targetIndex < sourceIndex));
                model.CommandMgr.Commit(false);
            }
            return true;
        }

        /// <summary>
        /// Callback for the merge routines: it receives the merged floor and the doors used to join
        /// the rooms, and its return value is not read by the merge methods here.
        /// </summary>
        public delegate bool ProcessDoors(IFloor newFloor, IList<IDoor> oldDoors);
    }
}
