/*
 * Wraps one or several SurfacePart objects as a Surface with a background image and produces mesh
 * data by delegating to those parts. SurfaceLine passes its single part's output through
 * unchanged, while SurfaceArc generates every part's mesh and joins the three arrays in part
 * order.
 */
using System;
using System.Linq;

using Gartatec.Fep.FepModel3D.Geometry2D;
using Gartatec.Fep.FepModel3D.Geometry3D;

namespace Gartatec.Fep.FepModel3D.M3d
{
    public sealed class SurfaceLine : Surface
    {
        private readonly SurfacePart part;
        private readonly M3dBackgroundImage backgroundImage;

        public SurfaceLine(SurfacePart part, M3dBackgroundImage backgroundImage)
        {
            this.part = part;
            this.backgroundImage = backgroundImage;
        }

        public SurfacePart Part
        {
            get { return part; }
        }

        public override M3dBackgroundImage BackgroundImage
        {
            get { return backgroundImage; }
        }

        /// <summary>
        /// Forwards to the one part, so the out arrays are whatever that part yields.
        /// </summary>
        public override void GenerateMesh(out Point3D[] positions, out Vector3D[] normals, out Point2D[] textures)
        {
            part.GenerateMesh(out positions, out normals, out textures);
        }
    }

    public sealed class SurfaceArc : Surface
    {
        private readonly SurfacePart[] parts;
        private readonly M3dBackgroundImage backgroundImage;

        public SurfaceArc(SurfacePart[] parts, M3dBackgroundImage backgroundImage)
        {
            this.parts = parts;
            this.backgroundImage = backgroundImage;
        }

        public SurfacePart[] Parts
        {
            get { return parts; }
        }

        public override M3dBackgroundImage BackgroundImage
        {
            get { return backgroundImage; }
        }

        public override void GenerateMesh(out Point3D[] positions, out Vector3D[] normals, out Point2D[] textures)
        {
            // ToArray runs each part's GenerateMesh exactly once; left lazy, each of the three
            // SelectMany calls below would run every part again.
            var data = parts.Select(part =>
            {
                Point3D[] partPositions;
                Vector3D[] partNormals;
                Point2D[] partTextures;
                part.GenerateMesh(out partPositions, out partNormals, out partTextures);
                return Tuple.Create(partPositions, partNormals, partTextures);
            }).ToArray();

            // Concatenation keeps part order: parts with 4 and 6 positions give 10, with the
            // second part's positions starting at index 4. An empty parts array yields three empty
            // arrays.
            positions = data.SelectMany(o => o.Item1).ToArray();
            normals = data.SelectMany(o => o.Item2).ToArray();
            textures = data.SelectMany(o => o.Item3).ToArray();
        }
    }
}
