/*
 * Room actions run from a room's dialog on top of the shape data context. They cover resetting and
 * setting the layout direction, pattern position, toggling activation, rotation, clearing photos
 * and saving as a template. Most actions log an analytics event first. The layout-direction and
 * pattern-position actions restore the current tool's state before pushing a new tool on the
 * ToolManager.
 */
using Android.OS;
using Gartatec.Droid.Firebase;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Templates;
using Gartatec.Fep.Tools;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.Widget
{
    public class RoomActionViewModel : ShapeDataContextViewModel<IRoom>
    {
        public bool HasPhotos
            => Shape.Photos.Any();

        /// <summary>
        /// Returns true when at least one of the room's plan regions has AutoLayoutDir set to
        /// false; a room with no regions gives false.
        /// </summary>
        public bool ShowResetLayouDir()
        {
            var planRegions = RoomHelper.GetPlanRegions(Shape);
            var count = planRegions.Count();
            return planRegions.Any(pr => pr.AutoLayoutDir == false);
        }

        public void ResetLayoutDirection()
        {
            FirebaseAnalyticsHelper.LogEvent(FirebaseEvent.ResetLayoutDirection);
            ShapeHelper.Commit(Shape.Model, Shape, (m, r) => RoomHelper.ResetLayoutDirection(r), true);
        }

        public void SetLayoutDirection()
        {
            FirebaseAnalyticsHelper.LogEvent(FirebaseEvent.SetLayoutDirection);
            ToolManager.CurrentTool.TryRestoreState();
            ToolManager.Push(typeof(SetLayoutDirectionTool));
        }

        public void SetPatternPosition()
        {
            FirebaseAnalyticsHelper.LogEvent(FirebaseEvent.SetPatternPosition);
            // Copies the regions into a List, so the tool receives a list rather than the helper's
            // sequence.
            var planRegions = new List<IPlanRegion>();
            planRegions.AddRange(RoomHelper.GetPlanRegions(Shape));
            ToolManager.CurrentTool.TryRestoreState();
            ToolManager.Push(typeof(SetPatternPositionTool), planRegions);
        }

        public void ActivateOrDeactivateShape()
        {
            FirebaseAnalyticsHelper.LogEvent(FirebaseEvent.ActivateRoom);
            var im = ToolManager.Host as IModelToolHost;
            // The toggle, the usage-dirty notice and the commit all happen inside one command
            // scope. The same ActivateRoom event is logged whether the room is switched on or off.
            using (var comMgr = im.ModelContext.Model.CommandMgr.Start("", false, "ActivateOrDeactivateShape"))
            {
                Shape.IsActive = !Shape.IsActive;
                FepShape.NotifyShapeUsageDirty(Shape);
                im.ModelContext.Model.CommandMgr.Commit();
            }
        }

        public void Rotate()
        {
            ToolManager.Push(typeof(RotateTool), Shape);
        }

        public void ClearPhotos()
        {
            Shape.Photos.Clear();
        }

        public void SaveAsTemplate()
        {
            // Loading comes first, so the room is added to the loaded template set, which Save
            // then writes.
            TemplateManagers.Room.ForceLoad();
            TemplateManagers.Room.Shapes.Add(Shape);
            TemplateManagers.Room.Save();
        }
    }
}
