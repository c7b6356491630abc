using System.Collections.Generic;

namespace Gartatec.Fep.Drawing3D
{
    /// <summary>
    /// What the render engine draws for one floor: the surfaces' vertex buffers and the line
    /// primitives drawn over them.
    /// </summary>
    public class Model3D
    {
        public Model3D(SurfaceVbo[] surfaces)
        {
            Surfaces = surfaces;
        }

        public IList<SurfaceVbo> Surfaces { get; }

        public IList<Primitive> Primitives { get; } = new List<Primitive>();
    }
}
