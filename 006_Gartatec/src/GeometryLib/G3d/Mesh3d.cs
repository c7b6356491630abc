/*
 * Holds a triangle mesh as flat lists of positions and optional indices, normals and texture
 * coordinates, and builds such meshes by extruding 2d outlines. Without indices, every three
 * consecutive positions form one triangle. ReverseFace, AddPositionsReverseFace and all the
 * builders rely on that layout. The facade builders turn each straight line into two wall
 * triangles and split each arc into straight pieces first. CreatePrismAlongZ adds triangulated
 * caps to the walls, and the CreatePrism overloads rotate and move that upright prism onto a 3d
 * segment, a chain of points or a mapped 2d path. Several builders hand a position list to a mesh
 * by reference and keep filling it afterwards.
 */
using System;
using System.Collections.Generic;

using Gartatec.GeometryLib.Triangulation;

namespace Gartatec.GeometryLib.G3d
{
    /// <summary>
    /// Represents a 3d mesh, that is, a polyhedron.
    /// If a polygon has more than 4 vertices, triangulation is necessary and EACH TRIANGLE IS 
    /// CONSIDERED AS AN INDIVIDUAL POLYGON! 
    /// </summary>
    public class Mesh3d : IObjData
    {
        /// <summary>
        /// Step angle for splitting arcs: an arc gets CentralRadian / MinRadian pieces, clamped to
        /// the range 2..120. The same value is passed to triangulation and to chord generation.
        /// </summary>
        private const double MinRadian = 0.05235987755982988;

        public Mesh3d()
        {
        }

        /// <summary>
        /// setRef decides whether pts is stored as given or copied; see SetData.
        /// </summary>
        public Mesh3d(IList<Point3d> pts, bool setRef)
        {
            SetPositions(pts, setRef);
        }

        #region Members

        // Value of IObjData interface
        public object Data { get; set; }

        private IList<Point3d> _pts;
        public IList<Point3d> Positions
        {
            get { return _pts; }
        }
        /// <summary>
        /// By default the list is copied into a new fixed-length array, so later changes to pts
        /// don't reach the mesh.
        /// </summary>
        public void SetPositions(IList<Point3d> pts,bool setRef = false)
        {
            SetData(ref _pts,pts,setRef);
        }

        // Reverse all faces
        public void ReverseFace()
        {
            // Winding is flipped on indices when they exist, otherwise on positions. A mesh with
            // neither is left untouched. Without indices, texture coordinates and normals get the
            // same per-triple swap.
            if (_indices != null)
                ReverseFace(_indices);
            else if (_pts != null)
                ReverseFace(_pts);
            else
                return;

            // When indices were swapped the vertices themselves did not move, so the per-vertex
            // texture coordinates and normals keep their order; only the unindexed layout needs
            // the same per-triple swap.
            if (_indices == null)
            {
                ReverseFace(_textureCoordinates);
                ReverseFace(_normals);
            }

            // Reverse vectors
            if (_normals != null)
            {
                // Flipping the winding turns each face to its other side, so every normal is
                // negated to match.
                for (int i = 0; i < _normals.Count; i++)
                    _normals[i] = -_normals[i];
            }
        }
        // Switch the 2nd and 3rd elements of each triangle
        private static void ReverseFace<T>(IList<T> lst)
        {
            if (lst == null)
                return;

            // The bound Count - 2 leaves a trailing partial triple alone: with 7 items only i = 0
            // and i = 3 run, and item 6 stays put.
            for (int i = 0; i < lst.Count - 2; i += 3)
            {
                int i1 = i + 1;
                int i2 = i + 2;
                T t = lst[i1];
                lst[i1] = lst[i2];
                lst[i2] = t;
            }
        }

        // Add to poses
        public static void AddPositionsReverseFace(List<Point3d> poses, IList<Point3d> src)
        {
            if (poses == null || src == null)
                return;

            // Grows the capacity once for all of src, instead of letting each Add resize the list.
            if (poses.Capacity < poses.Count + src.Count)
                poses.Capacity = poses.Count + src.Count;

            // Only full triples are appended, each as (a, c, b), which reverses its winding; with
            // 5 source points only the first triple is copied.
            for (int i = 0; i < src.Count - 2; i += 3)
            {
                poses.Add(src[i]);
                poses.Add(src[i + 2]);
                poses.Add(src[i + 1]);
            }
        }
        
        /// <summary>
        /// With setRef the member shares the caller's list, so later edits through either side show
        /// up in both; the CreatePrism overloads rely on this when they fill a list after handing
        /// it to a mesh. Otherwise args is copied into a new array, which cannot grow, and args
        /// must then not be null.
        /// </summary>
        private static void SetData<T>(ref IList<T> mem, IList<T> args,bool setRef)
        {
            if (setRef)
            {
                mem = args;
            }
            else // 采用直接的数据结构，正好数据结构就是一个数组，一样的
            {
                T[] t = new T[args.Count];
                args.CopyTo(t, 0);
                mem = t;
            }
        }

        private IList<int> _indices;
        public IList<int> Indices
        {
            get { return _indices; }
        }
        public void SetIndices(IList<int> inds, bool setRef)
        {
            SetData(ref _indices, inds, setRef);
        }

        private IList<Vector3d> _normals;
        public IList<Vector3d> Normals
        {
            get { return _normals; }
        }
        public void SetNormals(IList<Vector3d> vts, bool setRef = false)
        {
            SetData(ref _normals, vts, setRef);
        }

        TextureCoordinateType _textureCoordinateType = TextureCoordinateType.None;
        public TextureCoordinateType TextureCoordinateType
        {
            get { return _textureCoordinateType; }
            set { _textureCoordinateType = value; }
        }

        private IList<Point2d> _textureCoordinates;
        public IList<Point2d> TextureCoordinates
        {
            get { return _textureCoordinates; }
        }
        public void SetTextureCoordinates(IList<Point2d> poses, bool setRef, TextureCoordinateType tt)
        {
            // The type is stored without being checked against poses; the 3ds export writes
            // texture coordinates only when the type is not None and there is one coordinate per
            // position.
            TextureCoordinateType = tt;

            SetData(ref _textureCoordinates, poses, setRef);
        }

        public Rect3d? Bounds
        {
            get
            {
                // Null for a missing or empty position list, and also further down when every
                // point has a non-finite coordinate.
                if (_pts == null || _pts.Count == 0)
                    return null;

                Rect3d rt = new Rect3d();
                bool bFirst = false;
                foreach (Point3d pt in _pts)
                {
                    // Points with NaN or infinite coordinates are skipped so they cannot stretch
                    // the box; the first finite point seeds it.
                    if (!GeoMath.IsFinite(pt.X) || !GeoMath.IsFinite(pt.Y) || !GeoMath.IsFinite(pt.Z))
                        continue;

                    if (!bFirst)
                    {
                        rt = new Rect3d(pt);
                        bFirst = true;
                    }
                    else
                        rt.ExpandToInclude(pt);
                }

                if (bFirst)
                    return rt;

                return null;
            }
        }

        /// <summary>
        /// Positions and normals go through the same matrix; texture coordinates and indices are
        /// left as they are.
        /// </summary>
        public void Transform(Matrix3d matrix)
        {
            if (matrix == null)
                return;

            matrix.Transform(_pts);
            matrix.Transform(_normals);
        }
        #endregion

        // For Line2dObj
        public static void GetFacadeAlongZ(Line2dObj ln, double height, List<Point3d> poses,
            List<Point2d> textures)
        {
            // Arcs go through the subdividing overload and other lines become one wall quad;
            // either way the texture u runs from 0 to 1 across this single line.
            if (ln == null) return;

            if (ln.IsValidArc)
                GetFacadeAlongZ(ln as Arc2dAbs, height, poses, textures, 0, 1);
            else
                GetFacadeAlongZ(ln.From, ln.To, height, poses, textures);
        }

        // From two ends of a straight line
        // Generates two triangles (6 vertices)
        public static void GetFacadeAlongZ(Point2d lnFrom, Point2d lnTo,double height,List<Point3d> poses,
            List<Point2d> textures)
        {
            GetFacadeAlongZ(lnFrom, lnTo, height, poses, textures, 0, 1);
        }

        private static void GetFacadeAlongZ(Point2d lnFrom, Point2d lnTo, double height, List<Point3d> poses,
            List<Point2d> textures, double tL, double tR)
        {
            // A height equal to zero within GeoMath tolerance adds nothing, as does a null poses
            // list; textures may be null.
            if (poses == null || GeoMath.AreGeoEqual(height, 0))
                return;

            Point3d ptf = new Point3d(lnFrom);
            Point3d ptt = new Point3d(lnTo);

            // For different z
            Vector3d vt = new Vector3d(0, 0, height);
            // The six positions added below form two triangles: (bottom-from, bottom-to, top-from)
            // and (top-from, bottom-to, top-to). They share the diagonal from bottom-to to
            // top-from.
            Point3d ptf2 = ptf + vt;
            Point3d ptt2 = ptt + vt;
            // Two triangles
            poses.Add(ptf);
            poses.Add(ptt);
            poses.Add(ptf2);
            poses.Add(ptf2);
            poses.Add(ptt);
            poses.Add(ptt2);

            if (textures != null)
            {
                // Texture u runs from tL to tR along the line, and v runs from 0 at the bottom
                // edge to 1 at the top; the six entries are added in the same order as the
                // positions.
                Point2d ptf3 = new Point2d(tL, 0);
                Point2d ptt3 = new Point2d(tR, 0);
                Point2d ptf4 = new Point2d(tL, 1);
                Point2d ptt4 = new Point2d(tR, 1);
                textures.Add(ptf3);
                textures.Add(ptt3);
                textures.Add(ptf4);
                textures.Add(ptf4);
                textures.Add(ptt3);
                textures.Add(ptt4);
            }
        }

        // From two ends of an arc
        private static void GetFacadeAlongZ(Arc2dAbs arc, double height, List<Point3d> poses,
            List<Point2d> textures,double textL,double textR)
        {
            if (poses == null || GeoMath.AreGeoEqual(height, 0))
                return;

            // Example: an arc whose central angle is 10 times MinRadian gets 10 pieces. A tiny arc
            // still gets 2, and a large one at most 120.
            int arcCount = (int)(arc.CentralRadian / MinRadian);
            arcCount = Math.Max(2, arcCount);
            arcCount = Math.Min(120, arcCount);

            double length = arc.Length;

            // 计算圆弧切分点
            double lenParam = length / arcCount;

            Point2d ptFrom = arc.From;
            double s = 0;
            double textDif = textR - textL;
            for (int i = 0; i < arcCount; i++)
            {
                // Texture u is interpolated by arc length. With length 10, 4 pieces, textL 0 and
                // textR 1, piece 1 runs from s = 2.5 to s = 5, so u runs from 0.25 to 0.5.
                double tl = textures == null ? textL : textL + s / length * textDif;
                s += lenParam;
                double tr = textures == null ? textR : (i == arcCount - 1) ? textR : textL + s / length * textDif;
                // The last piece ends exactly at arc.To and textR rather than at the accumulated
                // s, so rounding can't leave a gap or an overshoot.
                Point2d ptTo = (i == arcCount - 1) ? arc.To : GeoApiLine.GetPointOnPosition(arc, s);

                GetFacadeAlongZ(ptFrom, ptTo, height, poses, textures, tl, tr);

                ptFrom = ptTo;
            }
        }

        public static void GetFacadesAlongZ(IEnumerable<Line2dObj> lns, double height, List<Point3d> poses,
            List<Point2d> textures)
        {
            // Texture u is shared across all lines in proportion to their length, so the total is
            // summed first; lns is enumerated twice when textures are wanted.
            double totalLength = 0;
            if (textures != null)
            {
                foreach (Line2dObj ln in lns)
                    totalLength += ln.Length;
            }

            double length = 0;
            foreach (Line2dObj ln in lns)
            {
                if (textures == null)
                    GetFacadeAlongZ(ln, height, poses, textures);
                else
                {
                    // Example: lines of length 3 and 1 give the first line u from 0 to 0.75 and
                    // the second from 0.75 to 1.
                    double length2 = length + ln.Length;
                    if (ln.IsValidArc)
                        GetFacadeAlongZ(ln as Arc2dAbs, height, poses, textures, length / totalLength, length2 / totalLength);
                    else
                        GetFacadeAlongZ(ln.From, ln.To, height, poses, textures, length / totalLength, length2 / totalLength);

                    length = length2;
                }
            }
        }


        /// <summary>
        /// Generates a mesh from the specified 2d polygon and an elongation along z axis.
        /// </summary>
        public static Mesh3d CreatePrismAlongZ(Polygon2dObj poly,double height,bool bottomFace,bool topFace)
        {
            if (poly == null || GeoMath.AreGeoEqual(height, 0))
                return null;

            List<Point3d> poses = new List<Point3d>();

            // The walls are built without texture coordinates; if they produce no triangles, no
            // prism is returned.
            GetFacadesAlongZ(poly.PolyInfo.PolyLines, height, poses, null);

            if (poses.Count == 0)
                return null;

            if (bottomFace || topFace)
            {
                // The caps come from triangulating the outline, with arcs split by MinRadian; the
                // 2d triangle points are then turned into 3d points.
                IList<Point2d> bottom = Triangulation.Triangulation.GetTriPoints(poly,MinRadian);

                Matrix3d matrix = new Matrix3d();
                IList<Point3d> polesBottom = matrix.Transform(bottom);

                // The bottom is appended with each triangle's winding reversed, so it faces the
                // other way from the top.
                if (bottomFace)
                    AddPositionsReverseFace(poses, polesBottom);

                if (topFace)
                {
                    // Appending a z translation of height and transforming polesBottom in place
                    // turns the same triangles into the top cap, which keeps the triangulation's
                    // own winding. The bottom triangles were already added to poses before this
                    // step.
                    matrix.Translate(0, 0, height, Matrix3dOrder.Matrix3dOrderAppend);

                    matrix.Transform(polesBottom);

                    poses.AddRange(polesBottom);
                }
            }


            // Positions are handed over by reference, so the mesh uses poses itself.
            return new Mesh3d(poses,true);
        }

        /// <summary>
        /// Generates a mesh from the specified 2d polygon in the direction of vector (pt2-pt1).
        /// </summary>
        public static Mesh3d CreatePrism(Polygon2dObj poly, Point3d pt1, Point3d pt2,bool bottomFace, bool topFace)
        {
            // The prism is first built upright with height |pt2 - pt1|, then rotated and moved so
            // that its axis runs from pt1 toward pt2.
            Vector3d v1 = pt2 - pt1;

            Mesh3d mesh = CreatePrismAlongZ(poly, v1.Length, bottomFace, topFace);

            if (mesh == null)
                return null;

            Vector2d v2 = new Vector2d(v1.I, v1.J);
            Angle ang = v2.Angle;

            Matrix3d matrix = new Matrix3d();
            // A valid horizontal angle means the direction is not vertical. The mesh is rotated
            // about Y by Angle.Up, then about Z to the horizontal direction, then about that
            // direction turned right, by atan(K / horizontal length), to tilt it up or down.
            if(ang.IsValid)
            {
                matrix = new Matrix3d();

                matrix.Rotate(Vector3d.NormalY, Angle.Up, Matrix3dOrder.Matrix3dOrderAppend);
                matrix.Rotate(Vector3d.NormalZ, v2.Angle,Matrix3dOrder.Matrix3dOrderAppend);

                v2.TurnRight();
                matrix.Rotate(new Vector3d(v2), Math.Atan(v1.K / v2.Length),Matrix3dOrder.Matrix3dOrderAppend);
            }
            else if(v1.K < 0)
            {
                // A direction straight down needs only the rotation about Y by Angle.Left; a
                // direction straight up needs no rotation.
                matrix.Rotate(Vector3d.NormalY, Angle.Left,Matrix3dOrder.Matrix3dOrderAppend);
            }

            // The translation is appended last, so it moves the already rotated mesh to start at
            // pt1.
            matrix.Translate((Vector3d)pt1, Matrix3dOrder.Matrix3dOrderAppend);

            mesh.Transform(matrix);

            return mesh;
        }

        /// <summary>
        /// Generates a mesh from 2d polygon in the direction into 2 or more points.
        /// </summary>
        public static Mesh3d CreatePrism(Polygon2dObj poly, IList<Point3d> pts,bool bottomFace, bool topFace)
        {
            if (poly == null || pts == null || pts.Count < 2)
                return null;

            // Positions are shared by reference, so appending to poses below fills the returned
            // mesh.
            Mesh3d mesh = new Mesh3d();
            List<Point3d> poses = new List<Point3d>();
            mesh.SetPositions(poses, true);

            for (int i = 0; i < pts.Count - 1; i++)
            {
                // Only the first segment may get a bottom cap and only the last a top cap, so the
                // inner joints stay open. A segment whose prism comes back null, such as one of
                // zero length, is skipped, so the result can be a mesh with no positions.
                Mesh3d mesh1 = CreatePrism(poly,pts[i],pts[i+1],bottomFace && i == 0,topFace && i == pts.Count-2);

                if (mesh1 == null)
                    continue;

                poses.AddRange(mesh1.Positions);
            }

            return mesh;
        }

        /// <summary>
        /// Create mesh of extruded polygon in the path of a specified line.
        /// </summary>
        public static Mesh3d CreatePrism(Polygon2dObj poly, Line2dObj ln, Matrix3d mt, bool bottomFace, bool topFace)
        {
            if (poly == null || ln == null || mt == null)
                return null;

            // 计算路径点
            List<Point2d> list = new List<Point2d>();

            // Arcs are replaced by inscribed chords split by MinRadian. Each chord adds its From
            // and To, and CreatePrism then extrudes between every consecutive pair of points in
            // the list.
            if (ln.IsValidArc)
            {
                Arc2dAbs arc = ln as Arc2dAbs;

                List<Line2dAbs> lns = new List<Line2dAbs>();
                arc.GetInscribedLinesByAngle(lns, false, MinRadian, false);

                foreach (Line2dObj ln2 in lns)
                {
                    list.Add(ln2.From);
                    list.Add(ln2.To);
                }
            }
            else
            {
                list.Add(ln.From);
                list.Add(ln.To);
            }

            // 变换为2.5位置
            IList<Point3d> poles = mt.Transform(list);

            // mt has already mapped the 2d path into 3d points, and the prism is built along them.
            return CreatePrism(poly,poles,bottomFace,topFace);
        }

        public static Mesh3d CreatePrism(Polygon2dObj poly, IEnumerable<Line2dObj> lns, Matrix3d mt, bool bottomFace, bool topFace)
        {
            if (poly == null || lns == null || mt == null)
                return null;

            Mesh3d mesh = new Mesh3d();
            List<Point3d> poses = new List<Point3d>();
            mesh.SetPositions(poses, true);

            foreach (Line2dObj ln in lns)
            {
                // Each line is extruded as its own chain and receives both cap flags, so every
                // line gets its own caps when they are requested.
                Mesh3d mesh1 = CreatePrism(poly, ln, mt, bottomFace, topFace);

                if (mesh1 != null)
                    poses.AddRange(mesh1.Positions);
            }

            return mesh;
        }

        /// <summary>
        /// In Triangulation mode this returns triangle points, three per triangle. Otherwise it
        /// returns the frame lines as point pairs, one pair per segment, with arcs split as in the
        /// facade builder and lines rejected by skip left out. The frame branch reads rgn.PolyInfo,
        /// so rgn must not be null there.
        /// </summary>
        public static IList<Point2d> GetMeshPoints(Polygon2dObj rgn, MeshType type, IsFrameLineSkipped skip = null)
        {
            if (type == MeshType.Triangulation)
            {
                return Triangulation.Triangulation.GetTriPoints(rgn, MinRadian);
            }
            else
            {
                // 返回框架信息
                List<Point2d> pts = new List<Point2d>();
                foreach (Line2dObj ln in rgn.PolyInfo.PolyLines)
                {
                    if (skip != null && skip(ln))
                        continue;

                    if (ln.IsValidArc)
                    {
                        Arc2dAbs arc = ln as Arc2dAbs;

                        int arcCount = (int)(arc.CentralRadian / MinRadian);
                        arcCount = Math.Max(2, arcCount);
                        arcCount = Math.Min(120, arcCount);

                        // 计算圆弧切分点
                        double lenParam = arc.Length / arcCount;

                        Point2d ptFrom = arc.From;
                        double s = 0;
                        // Each piece adds both its start and its end, so inner joints appear
                        // twice; the last piece ends exactly at arc.To.
                        for (int i = 0; i < arcCount; i++)
                        {
                            s += lenParam;
                            Point2d ptTo = (i == arcCount - 1) ? arc.To : GeoApiLine.GetPointOnPosition(arc, s);

                            pts.Add(ptFrom);
                            pts.Add(ptTo);

                            ptFrom = ptTo;
                        }
                    }
                    else
                    {
                        pts.Add(ln.From);
                        pts.Add(ln.To);
                    }
                }

                return pts;
            }
        }
    }
}
