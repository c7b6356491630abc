/*
 * Writes a room dialog's values back to the real room. SaveShape first sets the floor's
 * self-coving size, then sets the label, heights and duplication in one transaction. It then
 * stores the label-entry preference. Last, it adds the room to the layer for a pre-add room not
 * flagged as outside.
 */
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;

using Java.Lang;

using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.ShapeDetails;
using Gartatec.Production;
using Gartatec.ValvoLio.Setting;
using Gartatec.Measurement;

namespace Gartatec.Fep.Dialogs
{
    public class RoomDetailViewModel : ShapeDetailViewModel<IRoom, RoomDetailsInfo>
    {
        public ILayer Layer { get; set; }

        public static RoomDetailViewModel CreateViewModel(IViewModelStoreOwner owner)
        {
            return new ViewModelProvider(owner).Get(Class.FromType(typeof(RoomDetailViewModel))) as RoomDetailViewModel;
        }

        public override bool SaveShape(RoomDetailsInfo info)
        {
            SetSelfCovingSize(info);
            SetRoomValue(info);
            Gartatec.ValvoLio.Setting.Setting.IsShowRoomLabelEntry = info.IsShowRoomLabelEntry;
            // A pre-added room flagged as outside is not added to Layer.Rooms here.
            if (info.IsPreAddRoom && !info.AddRoomOutside)
            {
                using (Model.CommandMgr.Start())
                {
                    Layer.Rooms.Add(Shape);
                    Model.CommandMgr.Commit();
                }
            }

            return true;
        }

        private void SetRoomValue(RoomDetailsInfo info)
        {
            using (Model.CommandMgr.Start())
            {
                Shape.Label = info.RoomLabel;

                // With IsDifferentSize false every wall takes RoomHeight; for example, walls at
                // 2.4 and 2.6 with RoomHeight 2.5 both become 2.5. Otherwise wall heights stay as
                // they are.
                if (!info.IsDifferentSize)
                {
                    foreach (var wall in Shape.Walls)
                    {
                        if (wall.Height != info.RoomHeight)
                        {
                            wall.Height = info.RoomHeight;
                        }
                    }
                    Shape.UpdateWall(true, true);
                }

                Shape.Duplication = info.Duplication;
                FepShape.NotifyShapeUsageDirty(Shape);
                Model.CommandMgr.Commit();
            }
        }

        private void SetSelfCovingSize(RoomDetailsInfo info)
        {
            var floor = Shape.Floor as IFepFloor;
            // A pre-add room's floor gets the size assigned directly; an existing room goes
            // through ShapeHelper.Commit with a setter lambda.
            if (info.IsPreAddRoom)
            {
                floor.PreSelfCovingSize = new PrecisionDouble(info.PreSelfCovingSize);
            }
            else
            {
                ShapeHelper.Commit(floor, new PrecisionDouble(info.PreSelfCovingSize),
                    (f, v) => f.PreSelfCovingSize = v);
            }
        }
    }
}
