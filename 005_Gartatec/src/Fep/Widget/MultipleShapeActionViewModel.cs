/*
 * Carries out actions on the current multi-shape selection of the model host. That covers delete,
 * cut, copy, merging rooms, clearing photos, toggling active state and pattern positioning. Each
 * action reads the live selection of the selected layer through the host cast to IModelToolHost.
 * Several actions also clear or unselect afterwards so the tool view matches the changed model.
 */
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using AndroidX.Fragment.App;

using Gartatec.Droid.Dialogs;

using Gartatec.Production;
using static Gartatec.Droid.Resource;
using static Gartatec.Fep.FepModel.FepShapeCmds;
using Android.Views;
using System;

namespace Gartatec.Fep.Widget
{
    public class MultipleShapeActionViewModel : ShapeDataContextViewModel<Gartatec.Fep.Model.IShape>
    {
        /// <summary>
        /// Cast with as, so a host that is not an IModelToolHost gives null and the members that
        /// use it fail.
        /// </summary>
        Tools.IModelToolHost ModelToolHost => ToolManager.Host as Gartatec.Fep.Tools.IModelToolHost;
        Views.ToolView ToolView => ModelToolHost.ToolView;

        System.Collections.Generic.IList<Model.IShape> Selection =>
           ModelToolHost.ModelContext.SelectedLayer.Selection;

        public bool CanMergeRoom()
        {
            // Merging needs at least two rooms in the selection; other shape types are ignored in
            // the count.
            return Selection.Where(s => s is Model.IRoom).Count() >= 2;
        }

        public bool HasRoom()
        {
            return Selection.Where(s => s is Model.IRoom).Count() > 0;
        }

        public bool HasPhoto()
        {
            if (!HasRoom())
            {
                // With no room selected, photos count as present only when a stairway or stair
                // unit is selected; any room makes this true.
                return Selection.Count(s => s is Model.IStairway || s is Model.IStairUnit) > 0;
            }
            else
            {
                return true;
            }
        }

        public void DeleteShapes()
        {
            // The selection is deleted in the model, and then the tap selection in the tool view
            // is cleared so it no longer points at deleted shapes.
            ModelToolHost.ModelContext.Delete();
            ToolView.UnSelectTapShape();
        }

        public void ActivateOrDeactivateShape(bool isActive = false)
        {
            var model = ModelToolHost.ModelContext.Model;
            // All state changes run inside one command scope and are committed together, so the
            // whole batch forms a single command.
            using (model.CommandMgr.Start())
            {
                foreach (Model.IShape s in Selection)
                {
                    if (s is Model.ITopLevelShape topShape)
                    {
                        topShape.IsActive = isActive;
                        FepModel.FepShape.NotifyShapeUsageDirty(topShape, null, true);
                    }
                    else if (s is Model.IStairUnit stairShape)
                    {
                        // A stair unit is not top-level, so its parent stairway is what gets
                        // toggled and marked dirty.
                        var topShape2 = s.Parent as Model.IStairway;
                        topShape2.IsActive = isActive;
                        FepModel.FepShape.NotifyShapeUsageDirty(topShape2, null, true);
                    }

                }
                model.CommandMgr.Commit();
            }
        }
		public void ClearPhotos()
        {
            foreach(var s in Selection)
            {
                // Photos of a stair unit are cleared on its parent, matching how
                // ActivateOrDeactivateShape treats stair units.
                if(s is Model.IStairUnit)
                {
                    Model.Shape.ClearPhotos(s.Parent);
                }
                else
                {
                    Model.Shape.ClearPhotos(s);
                }
            }
            ModelToolHost.ModelView.Invalidate();
        }

        public void MergeRoom()
        {

             MergeRooms(Selection.Where(s => s is Model.IRoom).Cast<Model.IRoom>().ToList());
             // The selection is cleared after merging, because the merged rooms it held are
             // replaced.
             ModelToolHost?.ModelContext.SelectedLayer.Clear();
        }

        public void SetPatternPosition()
        {
            var rooms = Selection.Where(s => s is Model.IRoom).Cast<Model.IRoom>().ToList();
            var planRegions = new List<FepModel.IPlanRegion>();
            foreach(var room in rooms)
            {
                planRegions.AddRange(Model.RoomHelper.GetPlanRegions(room));
            }
            // Restores the current tool's state before pushing the pattern tool, which receives
            // the plan regions of every selected room.
            ToolManager.CurrentTool.TryRestoreState();
            ToolManager.Push(typeof(Tools.SetPatternPositionTool), planRegions);
        }

        public void CutShapes()
        {

            // Cut is copy followed by delete, so the clipboard is filled before the shapes leave
            // the model.
            ModelToolHost.ModelContext.Copy();
            ModelToolHost.ModelContext.Delete();
            ToolView.UnSelectTapShape();
        }

        public void CopyShapes()
        {
            ModelToolHost.ModelContext.Copy();
        }


}
}
