/*
 * Stores one window: a leaf created with it and four measurements that start at zero: Position,
 * Width, AltitudeHeight and Height. The class only keeps these values; M3dWall holds a list of
 * windows.
 */
namespace Gartatec.Fep.FepModel3D.M3d.Room
{
    public sealed class M3dWindow
    {
        /// <summary>
        /// The leaf object is fixed for the window's lifetime; only its reference is handed out.
        /// </summary>
        private readonly M3dWindowLeaf windowLeaf;
        private double position;
        private double width;
        private double altitudeHeight;
        private double height;

        public M3dWindow()
        {
            windowLeaf = new M3dWindowLeaf();
            position = 0.0;
            width = 0.0;
            altitudeHeight = 0.0;
            height = 0.0;
        }

        public M3dWindowLeaf WindowLeaf
        {
            get { return windowLeaf; }
        }

        public double Position
        {
            get { return position; }
            set { position = value; }
        }

        public double Width
        {
            get { return width; }
            set { width = value; }
        }

        public double AltitudeHeight
        {
            get { return altitudeHeight; }
            set { altitudeHeight = value; }
        }

        public double Height
        {
            get { return height; }
            set { height = value; }
        }
    }
}
