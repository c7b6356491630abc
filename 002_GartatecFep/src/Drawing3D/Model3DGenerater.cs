/*
 * Turns the rooms, stairways and top elevations of a layer into vertex buffers for the 3D view.
 * Create asks Shape3DFactoryDroid for the surfaces and their 2D bounds. ConvertToVbo then meshes
 * each surface and writes its vertices into one shared native float buffer, interleaving position,
 * normal and optional texture coordinates. Positions are shifted to the bounds centre and divided
 * by half the larger bound side, so the model lies roughly in -1..1. The shared buffer is created
 * lazily, grown on demand by SetBufferFloat, reused for every surface and released by Dispose.
 */
using Android.Graphics;
using OpenTK;
using OpenTK.Graphics.ES10;
using Gartatec.Fep.FepModel3D.Geometry2D;
using Gartatec.Fep.FepModel3D.Geometry3D;
using Gartatec.Fep.FepModel3D.M3d;
using Gartatec.Fep.Model;
using Gartatec.Fep.ViewModels;
using Gartatec.GeometryLib;
using System;
using System.Linq;

namespace Gartatec.Fep.Drawing3D
{
    public class Model3dGenerater:IDisposable
    {
        /// <summary>
        /// Scratch vertex buffer shared by all ConvertToVbo calls; it is null until
        /// GetBufferPointer first needs it, and null again after Dispose.
        /// </summary>
        private GLBuffer? _buffer;

        public Model3dGenerater()
        {

        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the scratch buffer whatever the value of disposing; a second call does nothing
        /// because the field is cleared.
        /// </summary>
        public void Dispose(bool disposing)
        {
            if (_buffer != null)
            {
                _buffer.Dispose();
                _buffer = null;
            }
        }

        /// <summary>
        /// Returns the current data pointer, creating the buffer first if needed; the code reads it
        /// again after any Resize instead of keeping an old pointer.
        /// </summary>
        unsafe private float* GetBufferPointer()
        {
            if(_buffer==null)
            {
                _buffer = new GLBuffer();
            }

            return (float*)_buffer.Data;
        }

        public Gartatec.Fep.Drawing3D.Model3D Create(LayerContext layerContext)
        {
            Rect2d bounds;
            Surface[] surfaces;
            CreateSurfaces(layerContext, out bounds, out surfaces);

            // Half of the larger side, so the longer axis maps to -1..1; e.g. bounds of 20 by 10
            // give 10, and a point 10 units right of centre lands at x = 1.
            double boundSize = Math.Max(bounds.Width, bounds.Height) / 2;
            SurfaceVbo[] surfaceVbos = new SurfaceVbo[surfaces.Length];
            for (int i = 0; i < surfaceVbos.Length; ++i)
            {
                surfaceVbos[i] = ConvertToVbo(surfaces[i], bounds.Center, boundSize);
            }

            return new Gartatec.Fep.Drawing3D.Model3D(surfaceVbos);
        }

        private TextureInfo? GetTexture(Gartatec.Fep.FepModel3D.M3d.Surface surface)
        {
            if (surface.BackgroundImage == null)
            {
                return null;
            }

            return surface.BackgroundImage.Content as TextureInfo;
        }

        private Android.Graphics.Color? GetBackColor(Gartatec.Fep.FepModel3D.M3d.Surface surface)
        {
            if (surface.BackgroundImage == null)
            {
                return null;
            }

            if (surface.BackgroundImage.Content is Android.Graphics.Color)
            {
                return (Android.Graphics.Color)surface.BackgroundImage.Content;
            }
            else
            {
                return null;
            }
        }

        private OpenTK.Vector4 UIColorToVector(Android.Graphics.Color color)
        {
            // Scales 0..255 channels to 0..1; e.g. 128 gives about 0.502.
            float r = (float)(color.R * 1f / 255);
            float g = (float)(color.G * 1f / 255);
            float b = (float)(color.B * 1f / 255);
            float a = (float)(color.A * 1f / 255);

            return new OpenTK.Vector4(r, g, b, a);
        }

        unsafe private SurfaceVbo ConvertToVbo(Gartatec.Fep.FepModel3D.M3d.Surface surface, Point2d center,double size)
        {
            Gartatec.Fep.FepModel3D.Geometry3D.Point3D[] vertices;
            Gartatec.Fep.FepModel3D.Geometry3D.Vector3D[] normals;
            Gartatec.Fep.FepModel3D.Geometry2D.Point2D[] textureCoords;
            surface.GenerateMesh(out vertices, out normals, out textureCoords);

            // Each vertex takes 3 position and 3 normal floats, plus 2 texture floats when the
            // surface has a texture, so the stride is 6 or 8 floats.
            int itemCount = 6;
            TextureInfo? texture = GetTexture(surface);
            if (texture != null)
            {
                itemCount += 2;
            }

            float* buffer = GetBufferPointer();
            // Vertex i starts at float i * itemCount, with the normal at +3 and texture at +6;
            // e.g. at 8 floats per vertex, vertex 2 fills floats 16 to 23.
            for (int i = 0; i < vertices.Length; ++i)
            {
                SetVertex(buffer, i * itemCount, vertices[i], center,size);
                SetVertexNormal(buffer, i * itemCount + 3, normals[i]);
                if (texture != null)
                {
                    SetVertexTexture(buffer, i * itemCount + 6, textureCoords[i], texture.WidthRadio, texture.HeightRadio);
                }
            }

            // Light grey at half alpha is kept unless the background content is a Color.
            OpenTK.Vector4 backColor = new OpenTK.Vector4(0.9f, 0.9f, 0.9f, 0.5f);
            Android.Graphics.Color? color = GetBackColor(surface);
            if (color!=null)
            {
                backColor = UIColorToVector(color.Value);
            }

            // Read again because SetBufferFloat may have resized the buffer during the loop.
            buffer = GetBufferPointer();
            var vbo = new SurfaceVbo(buffer, vertices.Length, backColor, itemCount, All.Ccw, All.Triangles);
            if (surface.BackgroundImage != null)
            {
                // Window backgrounds are flagged for blending, tinted an almost fully transparent
                // red and drawn without face culling; MultisampleRenderEngine.Render skips
                // surfaces with Blending set.
                vbo.Blending = surface.BackgroundImage.Content is Shape3DFactoryDroid.WindowBackground;
                if (vbo.Blending)
                {
                    vbo.Color = new Vector4(1, 0, 0, 0.01f );
                    vbo.CullFace = false;
                }
            }
            else
            {
                vbo.Blending = false;
            }
            
            // The texture is disposed here once the vbo has been given it.
            vbo.CreateTexture(texture);
            if (texture != null)
            {
                texture.Dispose();
            }

            return vbo;

        }

        unsafe private void SetVertexTexture(float* vertices, int start, Point2D point,float widthRatio,float heightRatio)
        {
            SetBufferFloat(vertices, start, (float)(point.X*widthRatio));
            SetBufferFloat(vertices, start + 1, (float)(point.Y*heightRatio));
        }

        /// <summary>
        /// Z is divided by the same size but not shifted, because the centre is two-dimensional, so
        /// heights keep their zero level.
        /// </summary>
        unsafe private void SetVertex(float* vertices, int start, Point3D point, Point2d center,double boundSize)
        {
            SetBufferFloat(vertices, start, (float)((point.X-center.X) / boundSize));
            SetBufferFloat(vertices, start + 1, (float)((point.Y-center.Y) / boundSize));
            SetBufferFloat(vertices, start + 2, (float)(point.Z / boundSize));
        }

        unsafe private void SetVertexNormal(float* vertices, int start, Vector3D normal)
        {
            SetBufferFloat(vertices, start, (float)normal.X);
            SetBufferFloat(vertices, start + 1, (float)normal.Y);
            SetBufferFloat(vertices, start + 2, (float)normal.Z);
        }

        /// <summary>
        /// Writes one float, growing the buffer until index fits; index is compared with Size / 4,
        /// counting four bytes per float. Writes go through GetBufferPointer, not the vertices
        /// argument, so a pointer left stale by a resize is never used. _buffer must already exist,
        /// which ConvertToVbo ensures by calling GetBufferPointer before any write.
        /// </summary>
        unsafe private void SetBufferFloat(float* vertices, int index, float value)
        {
            if (index >= _buffer.Size / 4)
            {
                _buffer.Resize();
                // The recursion repeats Resize until the index lies inside the buffer.
                this.SetBufferFloat(GetBufferPointer(), index, value);
            }
            else
            {
                GetBufferPointer()[index] = value;
            }
        }


        #region CreateSurfaces
        /// <summary>
        /// If the selection holds any room, stairway or top elevation, only the selected shapes of
        /// those three types are modelled. Otherwise every room, stair and top elevation of the
        /// layer is used.
        /// </summary>
        private void CreateSurfaces(LayerContext layerContext, out Rect2d bounds, out Surface[] surfaces)
        {
            IRoom[]? rooms = null;
            IStairway[]? stairs = null;
            ITopElevation[]? elevations = null;

            if (IsRoomOrStairSelected(layerContext))
            {
                rooms = layerContext.Selection.Where(s => s.ShapeType == ShapeType.Room).Cast<IRoom>().ToArray();
                stairs = layerContext.Selection.Where(s => s.ShapeType == ShapeType.Stairway).Cast<IStairway>().ToArray();
                elevations = layerContext.Selection.Where(s => s.ShapeType == ShapeType.TopElevation).Cast<ITopElevation>().ToArray();
            }
            else
            {
                rooms = layerContext.Layer.Rooms.ToArray();
                stairs = layerContext.Layer.Stairs.ToArray();
                elevations = layerContext.Layer.TopElevations.ToArray();
            }

            CreateSurfaces(rooms, elevations, stairs, out bounds, out surfaces);
        }

        /// <summary>
        /// True as soon as any selected shape is a room, stairway or top elevation; false for an
        /// empty selection.
        /// </summary>
        private bool IsRoomOrStairSelected(LayerContext layerContext)
        {
            foreach (IShape shape in layerContext.Selection)
            {
                if (shape.ShapeType == ShapeType.Room)
                {
                    return true;
                }
                else if (shape.ShapeType == ShapeType.Stairway)
                {
                    return true;
                }
                else if (shape.ShapeType == ShapeType.TopElevation)
                {
                    return true;
                }
            }

            return false;
        }

        private void CreateSurfaces(IRoom[] rooms, ITopElevation[]? elevations, IStairway[]? stairs, out Rect2d bounds, out Surface[] surfaces)
        {
            Shape3DFactoryDroid factory = new Shape3DFactoryDroid();
            factory.CreateSurfaces(rooms, elevations, stairs, out bounds, out surfaces);
        }
        #endregion
    }
}
