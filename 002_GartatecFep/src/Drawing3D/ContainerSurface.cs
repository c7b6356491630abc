using System.Collections.Generic;
using OpenTK;
using OpenTK.Graphics.ES10;

namespace Gartatec.Fep.Drawing3D
{
    /// <summary>
    /// Shared vertices drawn as several index lists, each a triangle strip of its own.
    /// </summary>
    public class ContainerSurface : SurfaceVbo
    {
        public class IndexSurface
        {
            public uint IndexBuffer { get; set; }

            public All FrontFace { get; set; } = All.Ccw;

            public int VertexCount { get; set; }
        }

        public unsafe ContainerSurface(float* vertices, int vertexCount, Vector4 color, int floatPerVertex = 6)
            : base(vertices, vertexCount, color, floatPerVertex)
        {
        }

        public override SurfaceType Type => SurfaceType.VertexWithIndex;

        public List<IndexSurface> Surfaces { get; } = new List<IndexSurface>();
    }
}
