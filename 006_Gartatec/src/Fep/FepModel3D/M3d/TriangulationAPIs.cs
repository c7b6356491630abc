/*
 * Gives one static entry point per model type, each only forwarding to its triangulation class and
 * returning the surfaces through an out parameter.
 */
using Gartatec.Fep.FepModel3D.M3d.Room;
using Gartatec.Fep.FepModel3D.M3d.Stairway;

namespace Gartatec.Fep.FepModel3D.M3d
{
    public static class TriangulationAPIs
    {
        public static void GetRoomSurfaces(
            M3dRoom room,
            Room.ZFightingOption option,
            out Surface[] surfaces)
        {
            TriangulationOnRoom.GetSurfaces(room, option, out surfaces);
        }

        public static void GetElevationSurfaces(
            M3dElevation elevation,
            Room.ZFightingOption option,
            out Surface[] surfaces)
        {
            TriangulationOnRoomElevation.GetSurfaces(elevation, option, out surfaces);
        }
    
        /// <summary>
        /// This option is Stairway.ZFightingOption, a different type from the Room one taken by the
        /// other two methods.
        /// </summary>
        public static void GetStairwaySurfaces(
            M3dStairway stairway,
            Stairway.ZFightingOption option,
            out Surface[] surfaces)
        {
            TriangulationOnStairway.GetSurfaces(stairway, option, out surfaces);
        }
    }
}
