/*
 * Edits a layer's rooms and properties through committed commands. DeleteRoom gathers affected
 * wall units, then in one committed step detaches their dock lines, removes the room and refreshes
 * doors and windows; UpdateInfo commits a new name and duplication, then re-estimates the model.
 */
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.ValvoLio.ShapeDetails.LayerDetails;
using Gartatec.Revertible;
using System.Linq;

namespace Gartatec.Utilities
{
    public static class LayerHelper
    {
        public static void DeleteRoom(this ILayer layer, IRoom room)
        {
            //删除门窗归属墙体
            IWallUnit[] dockWallUnits = layer.Rooms
                .SelectMany((r) => { return r.DockWallUnits; })
                .Where((wu) => { return room.OwnWallUnits.Contains(wu); })
                .ToArray();

            // dockWallUnits was gathered before the commit from every room in the layer, the
            // deleted one included; inside, units without a Model keep their DockLine.
            layer.Commit(room, (l, rm) =>
            {
                // ToList snapshots the room's docked units before any DockLine is changed.
                foreach (var dockWallUnit in rm.DockWallUnits.ToList())
                {
                    if (dockWallUnit.Model != null)
                    {
                        dockWallUnit.DockLine = null;
                    }
                }
                foreach (var dockWallUnit in dockWallUnits)
                {
                    if (dockWallUnit.Model != null)
                    {
                        dockWallUnit.DockLine = null;

                    }
                }
                l.Rooms.Remove(rm);
                l.UpdateDoorWindow();
            });
        }

        public static void UpdateInfo(this ILayer layer, LayerDetailData info)
        {
            IModel model = layer.Model;
            using (CommandManagerDisposer disposer = model.CommandMgr.Start())
            {
                layer.Name = info.Name;
                layer.Duplication = info.Duplication;
                FepShape.NotifyShapeUsageDirty(layer);
                model.CommandMgr.Commit();
            }

            // Re-estimation runs only after the command scope has been committed and disposed.
            ModelHelper.Reestimate(model);
        }
    }
}
