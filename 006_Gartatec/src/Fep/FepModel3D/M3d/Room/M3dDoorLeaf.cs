/*
 * Holds one door leaf's settings as a mutable record: a visibility flag, three enum choices for
 * how it opens, and an optional texture. Each is read and written through a plain property with no
 * checks or side effects.
 */
namespace Gartatec.Fep.FepModel3D.M3d.Room
{
    /// <summary>
    /// Defaults are hidden, Common style, Left hand, opening In, and a null texture. A new door
    /// therefore shows no leaf until IsVisible is set.
    /// </summary>
    public sealed class M3dDoorLeaf
    {
        private bool isVisible;
        private M3dDoorLeafOpenStyle openStyle;
        private M3dDoorLeafOpenHand openHand;
        private M3dDoorLeafOpenIO openIO;
        /// <summary>
        /// May stay null. Nothing here requires a texture to be assigned, even once the leaf is
        /// visible.
        /// </summary>
        private M3dBackgroundImage doorLeafTextureImage;

        public M3dDoorLeaf()
        {
            isVisible = false;
            openStyle = M3dDoorLeafOpenStyle.Common;
            openHand = M3dDoorLeafOpenHand.Left;
            openIO = M3dDoorLeafOpenIO.In;
            doorLeafTextureImage = null;
        }

        public bool IsVisible
        {
            get { return isVisible; }
            // Any value is stored as given with no change notification, so readers see it on their
            // next get.
            set { isVisible = value; }
        }

        public M3dDoorLeafOpenStyle OpenStyle
        {
            get { return openStyle; }
            set { openStyle = value; }
        }

        public M3dDoorLeafOpenHand OpenHand
        {
            get { return openHand; }
            set { openHand = value; }
        }

        public M3dDoorLeafOpenIO OpenIO
        {
            get { return openIO; }
            set { openIO = value; }
        }

        public M3dBackgroundImage DoorLeafTextureImage
        {
            get { return doorLeafTextureImage; }
            set { doorLeafTextureImage = value; }
        }
    }
}
