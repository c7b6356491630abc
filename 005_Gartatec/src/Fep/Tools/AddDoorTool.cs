/*
 * Places doors into walls on top of the shared opening-tool behaviour. Enter picks the template
 * door, and InitializeWallUnit builds a door wall unit from that template, with sizes from the
 * settings defaults or from the template. Draw previews the door leaf where the wall unit
 * currently sits. After a wall unit is added, a parameter dialog can follow, depending on settings
 * and the host type.
 */
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Model;
using Gartatec.ValvoLio.Setting;
using System;
using Android.Graphics;
using AndroidX.Fragment.App;
using Gartatec.Fep.Dialogs;
using Gartatec.Droid.Firebase;

namespace Gartatec.Fep.Tools
{
    public class AddDoorTool : OpeningTool
    {
        /// <summary>
        /// Template door; its style, and its size when defaults are not used, is copied into each
        /// new wall unit.
        /// </summary>
        private IDoor _door;
        /// <summary>
        /// Optional predicate: when it is null or returns true the settings defaults are used, and
        /// when it returns false the template door's own width and height are used.
        /// </summary>
        public Func<IDoor, bool> UseDefaultSizeFunc;

        /// <summary>
        /// Read once when the tool is built; Draw uses it when the wall unit has no floor line.
        /// </summary>
        private double _defaultWallThickness = Setting.DefaultWallThickness;
        public AddDoorTool(ToolManager toolManager) : base(toolManager)
        {
            PostAddWallUnit = (wu) => {

                // The dialog needs the setting enabled, a model on the current wall unit (not the
                // callback argument) and a host that is an IModelToolHost.
                if (Setting.IsShowDoorParameterEntry && _wallUnit.Model != null && Host is IModelToolHost)
                {
                    PreAddDoor(_wallUnit);
                }
            };
            #region 打点
            // Logged once when the tool is constructed, not for each door added.
            FirebaseAnalyticsHelper.LogDiagramObjectEvent(
                FirebaseEvent.AddDiagramObject,
                FirebaseContent.Door,
                FirebaseMethod.ToolBar);
            #endregion
        }

        public override void Enter(params object[] args)
        {
            // With no arguments a fresh default door is used; otherwise the `as` cast yields null
            // for a first argument that is not an IDoor.
            if (args.Length == 0)
            {
                _door = Shape.Factory.CreateDoor();
            }
            else
            {
                _door = args[0] as IDoor;
            }
            base.Enter(args);
        }

        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);

            if (_wallUnit == null)
            {
                return;
            }
            // The thickness of the real wall section is used when the unit lies on a floor line,
            // so the leaf matches the wall it is drawn in.
            double wallThickness = _wallUnit.FloorLine == null ? _defaultWallThickness : _wallUnit.FloorLine.WallSection.Thickness;
            DoorDrawer.DrawDoorLeaf(canvas, Paint, Coordinate, _wallUnit.GeoRegion.Lines[0].From, _wallUnit.GeoRegion.Lines[0].To, _wallUnit.FromLeft,
                _wallUnit.Position, _wallUnit.Width, wallThickness, false, true, _door.Style, true);
        }

        public override void InitializeWallUnit()
        {
            // The null check short-circuits, so the predicate is invoked only when it is set.
            if (UseDefaultSizeFunc == null || UseDefaultSizeFunc.Invoke(_door))
            {
                _width = Shape.Settings.DefaultDoorWidth.Value;
                _height = Shape.Settings.DefaultDoorHeight.Value;
            }
            else
            {
                _width = _door.Width;
                _height = _door.Height;
            }

            _wallUnit = FepShapeFactory.Instance.CreateDoor();
            // Turning floor cutting off in settings makes the door ignore floor area.
            _wallUnit.IgnoreFloorArea = !Setting.IsCutFloorWithDoor;
            _wallUnit.Width = _width;
            _wallUnit.Height = _height;
            _wallUnit.Label = string.Empty;
            ((IDoor)_wallUnit).Style = _door.Style;
        }

        private void PreAddDoor(IWallUnit wallUnit)
        {
            // The dialog's callback only dismisses it, so the door is already in the model
            // whatever the user does.
            OpeningDetailDialogFragment.Create(Host.Activity as FragmentActivity, ModelContext, wallUnit, true, true, (dialog) => {
                dialog.Dismiss();
            }).Show((Host.Activity as FragmentActivity).SupportFragmentManager, string.Empty);
        }
    }
}
