/*
 * Applies edited wall details inside one command transaction. A thickness change updates the wall
 * section and the wall units. The length is applied by moving a side or a vertex of the floor
 * line's shape frame. The floor and label are then updated, followed by the height and the
 * missing-wall flag. If the floor region ends up with a negative signed area, the whole
 * transaction is cancelled instead of committed.
 */
using System;
using AndroidX.Lifecycle;
using Java.Lang;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.ShapeDetails;
using Gartatec.ValvoLio;
using Gartatec.Revertible;

namespace Gartatec.Fep.Dialogs;

public class WallDetailViewModel : ShapeDetailViewModel<IWall, WallDetailsInfo>
{
    public static WallDetailViewModel CreateViewModel(IViewModelStoreOwner owner)
    {
        return new ViewModelProvider(owner).Get(Class.FromType(typeof(WallDetailViewModel))) as WallDetailViewModel;
    }

    public override bool SaveShape(WallDetailsInfo info)
    {
        using (var _ = Model.CommandMgr.Start())
        {
            IFloorLine floorLine = Shape.FloorLine;
            // The room is the floor line's grandparent; the `as` cast yields null if that object
            // is not an IRoom.
            IRoom room = floorLine.Parent.Parent as IRoom;

            // Thickness work runs only on an actual change, followed by recomputing the room's
            // wall section and every wall unit on this floor line.
            if (floorLine.WallSection.Thickness != info.WallThickness)
            {
                floorLine.WallSection.Thickness = info.WallThickness;
                    
                room.UpdateWallSection();
                    
                foreach (IWallUnit wallUnit in floorLine.WallSection.FloorLine.OwnWallUnits)
                {
                    wallUnit.Update();
                }
            }

            var shape = FloorLineHelper.GetShapeFrame(floorLine);

            bool isLeft = info.IsLeft;
            double len = info.WallLength;
            // Position of this wall's line within the frame, which tells the move helpers which
            // side to change.
            int index = shape.Lines.IndexOf(floorLine.GeoLine);

            // Keeping the angle moves the side by the difference in length: old 3.0 and new 3.5
            // gives 0.5. Otherwise MoveVertex receives the absolute new length.
            if (info.IsKeepAngle)
            {
                double oldLen = Shape.FloorLine.GeoLine.Length;
                ModelHelper.MoveSide(shape, index, len - oldLen, isLeft);
            }
            else
            {
                ModelHelper.MoveVertex(shape, index, len, isLeft);
            }
            
            room.Floor.Update(true);
            room.UpdateLabelPos();
            
            if (Shape.Height != info.WallHeight)
            {
                Shape.Height = info.WallHeight;
                room.UpdateWall(true, true);
            }

            if (floorLine.MissingWall != info.MissingWall)
                floorLine.MissingWall = info.MissingWall;

            // A negative signed area rejects the edit. Cancel discards every change made in this
            // transaction, thickness and height included, yet the method still returns true.
            if (room.Floor.GeoRegion.SignedArea < 0)
            {
                Model.CommandMgr.Cancel();
                return true;
            }

            Model.CommandMgr.Commit();
        }
        return true;
    }
}
