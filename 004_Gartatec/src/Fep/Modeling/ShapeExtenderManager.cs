/*
 * Maps shape types to the extender object that supplies their bounds, containment, hit testing and
 * abilities. The static constructor fills the map once, before first use, keyed mostly by model
 * interfaces plus the FloatingShape class. GetExtender first tries the exact runtime type and then
 * falls back to a registered interface that the type implements, so concrete shape classes resolve
 * through their interfaces.
 */
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.Modeling
{
    public static class ShapeExtenderManager
    {
        /// <summary>
        /// Each key holds one shared extender instance that every shape of that kind uses, so an
        /// extender must not keep per-shape state.
        /// </summary>
        static Dictionary<Type, ShapeExtender> _extenders;

        static ShapeExtenderManager()
        {
            _extenders = new Dictionary<Type, ShapeExtender>();
            ShapeExtenderManager.RegisterExtender(typeof(ICut), new CutExtender());
            ShapeExtenderManager.RegisterExtender(typeof(IDoor), new DoorExtender());
            ShapeExtenderManager.RegisterExtender(typeof(IElevation), new ElevationExtender());
            ShapeExtenderManager.RegisterExtender(typeof(IFloor), new FloorExtender());
            ShapeExtenderManager.RegisterExtender(typeof(IFloorLine), new FloorLineExtender());
            ShapeExtenderManager.RegisterExtender(typeof(IPlanCount), new PlanCountExtender());
            ShapeExtenderManager.RegisterExtender(typeof(IPlanLine), new PlanLineExtender());
            ShapeExtenderManager.RegisterExtender(typeof(IPlanRegion), new PlanRegionExtender());
            ShapeExtenderManager.RegisterExtender(typeof(IRoom), new RoomExtender());
            ShapeExtenderManager.RegisterExtender(typeof(ISeam), new SeamExtender());
            ShapeExtenderManager.RegisterExtender(typeof(IWindow), new WindowExtender());
            ShapeExtenderManager.RegisterExtender(typeof(IStairway), new StairwayExtender());
            ShapeExtenderManager.RegisterExtender(typeof(IStairUnit), new StairUnitExtender());
            ShapeExtenderManager.RegisterExtender(typeof(IWallSection), new WallSectionExtender());
            ShapeExtenderManager.RegisterExtender(typeof(ITopElevation), new TopElevationExtender());
            ShapeExtenderManager.RegisterExtender(typeof(FloatingShape), new FloatingShapeExtender());
            ShapeExtenderManager.RegisterExtender(typeof(IWall), new WallExtender());
        }

        public static void RegisterExtender(Type type, ShapeExtender shapeExtender)
        {
            if (null == type) throw new ArgumentNullException();
            // The type is checked before the extender, and registering an existing key replaces
            // its extender rather than adding a second one.
            _extenders[type] = shapeExtender ?? throw new ArgumentNullException();
        }

        public static ShapeExtender GetExtender(Type type)
        {
            ShapeExtender extender;
            _extenders.TryGetValue(type, out extender);

            if (null == extender)
            {
                // Matching is by simple interface name through GetInterface, and the first key in
                // dictionary order wins, so a type implementing two registered interfaces gets
                // whichever key comes first. A class key such as FloatingShape is found only by
                // the exact lookup.
                var matched = _extenders.Keys.FirstOrDefault(t => type.GetInterface(t.Name) != null);
                if (null != matched)
                {
                    extender = _extenders[matched];
                }
            }

            return extender;
        }
    }
}
