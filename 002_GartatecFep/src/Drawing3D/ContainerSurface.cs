using System.Collections.Generic;
using OpenTK;
using OpenTK.Graphics.ES10;

namespace Gartatec.Fep.Drawing3D
{
    /// <summary>
    /// A surface whose vertices are drawn through index lists: one shared vertex buffer and, per
    /// part, an element buffer drawn as a triangle strip.
    /// </summary>
    public class ContainerSurface : SurfaceVbo
    {
        public unsafe ContainerSurface(float* vertices, int vertexCount, Vector4 color, int floatPerVertex = 6)
            : base(vertices, vertexCount, color, floatPerVertex)
        {
        }

        public override SurfaceType Type => SurfaceType.VertexWithIndex;

        public IList<IndexedSurface> Surfaces { get; } = new List<IndexedSurface>();
    }

    /// <summary>
    /// One index list of a ContainerSurface, uploaded to its own element buffer.
    /// </summary>
    public class IndexedSurface
    {
        private uint _indexBuffer;

        public unsafe IndexedSurface(ushort* indices, int indexCount, All frontFace = All.Ccw)
        {
            VertexCount = indexCount;
            FrontFace = frontFace;
            GL.GenBuffers(1, out _indexBuffer);
            GL.BindBuffer(All.ElementArrayBuffer, _indexBuffer);
            GL.BufferData(All.ElementArrayBuffer, (System.IntPtr)(indexCount * sizeof(ushort)), (System.IntPtr)indices, All.StaticDraw);
        }

        public uint IndexBuffer => _indexBuffer;

        public int VertexCount { get; }

        public All FrontFace { get; }
    }
}
