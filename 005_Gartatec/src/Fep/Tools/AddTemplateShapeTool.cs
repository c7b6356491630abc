/*
 * Lets the user drag a cloned template shape (elevation, room, stairway or top elevation) over the
 * layer and drops it where the pan gesture ends. Enter clears the drop point and, for elevations
 * and rooms, builds snapping rules combined into one align rule. Each pan move turns the finger
 * position into a logical point, snapped when a rule applies, and Draw previews the template
 * centred on it. On release inside the tool view, a type-specific method clones the template and
 * centres it on the point. It commits the clone inside a CommandManager scope and logs analytics,
 * and the tool then finishes.
 */
using Android.Graphics;
using Gartatec.Fep.Modeling;
using Gartatec.ValvoLio.Setting;
using Gartatec.GeometryLib;
using System;
using System.Linq;
using AndroidX.Fragment.App;
using Gartatec.Fep.Alignments;
using Gartatec.Fep.Drawing;
using Gartatec.Droid.Firebase;
using Gartatec.Fep.Model;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.Dialogs;
using Gartatec.Droid.Gestures;

namespace Gartatec.Fep.Tools
{
    public class AddTemplateShapeTool : DiagramTool
    {
        #region Fields

        /// <summary>
        /// Template passed to Enter; it is never added itself, and each drop adds a clone of it.
        /// </summary>
        private IShape _shape;

        /// <summary>
        /// Current drop point in logical coordinates; null until the first pan move, and Draw shows
        /// no preview while it is null.
        /// </summary>
        private Point2d? _logicalPoint;
        /// <summary>
        /// Room under the finger during an elevation drag, looked up again on every move; null
        /// means no snapping.
        /// </summary>
        private IRoom _room;

        private PolygonToPolygonCornerRule _polygonToPolygonCornerRule;
        private SnapToInnerWallRule _snapToInnerWallRule;
        private SnapPrismCornerRule _snapRoomCornerRule;
        private SnapPrismWallRule _snapRoomWallRule;

        #endregion Fields

        
        #region Properties 

        /// <summary>
        /// Assigned only for Elevation and Room shapes, and Pan and DrawAlignRule touch it only for
        /// those two types.
        /// </summary>
        private AlignRule _alignRule;

        public Action<IElevation> PostAddElevationAction { get; set; }

        #endregion Properties

        public AddTemplateShapeTool(ToolManager toolManager) : base(toolManager)
        {
        }
            
        #region Methods

        public override void Enter(params object[] args)
        {
            base.Enter(args);

            // Clearing the point stops a position from an earlier use of the tool being drawn
            // before the first move.
            _logicalPoint = null;

            // The first argument is required and is read without a length check.
            _shape = args[0] as IShape;
           
            InitializeAlignRules();
        }

        private void InitializeAlignRules()
        {
            switch (_shape.ShapeType)
            {
                case ShapeType.Elevation:
                    {
                        _polygonToPolygonCornerRule = new PolygonToPolygonCornerRule();
                        _snapToInnerWallRule = new SnapToInnerWallRule();

                        var elevation = _shape as IElevation;
                        // Chained assignment: both rules share the template's floor region, which
                        // is also kept in polygon.
                        var polygon = (_snapToInnerWallRule.Shape = 
                            _polygonToPolygonCornerRule.Shape = (elevation.Floor as IAreaShape).GeoRegion);
                        _polygonToPolygonCornerRule.ReferencePoint = 
                            _snapToInnerWallRule.StartPoint = polygon.BoundingRect.Center;
                        // Select is deferred, so the rule sees Layer.Rooms as it is whenever it
                        // enumerates this, not a snapshot taken here.
                        _polygonToPolygonCornerRule.ReferenceShapes = LayerContext.Layer.Rooms.Select(r => (r.Floor as IAreaShape).GeoRegion);
                        // Converting 16 device units keeps the corner-snap distance the same on
                        // screen at any zoom.
                        _polygonToPolygonCornerRule.NearCornerLength = Coordinate.DeviceToLogical(16d);

                        _alignRule = _polygonToPolygonCornerRule | _snapToInnerWallRule;
                    }
                    break;
                case ShapeType.Room:
                    {
                        _snapRoomCornerRule = new SnapPrismCornerRule();
                        _snapRoomWallRule = new SnapPrismWallRule();

                        var room = _shape as IRoom;
                        // The candidate shapes are gathered once on Enter, so only shapes
                        // overlapping the view at that moment are snap targets.
                        _snapRoomWallRule.Shapes = _snapRoomCornerRule.Shapes = GetInScreenShapes();
                        _snapRoomWallRule.Prism = _snapRoomCornerRule.Prism = room;
                        _snapRoomWallRule.StartPoint = _snapRoomCornerRule.StartPoint = (room.Floor as IAreaShape).GeoRegion.BoundingRect.Center;
                        _alignRule = _snapRoomCornerRule | _snapRoomWallRule;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Maps the model view's device rectangle into logical space. It then returns the rooms
        /// whose wall frame bounds overlap it, followed by the top elevations whose floor bounds
        /// overlap it.
        /// </summary>
        private IPrism[] GetInScreenShapes()
        {
            var modelView = ModelToolHost.ModelView;
            var screenBounding = LayerContext.Coordinate.DeviceToLogical(
                new Rect2d(
                    modelView.Left, modelView.Top, modelView.Right, modelView.Bottom)
                    );
            IPrism[] rooms = LayerContext.Layer.Rooms.Where(r => r.WallSectionFrame.BoundingRect.Overlaps(screenBounding)).ToArray();
            IPrism[] elevations = LayerContext.Layer.TopElevations.Where(e => (e.Floor as IAreaShape).GeoRegion.BoundingRect.Overlaps(screenBounding)).ToArray();

            return rooms.Concat(elevations).ToArray();
        }

        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            // On release the point from the last move is used; the gesture's own final location is
            // not read.
            if (gestureRecognizer.IsDone)
            {
                if (InsideToolView(Coordinate.LogicalToDevice(_logicalPoint.Value)))
                {
                    switch (_shape.ShapeType)
                    {
                        case ShapeType.Elevation:
                            AddElevation(_logicalPoint.Value);
                            _alignRule.Reset();
                            break;
                        // Room returns instead of breaking, so the Finish and refresh below are
                        // skipped; AddRoom calls Finish itself.
                        case ShapeType.Room:
                            AddRoom(_logicalPoint.Value);
                            _alignRule.Reset();
                            return;
                        // Stairways and top elevations have no align rule, so there is nothing to
                        // reset.
                        case ShapeType.Stairway:
                            AddStairway(_logicalPoint.Value);
                            break;
                        case ShapeType.TopElevation:
                            AddTopElevation(_logicalPoint.Value);
                            break;
                        default:
                            break;
                    }
                }
                // The tool also finishes when the drop lands outside the view, which discards the
                // drag.
                Finish();
                RefreshToolView();
                return;
            }
            var location = gestureRecognizer.GetLocation(0).ToPoint2d();
            _logicalPoint = DeviceToLogical(location);

            // For elevations the inner-wall rule is pointed at the floor of the room under the
            // finger, so snapping follows whichever room is being hovered.
            if (_shape.ShapeType == ShapeType.Elevation)
            {
                _room = LayerContext.HitTest(_logicalPoint.Value).GetParentShape<IRoom>();
                if (_room != null)
                {
                    _snapToInnerWallRule.Polygon = (_room.Floor as IAreaShape).GeoRegion;
                }
            }

            // Snapping applies to rooms always and to elevations only over a room; otherwise the
            // raw point is kept.
            if ((_room != null && _shape.ShapeType == ShapeType.Elevation) || _shape.ShapeType == ShapeType.Room)
            {
                _logicalPoint = _alignRule.Align(_logicalPoint.Value);
            }

            RefreshToolView();
        }

        /// <summary>
        /// The clone's floor is centred on the drop point. A hit test then finds the target prism
        /// and any wall; with no prism the clone is dropped and nothing is added.
        /// </summary>
        private void AddElevation(Point2d logicalPoint)
        {
            var elevation = _shape.Clone() as IElevation;
            var polygon2d = (elevation.Floor as IAreaShape).GeoRegion;

            // The shift moves the bounding-box centre to the point; for a centre of (5,5) and a
            // point of (8,2) the offset is (3,-3).
            polygon2d.Offset(logicalPoint - polygon2d.BoundingRect.Center);

            var shape = LayerContext.HitTestShape(logicalPoint);
            var prism = shape.GetParentShape<IPrism>();
            var wall = shape.GetParentShape<IWall>();
            if (prism == null)
            {
                return;
            }

            if (wall != null)
            {
                // The wall's layout translation (DX, DY) is added to the device position of the
                // logical origin, and the polygon is shifted back by the logical point this gives.
                // With an identity mapping and DX=20, DY=10, pureP is (20,10) and the polygon
                // moves by (-20,-10).
                var wallMatrix = GetWallMatrix(prism, wall);
                var canvasCenter = Coordinate.LogicalToDevice(new Point2d(0, 0));
                var point = new Point2d(canvasCenter.X + wallMatrix.DX, canvasCenter.Y + wallMatrix.DY);
                var pureP = Coordinate.DeviceToLogical(point);

                var vectorOffset = new Vector2d(-pureP.X, -pureP.Y);
                polygon2d.Offset(vectorOffset);
            }

            elevation.SetAutoLayout(true);

            CommitElevation(elevation, prism, wall);

            #region 打点
            FirebaseAnalyticsHelper.LogDiagramObjectEvent(
                FirebaseEvent.AddDiagramObject,
                FirebaseContent.Elevation,
                FirebaseMethod.MenuButton);
            #endregion
            // The dialog opens after the commit, and its callback only dismisses it; isShowDetails
            // is always true inside this branch.
            if (Setting.IsShowCutoutDetailsEntry)
            {
                var isShowDetails = Setting.IsShowCutoutDetailsEntry;
              var elevationDialog =   ElevationDetailsDialogFragment.Create(Host.Activity as FragmentActivity, ModelContext.FepModel, elevation, isShowDetails, true, (dialog)=> {
                    dialog.Dismiss();
                });
                elevationDialog.Show((Host.Activity as FragmentActivity).SupportFragmentManager, string.Empty);
            }
        }

        /// <summary>
        /// Pairs the prism's walls with the layout matrices by index and matches by reference. It
        /// returns null when the wall is not one of the prism's walls.
        /// </summary>
        private Matrix2d GetWallMatrix(IPrism prism, IWall wall)
        {
            var matrixs = LayerContext.GetPrismWallsLayout(prism);
            var walls = prism.Walls.ToList();
            for (int i = 0; i < walls.Count(); i++)
            {
                if (walls[i] == wall)
                {
                    return matrixs[i];
                }
            }

            return null;
        }


        /// <summary>
        /// Everything between Start and Commit forms one command. The deck is the hit wall, or the
        /// prism's floor when there is none; the elevation's floor and the deck are then updated.
        /// The callback runs only after the command scope is closed.
        /// </summary>
        private void CommitElevation(IElevation elevation, IPrism prism, IWall wall)
        {
            using (CommandManager.Start())
            {
                if (wall != null)
                {
                    elevation.Deck = wall;
                }
                else
                {
                    elevation.Deck = (IAreaShape)prism.Floor;
                }
                prism.AddElevation(elevation, true);
                (elevation.Floor as IDelayUpdate).Update(true);

                if (wall != null)
                {
                    // Flagging the wall lets its opening be recalculated for the new elevation.
                    wall.NeedUpdateHole = true;
                }
                ((elevation.Deck) as IDelayUpdate).Update(true);
                CommandManager.Commit();
            }
            PostAddElevationAction?.Invoke(elevation);
        }

        private void AddRoom(Point2d point)
        {
            // The whole room is offset through ITopLevelShape, so walls move with the floor.
            var currRoom = (IRoom)_shape.Clone();
            var polygon2d = (currRoom.Floor as IAreaShape).GeoRegion;

            (currRoom as ITopLevelShape).Offset(point - polygon2d.BoundingRect.Center);

            // With the dialog on, the room is added only from its callback, while Finish below
            // runs at once without waiting for it.
            if (Setting.IsShowRoomLabelEntry)
            {
                RoomDetailDialogFragment.Create(Host.Activity as FragmentActivity, (dialog) =>
                {
                    DoAddRoom(currRoom);
                    dialog.Dismiss();
                }, ModelContext, currRoom, true, true, true).Show((Host.Activity as FragmentActivity).SupportFragmentManager, string.Empty);

            }
            else
            {
                DoAddRoom(currRoom);
            }
            Finish();
        }

        private void AddStairway(Point2d point)
        {
            var currStair = (IStairway)_shape.Clone();

            // The first unit is read before the offset, and the details dialog edits that unit.
            var firstStair = currStair.Units[0];
            var rect = StairwayHelper.GetBounds(currStair);
            var delta = point - rect.Center;

            (currStair as ITopLevelShape).Offset(delta);

            if (Setting.IsShowStairwayDetailsEntry)
            {
                StairDetailsDialogFragment.Create(Host.Activity as FragmentActivity, ModelContext.Model, firstStair, Setting.IsShowStairwayDetailsEntry, (dialog) =>
                {
                    CommitStairway(currStair);
                    dialog.Dismiss();
                }).Show((Host.Activity as FragmentActivity).SupportFragmentManager, string.Empty);
            }
            else
            {
                CommitStairway(currStair);
            }
        }

        private void CommitStairway(IStairway currStair)
        {
            using (CommandManager.Start())
            {
                LayerContext.Layer.Stairs.Add(currStair);
                CommandManager.Commit();
            }

            #region 打点
            FirebaseAnalyticsHelper.LogDiagramObjectEvent(
                FirebaseEvent.AddDiagramObject,
                FirebaseContent.Stair,
                FirebaseMethod.MenuButton);
            #endregion
        }

        private void AddTopElevation(Point2d point)
        {
            var currTopElevation = (_shape.Clone() as ITopElevation);
            var floorRegion = (currTopElevation.Floor as IAreaShape).GeoRegion;
            var delta = point - floorRegion.BoundingRect.Center;
            (currTopElevation as ITopLevelShape).Offset(delta);
            // Each add uses its own CommandManager scope, so each drop is a separate command.
            using (CommandManager.Start())
            {
                LayerContext.Layer.TopElevations.Add(currTopElevation);
                CommandManager.Commit();
            }
            #region 打点
            FirebaseAnalyticsHelper.LogDiagramObjectEvent(
                FirebaseEvent.AddDiagramObject,
                FirebaseContent.TopElevation,
                FirebaseMethod.MenuButton);
            #endregion
        }

        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);
            if (_logicalPoint == null) return;

            var devicePoint = Coordinate.LogicalToDevice(_logicalPoint.Value);
            if (_logicalPoint == null || !InsideToolView(devicePoint))
            {
                return;
            }

            // The preview is drawn at the template's own coordinates and shifted so its device
            // bounds centre lands on the finger. A bounds centre of (200,300) and a finger at
            // (250,280) give a translation of (50,-20).
            var bounds = Coordinate.LogicalToDevice(_shape.GetBounds(Coordinate)).ToRectF();
            var deltaX = (float)(devicePoint.X - bounds.CenterX());
            var deltaY = (float)(devicePoint.Y - bounds.CenterY());

            canvas.Save();
            canvas.Translate(deltaX, deltaY);

            _shape.Draw(canvas, Coordinate);
            // Restore undoes the translation before the guides are drawn in true device
            // coordinates.
            canvas.Restore();

            DrawAlignRule(canvas);
        }

        private void DrawAlignRule(Canvas canvas)
        {
            // Only elevations and rooms have align rules to draw.
            if(_shape.ShapeType == ShapeType.Elevation || _shape.ShapeType == ShapeType.Room)
            {
                AlignRuleDrawManager.Draw(_alignRule, canvas, Paint, Coordinate, _logicalPoint, View.Width, View.Height);
            }
        }

        protected void DoAddRoom(IRoom room)
        {
            using (CommandManager.Start())
            {
                LayerContext.Layer.Rooms.Add(room);
                CommandManager.Commit();
            }

            #region 打点
            FirebaseAnalyticsHelper.LogMethodEvent(
                FirebaseEvent.AddRoom,
                FirebaseMethod.MenuButton);
            #endregion
        }
        #endregion
    }
}
