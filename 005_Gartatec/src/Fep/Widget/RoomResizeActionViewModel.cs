/*
 * Backs the room resize menu: it starts editing tools for the selected room and splits a room into
 * one room per floor region. Each tool method pushes a tool type onto ToolManager, passing the
 * room, its floor or an extra flag. SplitRoom runs two transactions. The first computes sub-room
 * outlines from the floor's plan regions and ends with Cancel. The second replaces the room in its
 * layer with those sub-rooms and commits.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.Runtime;

using Gartatec.Commands;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Utils;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Models;
using Gartatec.Fep.Tools;
using Gartatec.Fep.ViewModels;
using Gartatec.GeometryLib;


namespace Gartatec.Fep.Widget
{
    public class RoomResizeActionViewModel : ShapeDataContextViewModel<IRoom>
    {
        public void DivideFloor()
        {
            var room = Shape as IFepRoom;
            ToolManager.Push(typeof(DivideFloorTool), (room.Floor as IPlanArea));
        }

        public void ResizeByDrag()
        {
            // The as casts yield null for a shape that is not an IFepRoom, and that null is what
            // the pushed tool receives.
            ToolManager.Push(typeof(DragRoomTool), Shape as IFepRoom);
        }

        public void CreateArc()
        {
            ToolManager.Push(typeof(DragRoomTool), Shape as IFepRoom, true);
        }

        public void ReopenToDraw()
        {
            ToolManager.Push(typeof(ReopenRoomTool), Shape as IFepRoom);
        }

        public void SplitWall()
        {
            ToolManager.Push(typeof(SplitWallTool), Shape as IFepRoom);
        }

        public void EditWall()
        {
            ToolManager.Push(typeof(AddWallLayerTool), Shape as IFepRoom, true);
        }

        public void DrawWall()
        {
            ToolManager.Push(typeof(AddInteriorWallTool), Shape as IFepRoom);
        }

        /// <summary>
        /// Returns false without changing anything when the shape is not an IFepRoom, has no parent
        /// layer or model, or its floor is not an IFepFloor with at least two plan regions. Returns
        /// true after the replacement is committed.
        /// </summary>
        public bool SplitRoom(Context context)
        {
            var room = Shape as IFepRoom;
            if (room == null)
            {
                return false;
            }

            var layer = room.GetParentShape<ILayer>();
            if (layer == null)
            {
                return false;
            }

            var model = room.Model;
            if (model == null)
            {
                return false;
            }

            var floor = room.Floor as IFepFloor;
            if (floor == null || floor.PlanRegions.Count <= 1)
            {
                return false;
            }

            var rooms = new List<IRoom>();

            using (var trans = model.CommandMgr.Start())
            {
                // The floor outline is the base polygon that every plan region is combined with
                // below.
                var floorPoly = floor.GeoRegion.PolyInfo;
                using (var disposer = ObjDataStore.StoreAndClearListData(floorPoly.PolyLines, false))
                {

                    var layerPolys = new List<Polygon2dObj>();
                    var carvedPolys = new List<Polygon2dObj>();
                    var netPolys = new List<Polygon2dObj>();

                    // Each pass handles region 0 and then removes it, so the loop drains
                    // PlanRegions. These removals happen inside the transaction that ends with
                    // Cancel.
                    while (floor.PlanRegions.Count > 0)
                    {
                        var region = floor.PlanRegions[0];
                        PlanAreaUpdater.UpdateActivePlanLines(region);

                        using (region.GeoRegion.StoreAndClearLinesData())
                        {
                            layerPolys.Clear();
                            carvedPolys.Clear();
                            // Combines the floor outline with this region into two polygon lists,
                            // and both lists become candidate sub-room outlines.
                            GeoApiPoly.GetBoolean(floorPoly, region.GeoRegion.PolyInfo, carvedPolys, layerPolys, true, true, true);

                            netPolys.Clear();
                            netPolys.AddRange(carvedPolys);
                            netPolys.AddRange(layerPolys);

                            List<Polygon2dObj> offsetList = new List<Polygon2dObj>();
                            foreach (var poly in netPolys)
                            {
                                foreach (var line in poly.PolyInfo.PolyLines)
                                {
                                    // Edges whose data is not an active plan line get 0.0 as their
                                    // data before the skeleton is built from the polygon.
                                    var planLine = line.Data as IPlanLine;
                                    if (planLine == null || !planLine.IsActive)
                                    {
                                        line.Data = 0.0;
                                    }
                                }

                                var skeleton = new GeometryLib.Skeleton.Skeleton(poly, true, 360 / 8);
                                // Offsets by half the default wall thickness; for example, a
                                // thickness of 100 gives an offset of 50.
                                skeleton.Process(Model.Shape.Settings.DefaultWallThickness.Value / 2);
                                skeleton.GetOffset(offsetList);
                            }

                            // Every offset polygon from this region becomes a new room. Each plan
                            // region of the new room's floor gets a copy of the source region's
                            // products.
                            foreach (var poly in offsetList)
                            {
                                var subRoom = Model.Shape.Factory.CreateRoom(poly, false);
                                if (subRoom.Floor is IFepFloor subFloor)
                                {
                                    foreach (var subRegion in subFloor.PlanRegions)
                                    {
                                        subRegion.AreaAssignment.CopyProductsFrom(region.AreaAssignment);
                                    }
                                }

                                rooms.Add(subRoom);
                            }
                        }

                        floor.PlanRegions.RemoveAt(0);
                    }
                }
                // Ends the first transaction without Commit. Only the rooms list is carried into
                // the second transaction.
                model.CommandMgr.Cancel();
            }

            using (var trans = model.CommandMgr.Start())
            {
                // The sub-rooms take the original room's slot in order. A room labelled Kitchen
                // that splits into three becomes Kitchen - 1, Kitchen - 2 and Kitchen - 3 at
                // index, index+1 and index+2.
                var index = layer.Rooms.IndexOf(room);
                layer.Rooms.Remove(room);
                for (int i = 0; i < rooms.Count; ++i)
                {
                    var r = rooms[i];
                    r.Label = $"{room.Label} - {i + 1}";

                    // The first sub-room reuses the original photo objects. Each later sub-room
                    // gets its own file copy in the image cache and new photo data with the same
                    // description.
                    if (i == 0)
                    {
                        foreach (var p in room.Photos)
                        {
                            r.Photos.Add(p);
                        }
                    }
                    else
                    {
                        foreach (var p in room.Photos)
                        {
                            var path = PathUtil.CreateImageCachePath(context);
                            System.IO.File.Copy(p.FilePath, path);
                            var photo = FepShapeFactory.Instance.CreatePhotoData(path, p.Description);
                            r.Photos.Add(photo);
                        }
                    }

                    layer.Rooms.Insert(index + i, r);
                }
                // Runs once, after all sub-rooms are inserted and before the single Commit.
                layer.UpdateDoorWindow(true);

                model.CommandMgr.Commit(false);
            }

            return true;
        }

        public void PunchOut()
        {
            // Does nothing unless the tool host is an IModelToolHost and the shape is an IRoom.
            // The selected layer's other rooms are then cropped with a list holding only this
            // room.
            if (ToolManager.Host is IModelToolHost host)
            {
                if (Shape is IRoom room)
                {
                    ShapeCmds.CropOtherRooms(host.ModelContext.SelectedLayer.Layer, new List<IRoom>() { room });
                }
            }
        }
    }
}
