/*
 * Free-draw room tool. When the room label setting is on, it asks for room details before adding
 * the room. If Finish was requested, clearing and finishing wait until that dialog's callback has
 * added the room.
 */
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Drawing;
using Gartatec.Measurement;

namespace Gartatec.Fep.Tools
{
    public class FreeDrawTool : BaseFreeDrawTool
    {
        /// <summary>
        /// Set by Finish, reset on Enter; read in the dialog callback to decide whether to finish
        /// after adding the room.
        /// </summary>
        private bool _isFinish;
        public FreeDrawTool(ToolManager toolManager) : base(toolManager)
        {
          
        }

        protected override void ConfirmAddRoom()
        {
            base.ConfirmAddRoom();
            if (Gartatec.ValvoLio.Setting.Setting.IsShowRoomLabelEntry)
            {
                var host = Host.Activity as AndroidX.Fragment.App.FragmentActivity;
                var dialog = Gartatec.Fep.Dialogs.RoomDetailDialogFragment.Create(host, d => {
                    AddRoom(NewRoom);
                    d.Dismiss();
                    // Finish was already requested before the room was confirmed, so the tool
                    // completes here after the room is added.
                    if (_isFinish)
                    {
                        ClearMeasure();
                        base.Finish();
                    }

                }, ModelContext, NewRoom, true, true, true);
                dialog.Show(host.SupportFragmentManager, string.Empty);
            }
            else
            {
                AddRoom(NewRoom);
            }
        }

        public override void Enter(params object[] args)
        {
            base.Enter(args);
            _isFinish = false;
        }

        public override void Finish()
        {
            _isFinish = true;
            // If the room can still close after AutoCloseRoom, base.Finish is not called here; the
            // dialog callback in ConfirmAddRoom calls it when the setting is on.
            AutoCloseRoom();
            if (!FreeDrawMeasurer.CanClose)
                base.Finish();
        }    
    }

}
