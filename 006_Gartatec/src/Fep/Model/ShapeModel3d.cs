/*
 * Builds 3D mesh models for building shapes by meshing 2D regions and placing them in space with a
 * wall or floor matrix. Each mesh is then wrapped with a shape material into a MeshModel3d whose
 * Data records the source shape. Region meshing branches on the parent wall: if its floor line is
 * a valid arc, the region is cut into vertical strips, each placed on its own arc section matrix
 * with radial normals; otherwise a single matrix places every point. Wall sections combine
 * horizontal caps, vertical faces and opening returns into one position list. A Random shared by
 * every call jitters the section offsets, so results differ from call to call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gartatec.GeometryLib;
using g3d = Gartatec.GeometryLib.G3d;

using System.Resources;
using Gartatec.Ext;

namespace Gartatec.Fep.Model
{
    /// <summary>
    /// Every member is static; the only state kept between calls is the shared Random used for the
    /// wall-section jitter.
    /// </summary>
    public class ShapeModel3d
    {

        /// <summary>
        /// Gets the top level shape mesh model
        /// </summary>
        /// <param name="ts"></param>
        /// <returns></returns>
        public static g3d.Model3d GetTopLevelShape(ITopLevelShape ts, Shape3dEnumObj obj)
        {
            // The new group is exposed to the enumerator through obj.Target only while Traverse
            // runs, then reset to null, so obj does not keep pointing at this group once the
            // traversal is over.
            g3d.GroupModel3d md = new g3d.GroupModel3d();
            md.Data = new ShapeData(ts);
            obj.Target = md; // pass in target

            ts.Traverse(obj);

            obj.Target = null; // set back

            return md;
        }

        /// <summary>
        /// Gets the area shape mesh model
        /// </summary>
        /// <param name="shape"></param>
        /// <returns></returns>
        public static g3d.Model3d GetAreaShape(IAreaShape shape, IShapeGetMaterial matObj,
            double offset = 0)
        {
            // A null shape yields null; otherwise the shape's own GeoRegion is meshed with the
            // shape itself as both the placement source and the material key.
            if (shape == null)
                return null;
            return GetRegion(shape.GeoRegion, shape, matObj, offset);
        }
        /// <summary>
        /// The material is looked up before any geometry is built, so a shape without a material
        /// costs no meshing. A null region, a region with no lines, a null material and a null mesh
        /// each give null. Placement is chosen by the Mesh3d overload, which switches to the arc
        /// path for curved walls.
        /// </summary>
        public static g3d.Model3d GetRegion(Polygon2dObj rgn, IShape shape, IShapeGetMaterial matObj,
            double offset = 0)
        {
            if (rgn == null || rgn.Lines.Count == 0)
                return null;
            ShapeMaterial mat = matObj.GetMaterial(shape);
            if (mat == null)
                return null;

            g3d.Mesh3d mesh = GetRegion(rgn, shape, mat.TextureType, offset);
            if (mesh == null)
                return null;

            return FromMeshMaterial(shape, mesh, mat);
        }

        /// <summary>
        /// With an explicit matrix the parent-wall lookup is bypassed, so the region is always
        /// placed flat by mt3d, even on a curved wall, and it is never face-reversed.
        /// </summary>
        public static g3d.Model3d GetRegion(Polygon2dObj rgn, g3d.Matrix3d mt3d, IShape shape, IShapeGetMaterial matObj,
            double offset = 0)
        {
            if (rgn == null || rgn.Lines.Count == 0)
                return null;
            ShapeMaterial mat = matObj.GetMaterial(shape);
            if (mat == null)
                return null;

            g3d.Mesh3d mesh = GetRegionNormal(rgn, mt3d, mat.TextureType, offset);
            if (mesh == null)
                return null;

            return FromMeshMaterial(shape, mesh, mat);
        }
        /// <summary>
        /// Data keeps both the shape and the material it was drawn with; front and back faces take
        /// separate materials from that material.
        /// </summary>
        protected static g3d.MeshModel3d FromMeshMaterial(IShape shape, g3d.Mesh3d mesh, ShapeMaterial mat)
        {
            g3d.MeshModel3d md = new g3d.MeshModel3d(mesh);
            md.Data = new ShapeData(shape, mat);
            md.Material = mat.Front;
            md.BackMaterial = mat.Back;
            return md;
        }

        /// <summary>
        /// Unlike the overloads above, this one returns a bare mesh without material. Only
        /// triangulated meshes are considered for reversal, so Frame meshes keep their winding.
        /// </summary>
        public static g3d.Mesh3d GetRegion(Polygon2dObj rgn, IShape shape, g3d.TextureCoordinateType tt,
            double offset = 0, g3d.MeshType type = g3d.MeshType.Triangulation)
        {
            if (rgn == null || rgn.Lines.Count == 0)
                return null;

            g3d.Mesh3d mesh;
            // A shape with no IWall ancestor gets a null floor line, which selects the flat path
            // and skips the reversal check below.
            IWall parentWall = Shape.GetParentShape<IWall>(shape);
            IFloorLine floorLine = parentWall == null ? null : parentWall.FloorLine;
            if (floorLine != null && floorLine.GeoLine.IsValidArc)
                mesh = GetRegionArcWall(rgn, shape,
                    floorLine.GeoLine as Arc2dAbs, tt, offset, type);
            else
                mesh = GetRegionNormal(rgn, shape,
                    tt, offset, type);

            // if is sunshade, or missing wall, reverse
            if (mesh != null && floorLine != null && type == g3d.MeshType.Triangulation)
            {
                // The prism is looked up from the floor line, not from the shape, so the check
                // follows the wall's floor line up to its enclosing prism.
                var prism = Shape.GetParentShape<IPrism>(floorLine);
                if (prism is IElevation || prism is ITopElevation)
                    mesh.ReverseFace();
            }

            return mesh;
        }
        protected static g3d.Mesh3d GetRegionNormal(Polygon2dObj rgn, IShape shape,

            g3d.TextureCoordinateType tt, double offset = 0, g3d.MeshType type = g3d.MeshType.Triangulation)
        {
            // GetMatrix3d never returns null, so a shape without its own matrix is placed with a
            // default-constructed matrix rather than failing.
            return GetRegionNormal(rgn, GetMatrix3d(shape),
                tt, offset, type);
        }
        protected static g3d.Mesh3d GetRegionNormal(Polygon2dObj rgn,
            g3d.Matrix3d mt, g3d.TextureCoordinateType tt,
            double offset = 0, g3d.MeshType type = g3d.MeshType.Triangulation)
        {
            if (rgn == null || rgn.Lines.Count == 0 || mt == null)
                return null;

            // texture coordinates
            Matrix2d mtText;
            // Relative maps the region's bounding rectangle to the unit square; Absolute uses a
            // default Matrix2d on the raw 2D coordinates; any other value leaves mtText null, so
            // no texture coordinates are set.
            switch (tt)
            {
                case g3d.TextureCoordinateType.Relative:
                    mtText = GetRelativeTextureMatrix(rgn.BoundingRect);
                    break;
                case g3d.TextureCoordinateType.Absolute:
                    mtText = new Matrix2d();
                    break;
                default:
                    mtText = null;
                    break;
            }
            return GetRegionNormal(rgn, mt, mtText, tt, offset, type);
        }
        /// <summary>
        /// The region is turned into 2D mesh points (triangles or frame lines according to type)
        /// and the same point list is used twice: first for positions, then transformed in place
        /// into texture coordinates.
        /// </summary>
        protected static g3d.Mesh3d GetRegionNormal(Polygon2dObj rgn,
            g3d.Matrix3d mtPos, Matrix2d mtText, g3d.TextureCoordinateType tt,
            double offset = 0, g3d.MeshType type = g3d.MeshType.Triangulation)
        {
            if (rgn == null || rgn.Lines.Count == 0 || mtPos == null)
                return null;

            g3d.Mesh3d mesh = new g3d.Mesh3d();
            IList<Point2d> pts = g3d.Mesh3d.GetMeshPoints(rgn, type);
            // The offset is applied by translating mtPos itself, so the matrix passed in carries
            // that offset after the call. Example: offset 5 turns the plane's Z normal into world
            // space, sets its length to 5 and appends it, moving every point 5 units along the
            // face normal.
            if (!GeoMath.AreGeoEqual(offset, 0))
            {
                var vt = g3d.Vector3d.NormalZ;
                mtPos.Transform(ref vt);
                vt.SetLength(offset);
                mtPos.Translate(vt, g3d.Matrix3dOrder.Matrix3dOrderAppend);
            }
            // position
            IList<g3d.Point3d> p3ds = mtPos.Transform(pts);
            mesh.SetPositions(p3ds);
            if (mtText != null)
            {
                // This must come after positions are computed, because Transform rewrites pts in
                // place and the points no longer hold region coordinates afterwards.
                mtText.Transform(pts);
                mesh.SetTextureCoordinates(pts, true, tt);
            }
            return mesh;
        }
        /// <summary>
        /// Example: a rectangle with bottom-left (10,20), width 100 and height 50 maps (10,20) to
        /// (0,1) and (110,70) to (1,0), so V runs from 1 at the bottom to 0 at the top. A zero
        /// width or height gives infinite scale factors, not an exception.
        /// </summary>
        public static Matrix2d GetRelativeTextureMatrix(Rect2d rcRgn)
        {
            Matrix2d mt = new Matrix2d();
            mt.Translate(-(Vector2d)rcRgn.BottomLeft, Matrix2dOrder.Matrix2dOrderAppend);
            mt.Scale(1 / rcRgn.Width, 1 / rcRgn.Height, Matrix2dOrder.Matrix2dOrderAppend);
            mt.Translate(0, -0.5, Matrix2dOrder.Matrix2dOrderAppend);
            mt.Scale(1, -1, Matrix2dOrder.Matrix2dOrderAppend);
            mt.Translate(0, 0.5, Matrix2dOrder.Matrix2dOrderAppend);
            return mt;
        }

        /// <summary>
        /// rgn on arcfl
        /// </summary>
        /// <param name="rgn"></param>
        /// <param name="shape"></param>
        /// <param name="arcfl"></param>
        /// <param name="tt"></param>
        /// <param name="offset"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        protected static g3d.Mesh3d GetRegionArcWall(Polygon2dObj rgn, IShape shape,
            Arc2dAbs arcfl, g3d.TextureCoordinateType tt,
            double offset, g3d.MeshType type)
        {
            if (rgn == null || rgn.Lines.Count == 0)
                return null;
            // When the wall's elevation is not the normal way, the cloned arc is reversed, so
            // positions along it are measured from the opposite end.
            bool fNormalWay = Shape.IsNormalElevation(Shape.GetParentShape<IWall>(shape));

            Arc2dAbs arcBase = arcfl;
            // arcBase keeps the uncloned floor line for the section matrices, while arcfl is a
            // copy that can be reversed and offset without changing the floor line's own geometry.
            arcfl = GeoApiLine.CloneAsLine2dArc2d(arcfl) as Arc2dAbs;
            if (!fNormalWay)
                arcfl.ReverseDirection();
            if (!GeoMath.AreGeoEqual(offset, 0))
                arcfl = GeoApiLine.GetOffsetOnRight(arcfl, offset) as Arc2dAbs;
            // An offset arc that fails IsValidArc, or a cast that yields null, ends the mesh with
            // null.
            if (arcfl == null || !arcfl.IsValidArc)
                return null;

            g3d.Matrix3d mtWall = GetMatrix3d(shape);
            g3d.Matrix3d mtFloor = GetFloorMatrix3d(shape);

            // Example: a quarter circle (PI/2) divided by PI/60 gives 30 strips; a 1 degree arc
            // gives 0 and is raised to 2; a full circle gives exactly 120, the upper bound.
            int nCount = (int)(arcfl.CentralRadian / ARCWALL_INSCRIBED_ANG);
            // min is 2, max is 120
            nCount = Math.Max(2, nCount);
            nCount = Math.Min(120, nCount);
            // Offset
            // reposit the polygon on X applying offset
            if (!GeoMath.AreGeoEqual(offset, 0))
            {
                // The region's X axis is measured along the base arc, so when the offset arc has a
                // different length, X is stretched by the ratio. Example: base length 1000 and
                // offset length 1050 scale X by 1.05. The region is cloned first, so the caller's
                // polygon is left unchanged.
                Matrix2d mtOff = new Matrix2d(); // scale by length
                mtOff.Scale(arcfl.Length / arcBase.Length, 1, Matrix2dOrder.Matrix2dOrderAppend);
                rgn = GeoApiPoly.ClonePolygonOrRegion(rgn, false);
                rgn.Transform(mtOff);
            }

            Poly2dInfo pi = rgn.PolyInfo;
            Rect2d rc = pi.BoundingRect;

            // Scan
            Rect2d rcScan = rc;
            // The scan rectangle keeps the region's full height and takes one strip's width, so
            // each intersection below cuts out one vertical slice.
            rcScan.SetWidth(rc.Width / nCount);
            Polygon2dObj polyScan = new Polygon2d(rcScan);
            Poly2dInfo piScan = polyScan.PolyInfo;

            // call back, skip polyScan lines(vertical lines)
            g3d.IsFrameLineSkipped isFrameLineSkipped = null;
            // For frame meshes, the scan polygon's near-vertical edges are tagged with polyScan;
            // the callback then drops those edges wherever they survive the intersection, so strip
            // cuts are not drawn as frame lines.
            if (type == g3d.MeshType.Frame)
            {
                foreach (var ln in piScan.PolyLines)
                {
                    var v = ln.To - ln.From;
                    if (Math.Abs(v.J) > Math.Abs(v.I))
                        ln.Data = polyScan;
                }
                isFrameLineSkipped = (ln => ln.Data == polyScan);
            }

            // od,pos, normal
            g3d.Mesh3d meshold = new g3d.Mesh3d();
            // Positions, normals (triangulation only) and texture coordinates are collected strip
            // by strip into these lists, which are attached to meshold before the loop fills them.
            var poses = new List<g3d.Point3d>();
            meshold.SetPositions(poses);
            List<g3d.Vector3d> normals = null;
            if (type == g3d.MeshType.Triangulation)
            {
                normals = new List<g3d.Vector3d>();
                meshold.SetNormals(normals);
            }

            // texture
            List<Point2d> texts =
                (tt != g3d.TextureCoordinateType.None) ?
                new List<Point2d>() : null;
            meshold.SetTextureCoordinates(texts, true, tt);

            // scan per polygon(vertical) region            
            for (int i = 0; i < nCount; i++)
            {
                // The strip's bottom-left is moved to rc.BottomLeft plus i strip widths. Example:
                // rc from X 0 to 300 with nCount 3 gives strips 0 to 100, 100 to 200 and 200 to
                // 300.
                Point2d ptMove = rc.BottomLeft;
                ptMove += new Vector2d(i * rcScan.Width, 0);

                piScan.Offset(ptMove - piScan.BoundingRect.BottomLeft);
                Rect2d rcScanMove = piScan.BoundingRect;

                // The intersection can yield several polygons in one strip, for instance where an
                // opening splits it; each is meshed separately with the same strip endpoints.
                Poly2dInfo piScanRgn = pi & piScan;
                foreach (Polygon2dObj poly in piScanRgn.SourcePolygon2dObjs)
                {
                    // normal direction
                    Point2d ptMoveFrom = GeoApiLine.GetPointOnPosition(arcfl, rcScanMove.Left);
                    Point2d ptMoveTo = GeoApiLine.GetPointOnPosition(arcfl, rcScanMove.Right);

                    // reposit on X       
                    // from false, shift left
                    // from true, shift right
                    Vector2d vt = new Vector2d(-rcScanMove.Left, 0);
                    // The slice is shifted so its strip starts at X 0, matching the section matrix
                    // whose origin sits at ptMoveFrom.
                    poly.Offset(vt);

                    IList<Point2d> pts = g3d.Mesh3d.GetMeshPoints(poly, type, isFrameLineSkipped);

                    // positions
                    g3d.Matrix3d mt = GetWallArcSectionMatrix(mtWall, mtFloor, arcBase, 
                        ptMoveFrom, ptMoveTo, fNormalWay);
                    IList<g3d.Point3d> p3ds = mt.Transform(pts);
                    poses.AddRange(p3ds);

                    // normals
                    if (type == g3d.MeshType.Triangulation)
                    {
                        List<Vector2d> normals2d = new List<Vector2d>(pts.Count);
                        // get normals
                        foreach (Point2d ptnm in pts)
                        {
                            // Adding the strip's left edge back restores each point's true
                            // distance along the arc; the radial vector from the centre at that
                            // point becomes the normal, negated on clockwise arcs so it faces the
                            // same side either way, then turned into 3D by the floor matrix.
                            Point2d ptn = GeoApiLine.GetPointOnPosition(arcfl, ptnm.X + rcScanMove.Left);
                            Vector2d vtn = ptn - arcfl.Center;
                            if (arcfl.IsClockwise)
                                vtn = -vtn;
                            vtn.Normalize();
                            normals2d.Add(vtn);
                        }
                        // transform
                        IList<g3d.Vector3d> nmls = mtFloor.Transform(normals2d);
                        normals.AddRange(nmls);
                    }

                    // textrue
                    if (tt != g3d.TextureCoordinateType.None)
                    {
                        Matrix2d mtText;
                        if (tt == g3d.TextureCoordinateType.Relative)
                        {
                            // For Relative, the whole region's rectangle is shifted by the same
                            // vt, so the texture spans the entire wall instead of repeating per
                            // strip. For Absolute, translating by -vt undoes the strip shift,
                            // restoring the region's own X.
                            Rect2d rcWallBase = rc;
                            rcWallBase.Offset(vt);
                            mtText = GetRelativeTextureMatrix(rcWallBase);
                        }
                        else
                        {
                            mtText = new Matrix2d(-vt);
                        }
                        // This runs after positions and normals have used pts, because the
                        // transform rewrites the points in place.
                        mtText.Transform(pts);
                        texts.AddRange(pts);
                    }
                }
            }

            return meshold;
        }

        // wall
        protected static g3d.Matrix3d GetMatrix3d(IShape shape)
        {
            // The three matrix helpers below replace a null from Shape3d with a
            // default-constructed matrix, so callers never need a null check.
            g3d.Matrix3d mt = Shape3d.GetMatrix3d(shape);
            return mt == null ? new g3d.Matrix3d() : mt;
        }

        // wall
        protected static g3d.Matrix3d GetWallArcSectionMatrix(g3d.Matrix3d mtWall, g3d.Matrix3d mtFloor,
            Line2dObj floorline, Point2d pt1, Point2d pt2, bool floorLineReversed)
        {
            g3d.Matrix3d mt = Shape3d.GetWallArcSectionMatrix(mtWall, mtFloor, floorline, pt1, pt2, floorLineReversed);
            return mt == null ? new g3d.Matrix3d() : mt;
        }

        // floor
        protected static g3d.Matrix3d GetFloorMatrix3d(IShape shape)
        {
            g3d.Matrix3d mt = Shape3d.GetFloorMatrix3d(shape);
            return mt == null ? new g3d.Matrix3d() : mt;
        }

        // wall section

        public static readonly double MIN_SIZE = 1;
        /// <summary>
        /// Wall sections thinner than this are not drawn, and a neighbouring section below it does
        /// not count as covering this wall's end.
        /// </summary>
        public static readonly double MIN_WALLSECT_SIZE = 5;
        public static readonly double OUTER_WALL_OFFSET = 3;
        /// <summary>
        /// Vertical faces start at Z -3 and are lifted by height + 3, so they span -3 to the wall
        /// height. Example: a 2500 high wall gives faces from -3 to 2500.
        /// </summary>
        protected const double _wallSectionSink = -3;

        /// <summary>
        /// An arc wall is cut into one strip per this angle of its central angle, clamped to 2 to
        /// 120 strips.
        /// </summary>
        public static readonly double ARCWALL_INSCRIBED_ANG = Math.PI / 60; // 3 degree
        /// <summary>
        /// Shared by every call, so the jitter it produces differs each time a wall section is
        /// built.
        /// </summary>
        protected static Random _wallSectionRdm = new Random();

        /// <summary>
        /// Gets the wall section mesh model.
        /// 1. The wall has no floorline or no height or no wallsection or wallsection thickness is 0, 
        /// then there is nothing to draw, returns null.
        /// 2. The wallsection is horizontal rectangle and the size is equal to the wall, the normal rule of wallsection,
        /// returns 4 polygons.
        /// 3. the floorline is circular arc or the wallsection is not horizontal rectangle and the size is equal to the wall, 
        /// returns 1 or 1+1~x polygons.        
        /// </summary>
        /// <param name="wall"></param>
        /// <returns></returns>
        public static IList<g3d.Model3d> GetWallAuxiliaries(IWall wall, IShapeGetMaterial matObj)
        {
            // Nothing is drawn without a floor line, a wall section, or a section thick enough, or
            // when the wall sits directly under an elevation; each of these cases returns null.
            IFloorLine floorline = wall == null ? null : wall.FloorLine;
            IWallSection ws = floorline == null ? null : floorline.WallSection;
            if (ws == null)
                return null;
            // if the wall belongs to an elevation, no wallsection
            if (wall.Parent is IElevation || wall.Parent is ITopElevation)
                return null;

            // if the wallsection is too smaller, no drawing            
            if (ws.Thickness < MIN_WALLSECT_SIZE)
                return null;

            ShapeMaterial mat = matObj.GetMaterial(ws);
            if (mat == null)
                return null;

            #region horizontal points, the bottom and top of the wallsectioin
            // Bottom and top caps, vertical faces and opening returns are all added to this single
            // list and become one mesh.
            List<g3d.Point3d> poses = new List<g3d.Point3d>();
            g3d.Matrix3d mtWall = GetMatrix3d(wall);
            g3d.Matrix3d mtFloor = GetFloorMatrix3d(wall); // floor matrix

            GetWallSectionHorizontalPoints(poses, ws, wall, mtFloor);
            #endregion

            #region outer wall

            // check the wallsection's region
            Poly2dInfo piRgn = wall.GetWallLayerSrcRegion(false);
            IList<Polygon2dObj> rgnEles= piRgn.SourcePolygon2dObjs;
            // the region of wallsection is must be a rect in horizontal and the
            // width is equal to the length of the wall and the height equal to
            // the height of the wall.
            // if yes, no outer wall
            bool fNormalWallSect = (
                rgnEles.Count == 1 &&
                rgnEles[0].IsRectangleHori &&
                GeoMath.AreGeoEqual(piRgn.BoundingRect.Height, wall.Height)
                ) && GeoMath.AreGeoEqual(piRgn.BoundingRect.Width, floorline.GeoLine.Length);

            // fNormalWallSect requires one horizontal rectangle whose height equals the wall
            // height and whose width equals the floor line length. Only when that holds on a
            // straight wall are the section's outer faces drawn within the vertical points.
            bool fNormalDrawElevation =
                fNormalWallSect &&
                !floorline.GeoLine.IsValidArc;

            // The result is null when the outer faces were drawn there or when the section is too
            // small; otherwise it is the jittered offset used for the separate outer mesh below.
            double? outerOffset = GetWallSectionVerticalPoints(poses, ws, wall, mtFloor,
                fNormalDrawElevation);


            // Sections with openings or irregular shapes add return faces along every opening
            // edge, measured against the floor line reversed; the arc form is passed only when
            // that reversed line is a valid arc.
            if (!fNormalWallSect)
            {
                // A. elevation only, no section
                Line2dObj reverseFloorLine = GeoApiLine.CloneAsLine2dArc2d(floorline.GeoLine);
                reverseFloorLine.ReverseDirection();
                Arc2dAbs arcReverseFloorLine = reverseFloorLine.IsValidArc ? reverseFloorLine as Arc2dAbs : null;

                // add posses of doors and widows
                foreach (Polygon2dObj rgn in rgnEles)
                {
                    GetDoorWindowPartPoints(poses, rgn,
                        reverseFloorLine, arcReverseFloorLine,
                        mtWall, mtFloor, ws);
                }
            }

            #region add wall outer
            List<g3d.Model3d> mdls = null;
            // The model list stays null until a mesh exists, so a wall with nothing to draw
            // returns null rather than an empty list.
            if (poses.Count != 0)
            {
                if (mdls == null) // new
                    mdls = new List<g3d.Model3d>();
                g3d.Mesh3d mesh = new g3d.Mesh3d(poses, true);
                mdls.Add(FromMeshMaterial(ws, mesh, mat));
            }
            #endregion


            // Only straight walls that already have positions take the outer mesh's positions into
            // poses; arc walls, or walls with no positions yet, get a second model with the same
            // material.
            if (outerOffset.HasValue)
            {
                // reverse direction, reverse offset
                Poly2dInfo piFloor = Poly2dInfo.GetPolyInfo<Polygon2dObj>(rgnEles);
                // The wall-layer region polygons are merged into one Poly2dInfo that
                // GetWallOuterMesh clips the outer surface against.
                g3d.Mesh3d mesh = GetWallOuterMesh(wall, piFloor, floorline,
                    ws, outerOffset.Value);
                if (mesh != null)
                {
                    if (poses.Count != 0 && !floorline.GeoLine.IsValidArc)
                    {
                        poses.AddRange(mesh.Positions);
                    }
                    else
                    {
                        if (mdls == null) // new
                            mdls = new List<g3d.Model3d>();
                        g3d.MeshModel3d md = FromMeshMaterial(ws, mesh, mat);
                        mdls.Add(md);
                    }
                }
            }
            #endregion

            return mdls;
        }

        // outer wall, a rectangle
        protected static double? GetWallSectionVerticalPoints(List<g3d.Point3d> poses,
            IWallSection ws, IWall wall, g3d.Matrix3d mtFloor, bool includeOuterWall)
        {
            // 1 no region
            if (ws.GeoRegion.Lines.Count == 0)
                return null;

            // Returns null for an empty region, a wall lower than MIN_SIZE, or a section thinner
            // than MIN_SIZE; a region with other than 4 lines falls back to the cut-polygon
            // branch.
            double len = wall.Height;
            if (len < MIN_SIZE)
                return null;
            double wth = ws.Thickness;
            if (wth < MIN_SIZE)
                return null;

            // if not 4 lines, no outer
            if (ws.GeoRegion.Lines.Count != 4)
                includeOuterWall = false;

            double off = OUTER_WALL_OFFSET + _wallSectionRdm.NextDouble() * 2; // 3 ~ 5                        

            // shift down
            // get wallsection region, must be 4 lines
            IList<Line2dObj> lines = null;
            if (includeOuterWall)
            {
                // outer wall
                // adjust region+height for rooting
                // when expand the wall as room, the floorlines is shared with the neibour wall, 
                // so there 2 unexposed lines in the wallsection rectangle    
                bool onLeft = true;
                bool onRight = true;
                // An end counts as exposed (true) unless the previous or next line of the floor
                // polygon is a floor line with a present wall section at least MIN_WALLSECT_SIZE
                // thick; without a floor both ends stay exposed.
                IFloor floor = wall.FloorLine.Parent as IFloor;
                Poly2dInfo piFloor = floor == null ? null : floor.GeoRegion.PolyInfo;
                if (piFloor != null)
                {
                    var idx = piFloor.PolyLines.IndexOf(wall.FloorLine.GeoLine);
                    var nidx = piFloor.GetNextLineIndex(idx);
                    if (nidx >= 0)
                    {
                        var nwfl = piFloor.PolyLines[nidx] as IFloorLine;
                        var nws = (nwfl == null || nwfl.MissingWall) ? null : nwfl.WallSection;
                        onRight = nws == null || nws.Thickness < MIN_WALLSECT_SIZE;
                    }
                    var pidx = piFloor.GetPrevLineIndex(idx);
                    if (pidx >= 0)
                    {
                        var pwfl = piFloor.PolyLines[pidx] as IFloorLine;
                        var pws = (pwfl == null || pwfl.MissingWall) ? null : pwfl.WallSection;
                        onLeft = pws == null || pws.Thickness < MIN_WALLSECT_SIZE;
                    }
                }

                lines = new List<Line2dObj>();
                for (int i = 1; i < ws.GeoRegion.Lines.Count; i++)
                {
                    Line2dObj ln = ws.GeoRegion.Lines[i];
                    if ((i == 1 && onLeft) || (i == 3 && onRight))
                    {
                        // unexposed lines
                        lines.Add(ln);
                    }
                    else if (i == 2)
                    {
                        lines.Add(GeoApiLine.GetOffsetOnRight(ln, -off));
                    }
                }
            }
            else
            {
                // outer- wall planes touch each
                // floorline to polygon2dobjs
                List<Line2dObj> polyPts = new List<Line2dObj>();
                // Builds a cutting polygon on the floor-line side: on an arc, a sector from the
                // centre to an offset arc; on a straight line, a band from 15 outside to thickness
                // + 15 on the right. Example: thickness 20 gives a band between offsets -15 and
                // 35.
                if (wall.FloorLine.GeoLine.IsValidArc)
                {
                    // arcfl
                    Arc2dAbs arcfl = wall.FloorLine.GeoLine as Arc2dAbs;
                    Arc2dAbs arcbig = null;
                    if (arcfl.IsClockwise)
                    {
                        arcbig = GeoApiLine.GetOffsetOnRight(arcfl, -arcfl.Radius) as Arc2dAbs;
                    }
                    else
                    {
                        arcbig = GeoApiLine.GetOffsetOnRight(arcfl, wth + arcfl.Radius) as Arc2dAbs;
                    }

                    polyPts.Add(arcbig);
                    polyPts.Add(new Line2d(arcbig.To, arcbig.Center));
                    polyPts.Add(new Line2d(arcbig.Center, arcbig.From));

                }
                else
                {
                    Line2dObj pt1 = GeoApiLine.GetOffsetOnRight(wall.FloorLine.GeoLine, wth + 15);
                    Line2dObj pt2 = GeoApiLine.GetOffsetOnRight(wall.FloorLine.GeoLine, -15);
                    pt2.ReverseDirection();
                    Line2d pt1t2 = new Line2d(pt1.To, pt2.From);
                    Line2d pt2t1 = new Line2d(pt2.To, pt1.From);

                    polyPts.Add(pt1);
                    polyPts.Add(pt1t2);
                    polyPts.Add(pt2);
                    polyPts.Add(pt2t1);
                }

                // Making the cutter anticlockwise and tagging all its lines lets the loop below
                // recognise which edges of the difference come from the cut.
                Polygon2d polyObj = new Polygon2d();
                polyObj.CreateDirect(polyPts);
                polyObj.MakeAntiClockwise();
                // mark for exposed judgement
                foreach (var ln in polyObj.Lines)
                    ln.Data = polyObj;

                // floor region
                Poly2dInfo pi = ws.GeoRegion.PolyInfo.Clone(false);
                // The section region is copied and moved off units to the left of the floor line's
                // direction before the cut, so the caller's region is not moved.
                Vector2d vt = wall.FloorLine.GeoLine.To - wall.FloorLine.GeoLine.From;
                vt.TurnLeft();
                vt.SetLength(off);
                pi.Offset(vt);

                // After subtracting the cutter, edges tagged with polyObj lie on the cut boundary
                // and are skipped; only the section's own edges become vertical faces.
                Poly2dInfo piRgn = pi - polyObj.PolyInfo;

                // pass to 
                lines = new List<Line2dObj>();
                foreach (Line2dObj ln in piRgn.PolyLines)
                {
                    if (ln.Data == polyObj)
                        continue;
                    lines.Add(ln);
                }
            }

            // Both vectors are rotated by the floor matrix, so "up" follows the floor's
            // orientation rather than the world Z axis.
            g3d.Vector3d vec1 = new g3d.Vector3d(0, 0, _wallSectionSink);
            g3d.Vector3d vec2 = new g3d.Vector3d(0, 0, len - _wallSectionSink);
            mtFloor.Transform(ref vec1);
            mtFloor.Transform(ref vec2);

            // pos
            foreach (Line2dObj ln in lines)
            {
                // floor->3d
                g3d.Point3d pt1s = mtFloor.Transform(ln.From) + vec1;
                g3d.Point3d pt2s = mtFloor.Transform(ln.To) + vec1;
                g3d.Point3d pt1e = pt1s + vec2;
                g3d.Point3d pt2e = pt2s + vec2;

                // 1, count
                poses.Add(pt1s);
                // Each edge becomes a quad of two triangles, (pt1s, pt2s, pt1e) and (pt2s, pt2e,
                // pt1e), with the winding taken from the edge's direction.
                poses.Add(pt2s);
                poses.Add(pt1e);
                poses.Add(pt2s);
                poses.Add(pt2e);
                poses.Add(pt1e);

            }

            // In the 4-line case the outer side was already drawn here, so null tells the caller
            // not to build a separate outer mesh.
            return (includeOuterWall) ? (double?)null : off;
        }

        // A the region of wallsection must be a rectangle.
        // spread region on top or bottom, offset the wallsection on Z up or down,
        // x = root - x for rooting                
        protected static void GetWallSectionHorizontalPoints(List<g3d.Point3d> poses,
            IWallSection ws, IWall wall, g3d.Matrix3d mtFloor)
        {
            // The caps are placed at sink plus a random value in [-0.5, 0.5); walls lower than
            // MIN_SIZE get no caps. The bottom cap is added with reversed winding first, and the
            // same position list is then transformed in place to make the top cap.
            if (wall.Height < MIN_SIZE)
                return;

            // dist to the top or bottom     
            double dst = _wallSectionRdm.NextDouble() - 0.5;

            // 1. 3d floor unit horizontal                    
            g3d.Mesh3d mesh = ShapeModel3d.GetRegion(ws.GeoRegion, ws,
                g3d.TextureCoordinateType.None, _wallSectionSink + dst,
                g3d.MeshType.Triangulation);
            if (mesh == null)
                return;

            // cover bottom and top
            g3d.Mesh3d.AddPositionsReverseFace(poses, mesh.Positions);

            // 3. add vec for height
            g3d.Matrix3d mat32d = new g3d.Matrix3d(mtFloor);
            // The lift is height minus the negative sink. Example: a 2500 high wall is lifted by
            // 2503, added with the original winding so the two caps face opposite ways.
            mat32d.Translate(new g3d.Vector3d(0, 0,
                wall.Height - _wallSectionSink), g3d.Matrix3dOrder.Matrix3dOrderAppend);
            mat32d.Transform(mesh.Positions);

            poses.AddRange(mesh.Positions);
        }

        /// <summary>
        /// Finds which stretches of the wall face the section covers, then meshes the outer surface
        /// only over those stretches, pushed back from the wall face. Any exception in the search
        /// leaves piVerti as it stood, and a null piVerti falls back to the whole region.
        /// </summary>
        protected static g3d.Mesh3d GetWallOuterMesh(IWall wall, Poly2dInfo pi,
            IFloorLine fl, IWallSection ws, double outerOffset)
        {
            // spread according to wall
            double wth = ws.Thickness;
            Poly2dInfo piVerti = null;
            try
            {
                List<Interval> its = new List<Interval>();
                Line2dObj ln = GeoApiLine.GetOffsetOnRight(fl.GeoLine, wth);
                if (ln == null)
                    return null;
                ln.ReverseDirection(); // left direction
                // The scale turns lengths along the offset line into distances along the floor
                // line; on a straight wall both lengths match and the scale is 1.
                double lnlen = fl.GeoLine.Length;
                // lnlen / ln.Length = node length / total
                double scale = lnlen / ln.Length;
                int cnt = ws.GeoRegion.Lines.Count;
                // Only section edges whose start, middle and end all lie within a squared distance
                // of 0.01 of the offset line count. Their endpoints become an interval of
                // distances along the wall.
                for (int i = 0; i < cnt; i++)
                {
                    Line2dObj ln2d = ws.GeoRegion.Lines[i];

                    // ws is the same direction of fl, passing fl
                    if (GeoApiLine.Line2dObj_Infinite_Point_DistanceSqr(ln, ln2d.From) > 0.01 ||
                        GeoApiLine.Line2dObj_Infinite_Point_DistanceSqr(ln, ln2d.MidPoint) > 0.01 ||
                        GeoApiLine.Line2dObj_Infinite_Point_DistanceSqr(ln, ln2d.To) > 0.01)
                        continue;

                    // turn to left, skip right, not continue

                    // calc the projected node distance to the wall's floorline
                    // not consider the arc
                    double dist1 = GeoApiLine.GetSubRoute(ln, ln.From, ln2d.From).Length * scale;
                    // Distances are negated when CheckOnLinePart places the endpoint in
                    // LinePart_R, so intervals can extend before the line's start.
                    dist1 = (GeoApiLine.CheckOnLinePart(ln, ln2d.From, LinePart.LinePart_R) != 0) ? -dist1 : dist1;
                    double dist2 = GeoApiLine.GetSubRoute(ln, ln.From, ln2d.To).Length * scale;
                    dist2 = (GeoApiLine.CheckOnLinePart(ln, ln2d.To, LinePart.LinePart_R) != 0) ? -dist2 : dist2;

                    Interval itCur = new Interval(dist1, dist2);
                    Interval.Merge(its, itCur);

                    // arc line
                    if (ln2d.IsValidArc)
                    {
                        // previous line
                        Line2dObj lnPre = ws.GeoRegion.Lines[(cnt + i - 1) % cnt];
                        // An arc edge also widens its interval by the lengths of the edges before
                        // and after it, each scaled to the floor line.
                        Interval.Merge(its, new Interval(dist1, dist1 + lnPre.Length * scale));

                        // next line
                        Line2dObj lnNext = ws.GeoRegion.Lines[(i + 1) % cnt];
                        Interval.Merge(its, new Interval(dist2 - lnNext.Length * scale, dist2));
                    }
                }

                // floor region minus its
                if (its.Count == 0)
                    return null;
                // cover all line             
                if (its[0].Contains(new Interval(0, lnlen)) >= 0)
                    // do nothing
                    piVerti = null;
                else
                {
                    // If the first merged interval contains 0 to the floor length, the whole
                    // region is kept; otherwise each interval becomes a rectangle from -1 to the
                    // wall height + 1, and only the region within these rectangles is meshed.
                    List<Polygon2dObj> rgns = new List<Polygon2dObj>();
                    foreach (Interval itp in its)
                        rgns.Add(new Polygon2d(new Rect2d(itp.Min,
                            wall.Height + 1,
                            itp.Max, -1)));
                    piVerti = Poly2dInfo.GetPolyInfo(rgns);
                    piVerti &= pi;
                }
            }
            catch (Exception)
            {

            }

            // vertical outer surface
            double moving = wth - outerOffset;
            // The surface is pushed back by thickness minus the outer offset. Example: thickness
            // 20 and offset 4 place it 16 units behind the wall face.
            IList<Polygon2dObj> rgnVerti = piVerti == null ? pi.SourcePolygon2dObjs : piVerti.SourcePolygon2dObjs;
            List<g3d.Point3d> poses = new List<g3d.Point3d>();
            List<g3d.Vector3d> normals = new List<g3d.Vector3d>();
            g3d.Mesh3d mesho = new g3d.Mesh3d(poses, true);
            mesho.SetNormals(normals);
            // reverse offset
            // every polygon
            foreach (Polygon2dObj rgn in rgnVerti)
            {
                g3d.Mesh3d mesh = ShapeModel3d.GetRegion(rgn, wall,
                    g3d.TextureCoordinateType.None, -moving,
                    g3d.MeshType.Triangulation);

                poses.AddRange(mesh.Positions);
                if (mesh.Normals != null)
                    normals.AddRange(mesh.Normals);
            }
            // The combined mesh is reversed once after all polygons are collected, so it faces the
            // opposite way from the wall meshes it was built from.
            mesho.ReverseFace();

            return mesho;
        }

        /// <summary>
        /// Adds return faces of section thickness along each straight edge of rgn whose Data is an
        /// IWallUnit; other edges and arc edges add nothing.
        /// </summary>
        protected static void GetDoorWindowPartPoints(
            List<g3d.Point3d> poses,
            Polygon2dObj rgn, Line2dObj baseLine, Arc2dAbs arcBase,
            g3d.Matrix3d mtWall, g3d.Matrix3d mtFloor,
            IWallSection ws)
        {

            // base direction
            Angle angBase;
            if (arcBase != null)
            {
                Vector2d vtBase = arcBase.To - arcBase.From;
                angBase = vtBase.Angle;
            }
            else
                angBase = Angle.Right;

            double thickness = ws.Thickness;

            // The centre of the region's bounding rectangle decides winding for curved returns:
            // edges below it are added as is, edges above it reversed.
            Point2d ptCenter = rgn.BoundingRect.Center;

            // every floorline            
            foreach (var ln in rgn.PolyInfo.PolyLines)
            {
                // only 1 part                
                // only id part                
                // skip the arc line
                if (ln.IsValidArc || !(ln.Data is IWallUnit))
                    continue;

                // position counter
                int cnti = poses.Count;

                // draw surfaces
                // direction key,
                Vector2d vt = ln.To - ln.From;
                // The edge direction is reduced to a unit vector, so the cross product with
                // NormalRight is zero only for edges along the X axis.
                vt = (Vector2d)vt.Angle;
                // parallel
                if (GeoMath.AreGeoEqual(vt.Cross(Vector2d.NormalRight), 0) && arcBase != null)
                {
                    // parallel to y axis
                    // get part
                    Interval itX = new Interval(ln.From.X, ln.To.X);
                    // Horizontal edges on an arc wall follow the curve: the edge's X range picks
                    // the matching piece of the floor line, and that piece plus its copy offset by
                    // thickness form a curved slab.
                    Point2d ptFrM = GeoApiLine.GetPointOnPosition(baseLine, itX.Min);
                    Point2d ptToM = GeoApiLine.GetPointOnPosition(baseLine, itX.Max);
                    Line2dObj ln0 = GeoApiLine.GetSubRoute(baseLine, ptFrM, ptToM);

                    // parallel to x axis
                    Line2dObj lnn0 = GeoApiLine.GetOffsetOnRight(ln0, -thickness);
                    if (lnn0 == null)
                        continue;
                    lnn0.ReverseDirection();

                    // an polygon
                    var lns = new List<Line2dObj>();
                    lns.Add(ln0);
                    lns.Add(new Line2d(ln0.To, lnn0.From));
                    lns.Add(lnn0);
                    lns.Add(new Line2d(lnn0.To, ln0.From));
                    Polygon2d poly02 = new Polygon2d();
                    poly02.CreateDirect(lns);
                    // The slab is made anticlockwise, then moved and rotated so its first arc
                    // point sits at the origin with its chord along X, matching the section matrix
                    // built from that chord.
                    poly02.MakeAntiClockwise();

                    // move topleft to origin
                    poly02.Offset(-(Vector2d)ptFrM);

                    // -vt.angle for aligning to x axis
                    // rotate                    
                    poly02.Rotate(-(ptToM - ptFrM).Angle);

                    // d3 position, target plane position, wall normal plane
                    g3d.Matrix3d mt3 = Shape3d.GetWallArcSectionMatrix(mtWall, mtFloor, arcBase, ptFrM, ptToM, true); // target plane matrix

                    // world translation 
                    mt3.Translate(new g3d.Vector3d(0, ln.From.Y, 0), g3d.Matrix3dOrder.Matrix3dOrderPrepend);

                    g3d.Vector3d vtn = g3d.Vector3d.NormalX;
                    mt3.Transform(ref vtn);
                    // local 0,0 rotate to target position by world y=0 plane (on world x plane)
                    g3d.Point3d ptMov = mt3.Transform(new Point2d());
                    // The section matrix is raised to the edge's Y, then rotated about the chord's
                    // transformed X axis through the transformed origin, laying the slab flat as a
                    // head or sill face.
                    mt3.RotateAt(vtn, ptMov, -Angle.Up, g3d.Matrix3dOrder.Matrix3dOrderAppend);

                    // 1. clone,translate,rotate                                                
                    // 2. transform
                    IList<Point2d> mpts = g3d.Mesh3d.GetMeshPoints(poly02, g3d.MeshType.Triangulation);
                    IList<g3d.Point3d> p3s = mt3.Transform(mpts);

                    // 3. posses
                    // if ln is lower of the control point, draw it reverse
                    // below control point
                    if (ln.From.Y < ptCenter.Y)
                        poses.AddRange(p3s);
                    else
                        g3d.Mesh3d.AddPositionsReverseFace(poses, p3s);
                }
                else
                {
                    // 1. generate 4 points                    
                    Point2d pt0o;
                    Point2d pt0t;
                    g3d.Vector3d vn;
                    g3d.Vector3d vnTo;
                    g3d.Matrix3d mt0;
                    g3d.Matrix3d mt1;
                    g3d.Point3d p30o;
                    g3d.Point3d p31o;
                    g3d.Point3d p30t;
                    g3d.Point3d p31t;
                    if (arcBase == null)
                    {
                        // On straight walls every non-horizontal-on-arc edge, horizontal ones
                        // included, uses the wall matrix directly; the depth vector is the wall's
                        // transformed Z axis, reversed and scaled to the thickness.
                        pt0o = ln.From;
                        pt0t = ln.To;
                        mt0 = mt1 = mtWall;
                        vn = g3d.Vector3d.NormalZ;
                        mt0.Transform(ref vn);
                        vn.SetLength(thickness);
                        vn.Reverse();
                        vnTo = vn;
                    }
                    else
                    {
                        // local X is at the section origin
                        pt0o = new Point2d(0, ln.From.Y);
                        // On arcs, each endpoint gets its own matrix with its origin on the arc at
                        // that endpoint's X, so local X is 0 and only Y is kept.
                        pt0t = new Point2d(0, ln.To.Y);
                        // ln always at the left,the left of arcBase is reversed                        
                        GetMatrixVectorOnArc(GeoApiLine.GetPointOnPosition(arcBase, ln.From.X), thickness, arcBase,
                            mtWall, mtFloor, out vn, out mt0);
                        // d3
                        GetMatrixVectorOnArc(GeoApiLine.GetPointOnPosition(arcBase, ln.To.X), thickness, arcBase,
                            mtWall, mtFloor, out vnTo, out mt1);
                    }

                    // Each endpoint and its copy pushed back by the depth vector form the return
                    // quad's four corners.
                    p30o = mt0.Transform(pt0o);
                    p31o = mt1.Transform(pt0t);
                    p30t = p30o + vn;
                    p31t = p31o + vnTo;

                    // four point to 3d. vn,vn,vt
                    // 4 points,flatting 
                    // p1   p2
                    // p31o p31t
                    // p30o p30t
                    poses.Add(p30o);
                    // Two triangles cover the quad, (p30o, p30t, p31o) and (p30t, p31t, p31o), the
                    // same pattern as the vertical section faces.
                    poses.Add(p30t);
                    poses.Add(p31o);
                    poses.Add(p30t);
                    poses.Add(p31t);
                    poses.Add(p31o);
                }
            }
        }

        /// <summary>
        /// The radius vector at the point is turned a quarter turn to follow the arc's direction,
        /// giving the tangent. The matrix is built on the chord from the point along that tangent,
        /// and the depth vector is the matrix's Z axis reversed at thickness length.
        /// </summary>
        protected static void GetMatrixVectorOnArc(Point2d ptFromOn, double thickness, Arc2dAbs arcBase,
            g3d.Matrix3d mtWall, g3d.Matrix3d mtFloor,
            out g3d.Vector3d vt1, out g3d.Matrix3d mt1)
        {
            Vector2d vt1d = ptFromOn - arcBase.Center;
            if (arcBase.IsClockwise)
                vt1d.TurnRight();
            else
                vt1d.TurnLeft();

            mt1 = Shape3d.GetWallArcSectionMatrix(mtWall, mtFloor, arcBase,
                ptFromOn, ptFromOn + vt1d, true);
            vt1 = g3d.Vector3d.NormalZ;
            mt1.Transform(ref vt1);
            vt1.SetLength(thickness);
            vt1.Reverse();
        }

        #region missing walls
        // missing walls
        public static g3d.Model3d GetElevationMissingWalls(IElevation ele, IShapeGetMaterial matObj)
        {
            // Draws a flat rectangle, the elevation's maximum wall height tall, for every floor
            // line marked as a missing wall, and gathers them all into one model.
            if (ele == null)
                return null;
            double maxHeight = ele.MaxWallHeight;
            if (maxHeight < MIN_SIZE)
                return null;

            List<g3d.Point3d> poses = null;
            ShapeMaterial mat = null;

            foreach (IFloorLine fl in ele.Floor.FloorLines)
            {
                // not missing
                if (!fl.MissingWall)
                    continue;

                // floorline->linelength
                double lnlen = fl.GeoLine.Length;
                // A single missing-wall line shorter than MIN_SIZE returns null for the whole
                // elevation, dropping any rectangles already gathered.
                if (lnlen < MIN_SIZE) // 1mm
                    return null;

                // The material comes from the first missing wall found and is then used for every
                // rectangle.
                if (mat == null)
                {
                    mat = matObj.GetMaterial(fl.Wall);
                    if (mat == null)
                        return null;
                }

                // square, height 0,0, pt180,H               

                // channge to 2d region, reverse y
                Polygon2d poly = new Polygon2d(new Rect2d(0, maxHeight, lnlen, 0));
                // mesh3d
                g3d.Mesh3d mesh = GetRegion(poly, fl.Wall,
                    g3d.TextureCoordinateType.None, 0, g3d.MeshType.Triangulation);
                // Each rectangle is meshed through the wall-aware overload, so curved walls get
                // arc strips and face reversal follows the floor line's prism.
                if (mesh == null)
                    continue;

                if (poses == null)
                    poses = new List<g3d.Point3d>();

                poses.AddRange(mesh.Positions);

            } // end foreach

            // An elevation with no missing walls leaves both poses and mat null and gives no
            // model.
            if (poses == null || mat == null)
                return null;
            g3d.Mesh3d mesh3d = new g3d.Mesh3d(poses, true);
            return FromMeshMaterial(ele, mesh3d, mat);
        }

        #endregion


        #region wall units

        /// <summary>
        /// Gets the mesh border model3d of a wall unit
        /// </summary>
        /// <param name="wu"></param>
        /// <returns></returns>
        public static g3d.Model3d GetWallUnit(IWallUnit wu, IShapeGetMaterial matObj)
        {
            if (wu == null)
                return null;
            ShapeMaterial mat = matObj.GetMaterial(wu);
            if (mat == null)
                return null;

            // A wall unit needs a floor line with a wall; its region on the wall is placed at its
            // middle-line position, pushed back into the wall along the reverse of the face
            // normal.
            IFloorLine cfl = wu.FloorLine;
            IWall wall = cfl == null ? null : cfl.Wall;
            if (wall == null)
                return null;

            // to innerSurface, for rear
            Polygon2dObj rgn = Shape.GetWallUnitOnWall(wu, false);
            if (rgn == null)
                return null;

            // middleline pos on reverse Z direction of the floorline
            g3d.Mesh3d mesh = ShapeModel3d.GetRegion(rgn, wall,
                g3d.TextureCoordinateType.None, -wu.MiddleLinePos,
                g3d.MeshType.Triangulation);

            return FromMeshMaterial(wu, mesh, mat);
        }

        #endregion

        #region markup symbol

        /// <summary>
        /// Gets the mesh border model3d of a given markup.
        /// c.f. MarkupShape.DrawSymbol is similar.
        /// </summary>
        /// <param name="mk"></param>
        /// <returns></returns>
        public static g3d.Model3d GetMarkupSymbol(IMarkup mk, IShapeGetMaterial matObj)
        {
            // Only valid markups of the Symbol type that carry a symbol are drawn, at the markup's
            // first point, sized and turned by its symbol vector.
            if (mk == null || !mk.IsValid || mk.MarkupType != MarkupType.Symbol
                || null == mk.Symbol)
                return null;

            // get material
            Xmlable.IconSymbol sym = mk.Symbol;
            ShapeMaterial mat =
                matObj.GetMaterial(mk, sym, mk.Color, Striking.CountItem);
            if (mat == null)
                return null;
            
            // mesh 3d
            g3d.Mesh3d mesh = GetSymbolMesh(mk, mk.Points[0], mk.SymbolVector, mat);
            return FromMeshMaterial(mk, mesh, mat);
        }

        /// <summary>
        /// The size of symbol is at the center of the polygon of 2d
        /// </summary>
        /// <param name="shape"></param>
        /// <param name="pt"></param>
        /// <param name="vt"></param>
        /// <param name="mat"></param>
        /// <returns></returns>
        public static g3d.Mesh3d GetSymbolMesh(IShape shape, Point2d pt, Vector2d vt, ShapeMaterial mat)
        {
            // The vector's length sets the longer side, and the image's aspect ratio sets the
            // other. Example: length 40 with a 200 by 100 image gives 40 wide and 20 high; without
            // an image size the symbol is square.
            double width = vt.Length;
            double height = vt.Length;
            if (mat.ImageSize != null)
            {
                Size2d sz = mat.ImageSize.Value;
                double maxMark = Math.Max(sz.Width, sz.Height);
                width = vt.Length / maxMark * sz.Width;
                height = vt.Length / maxMark * sz.Height;
            }

            // size
            Rect2d rcSym = new Rect2d(pt);
            // The rectangle is centred on pt, turned about pt by the vector's angle, and meshed 5
            // units in front of the face.
            rcSym.Inflate(width / 2, height / 2);
            Polygon2d ipoly = new Polygon2d(rcSym);
            ipoly.RotateAt(pt, vt.Angle);
            g3d.Mesh3d mesh = GetRegion(ipoly, shape, g3d.TextureCoordinateType.Absolute, 5);
            // Meshing with Absolute leaves the raw 2D points as texture coordinates; the type is
            // then set to Relative and the points are remapped below.
            mesh.TextureCoordinateType = g3d.TextureCoordinateType.Relative;
            // align
            Matrix2d mta = new Matrix2d();
            // positive angle = clockwise to smartdraw
            mta.RotateAt(pt, -vt.Angle, Matrix2dOrder.Matrix2dOrderAppend);
            // The rotation about pt is undone, then the rectangle's bottom-left is moved to 0 and
            // scaled to the unit square with V flipped. Example: pt (100,100), 40 by 20, angle 0:
            // corner (80,90) becomes (0,0), then (0,1) after the flip.
            mta.Translate(-pt.X + width / 2, -pt.Y + height / 2, Matrix2dOrder.Matrix2dOrderAppend);
            mta.Scale(1 / width, 1 / height, Matrix2dOrder.Matrix2dOrderAppend);
            // y reverse
            mta.Translate(0, -0.5, Matrix2dOrder.Matrix2dOrderAppend);
            mta.Scale(1, -1, Matrix2dOrder.Matrix2dOrderAppend);
            mta.Translate(0, 0.5, Matrix2dOrder.Matrix2dOrderAppend);
            mta.Transform(mesh.TextureCoordinates);
            return mesh;
        }
        #endregion
    }

}
