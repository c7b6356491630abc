/*
 * Copies an edited wall-unit clone back onto the real shape inside one command transaction.
 */
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;

using Java.Lang;

using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.ShapeDetails;
using Gartatec.Fep.ViewModels;
using Gartatec.Production;

namespace Gartatec.Fep.Dialogs
{
    public class OpeningDetailViewModel : ShapeDetailViewModel<IWallUnit, OpeningDetailInfo>
    {
        public ModelContext ModelContext { get; set; }

        public static OpeningDetailViewModel CreateViewModel(IViewModelStoreOwner owner)
        {
            return new ViewModelProvider(owner).Get(Class.FromType(typeof(OpeningDetailViewModel))) as OpeningDetailViewModel;
        }

        public override bool SaveShape(OpeningDetailInfo info)
        {
            var wallUnit = info.Wall;

            using(Model.CommandMgr.Start())
            {
                // Label, size and position are copied for every kind of wall unit.
                Shape.Label = wallUnit.Label;
                Shape.Width = wallUnit.Width;
                Shape.Height = wallUnit.Height;
                Shape.Position = wallUnit.Position;
                // Type-specific fields copy only when both shapes are the same kind: altitude for
                // windows; opening side, direction and style for doors.
                if(Shape is IWindow window && wallUnit is IWindow otherWindow)
                {
                    window.Altitude = otherWindow.Altitude;
                }
                else if(Shape is IDoor door && wallUnit is IDoor otherDoor)
                {
                    door.OpenLeft = otherDoor.OpenLeft;
                    door.OpenIn = otherDoor.OpenIn;
                    door.Style = otherDoor.Style;
                }

                // Walls and door/window links are refreshed only when the unit sits inside a room;
                // without a parent room only the copied fields change.
                var room = Shape.GetParentShape<IRoom>();
                if(room != null)
                {
                    room.UpdateWall(true, true);
                    // 开门窗位置会影响开门窗与墙之间的联动关系(constraint)
                    ModelContext.SelectedLayer.Layer.UpdateDoorWindow(true);
                }
                Model.CommandMgr.Commit();
            }
            // The door-parameter preference is written outside the transaction, and only when the
            // dialog showed the extra item.
            if(info.ShowExtraItem)
            {
                Gartatec.ValvoLio.Setting.Setting.IsShowDoorParameterEntry = info.IsShowDoorParameterEntry;
            }
            // Always reports success.
            return true;
        }
    }
}
