/*
 * Places a handle for a floor shape on its circular boundary: the point one radius from the arc's
 * center along Vector2d.NormalRight.
 */
using Gartatec.Commands;
using Gartatec.Fep.Model;
using Gartatec.Fep.ViewModels;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Handles {
    /// <summary>
    /// 空间的中心控制点是个原点
    /// </summary>
    class CircleHandle : Handle {
        public CircleHandle(IShape shape) : base(shape)
        {
            // The shape must be an IFloor whose first boundary line is an Arc2dAbs; any other
            // shape leaves _floor null and breaks Location.
            _floor = shape as IFloor;
        }

        /// <summary>
        /// The location is recomputed on each access, so it follows the floor's current arc without
        /// needing an update call.
        /// </summary>
        public override Point2d Location => GetCenter();
         
        private Point2d GetCenter()
        {
            var arc = _floor.GeoRegion.Lines[0] as Arc2dAbs;
            var center = arc.Center;
            var radius = arc.Radius;
            var vector = Vector2d.NormalRight;
            vector.SetLength(radius);
            return center + vector;

        }

        private IFloor _floor;
    }
}
