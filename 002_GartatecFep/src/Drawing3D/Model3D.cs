using System.Collections.Generic;

namespace Gartatec.Fep.Drawing3D
{
    /// <summary>
    /// A floor ready to draw: its surfaces' vertex buffers and its outline primitives.
    /// </summary>
    public class Model3D
    {
        public Model3D(IEnumerable<SurfaceVbo> surfaces)
        {
            Surfaces = new List<SurfaceVbo>(surfaces);
        }

        public List<SurfaceVbo> Surfaces { get; }

        public List<Primitive> Primitives { get; } = new List<Primitive>();
    }
}
