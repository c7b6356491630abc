/*
 * Free-draw room tool that, on confirmation, either adds the new room at once or, when the room
 * label entry setting is on, first opens a room detail dialog. Finish closes the room
 * automatically before the base finish runs.
 */
using Android.Graphics;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.ShapeDetails;
using Gartatec.GeometryLib;
using Gartatec.Measurement;
using Gartatec.Revertible;
using Gartatec.Fep.Dialogs;
using Gartatec.ValvoLio.Setting;
using AndroidX.Fragment.App;

namespace Gartatec.Fep.Tools
{
    public class PadFreeDrawTool : BaseFreeDrawTool
    {
        public PadFreeDrawTool(ToolManager toolManager) : base(toolManager)
        {
        }

        protected override void ConfirmAddRoom()
        {
            base.ConfirmAddRoom();
            if (Setting.IsShowRoomLabelEntry)
            {
                var activity = Host.Activity as FragmentActivity;
                // The room is added only from the dialog's confirm callback, which then dismisses
                // the dialog. If the dialog is closed some other way, no room is added by this
                // code.
                RoomDetailDialogFragment.Create(activity, dialog =>
                {
                    AddRoom(NewRoom);

                    dialog.Dismiss();
                }, ModelContext, NewRoom, true, true, true).Show(activity.SupportFragmentManager, string.Empty);
            }
            else
            {
                AddRoom(NewRoom);
            }
        }

        public override void Finish()
        {
            AutoCloseRoom();

            base.Finish();
        }
    }
}
