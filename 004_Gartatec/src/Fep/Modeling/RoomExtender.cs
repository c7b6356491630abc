/*
 * Makes rooms movable and selectable and resolves hits to the most specific part of a room. Bounds
 * come from the wall section frame when its signed area is positive. Otherwise they come from the
 * floor outline, inflated by the default wall thickness. Containment uses the floor polygon only.
 */
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using System;
namespace Gartatec.Fep.Modeling
{
    public class RoomExtender : ShapeExtender
    {
        public RoomExtender()
        {
            Ability = ShapeAbility.CanMove | ShapeAbility.CanSelect;
        }

        public override IShape HitTest(IShape shape, Coordinate coordinate, Point2d point, Func<IShape, bool> predicate, double tolerence = 0)
        {
            var prism = shape as IRoom;
            // Floor elevations are tried first, then the room's own wall units, then the floor,
            // and the room itself only when none of these is hit.
            var hitTestObj = prism.FloorElevations.HitTestAny(coordinate, point, predicate, tolerence);
            if (null != hitTestObj) return hitTestObj;
            hitTestObj = prism.OwnWallUnits.HitTestAny(coordinate, point, predicate, tolerence);
            if (null != hitTestObj) return hitTestObj;
            hitTestObj = prism.Floor.HitTest(coordinate, point, predicate, tolerence);
            if (null != hitTestObj) return hitTestObj;

            return base.HitTest(shape, coordinate, point, predicate, tolerence);
        }

        public override Gartatec.GeometryLib.Rect2d GetBounds(IShape shape, Coordinate coordinate)
        {
            var room = shape as IRoom;
            // A null frame, or one whose SignedArea is zero or negative, falls back to the floor
            // region inflated by DefaultWallThickness.
            if (null != room.WallSectionFrame && room.WallSectionFrame.SignedArea > 0)
            {
                return room.WallSectionFrame.BoundingRect;
            }
            else
            {
                var rect = room.Floor.GeoRegion.BoundingRect;
                rect.Inflate(FepShapeSettings.CurrentInstance.DefaultWallThickness.Value);
                return rect;
            }
        }

        public override bool Contains(IShape shape, Coordinate coordinate, Point2d point, double tolerence = 0)
        {
            var room = shape as IRoom;
            return room.Floor.GeoRegion.Contains(point) > 0;
        }
    }
}
