/*
 * Presents a window model as a wall opening; unlike a door, its bottom altitude comes from the
 * window, and every value is read from it on each access.
 */
using Gartatec.Fep.FepModel3D.M3d.Room;

namespace Gartatec.Fep.FepModel3D.Geometry3D
{
    public sealed class WallWindow : WallUnit
    {
        public readonly M3dWindow window;

        public WallWindow(M3dWindow window)
        {
            this.window = window;
        }

        public override double Position { get { return window.Position; } }
        public override double Width { get { return window.Width; } }
        public override double AltitudeHeight { get { return window.AltitudeHeight; } }
        public override double Height { get { return window.Height; } }
    }
}
