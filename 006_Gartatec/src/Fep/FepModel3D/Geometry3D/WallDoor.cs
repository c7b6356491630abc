/*
 * Presents a door model as a wall opening whose size and place come from the door and whose bottom
 * stays at zero altitude.
 */
using Gartatec.Fep.FepModel3D.M3d.Room;

namespace Gartatec.Fep.FepModel3D.Geometry3D
{
    /// <summary>
    /// A door opening; it stands on the floor.
    /// </summary>
    public sealed class WallDoor : WallUnit
    {
        public readonly M3dDoor door;

        public WallDoor(M3dDoor door)
        {
            this.door = door;
        }

        /// <summary>
        /// Each getter reads the door anew, so door edits show through.
        /// </summary>
        public override double Position { get { return door.Position; } }
        public override double Width { get { return door.Width; } }
        public override double AltitudeHeight { get { return 0.0; } }
        public override double Height { get { return door.Height; } }
    }
}
