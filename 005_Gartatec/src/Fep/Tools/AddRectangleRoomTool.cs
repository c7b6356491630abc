/*
 * Lets the user drag out an axis-aligned rectangular room: a pan gesture records the start and
 * current points, and Draw previews the rectangle with dimension lines on all four sides. On
 * release the room is created if both sides reach the minimum length. Depending on a setting, the
 * room is added to the current layer at once or only after a room detail dialog's callback. On
 * either path AddRoomForLayer performs the undoable insertion and clears the stored points.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Gartatec.Dimensions;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Model;
using Gartatec.ValvoLio;
using Gartatec.ValvoLio.Setting;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Tools
{
    public class AddRectangleRoomTool : DiscreteTool
    {
        /// <summary>
        /// Both width and height must be at least this for a room to be created; smaller drags are
        /// filled red and discarded on release.
        /// </summary>
        static readonly Length MinLength = Length.FromFeetInches(2, 0);

        Point2d? _startPoint;
        Point2d? _endPoint;

        public AddRectangleRoomTool(ToolManager toolManager) : base(toolManager)
        {
        }

        public override void Enter(params object[] args)
        {
            base.Enter(args);

            DeselectShape();
        }

        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            var point = GetLogicalPoint(gestureRecognizer);
            // The start point is set only when the gesture begins; every event, including the
            // final one, moves the end point.
            if (gestureRecognizer.IsBegan)
            {
                _startPoint = point;
            }
            _endPoint = point;

            if (gestureRecognizer.IsDone)
            {
                // On release a valid rectangle becomes a room with a name allocated from the
                // default room name; an invalid one is cleared so Draw shows nothing.
                if (IsValidRectRoom())
                {
                    var name = ModelContext.AllocateRoomName(Host.Activity.Resources.GetString(Resource.String.default_room_name));
                    AddRectRoom(_startPoint.Value, _endPoint.Value, name);
                }
                else
                {
                    ClearMeasure();
                }
            }

            RefreshToolView();
        }

        public override void Draw(Canvas canvas)
        {
            // Nothing is drawn until a drag has both a start and an end point.
            if (!_startPoint.HasValue || !_endPoint.HasValue)
            {
                return;
            }

            double px = Math.Min(_startPoint.Value.X, _endPoint.Value.X);
            double py = Math.Min(_startPoint.Value.Y, _endPoint.Value.Y);
            double qx = Math.Max(_startPoint.Value.X, _endPoint.Value.X);
            double qy = Math.Max(_startPoint.Value.Y, _endPoint.Value.Y);

            // Corners are normalized so the drag may go in any direction; the top argument gets
            // the larger y, as logical y grows upward.
            var rect = LogicalToDevice(new Rect2d(px, qy, qx, py));

            canvas.Save();

            DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint, null);
            // Below the minimum size the preview is filled red as a warning.
            if (!IsValidRectRoom())
            {
                DrawerManager.DrawScheme.SetDefaultFillPaint(Paint);
                Paint.Color = Color.Red;
            }
            canvas.DrawRect(rect, Paint);

            DrawerManager.DrawScheme.SetDimensionPaint(Paint, null);
            // The four dimensions run around the rectangle: bottom, right, top, left.
            DrawHelper.DrawDimension(canvas, Coordinate, new Point2d(px, py), new Point2d(qx, py), Paint);
            DrawHelper.DrawDimension(canvas, Coordinate, new Point2d(qx, py), new Point2d(qx, qy), Paint);
            DrawHelper.DrawDimension(canvas, Coordinate, new Point2d(qx, qy), new Point2d(px, qy), Paint);
            DrawHelper.DrawDimension(canvas, Coordinate, new Point2d(px, qy), new Point2d(px, py), Paint);

            canvas.Restore();
        }

        bool IsValidRectRoom()
        {
            if (_startPoint.HasValue && _endPoint.HasValue)
            {
                // The absolute differences make drag direction irrelevant; wrapping them as Length
                // lets them be compared with MinLength.
                Length width = new Length(Math.Abs(_startPoint.Value.X - _endPoint.Value.X));
                Length height = new Length(Math.Abs(_startPoint.Value.Y - _endPoint.Value.Y));
                return width >= MinLength && height >= MinLength;
            }
            return false;
        }

        void AddRectRoom(Point2d p1, Point2d p2, string name)
        {
            double px = Math.Min(p1.X, p2.X);
            double py = Math.Min(p1.Y, p2.Y);
            double qx = Math.Max(p1.X, p2.X);
            double qy = Math.Max(p1.Y, p2.Y);

            // Corners go bottom-left, bottom-right, top-right, top-left.
            var polygon = new Polygon2d(new List<Point2d>
            {
                new Point2d(px, py), new Point2d(qx, py), new Point2d(qx, qy), new Point2d(px, qy)
            }, false);
            
            var room = Shape.Factory.CreateRoom(polygon, false);
            room.Label = name;

            // With label entry on, the room is added only in the dialog's callback; until then the
            // preview stays drawn, since ClearMeasure is not called on this path.
            if (Setting.IsShowRoomLabelEntry)
            {
                AddRoomIfShowRoomLabelEntry(room);
            }
            else
            {
                AddRoomForLayer(room);
            }
        }

        protected void AddRoomForLayer(IRoom room)
        {
            var layer = LayerContext.Layer;
            // With no current layer or no room nothing is added and the points are left as they
            // are.
            if (layer == null || room == null)
            {
                return;
            }

            FirebaseAnalyticsHelper.LogMethodEvent(FirebaseEvent.AddRoom, FirebaseMethod.RectByDrag);
            // The add and WrapModelCommand run inside one command scope and are committed together
            // as one step.
            using (CommandManager.Start())
            {
                layer.Rooms.Add(room);

                WrapModelCommand();

                CommandManager.Commit(false);
            }

            ClearMeasure();
        }

        /// <summary>
        /// The dialog's callback adds the room and then dismisses the dialog; being virtual, a
        /// subclass can override how this is shown.
        /// </summary>
        protected virtual void AddRoomIfShowRoomLabelEntry(IRoom room)
        {
            var activity = Host.Activity as AndroidX.Fragment.App.FragmentActivity;
            var dialog = Gartatec.Fep.Dialogs.RoomDetailDialogFragment.Create(activity, detailDialog =>
            {
                AddRoomForLayer(room);

                detailDialog.Dismiss();
            }, ModelContext, room, true, true, true);

            dialog.Show(activity.SupportFragmentManager, string.Empty);
        }

        protected void ClearMeasure()
        {
            _startPoint = null;
            _endPoint = default(Point2d?);
        }
    }
}
