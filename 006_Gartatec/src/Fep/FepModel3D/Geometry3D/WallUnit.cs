namespace Gartatec.Fep.FepModel3D.Geometry3D
{
    /// <summary>
    /// An opening in a wall: Position along the wall, Width, and the Height above AltitudeHeight.
    /// </summary>
    public abstract class WallUnit
    {
        public abstract double Position { get; }
        public abstract double Width { get; }
        public abstract double AltitudeHeight { get; }
        public abstract double Height { get; }
    }
}
