/*
 * Root of a room model: a floor created with the room, a wall list filled in place by callers and
 * a wall height that starts at zero. TriangulationOnRoom.GetSurfaces reads this object and turns
 * it into surfaces.
 */
using System.Collections.Generic;

namespace Gartatec.Fep.FepModel3D.M3d.Room
{
    public sealed class M3dRoom
    {
        private readonly M3dFloor floor;
        private readonly List<M3dWall> walls;
        private double wallHeight;

        public M3dRoom()
        {
            floor = new M3dFloor();
            walls = new List<M3dWall>();
            wallHeight = 0.0;
        }

        public M3dFloor Floor
        {
            get { return floor; }
        }

        public List<M3dWall> Walls
        {
            get { return walls; }
        }

        public double WallHeight
        {
            get { return wallHeight; }
            set { wallHeight = value; }
        }
    }
}
