using Gartatec.GeometryLib;
using g3d = Gartatec.GeometryLib.G3d;

namespace Gartatec.Fep.Model
{
    /// <summary>
    /// What a 3D face of a shape is drawn with: the front and back materials the renderer made,
    /// how texture coordinates are laid out, and the texture image's size when it has one.
    /// </summary>
    public class ShapeMaterial
    {
        public ShapeMaterial(object front, object back, g3d.TextureCoordinateType textureType, Size2d? imageSize = null)
        {
            Front = front;
            Back = back;
            TextureType = textureType;
            ImageSize = imageSize;
        }

        public object Front { get; private set; }
        public object Back { get; private set; }
        public g3d.TextureCoordinateType TextureType { get; private set; }
        public Size2d? ImageSize { get; private set; }
    }
}
