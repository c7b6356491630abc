// Stand-in for OpenTK's OpenGL ES 1.x bindings (ES10, ES11) as the app calls them: there is no GL here, so each
// call is recorded (GLRecorder) and nothing is rendered. Names made by Gen* are counted up from 1.
using System;
using System.Collections.Generic;

namespace OpenTK.Graphics
{
    /// <summary>
    /// GLRecorder keeps the latest 1000 calls as text, along with a running total. It also hands
    /// out object names from one counter under the same lock. The ES10 and ES11 GL classes below
    /// only record their arguments and never read any pointed-to pixel, vertex or index data.
    /// </summary>
    public static class GLRecorder
    {
        private const int Kept = 1000;
        private static readonly List<string> calls = new List<string>();
        private static uint lastName;

        // The latest calls, oldest first, as "Name(arg, ...)".
        public static IReadOnlyList<string> Calls
        {
            get { lock (calls) return calls.ToArray(); }
        }

        // How many calls were recorded in all.
        public static int Count { get; private set; }

        internal static void Record(string name, params object[] args)
        {
            lock (calls)
            {
                Count++;
                if (calls.Count == Kept) calls.RemoveAt(0);
                calls.Add(name + "(" + string.Join(", ", args) + ")");
            }
        }

        internal static uint NewName(string name)
        {
            uint n;
            lock (calls) n = ++lastName;
            // The call is recorded with a count of 1 whatever n the caller passed, since only one
            // name is made.
            Record(name, 1, n);
            return n;
        }
    }
}

namespace OpenTK.Graphics.ES10
{
    public enum All
    {
        NoError = 0,
        Lines = 0x0001,
        Triangles = 0x0004,
        TriangleStrip = 0x0005,
        TriangleFan = 0x0006,
        Always = 0x0207,
        FrontAndBack = 0x0408,
        Ccw = 0x0901,
        CullFace = 0x0B44,
        Lighting = 0x0B50,
        DepthTest = 0x0B71,
        AlphaTest = 0x0BC0,
        Texture2D = 0x0DE1,
        Fastest = 0x1101,
        Ambient = 0x1200,
        Diffuse = 0x1201,
        Specular = 0x1202,
        Position = 0x1203,
        UnsignedByte = 0x1401,
        UnsignedShort = 0x1403,
        Float = 0x1406,
        Shininess = 0x1601,
        Modelview = 0x1700,
        Projection = 0x1701,
        Rgba = 0x1908,
        Replace = 0x1E01,
        TextureEnvMode = 0x2200,
        TextureEnv = 0x2300,
        Linear = 0x2601,
        LinearMipmapLinear = 0x2703,
        TextureMagFilter = 0x2800,
        TextureMinFilter = 0x2801,
        Light0 = 0x4000,
        Light1 = 0x4001,
        PolygonOffsetFill = 0x8037,
        VertexArray = 0x8074,
        NormalArray = 0x8075,
        TextureCoordArray = 0x8078,
        GenerateMipmap = 0x8191,
        GenerateMipmapHint = 0x8192,
        TextureMaxAnisotropyExt = 0x84FE,
        MaxTextureMaxAnisotropyExt = 0x84FF,
        ArrayBuffer = 0x8892,
        ElementArrayBuffer = 0x8893,
        StaticDraw = 0x88E4,
        Renderbuffer = 0x8D41,
    }

    [Flags]
    public enum ClearBufferMask
    {
        DepthBufferBit = 0x0100,
        ColorBufferBit = 0x4000,
    }

    public static class GL
    {
        private static void R(string name, params object[] args) => GLRecorder.Record(name, args);

        public static void AlphaFunc(All func, float @ref) => R(nameof(AlphaFunc), func, @ref);
        public static void BindBuffer(All target, int buffer) => R(nameof(BindBuffer), target, buffer);
        public static void BindBuffer(All target, uint buffer) => R(nameof(BindBuffer), target, buffer);
        public static void BindTexture(All target, uint texture) => R(nameof(BindTexture), target, texture);
        public static void BufferData(All target, IntPtr size, IntPtr data, All usage) => R(nameof(BufferData), target, size, usage);
        public static void Clear(ClearBufferMask mask) => R(nameof(Clear), mask);
        public static void ClearColor(float red, float green, float blue, float alpha) => R(nameof(ClearColor), red, green, blue, alpha);
        public static void Color4(float red, float green, float blue, float alpha) => R(nameof(Color4), red, green, blue, alpha);
        public static void Disable(All cap) => R(nameof(Disable), cap);
        public static void DisableClientState(All array) => R(nameof(DisableClientState), array);
        public static void DrawArrays(All mode, int first, int count) => R(nameof(DrawArrays), mode, first, count);
        public static void DrawElements(All mode, int count, All type, IntPtr indices) => R(nameof(DrawElements), mode, count, type);
        public static void Enable(All cap) => R(nameof(Enable), cap);
        public static void EnableClientState(All array) => R(nameof(EnableClientState), array);
        public static void FrontFace(All mode) => R(nameof(FrontFace), mode);
        public static void Frustum(float left, float right, float bottom, float top, float zNear, float zFar) => R(nameof(Frustum), left, right, bottom, top, zNear, zFar);
        /// <summary>
        /// Names come from one counter shared with textures and renderbuffers, in ES10 and ES11
        /// alike, so no two objects of any kind get the same name, and the first is 1.
        /// </summary>
        public static void GenBuffers(int n, out uint buffers) => buffers = GLRecorder.NewName(nameof(GenBuffers));
        public static void GenTextures(int n, out uint textures) => textures = GLRecorder.NewName(nameof(GenTextures));
        /// <summary>
        /// This always reports no error, so error checks in callers never fire here.
        /// </summary>
        public static All GetError() => All.NoError;
        /// <summary>
        /// This always writes 0, unlike GL, which returns the queried state value, so a query such
        /// as MaxTextureMaxAnisotropyExt gives 0 here rather than the device's limit.
        /// </summary>
        public static void GetFloat(All pname, out float @params) => @params = 0;
        public static void Hint(All target, All mode) => R(nameof(Hint), target, mode);
        public static void Light(All light, All pname, float[] @params) => R(nameof(Light), light, pname, string.Join(" ", @params));
        public static void LoadIdentity() => R(nameof(LoadIdentity));
        public static void LoadMatrix(float[] m) => R(nameof(LoadMatrix), string.Join(" ", m));
        public static void Material(All face, All pname, float param) => R(nameof(Material), face, pname, param);
        public static void Material(All face, All pname, float[] @params) => R(nameof(Material), face, pname, string.Join(" ", @params));
        public static void MatrixMode(All mode) => R(nameof(MatrixMode), mode);
        public static void NormalPointer(All type, int stride, IntPtr pointer) => R(nameof(NormalPointer), type, stride, pointer);
        public static void PolygonOffset(float factor, float units) => R(nameof(PolygonOffset), factor, units);
        public static void PopMatrix() => R(nameof(PopMatrix));
        public static void PushMatrix() => R(nameof(PushMatrix));
        public static void TexCoordPointer(int size, All type, int stride, IntPtr pointer) => R(nameof(TexCoordPointer), size, type, stride, pointer);
        public static void TexEnv(All target, All pname, int param) => R(nameof(TexEnv), target, pname, param);
        public static void TexImage2D<T8>(All target, int level, int internalformat, int width, int height, int border, All format, All type, T8[] pixels) where T8 : struct =>
            R(nameof(TexImage2D), target, level, internalformat, width, height, border, format, type);
        public static void TexParameter(All target, All pname, float param) => R(nameof(TexParameter), target, pname, param);
        public static void TexParameter(All target, All pname, int param) => R(nameof(TexParameter), target, pname, param);
        public static void VertexPointer(int size, All type, int stride, IntPtr pointer) => R(nameof(VertexPointer), size, type, stride, pointer);
        public static void Viewport(int x, int y, int width, int height) => R(nameof(Viewport), x, y, width, height);

        public static class Oes
        {
            public static void BindRenderbuffer(All target, int renderbuffer) => R(nameof(BindRenderbuffer), target, renderbuffer);
            public static void BindRenderbuffer(All target, uint renderbuffer) => R(nameof(BindRenderbuffer), target, renderbuffer);
            public static void GenRenderbuffers(int n, out uint renderbuffers) => renderbuffers = GLRecorder.NewName(nameof(GenRenderbuffers));
        }
    }
}

namespace OpenTK.Graphics.ES11
{
    public enum All
    {
        Lines = 0x0001,
        ArrayBuffer = 0x8892,
        StaticDraw = 0x88E4,
    }

    public static class GL
    {
        public static void BindBuffer(All target, uint buffer) => GLRecorder.Record(nameof(BindBuffer), target, buffer);
        public static void BufferData(All target, IntPtr size, IntPtr data, All usage) => GLRecorder.Record(nameof(BufferData), target, size, usage);
        public static void GenBuffers(int n, out uint buffers) => buffers = GLRecorder.NewName(nameof(GenBuffers));
    }
}
