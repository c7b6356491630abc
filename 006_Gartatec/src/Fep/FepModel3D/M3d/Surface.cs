/*
 * Describes the flat pieces that make up a wall or floor and turns each one into triangle buffers
 * for rendering. A SurfacePart keeps its coordinate frame, the contour points that outline it and
 * its triangles. GenerateMesh expands the triangles into per-corner positions and normals and
 * derives a texture coordinate for each corner from the frame. When both contour and triangles are
 * present, it then stretches those coordinates so the contour's bounding box maps onto the texture
 * window. The window is set through the four TextureX/Y properties and defaults to 0 to 1 on both
 * axes.
 */
using Gartatec.Fep.FepModel3D.Geometry2D;
using Gartatec.Fep.FepModel3D.Geometry3D;
using System.Linq;

namespace Gartatec.Fep.FepModel3D.M3d
{
    /// <summary>
    /// 多個surface組成一個牆或地板
    /// </summary>
    public abstract class Surface
    {
        public abstract M3dBackgroundImage BackgroundImage
        {
            get;
        }

        public abstract void GenerateMesh(
            out Point3D[] positions, 
            out Vector3D[] normals, 
            out Point2D[] textures);
    }

    /// <summary>
    /// 平面 surface，並附貼圖轉換方式，因為平面貼圖在轉 segmentation devList是以模形尋找座標為主
    /// </summary>
    public sealed class SurfacePart
    {
        private readonly Coordinate3D coord;
        /// <summary>
        /// Only the bounding box of these points is used, measured along the frame's X and Y axes.
        /// It scales the texture coordinates.
        /// </summary>
        private readonly Point3D [] ptsIndicateContour;
        private readonly Triangle3D[] triangles;

        /// <summary>
        /// 如何轉換貼圖
        /// </summary>
        private double textureXMin;
        private double textureXMax;
        private double textureYMin;
        private double textureYMax;

        public SurfacePart(Coordinate3D coord, Point3D[] ptsIndicateContour, Triangle3D[] triangles)
        {
            this.coord = coord;
            this.ptsIndicateContour = ptsIndicateContour;
            this.triangles = triangles;
            textureXMin = 0;
            textureXMax = 1;
            textureYMin = 0;
            textureYMax = 1;
        }

        public Coordinate3D Coord
        {
            get
            {
                return coord;
            }
        }

        public Point3D[] PtsIndicateContour
        {
            get
            {
                return ptsIndicateContour;
            }
        }

        public Triangle3D[] Triangles
        {
            get
            {
                return triangles;
            }
        }

        public double TextureXMin
        {
            get
            {
                return this.textureXMin;
            }
            set
            {
                this.textureXMin = value;
            }
        }

        public double TextureXMax
        {
            get
            {
                return this.textureXMax;
            }
            set
            {
                this.textureXMax = value;
            }
        }

        public double TextureYMin
        {
            get
            {
                return this.textureYMin;
            }
            set
            {
                this.textureYMin = value;
            }
        }

        public double TextureYMax
        {
            get
            {
                return this.textureYMax;
            }
            set
            {
                this.textureYMax = value;
            }
        }
                        
        /// <summary>
        /// 轉換成PglUI使用的貼圖
        /// </summary>
        /// <param name="positions"></param>
        /// <param name="normals"></param>
        /// <param name="textures"></param>
        public void GenerateMesh(out Point3D[] positions, out Vector3D[] normals, out Point2D[] textures)
        {            
            // Corners are emitted in A, B, C order for each triangle, with no vertex sharing.
            // Index k of positions, normals and textures therefore refers to the same corner.
            positions = triangles.SelectMany(t => new Point3D[] { t.A, t.B, t.C }).ToArray();
            normals = triangles.SelectMany(t => new Vector3D[] { t.NormalA, t.NormalB, t.NormalC }).ToArray();
            textures = positions.Select(pt =>
            {
                double x, y, z ;
                // Only the first two weights are kept. The third is dropped and Y is negated,
                // matching the flip in GetContourTextureLTRB.
                coord.GetWeight(pt, out x, out y, out z);
                return new Point2D(x, y * -1.0);
            }).ToArray();

            // With no contour or no triangles, the frame coordinates are returned as computed. Min
            // and Max over an empty contour would throw.
            if (ptsIndicateContour.Length == 0 || triangles.Length == 0)
            {

            }
            else
            {
                double ptxmin, ptxmax, ptymin, ptymax;
                GetContourTextureLTRB(coord, ptsIndicateContour, out ptxmin, out ptxmax, out ptymin, out ptymax);
                textures = FixTexturesToHideSplitLine(textures, textureXMin, textureXMax, textureYMin, textureYMax, ptxmin, ptxmax, ptymin, ptymax);
            }
        }

        private static void GetContourTextureLTRB(Coordinate3D coord, Point3D[] ptsIndicateContour, 
            out double ptxmin, out double ptxmax, out double ptymin, out double ptymax)
        {
            Point2D[] ptsInTexture = ptsIndicateContour.Select(pt =>
            {
                // Each contour point is projected onto the frame axes by a dot product from the
                // frame origin, and Y is then negated like the mesh coordinates.
                double x = Vector3D.Dot(pt - coord.OriginPT, coord.AxisX);
                double y = Vector3D.Dot(pt - coord.OriginPT, coord.AxisY);
                return new Point2D(x, y * -1.0);
            }).ToArray();

            ptxmin = ptsInTexture.Min(pt => pt.X);
            ptxmax = ptsInTexture.Max(pt => pt.X);
            ptymin = ptsInTexture.Min(pt => pt.Y);
            ptymax = ptsInTexture.Max(pt => pt.Y);
        }

        private static Point2D[] FixTexturesToHideSplitLine(Point2D[] textures, 
            double textureXMin, double textureXMax, double textureYMin, double textureYMax,
            double ptxmin, double ptxmax, double ptymin, double ptymax)
        {
            double ptxLen = ptxmax - ptxmin;
            double ptyLen = ptymax - ptymin;
            double textureXLen = textureXMax - textureXMin;
            double textureYLen = textureYMax - textureYMin;

            var texturesOut = textures.Select(pt =>
            {
                // Maps each coordinate linearly from the contour range onto the texture window.
                // For example, contour X from 2 to 6, vertex X 4 and window 0 to 0.5 give 0 +
                // (4-2)/4*0.5 = 0.25. Corners outside the contour range land outside the window.
                double x = textureXMin + ((pt.X - ptxmin) / ptxLen) * textureXLen;
                double y = textureYMin + ((pt.Y - ptymin) / ptyLen) * textureYLen;
                return new Point2D(x, y);
            }).ToArray();

            return texturesOut;
        }
    }
}
