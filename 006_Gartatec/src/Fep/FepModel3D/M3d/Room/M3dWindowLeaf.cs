/*
 * Stores a window leaf's visibility and optional texture as two independently settable properties,
 * with no validation.
 */
namespace Gartatec.Fep.FepModel3D.M3d.Room
{
    /// <summary>
    /// Defaults are a hidden leaf and a null texture.
    /// </summary>
    public sealed class M3dWindowLeaf
    {
        private bool isVisible;
        /// <summary>
        /// Null is allowed and is the starting value, so readers must handle a leaf with no
        /// texture.
        /// </summary>
        private M3dBackgroundImage windowLeafTextureImage;

        public M3dWindowLeaf()
        {
            isVisible = false;
            windowLeafTextureImage = null;
        }

        public bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; }
        }

        public M3dBackgroundImage WindowLeafTextureImage
        {
            get { return windowLeafTextureImage; }
            set { windowLeafTextureImage = value; }
        }
    }
}
