/*
 * Holds one GL ES 1.x vertex buffer, an optional texture, and the render state a drawer applies to
 * them. That state covers colour, topology, winding, culling, blending and floats per vertex. The
 * constructor uploads all vertices at once. CreateTexture may be called later to attach a
 * mipmapped texture, after which HasTexture becomes true. NormalOffset and TextureOffset are byte
 * offsets, equal to 3 and 6 floats into a vertex.
 */
using OpenTK;
using OpenTK.Graphics.ES10;
using System.Drawing;
using System;

namespace Gartatec.Fep.Drawing3D
{
    public class SurfaceVbo
    {
        private uint vertexBuffer;
        private uint textureBuffer;

        public const int NormalOffset = 12;
        public const int TextureOffset = 24;

        public Vector4 Color { get; set; }

        public OpenTK.Graphics.ES10.All Topology { get; set; }

        public OpenTK.Graphics.ES10.All FrontFace { get; set; }

        public bool CullFace { get; set; }

        public int FloatPerVertex { get; set; }

        public bool Blending { get; set; }

        /// <summary>
        /// Bytes per vertex at 4 bytes per float; the default of 6 floats gives 24.
        /// </summary>
        public int Stride
        {
            get
            {
                return 4 * FloatPerVertex;
            }
        }

        public virtual SurfaceType Type
        {
            get
            {
                return SurfaceType.Vertex;
            }
        }

        public uint VertexBuffer
        {
            get { return vertexBuffer; }
        }

        public uint TextureBuffer
        {
            get { return textureBuffer; }
        }

        public int VertexCount { get; set; }

        /// <summary>
        /// Zero means no texture, because GL never hands out 0 as a texture name and the
        /// constructor sets it to 0.
        /// </summary>
        public bool HasTexture
        {
            get { return textureBuffer != default(uint); }
        }

        /// <summary>
        /// Needs a current GL context; culling starts on and blending starts off.
        /// </summary>
        public unsafe SurfaceVbo(float* vertices, int vertexCount, Vector4 color, int floatPerVertex = 6, All frontFace = All.Ccw, All topology = All.TriangleFan)
        {
            VertexCount = vertexCount;
            Color = color;

            FloatPerVertex = floatPerVertex;
            FrontFace = frontFace;
            Topology = topology;
            CullFace = true;
            textureBuffer = 0;
            CreateVertexBuffer(vertices);
        }

        private unsafe void CreateVertexBuffer(float* vertices)
        {
            GL.GenBuffers(1, out vertexBuffer);
            // GetError also resets the error flag it returns; the result is not checked.
            GL.GetError();
            GL.BindBuffer(All.ArrayBuffer, vertexBuffer);
            // Size in bytes, for example 4 vertices times 6 floats times 4 bytes gives 96.
            GL.BufferData(All.ArrayBuffer, (IntPtr)((VertexCount * FloatPerVertex) * sizeof(float)), (IntPtr)vertices, All.StaticDraw);
        }

        //create texture
        public void CreateTexture(TextureInfo textureInfo)
        {
            // With null input no texture is generated and HasTexture stays false.
            if (textureInfo == null) return;

            GL.GenTextures(1, out textureBuffer);
            GL.BindTexture(All.Texture2D, textureBuffer);

            //use fast filtering every frame
            GL.Hint(All.GenerateMipmapHint, All.Fastest);

            // Automatic mipmap generation has to be switched on before TexImage2D uploads level 0,
            // so the LinearMipmapLinear min filter has levels to sample.
            GL.TexParameter(All.Texture2D, All.GenerateMipmap, 1);
            GL.TexParameter(All.Texture2D, All.TextureMinFilter, (int)All.LinearMipmapLinear);
            GL.TexParameter(All.Texture2D, All.TextureMagFilter, (int)All.Linear);

            //enable MIP-mapping's anisotropic filtering mode if avaliable
            float largest_supported_anisotropy;
            // Reads the largest anisotropy the driver reports and applies it to this texture.
            GL.GetFloat(All.MaxTextureMaxAnisotropyExt, out largest_supported_anisotropy);

            GL.TexParameter(All.Texture2D, All.TextureMaxAnisotropyExt, largest_supported_anisotropy);

            // Data holds ints whose bytes TextureInfo.FromImage has already reordered for this
            // RGBA, unsigned-byte upload.
            GL.TexImage2D(All.Texture2D, 0, 6408, textureInfo.Width, textureInfo.Height, 0, All.Rgba, All.UnsignedByte, textureInfo.Data);
        }
    }
}
