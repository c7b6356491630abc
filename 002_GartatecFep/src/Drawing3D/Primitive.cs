/*
 * Wraps one static GL vertex buffer that is drawn as lines, keeping its id, vertex count, vertex
 * size and stride for the drawing code; Topology is always Lines.
 */
using System;
using OpenTK.Graphics.ES11;
using OpenTK;

namespace Gartatec.Fep.Drawing3D
{
    public class Primitive
    {
        private uint vertexBuffer;
        private int vertexCount;
        private int vertexSize;
        private int stride;

        public uint VertexBuffer
        {
            get { return vertexBuffer; }
        }

        public int VertexCount
        {
            get { return vertexCount; }
        }

        public int VertexSize
        {
            get { return vertexSize; }
        }

        public int Stride
        {
            get
            {
                return stride;
            }
        }

        public All Topology { get; private set; }

        /// <summary>
        /// Needs a current GL context; the stride is in bytes per vertex, since the upload size is
        /// vertexCount * stride, so 10 vertices of 3 floats with stride 12 upload 120 bytes; the
        /// buffer is left bound to the array-buffer target.
        /// </summary>
        public unsafe Primitive(float* vertices, int vertexCount, int vertexSize, int stride)
        {
            Topology = All.Lines;
            this.vertexCount = vertexCount;
            this.vertexSize = vertexSize;
            this.stride = stride;

            GL.GenBuffers(1, out vertexBuffer);
            GL.BindBuffer(All.ArrayBuffer, vertexBuffer);
            GL.BufferData(All.ArrayBuffer, (IntPtr)(vertexCount * stride), (IntPtr)vertices, All.StaticDraw);
        }
    }
}
