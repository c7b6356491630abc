using Gartatec.Fep.Model;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Modeling
{
    /// <summary>
    /// Door extender
    /// </summary>
    public class DoorExtender : RegionShapeExtender
    {
        public DoorExtender()
            : base()
        {
            Ability = ShapeAbility.CanMove | ShapeAbility.CanSelect | ShapeAbility.CanAssignLinear;
        }

        public override Polygon2dObj GetRegion(IShape shape)
        {
            return (shape as IDoor).GeoRegion;
        }

        /// <summary>
        /// 门，对于偏移绘制的门（例如滑动门），覆盖基本的 BoundingBox 获取方法
        /// </summary>
        /// <param name="shape"></param>
        /// <param name="coordinate"></param>
        /// <returns></returns>
        public override Rect2d GetBounds(IShape shape, Coordinate coordinate)
        {
            Rect2d bounds = base.GetBounds(shape, coordinate);

            IDoor door = shape as IDoor;
            // The bounds are enlarged in height by a share of the door width that depends on
            // style: the full width for Common, half for Sliding, three fifths for Folding.
            // Other styles keep the base bounds. Example: width 5 adds 5, 2.5 or 3.
            if (door.Style == DoorStyle.Common)
            {
                bounds.SetHeight(bounds.Height + door.Width);
            }
            else if (door.Style == DoorStyle.Sliding)
            {
                bounds.SetHeight(bounds.Height + door.Width / 2);
            }
            else if (door.Style == DoorStyle.Folding)
            {
                bounds.SetHeight(bounds.Height + door.Width * 3 / 5);
            }

            return bounds;
        }
    }
}
