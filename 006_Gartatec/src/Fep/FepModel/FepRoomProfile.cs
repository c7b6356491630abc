/*
 * Stores a room as a profile and applies it to another room in three passes: first the floor's
 * plan counts and regions, then each wall in order through a per-wall FepWallProfile, then the
 * ceiling's plan counts and regions. Plan regions are shifted by the difference between the two
 * shapes' bounding-rect centers. Finally the target is handed to the model to swap in project
 * products, when that model is an IFepModel.
 */
using System.Collections.Generic;

using Gartatec.Xmlable;
using Gartatec.Fep.Model;
using Gartatec.Fep.Model.Shapes;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.FepModel {
    /// <summary>
    /// Room profile, including floor, walls and ceiling
    /// </summary>
    [Xmlable( "FepRoomProfile", IsUnique = true )]
    public class FepRoomProfile : FepShapeProfile {
        private FepRoomProfile() { }
        public FepRoomProfile( Model.IRoom room )
            : base( room ) {
        }

        public Model.IRoom Room {
            get {
                return this.ProfileShape as Model.IRoom;
            }
        }
        /// <summary>
        /// Applies floor, walls and ceiling of the profile to the target room.
        /// </summary>
        /// <param name="model">model used to replace with project products</param>
        /// <param name="target">room to apply to</param>
        /// <param name="withWallHeight">whether wall heights are copied too</param>
        public bool ApplyProfile( IModel model, IRoom target, bool withWallHeight ) {
            // definitely use old shape's center.
            IFepFloor srcFloor = this.Room.Floor as IFepFloor;
            IFepFloor tarFloor = target.Floor as IFepFloor;
            if (null != srcFloor && null != tarFloor) {
                FepShape.CopyPlanCounts( srcFloor, tarFloor );
                // The offset is target center minus source center. With a source floor centered at
                // (0,0) and a target centered at (100,50), every copied region moves by (100,50)
                // onto the target.
                FepShape.CopyPlanRegions( srcFloor, tarFloor, tarFloor.GeoRegion.BoundingRect.Center - srcFloor.GeoRegion.BoundingRect.Center );
                // Assigned before Update(true) so the update runs with the source floor's value.
                tarFloor.PreSelfCovingSize = srcFloor.PreSelfCovingSize; // *important*
                tarFloor.Update(true);
            }

            // wall.
            IEnumerator<IWall> srcEnum = Room.Walls.GetEnumerator();
            IEnumerator<IWall> tarEnum = target.Walls.GetEnumerator();
            FepWallProfile fwp = null;
            // Walls are paired by enumeration order. When the source runs out, fwp keeps the last
            // source wall. With 3 source walls and 5 target walls, target walls 4 and 5 both get
            // source wall 3's profile. A room with no source walls stops at the first pass.
            while (tarEnum.MoveNext()) {
                if (srcEnum.MoveNext())
                    fwp = new FepWallProfile( srcEnum.Current );
                if (null == fwp )
                    break;
                if (null != fwp)
                    fwp.ApplyProfile( model, tarEnum.Current, withWallHeight );
            }

            // ceiling.
            IFepCeiling srcCeiling = this.Room.Ceiling as IFepCeiling;
            IFepCeiling tarCeiling = target.Ceiling as IFepCeiling;
            if (null != srcCeiling && null != tarCeiling) {
                FepShape.CopyPlanCounts( srcCeiling, tarCeiling );
                FepShape.CopyPlanRegions( srcCeiling, tarCeiling, tarCeiling.GeoRegion.BoundingRect.Center - srcCeiling.GeoRegion.BoundingRect.Center );
                tarCeiling.Update(true);
            }

            // placed furn ignored.

            // don't forget to replace with product.
            IFepModel fepModel = model as IFepModel;
            if (null != fepModel )
                fepModel.ReplaceWithProjectProducts( target );
            return false;
        }

        /// <summary>
        /// Clears the target's regions and adds a formatter clone of each source region, moved by
        /// the center offset; returns false when either area is null.
        /// </summary>
        static private bool CopyPlanRegions( Xmlable.IXmlFormatter xf, IPlanArea src, IPlanArea tar ) {
            if (null == src || null == tar)
                return false;
            Vector2d offset = tar.GeoRegion.BoundingRect.Center - src.GeoRegion.BoundingRect.Center;
            tar.PlanRegions.Clear();
            foreach (IPlanRegion eng in src.PlanRegions) {
                var newAddition = xf.Clone( eng ) as IPlanRegion;
                newAddition.GeoRegion.Offset( offset );
                tar.PlanRegions.Add( newAddition );
            }
            return true;
        }
    }
}
