/*
 * Fixed-function OpenGL ES 1.x engine that holds the view transform of the 3D model and draws it.
 * Touch moves either rotate the model with a virtual trackball, composed as quaternions, or pan it
 * with a translation matrix; Scale holds a clamped zoom. OnSurfaceCreated sets the starting
 * orientation, translation, zoom and GL lighting state, so it must run before Render.
 * InitializeHittestContest sizes the trackball that touch rotation uses. Render builds the
 * modelview matrix, draws the non-blending surfaces lit in their own colours, then draws line
 * primitives in black.
 */
using Android.Opengl;
using Javax.Microedition.Khronos.Opengles;
using OpenTK;
using OpenTK.Graphics.ES10;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.Drawing3D
{
    public class MultisampleRenderEngine
    {
        /// <summary>
        /// Texture environment mode applied at the start of each Render; it is static, so every
        /// engine shares it.
        /// </summary>
        public static All TextureMode { get; set;}

        public MultisampleRenderEngine()
        {
            // Generates one renderbuffer and binds it; the id is kept only in this local.
            uint depthRenderbuffer;
            GL.Oes.GenRenderbuffers(1, out depthRenderbuffer);
            GL.Oes.BindRenderbuffer(All.Renderbuffer, depthRenderbuffer);
            TextureMode = All.Replace;
        }

        public void TouchBegin(Vector2 point)
        {
            // Snapshot of the state at gesture start; each move is applied relative to these
            // values, not to the previous move.
            _prevOrientation = _currOrientation;
            _fingerStart = point;
            _preTranslate = _translate;
        }

        public void TouchUp(Vector2 point)
        {
            _preTranslate = _translate;
        }

        public void TouchMove(Vector2 point,int viewHeight,int viewWidth)
        {
            // Rotation: the start and current finger positions are projected onto the trackball,
            // and the rotation between them is applied on top of the orientation at gesture start.
            if(Spinning)
            {
                Vector3 start = MapToSphere(_fingerStart);
                Vector3 end = MapToSphere(point);
                Quaternion quaternion = CreateQuaternionFromVectors(start, end);
                _currOrientation = Rotate(quaternion, _prevOrientation);
            }
            else
            {
                // Pan: dragging across half the view width moves 3 units, and y is flipped because
                // screen y grows downward. E.g. width 1000, height 500 and a 250 px drag right
                // give 250 / 500 * 3 = 1.5 in x; viewWidth / 2 is integer division.
                float ratio = (float)viewHeight / (float)viewWidth;
                Vector3 offset = new Vector3((point.X - _fingerStart.X) / (viewWidth/2) * 3,
                    (_fingerStart.Y-point.Y)/(viewHeight/2) * 3*ratio,0);
                _translate = _preTranslate * Matrix4.CreateTranslation(offset);
            }
        }

        public float Scale
        {
            get
            {
                return scale;  
            }

            set
            {
                // Clamped to MinScale..MaxScale, so 0.5 becomes 1 and 12 becomes 10.
                scale = Math.Max(MinScale, Math.Min(value, MaxScale));
            }
        }

        public bool Spinning { get; set; } = true;

        private Quaternion _prevOrientation;
        private Quaternion _currOrientation;
        private Vector2 _fingerStart;
        private float _trackballRadius;
        private Vector2 _centerPoint;
        private Matrix4 _translate;
        private Matrix4 _preTranslate;

        private float scale;
        public const float MinScale = 1;
        public const float MaxScale = 10;

        /// <summary>
        /// The trackball radius is a third of the width, centred in the view; e.g. a 900 by 1600
        /// view gives radius 300 at (450, 800).
        /// </summary>
        public void InitializeHittestContest(int width, int height)
        {
            _trackballRadius = width / 3.0f;
            _centerPoint = new Vector2(width / 2f, height / 2f);
        }

        /// <summary>
        /// Hamilton product q1 * q2, so q1's rotation follows q2's; normalising stops rounding
        /// drift building up over many moves.
        /// </summary>
        private Quaternion Rotate(Quaternion q1, Quaternion q2)
        {
            Quaternion q = Quaternion.Identity;

            q.W = q1.W * q2.W - q1.X * q2.X - q1.Y * q2.Y - q1.Z * q2.Z;
            q.X = q1.W * q2.X + q1.X * q2.W + q1.Y * q2.Z - q1.Z * q2.Y;
            q.Y = q1.W * q2.Y + q1.Y * q2.W + q1.Z * q2.X - q1.X * q2.Z;
            q.Z = q1.W * q2.Z + q1.Z * q2.W + q1.X * q2.Y - q1.Y * q2.X;
            q.Normalize();
            return q;
        }

   
        /// <summary>
        /// For unit vectors s = sqrt(2(1 + d)) = 2cos(θ/2), so (c / s, s / 2) is the rotation
        /// turning v1 into v2. Exactly opposite vectors would make s = 0, so they get a fixed half
        /// turn about X instead.
        /// </summary>
        private Quaternion CreateQuaternionFromVectors(Vector3 v1, Vector3 v2)
        {
            if(v1 == -v2)
            {
                return Quaternion.FromAxisAngle(new Vector3(1, 0, 0), (float)(Math.PI));
            }

            var c = Vector3.Cross(v1, v2);
            var d = Vector3.Dot(v1, v2);
            var s = (float)Math.Sqrt((1 + d) * 2);


            return new Quaternion(c.X / s, c.Y / s, c.Z / s, s / 2);
        }

        /// <summary>
        /// The point is taken relative to the centre with y flipped and clamped to radius - 1 so
        /// the square root stays positive. It is then lifted onto the sphere and divided by radius
        /// to give a unit vector. E.g. with radius 300 the centre maps to (0, 0, 1), and a touch
        /// 400 px right is pulled in to 299, giving z = sqrt(599) ≈ 24.5.
        /// </summary>
        private Vector3 MapToSphere(Vector2 touchPoint)
        {          
            Vector2 p = touchPoint - _centerPoint;
            p.Y = -p.Y;

            float radius = _trackballRadius;
            float magnitude = p.Length;
            if (magnitude > radius - 1)
            {
                double theta = Math.Atan2(p.Y, p.X);
                p.X = (radius - 1) * (float)Math.Cos(theta);
                p.Y = (radius - 1) * (float)Math.Sin(theta);
            }
            float z = (float)Math.Sqrt(radius * radius - p.LengthSquared);
            return new Vector3(p.X, p.Y, z) / radius;
        }

        public void OnSurfaceCreated()
        {
            // Also runs on every surface size change, so zoom returns to 2 together with the
            // orientation and translation below.
            scale = 2;
            //Quaternion of the top view
            _currOrientation = new Quaternion(0.2404562f, 0.3935668f, 0.8569865f, -0.2299132f);
            //Translate matrix of the top view
            _translate = Matrix4.CreateTranslation(0f, 0f, -15);
        

            GL.Enable(All.DepthTest);
            GL.Enable(All.CullFace);
            GL.Enable(All.Lighting);
            GL.Enable(All.Light0);
            GL.Enable(All.Light1);

            // Both lights are directional (w = 0): light 0 shines along z, and light 1 comes from
            // +y with a white diffuse colour.
            float[] light0Position = new float[] { 0, 0, 1, 0 };
            GL.Light(All.Light0, All.Position, light0Position);

            float[] light1Position = new float[] { 0, 1, 0, 0 };
            float[] light1Color = new float[] { 1, 1, 1, 1 };
            GL.Light(All.Light1, All.Position, light1Position);
            GL.Light(All.Light1, All.Diffuse, light1Color);

            // Shininess and specular are shared by all surfaces; RenderSurfaces sets diffuse and
            // ambient per surface.
            GL.Material(All.FrontAndBack, All.Shininess, 50.0f);
            GL.Material(All.FrontAndBack, All.Specular, new float[] { 0.5f, 0.5f, 0.5f, 1 });
            GL.ClearColor(1, 1, 1, 1);
        }

        public void OnSurfaceChanged(IGL10 gl, int width, int height)
        {
            GL.Viewport(0, 0, width, height);
            GL.MatrixMode(All.Projection);
            GL.LoadIdentity();

            // The near plane spans ±1.5 horizontally and ±1.5 * height / width vertically, keeping
            // the aspect, and depth runs from 5 to 25.
            float ratio = (float)height / width;
            float scale = 1.5f;
            GL.Frustum(-scale, scale, -scale * ratio, scale * ratio,
                       5f, 25f);
            GL.MatrixMode(All.Modelview);
            GL.LoadIdentity();

            GLU.GluLookAt(gl, // Only available in Java interface
                0f, 0f, 5f,// Eye
                0f, 0f, 0f,// Center
                0f, 1f, 0f // Up
                );
        }

        public void Render(Model3D model)
        {
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
            GL.TexEnv(All.TextureEnv, All.TextureEnvMode, (int)TextureMode);
          
            GL.PushMatrix();

            // OpenTK uses row vectors, so vertices are rotated, then scaled, then translated.
            // LoadMatrix replaces the current modelview matrix, and this row-by-row order is the
            // column-major layout GL expects.
            var rotationMatrix = Matrix4.Rotate(_currOrientation);
            var scaleMatrix = Matrix4.Scale(Scale);
            var mvMatrix = rotationMatrix * scaleMatrix * _translate;
            GL.LoadMatrix(new float[]{
                mvMatrix.M11,mvMatrix.M12,mvMatrix.M13,mvMatrix.M14,
                mvMatrix.M21,mvMatrix.M22,mvMatrix.M23,mvMatrix.M24,
                mvMatrix.M31,mvMatrix.M32,mvMatrix.M33,mvMatrix.M34,
                mvMatrix.M41,mvMatrix.M42,mvMatrix.M43,mvMatrix.M44});
            GL.EnableClientState(All.VertexArray);
            GL.EnableClientState(All.NormalArray);

            // Only surfaces whose Blending is false are drawn here.
            var transparentSurfaces = model.Surfaces.Where(s => !s.Blending);
            this.RenderSurfaces(transparentSurfaces);
            // Normals are switched off before the line primitives, which supply only positions.
            GL.DisableClientState(All.NormalArray);
            RenderPrimitives(model.Primitives);
            GL.DisableClientState(All.VertexArray);
            GL.PopMatrix();
        }

        private void RenderSurfaces(IEnumerable<SurfaceVbo> surfaces)
        {
            // These arrays are reused for every surface. Diffuse is colour * 0.85 and ambient
            // colour * 0.2, with alpha kept; e.g. the default grey 0.9 gives 0.765 and 0.18.
            var emissionColor = new float[4];
            var ambientColor = new float[4];
            float emission = 0.85f;
            float ambient = 0.2f;
            foreach(var surface in surfaces)
            {
                Vector4 color = surface.Color;
                emissionColor[0] = color.X * emission;
                emissionColor[1] = color.Y * emission;
                emissionColor[2] = color.Z * emission;
                emissionColor[3] = color.W * 1;

                ambientColor[0] = color.X * ambient;
                ambientColor[1] = color.Y * ambient;
                ambientColor[2] = color.Z * ambient;
                ambientColor[3] = color.W * 1;

                GL.Material(All.FrontAndBack, All.Diffuse, emissionColor);
                GL.Material(All.FrontAndBack, All.Ambient, ambientColor);

                GL.BindBuffer(All.ArrayBuffer, surface.VertexBuffer);
                GL.VertexPointer(3, All.Float, surface.Stride, IntPtr.Zero);
                GL.NormalPointer(All.Float, surface.Stride, (IntPtr)SurfaceVbo.NormalOffset);
                // Texture state is enabled only for textured surfaces and switched off after
                // drawing, so it does not carry over to the next surface.
                if(surface.HasTexture)
                {
                    GL.EnableClientState(All.TextureCoordArray);
                    GL.Enable(All.Texture2D);
                    GL.BindTexture(All.Texture2D, surface.TextureBuffer);
                    GL.TexCoordPointer(2, All.Float, surface.Stride, (IntPtr)SurfaceVbo.TextureOffset);
                }

                if (surface.Blending)
                {
                    GL.Enable(All.AlphaTest);
                    // Always passes every fragment, so the alpha test discards nothing.
                    GL.AlphaFunc(All.Always, 1);
                }

                if (surface.Type == SurfaceType.Vertex)
                {
                    // Surfaces without culling are drawn from both sides and pushed slightly back
                    // in depth; culling and offset are restored afterwards for the next surface.
                    if(!surface.CullFace)
                    {
                        GL.Disable(OpenTK.Graphics.ES10.All.CullFace);
                        GL.PolygonOffset(4, 8);
                        GL.Enable(All.PolygonOffsetFill);
                    }

                    GL.FrontFace(surface.FrontFace);
                    GL.DrawArrays(surface.Topology, 0, surface.VertexCount);

                    if(!surface.CullFace)
                    {
                        GL.Enable(All.CullFace);
                        GL.Disable(All.PolygonOffsetFill);
                    }
                }
                else
                {
                    // Any other type is treated as a ContainerSurface, whose children use the
                    // vertex buffer bound above and each draw a triangle strip from a 16-bit index
                    // buffer.
                    foreach(var eleSurface in ((ContainerSurface)surface).Surfaces)
                    {
                        GL.BindBuffer(All.ElementArrayBuffer, eleSurface.IndexBuffer);
                        GL.FrontFace(eleSurface.FrontFace);
                        GL.DrawElements(OpenTK.Graphics.ES10.All.TriangleStrip, eleSurface.VertexCount,All.UnsignedShort,IntPtr.Zero);
                    }
                    
                }


                if(surface.HasTexture)
                {
                    GL.DisableClientState(All.TextureCoordArray);
                    GL.Disable(All.Texture2D);

                }

                if (surface.Blending)
                {
                    GL.Disable(All.AlphaTest);
                }
          

            }
        }

        private void RenderPrimitives(IEnumerable<Primitive> primitives)
        {
            foreach(Primitive primitive in primitives)
            {

                RenderPrimitive(primitive);
            }
        }

        private void RenderPrimitive(Primitive primitive)
        {
            // Lighting is off so the plain black colour applies to the lines, and it is switched
            // back on for later surfaces.
            GL.Disable(OpenTK.Graphics.ES10.All.Lighting);
            GL.Color4(0f, 0f, 0f, 1f);
            GL.BindBuffer(All.ArrayBuffer, primitive.VertexBuffer);
            GL.VertexPointer(3, All.Float, 0, IntPtr.Zero);
            GL.DrawArrays(OpenTK.Graphics.ES10.All.Lines, 0, primitive.VertexCount);
            GL.Enable(OpenTK.Graphics.ES10.All.Lighting);
        }

        public void ResetTransform()
        {

            // Same values as OnSurfaceCreated; the scale field is written directly.
            _currOrientation = new Quaternion(0.2404562f, 0.3935668f, 0.8569865f, -0.2299132f);
            _translate = Matrix4.CreateTranslation(0f, 0f, -15);
            scale = 2;
        }
    }
}
