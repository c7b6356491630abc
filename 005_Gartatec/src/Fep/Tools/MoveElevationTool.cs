/*
 * Drags an elevation's floor region with snapping. The start point seeds two alignment rules
 * combined into one, and each pan update passes through them. On release, the whole offset is
 * applied in one command together with updates to the elevation's lines and deck. The rules are
 * configured from the elevation and its deck on Enter and are reset after each pan.
 */
using System;
using System.Linq;
using Android.Graphics;

using Gartatec.Fep.Alignments;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Droid.Gestures;

namespace Gartatec.Fep.Tools
{
    public class MoveElevationTool : MoveTool
    {
        private IElevation _elevation;
        private AlignRule _alignRule;
        private PolygonToPolygonCornerRule _polygonToPolygonCornerRule = new PolygonToPolygonCornerRule();
        private SnapToInnerWallRule _snapToInnerWallRule = new SnapToInnerWallRule();

        public MoveElevationTool(ToolManager toolManager) : base(toolManager)
        {
            // The combined rule is the one used by GetEndPoint, DoDraw and EndPan.
            _alignRule = _polygonToPolygonCornerRule | _snapToInnerWallRule;
        }

        public override void Enter(params object[] args)
        {
            base.Enter(args);

            _elevation = _shapes.FirstOrDefault() as IElevation;
            // The first shape passed in must be an elevation, otherwise Enter throws.
            if (_elevation == null)
            {
                throw new ArgumentException();
            }

            InitializeAlignRules();
        }

        private void InitializeAlignRules()
        {
            _snapToInnerWallRule.Polygon = (_elevation.Deck as IFloor).GeoRegion;
            _snapToInnerWallRule.Shape = _polygonToPolygonCornerRule.Shape = _elevation.Floor.GeoRegion;
            _polygonToPolygonCornerRule.ReferenceShapes = new[] {_elevation.Deck.GeoRegion,};
            // The near-corner distance is 16 device units converted to logical units.
            _polygonToPolygonCornerRule.NearCornerLength = Coordinate.DeviceToLogical(16);
        }

        protected override void Commit()
        {
            // A pan with no update between start and end leaves _endPoint null, and nothing is
            // moved.
            if (_startPoint.HasValue && _endPoint.HasValue)
            {
                Move();
            }
        }

        public override void Finish()
        {
            HideInfoButtonIfMoveOutOfRoom();

            base.Finish();
        }

        private void HideInfoButtonIfMoveOutOfRoom()
        {
            // An elevation that has no parent after the move also clears the view's tapped shape.
            if (_elevation.Parent == null)
            {
                ModelToolHost.ToolView.TapShape = null;
            }
        }

        protected override void DoDraw(Canvas canvas)
        {
            base.DoDraw(canvas);
            AlignRuleDrawManager.Draw(_alignRule, canvas, Paint, Coordinate, _endPoint, View.Width, View.Height);
        }

        protected override void EndPan()
        {
            base.EndPan();
            // The reset comes after base.EndPan has committed with the aligned points, so the next
            // pan starts with fresh rule state.
            _alignRule.Reset();
        }

        protected override void BeginPan(PanGestureRecognizer gestureRecognizer)
        {
            base.BeginPan(gestureRecognizer);

            _snapToInnerWallRule.StartPoint = _startPoint.Value;
            _polygonToPolygonCornerRule.ReferencePoint = _startPoint;
        }

        protected override Point2d GetEndPoint(PanGestureRecognizer gestureRecognizer)
        {
            return _alignRule.Align(base.GetEndPoint(gestureRecognizer));
        }

        protected override void Move()
        {
            // With start (2, 3) and aligned end (5, 7), the floor region is offset by (3, 4).
            var mv = _endPoint.Value - _startPoint.Value;
            using (CommandManager.Start())
            {
                _elevation.Floor.GeoRegion.Offset(mv);
                ElevationUpdater.UpdateElevationLinesActived(_elevation);
                Shape.UpdateElevationDeck(_elevation);
                CommandManager.Commit();
            }
        }
    }
}
