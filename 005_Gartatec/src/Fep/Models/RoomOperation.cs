/*
 * Deletes a room from its layer inside ShapeHelper.Commit. It first clears the dock line of wall
 * units docked to the room, and of units the room owns that other rooms dock. It then removes the
 * room, updates the layer's doors and windows, and logs a room-delete event.
 */
using Gartatec.Droid.Firebase;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Revertible;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.Models
{
    class RoomOperation : IShapeOperation
    {
        public void Delete(IShape shape)
        {
            var room = shape as IRoom;
            var layer = Shape.GetParentShape<ILayer>(shape);

            // Built before the commit, while the room is still in layer.Rooms; wall units whose
            // Model is null are skipped when clearing dock lines.
            var assWallUnits = layer.Rooms.SelectMany(r => r.DockWallUnits)
                .Where(wu => room.OwnWallUnits.Contains(wu))
                .ToArray();

            ShapeHelper.Commit(layer, room, (l, rm) =>
            {
                var wallUnits = rm.DockWallUnits.ToList();
                foreach (IWallUnit unit in wallUnits)
                {
                    if (unit.Model != null)
                        unit.DockLine = null;
                }

                foreach (var item in assWallUnits)
                {
                    if (item.Model != null)
                        item.DockLine = null;
                }
                l.Rooms.Remove(rm);
                l.UpdateDoorWindow(true);
            });

            FirebaseAnalyticsHelper.LogEvent(FirebaseEvent.DeleteRoom);
        }
    }
}
