/*
 * Builds 3D models for floor-plan shapes: floor regions with wall strips turned up along their
 * edges, stair coverings, stair stringers, door transitions, segment lines and count markers. Each
 * public static method takes a shape and an IShapeGetMaterial, picks or creates a ShapeMaterial,
 * and returns null when no material is found. It then builds one or more Mesh3d pieces, each laid
 * out by a 3D placement matrix and a 2D texture matrix, merges them into one mesh and wraps it
 * with ShapeModel3d.FromMeshMaterial. Stair coverings accumulate a running texture offset across
 * steps, so the texture continues from one face to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gartatec.GeometryLib;
using Gartatec.GeometryLib.G3d;
using Gartatec.Fep.Model;
using Gartatec.Production;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// Extends ShapeModel3d and reuses its GetAreaShape, GetMatrix3d, GetRegionNormal,
    /// GetRelativeTextureMatrix and FromMeshMaterial helpers; it adds no instance state.
    /// </summary>
    public class FepModel3d : Gartatec.Fep.Model.ShapeModel3d
    {
        /// <summary>
        /// Profile polygons shared by every call. They are swept along lines by Mesh3d.CreatePrism
        /// for stringers, segment lines and count circles. Each is built from a SIZE_ constant, and
        /// only the count circle uses 36 points instead of 4.
        /// </summary>
        private static Polygon2d _poly_stairStringer = new Polygon2d(new Point2d(), SIZE_STRINGER, 4);
        private static Polygon2d _poly_segmentline = new Polygon2d(new Point2d(), SIZE_SEGMENTLINE, 4);
        private static Polygon2d _poly_countCircle = new Polygon2d(new Point2d(), SIZE_COUNTCIRCLE, 36);
        /// <summary>
        /// The SIZE_ values are compile-time constants, so the static fields above can use them
        /// even though they are declared after those fields.
        /// </summary>
        private const double SIZE_STRINGER = 10;
        private const double SIZE_SEGMENTLINE = 10;
        private const double SIZE_COUNTCIRCLE = 50;


        // -- Static Functions
        public static Model3d GetPlanRegion(IPlanRegion pr, IShapeGetMaterial matObj)
        {
            // A null region gives no model, not an empty one.
            if (pr == null)
                return null;

            // Without a parent floor, or with a SelfCovingSize below 5, the region is drawn as a
            // plain flat area with no turned-up edge strips.
            IFepFloor floor = pr.Parent as IFepFloor;
            if (floor == null || !floor.SelfCovingSize.HasValue || floor.SelfCovingSize.Value < 5)
                return Gartatec.Fep.Model.ShapeModel3d.GetAreaShape(pr, matObj, 0.0);

            // lines collects the outline edges that get a vertical covering strip. poly is the
            // single source polygon used for the flat base.
            List<Line2dObj> lines = new List<Line2dObj>();
            Polygon2dObj poly = null;
            // Stores and clears the line data of both regions for the duration of the block. This
            // lets the intersection's lines carry IFloorLine data, and the using blocks put the
            // data back afterwards.
            using (ObjDataStore.StoreAndClearLinesData(floor.GeoRegion, true))
            using (ObjDataStore.StoreAndClearLinesData(pr.GeoRegion, false))
            {
                // Intersecting the floor outline with the region outline keeps only the region
                // edges that also lie on the floor boundary.
                var inf = floor.GeoRegion.PolyInfo & pr.GeoRegion.PolyInfo;
                foreach (Line2dObj l in inf.PolyLines)
                {
                    //... 查询图形属性 -- ...//
                    IFloorLine fl = l.Data as IFloorLine;
                    // Edges with no floor line, or edges marked as missing a wall, get no strip.
                    if (fl == null || fl.MissingWall) continue;

                    IFepWall wall = fl.Wall as IFepWall;
                    // An edge with no wall still gets a strip. Only a wall that is not SelfCovable
                    // stops it.
                    if (wall != null && !wall.SelfCovable) continue;
                    //...// -- 查询图形属性 ...//

                    if (!l.IsValidArc) { lines.Add(l); continue; }

                    // Arcs are replaced by inscribed chords at angle steps of PI/60 (3 degrees),
                    // so a 90 degree arc gives about 30 straight strips. Each chord copies the
                    // arc's data so the floor-line lookup below still works.
                    var lns = new List<Line2dAbs>();
                    (l as Arc2dAbs).GetInscribedLinesByAngle(lns, false, Math.PI / 60.0, false);
                    foreach (Line2dAbs ln in lns)
                    {
                        ln.Data = l.Data;
                        lines.Add(ln);
                    }
                }

                // Falls back to a flat area when the intersection comes from more than one source
                // polygon, because only a single base polygon is meshed here.
                IList<Polygon2dObj> polys = inf.SourcePolygon2dObjs;
                poly = (polys.Count == 1) ? polys[0] : null;
            }

            // Without qualifying edges or a single base polygon, this result is the same as the
            // early fallback.
            if (lines.Count == 0 || poly == null)
                return Gartatec.Fep.Model.ShapeModel3d.GetAreaShape(pr, matObj, 0.0);

            ShapeMaterial ma = matObj.GetMaterial(pr, false);
            if (ma == null) return null;

            // m places plan coordinates into the floor's 3D frame. The base and every strip are
            // transformed by it, so they end up on the same floor level.
            Matrix3d m = Gartatec.Fep.Model.ShapeModel3d.GetMatrix3d(floor);

            // Relative textures map the region's bounding rectangle onto texture space, while
            // absolute ones use an identity matrix. The same tm is appended to every strip, so
            // strips and base share one texture layout.
            Matrix2d tm = null;
            if (ma.TextureType == TextureCoordinateType.Relative)
                tm = Gartatec.Fep.Model.ShapeModel3d.GetRelativeTextureMatrix(pr.GeoRegion.BoundingRect);
            else if (ma.TextureType == TextureCoordinateType.Absolute)
                tm = new Matrix2d();

            Mesh3d mesh = Gartatec.Fep.Model.ShapeModel3d.GetRegionNormal(poly, m, tm, ma.TextureType, 0.0, MeshType.Triangulation);
            if (mesh == null) return null;

            Mesh3d mesh2 = new Mesh3d();
            // pos and texs start as copies of the base mesh data. They are handed to mesh2 before
            // the strip geometry is appended to them in the loop below.
            List<Point3d> pos = new List<Point3d>(mesh.Positions);
            List<Point2d> texs = (ma.TextureType == TextureCoordinateType.None) ? null : new List<Point2d>(mesh.TextureCoordinates);

            mesh2.SetPositions(pos, true);
            if (ma.TextureType != TextureCoordinateType.None)
                mesh2.SetTextureCoordinates(texs, true, ma.TextureType);

            foreach (Line2dObj l in lines)
            {
                IFloorLine fl = l.Data as IFloorLine;
                if (fl == null) continue;

                // Zero-length edges have no valid angle and are skipped, so they produce no
                // degenerate strip.
                Angle a = (l.To - l.From).Angle;
                if (!a.IsValid) continue;

                // Each strip starts as a flat rectangle of edge length by SelfCovingSize. For
                // example, an edge from (0,0) to (200,0) with size 10 gives a 200 by 10 rectangle.
                Rect2d rcLine = new Rect2d(new Interval(0.0, l.Length), new Interval(0, floor.SelfCovingSize.Value));
                Polygon2d pg = new Polygon2d(rcLine);

                // The matrices are appended in order. Rotating by Angle.Up about X stands the
                // rectangle upright, rotating by the edge angle about Z aligns it with the edge,
                // and the translation moves it to the edge start. Multiplying by m last puts it
                // into the floor frame.
                Matrix3d mt = new Matrix3d();
                mt.Rotate(Vector3d.NormalX, Angle.Up, Matrix3dOrder.Matrix3dOrderAppend);
                mt.Rotate(Vector3d.NormalZ, a, Matrix3dOrder.Matrix3dOrderAppend);
                mt.Translate(new Vector3d(l.From), Matrix3dOrder.Matrix3dOrderAppend);
                mt.Multiply(m, Matrix3dOrder.Matrix3dOrderAppend);

                // The texture matrix mirrors the Y axis, then rotates and moves the strip to the
                // edge in plan coordinates. This keeps strip texture coordinates continuous with
                // the floor texture at that edge.
                Matrix2d mtexc = null;
                if (ma.TextureType == TextureCoordinateType.None ||
                    ma.TextureType == TextureCoordinateType.Absolute ||
                    ma.TextureType == TextureCoordinateType.Relative)
                {
                    mtexc = new Matrix2d();
                    mtexc.Scale(1.0, -1.0, Matrix2dOrder.Matrix2dOrderAppend);
                    mtexc.Rotate(a, Matrix2dOrder.Matrix2dOrderAppend);
                    mtexc.Translate(l.From, Matrix2dOrder.Matrix2dOrderAppend);
                }

                // mtexc is non-null here because Relative is one of the three types handled above.
                if (ma.TextureType == TextureCoordinateType.Relative)
                    mtexc.Multiply(tm, Matrix2dOrder.Matrix2dOrderAppend);

                Mesh3d msh = Gartatec.Fep.Model.ShapeModel3d.GetRegionNormal(pg, mt, mtexc, ma.TextureType, -2.0, MeshType.Triangulation);
                pos.AddRange(msh.Positions);
                if (ma.TextureType != TextureCoordinateType.None) texs.AddRange(msh.TextureCoordinates);
            }
            return Gartatec.Fep.Model.ShapeModel3d.FromMeshMaterial(pr, mesh2, ma);
        }

        public static Model3d GetStairPlanRegion(IStairPlanRegion spr, IShapeGetMaterial matObj)
        {
            // Stair regions need a material and a parent IFepStairway, and return null otherwise.
            // Fullwrap covering has its own builder, and every other style goes through
            // GetStairMeshNormal.
            ShapeMaterial ma = matObj.GetMaterial(spr, false);
            if (ma == null) return null;
            IFepStairway sw = Shape.GetParentShape<IFepStairway>(spr);
            if (sw == null) return null;
            Mesh3d mesh3d = null;
            if (sw.CoveringStyle != StairCoveringStyle.Fullwrap)
                mesh3d = GetStairMeshNormal(spr, sw, ma.TextureType);
            else
                mesh3d = GetStairMeshFullwrap(spr, sw, ma.TextureType);
            return Gartatec.Fep.Model.ShapeModel3d.FromMeshMaterial(spr, mesh3d, ma);
        }

        private static Mesh3d GetStairMeshFullwrap(IStairPlanRegion spr, IFepStairway sw, TextureCoordinateType tt)
        {
            // Full wrap applies only when the region comes from exactly one step. Otherwise it
            // falls back to the normal covering.
            IList<IShape> sds = sw.GetStairRegionSource(spr);
            IStairStep st = sds.Count == 1 ? sds[0] as IStairStep : null;

            IStairUnit su = st == null ? null : st.Parent as IStairUnit;
            // Landing units of the four styles listed here are also covered the normal way instead
            // of being wrapped.
            if (su == null || su.UnitStyle == StairUnitStyle.StraightLanding || su.UnitStyle == StairUnitStyle.RightAngleLanding
                || su.UnitStyle == StairUnitStyle.StraightLandingArc || su.UnitStyle == StairUnitStyle.RightAngleLandingArc)
                return GetStairMeshNormal(spr, sw, tt);

            // rcM is the step's extent in the tread line's local frame, where x runs along the
            // tread and y is the depth including nosing. Without it, or without tread and rise
            // lines, no mesh is built.
            Rect2d? rc = st.TreadLine == null ? null : GetStepProjectOnTreadLine(st);
            if (!rc.HasValue || st.TreadLine == null || st.RiseLine == null) return null;

            Angle anTread = (st.TreadLine.GeoLine.To - st.TreadLine.GeoLine.From).Angle;
            Angle anFloor = (st.RiseLine.GeoLine.From - st.RiseLine.GeoLine.To).Angle;

            Rect2d rcAll = spr.GeoRegion.BoundingRect;
            Rect2d rcM = rc.Value;
            // size is the step thickness. It sets the height of the front and back bands and
            // shifts the top face's texture by one band.
            double size = Shape3d.GetStairStepThickness(st);

            // m maps plan points into the wrap texture frame. It moves the tread line start to the
            // origin, rotates the tread to the X axis, lifts the result by depth plus thickness
            // and then shifts it sideways by the thickness. It is only used to place the rise line
            // endpoints.
            Matrix2d m = new Matrix2d();
            m.Translate(-st.TreadLine.GeoLine.From, Matrix2dOrder.Matrix2dOrderAppend);
            m.Rotate(-anTread, Matrix2dOrder.Matrix2dOrderAppend);
            m.Translate(0, rcM.Height + size, Matrix2dOrder.Matrix2dOrderAppend);

            m.Translate((Vector2d)(anFloor - anTread).LeftAngle * size, Matrix2dOrder.Matrix2dOrderAppend);

            Point2d pt1 = st.RiseLine.GeoLine.From;
            Point2d pt2 = st.RiseLine.GeoLine.To;
            m.Transform(ref pt1);
            m.Transform(ref pt2);
            // dis is the largest leftward overhang among the step's projected left edge and the
            // two transformed rise line ends. Adding it to every face's texture X keeps all
            // texture coordinates at or right of zero.
            double dis = Math.Max(-rcM.Left, -pt1.X);
            dis = Math.Max(dis, -pt2.X);

            List<Mesh3d> meshes = new List<Mesh3d>();
            Polygon2dObj poly = null;
            Matrix3d m3d = null;
            Matrix2d mt = null;
            Matrix2d tm = Gartatec.Fep.Model.ShapeModel3d.GetRelativeTextureMatrix(rcAll);

            // The bottom face uses the step outline with Y mirrored and shifted by rcM.Height.
            // Tread depth 0 to rcM.Height therefore maps to texture V from rcM.Height down to 0.
            poly = st.GeoRegion;
            m3d = Shape3d.GetStairWrapMatrix(st, StairWrapFace.Bottom);
            if (tt == TextureCoordinateType.Absolute || tt == TextureCoordinateType.Relative)
            {
                mt = new Matrix2d();
                mt.Translate(-st.TreadLine.GeoLine.From, Matrix2dOrder.Matrix2dOrderAppend);
                mt.Rotate(-anTread, Matrix2dOrder.Matrix2dOrderAppend);
                mt.Scale(1.0, -1.0, Matrix2dOrder.Matrix2dOrderAppend);
                mt.Translate(new Vector2d(dis, rcM.Height), Matrix2dOrder.Matrix2dOrderAppend);
            }
            if (tt == TextureCoordinateType.Relative) mt.Multiply(tm, Matrix2dOrder.Matrix2dOrderAppend);

            Mesh3d msh = Gartatec.Fep.Model.ShapeModel3d.GetRegionNormal(poly, m3d, mt, tt, 0.0, MeshType.Triangulation);
            if (msh != null) meshes.Add(msh);

            // The front face is a band of tread length by thickness. It sits at V from rcM.Height
            // to rcM.Height plus size, directly after the bottom face.
            Rect2d rcSt = new Rect2d(new Size2d(st.TreadLine.GeoLine.Length, size));
            poly = new Polygon2d(rcSt);
            m3d = Shape3d.GetStairWrapMatrix(st, StairWrapFace.Front);
            if (tt == TextureCoordinateType.Absolute || tt == TextureCoordinateType.Relative)
            {
                mt = new Matrix2d();
                mt.Translate(new Vector2d(dis, rcM.Height), Matrix2dOrder.Matrix2dOrderAppend);
            }
            if (tt == TextureCoordinateType.Relative) mt.Multiply(tm, Matrix2dOrder.Matrix2dOrderAppend);

            msh = Gartatec.Fep.Model.ShapeModel3d.GetRegionNormal(poly, m3d, mt, tt, 0.0, MeshType.Triangulation);
            if (msh != null) meshes.Add(msh);

            // The top face starts at V equal to rcM.Height plus size and is not mirrored. The
            // texture therefore unrolls continuously from the bottom, over the front edge and
            // across the top.
            poly = st.GeoRegion;
            m3d = Shape3d.GetStairWrapMatrix(st, StairWrapFace.Top);
            if (tt == TextureCoordinateType.Absolute || tt == TextureCoordinateType.Relative)
            {
                mt = new Matrix2d();
                mt.Translate(-st.TreadLine.GeoLine.From, Matrix2dOrder.Matrix2dOrderAppend);
                mt.Rotate(-anTread, Matrix2dOrder.Matrix2dOrderAppend);
                mt.Translate(new Vector2d(dis, rcM.Height + size), Matrix2dOrder.Matrix2dOrderAppend);
            }
            if (tt == TextureCoordinateType.Relative) mt.Multiply(tm, Matrix2dOrder.Matrix2dOrderAppend);

            msh = Gartatec.Fep.Model.ShapeModel3d.GetRegionNormal(poly, m3d, mt, tt, 0.0, MeshType.Triangulation);
            if (msh != null) meshes.Add(msh);

            // The back face is a band along the rise line. Its texture is rotated by the angle
            // between rise and tread, then placed by projecting the rise line end, relative to the
            // tread start, onto the tread axis and its left normal.
            Rect2d rcSpr = new Rect2d(new Size2d(st.RiseLine.GeoLine.Length, size));
            Polygon2d polSpr = new Polygon2d(rcSpr);
            poly = polSpr;
            m3d = Shape3d.GetStairWrapMatrix(st, StairWrapFace.Back);
            if (tt == TextureCoordinateType.Absolute || tt == TextureCoordinateType.Relative)
            {
                mt = new Matrix2d();
                mt.Rotate(anFloor - anTread, Matrix2dOrder.Matrix2dOrderAppend);
                Vector2d vD = st.RiseLine.GeoLine.To - st.TreadLine.GeoLine.From;
                double xt = vD.Dot(anTread) + dis;
                double yt = vD.Dot(anTread.LeftAngle) + rcM.Height + size;
                mt.Translate(xt, yt, Matrix2dOrder.Matrix2dOrderAppend);
            }
            if (tt == TextureCoordinateType.Relative) mt.Multiply(tm, Matrix2dOrder.Matrix2dOrderAppend);

            msh = Gartatec.Fep.Model.ShapeModel3d.GetRegionNormal(poly, m3d, mt, tt, 0.0, MeshType.Triangulation);
            if (msh != null) meshes.Add(msh);

            // Faces whose GetRegionNormal returned null are dropped. Only when all four fail does
            // the method return null.
            if (meshes.Count == 0) return null;

            Mesh3d mesh2 = new Mesh3d();
            // The empty lists are handed to mesh2 first and filled afterwards from each face mesh,
            // in the order bottom, front, top, back.
            List<Point3d> pos = new List<Point3d>();
            List<Point2d> texs = new List<Point2d>();
            mesh2.SetPositions(pos, true);
            mesh2.SetTextureCoordinates(texs, true, tt);
            foreach (Mesh3d ms in meshes)
            {
                pos.AddRange(ms.Positions);
                if (tt != TextureCoordinateType.None)
                    texs.AddRange(ms.TextureCoordinates);
            }

            return mesh2;
        }

        private static Mesh3d GetStairMeshNormal(IStairPlanRegion spr, IFepStairway sw, TextureCoordinateType tt)
        {
            // shs are the stair shapes this plan region was made from. They can be steps, stair
            // lines or a mix of both.
            IList<IShape> shs = sw.GetStairRegionSource(spr);
            List<Mesh3d> meshes = new List<Mesh3d>();

            bool needRise = false;
            bool needTread = false;

            // Decides which faces to cover. Waterfall covers both, while TreadAndRise covers only
            // the kind of shape the region was made from, and only when there is exactly one
            // source shape. TreadOnly and Fullwrap cover treads, and RiseOnly covers rises.
            switch (sw.CoveringStyle)
            {
                case StairCoveringStyle.Waterfall:
                    needRise = needTread = true;
                    break;
                case StairCoveringStyle.TreadAndRise:
                    needRise = shs.Count == 1 && shs[0] is IStairLine;
                    needTread = shs.Count == 1 && shs[0] is IStairStep;
                    break;
                case StairCoveringStyle.TreadOnly:
                    needTread = true;
                    break;
                case StairCoveringStyle.RiseOnly:
                    needRise = true;
                    break;
                case StairCoveringStyle.Fullwrap:
                    needTread = true;
                    break;
                default:
                    break;
            }

            if (!needRise && !needTread) return null;

            // mt is the relative texture matrix for the whole region. h is the running texture V
            // offset shared across all faces.
            Rect2d rcAll = spr.GeoRegion.BoundingRect;
            Matrix2d mt = Gartatec.Fep.Model.ShapeModel3d.GetRelativeTextureMatrix(rcAll);
            double h = 0;

            foreach (IShape sh in shs)
            {
                // Works out a step and a line from either kind of source. A line's parent is taken
                // as its step, and a step uses its own tread line.
                IStairStep st = sh as IStairStep;
                IStairLine line = sh as IStairLine;
                if (st == null && line != null) st = line.Parent as IStairStep;
                if (line == null && st != null) line = st.TreadLine;

                IStairUnit su = st == null ? null : st.Parent as IStairUnit;
                if (su == null) continue;

                Rect2d? rc = GetStepProjectOnTreadLine(st);
                if (!rc.HasValue) continue;
                Rect2d rcM = rc.Value;

                // x shifts texture U so the step's projected left edge lands at 0. For example, a
                // projection starting at -15 gives x = 15.
                double x = -rcM.Left;

                Polygon2dObj poly = null;
                Matrix3d m3d = null;
                Matrix2d m = null;

                if (needRise && line != null)
                {
                    // A rise is a rectangle of line length by the unit's RiseHeight, placed by the
                    // step's rise matrix.
                    Rect2d rcLine = new Rect2d(new Size2d(line.GeoLine.Length, su.RiseHeight));
                    Polygon2d pg = new Polygon2d(rcLine);
                    poly = pg;
                    m3d = Shape3d.GetStairRiseMatrix(st);
                    if (tt == TextureCoordinateType.Absolute || tt == TextureCoordinateType.Relative)
                    {
                        m = new Matrix2d();
                        // With TreadAndRise and RiseOnly, rises are not aligned to the tread
                        // projection, so no horizontal shift is applied.
                        double dx = (sw.CoveringStyle == StairCoveringStyle.TreadAndRise || sw.CoveringStyle == StairCoveringStyle.RiseOnly) ? 0 : x;
                        m.Translate(new Vector2d(dx, h), Matrix2dOrder.Matrix2dOrderAppend);
                    }
                    if (tt == TextureCoordinateType.Relative) m.Multiply(mt, Matrix2dOrder.Matrix2dOrderAppend);

                    // h grows by the rise height, and the tread below then grows it by the step
                    // depth. With rise 18 and depth 28, the first rise covers V 0 to 18, its tread
                    // 18 to 46, and the next rise starts at 46.
                    h += su.RiseHeight;
                    Mesh3d msh = Gartatec.Fep.Model.ShapeModel3d.GetRegionNormal(poly, m3d, m, tt, 0.0, MeshType.Triangulation);
                    if (msh != null) meshes.Add(msh);
                }

                if (needTread)
                {
                    // The tread texture moves the tread line start to the origin and rotates the
                    // tread onto the X axis, then shifts by x and the current h.
                    poly = st.GeoRegion;
                    m3d = Shape3d.GetStairTreadMatrix(st);
                    if (tt == TextureCoordinateType.Absolute || tt == TextureCoordinateType.Relative)
                    {
                        m = new Matrix2d();
                        m.Translate(-line.GeoLine.From, Matrix2dOrder.Matrix2dOrderAppend);
                        m.Rotate(-(line.GeoLine.To - line.GeoLine.From).Angle, Matrix2dOrder.Matrix2dOrderAppend);
                        m.Translate(new Vector2d(x, h), Matrix2dOrder.Matrix2dOrderAppend);
                    }
                    if (tt == TextureCoordinateType.Relative) m.Multiply(mt, Matrix2dOrder.Matrix2dOrderAppend);

                    h += rcM.Height;

                    Mesh3d msh = Gartatec.Fep.Model.ShapeModel3d.GetRegionNormal(poly, m3d, m, tt, 0.0, MeshType.Triangulation);
                    if (msh != null) meshes.Add(msh);
                }
            }

            if (meshes.Count == 0) return null;

            Mesh3d mesh2 = new Mesh3d();
            List<Point3d> pos = new List<Point3d>();
            List<Point2d> texs = new List<Point2d>();
            mesh2.SetPositions(pos, true);
            mesh2.SetTextureCoordinates(texs, true, tt);
            foreach(Mesh3d ms in meshes)
            {
                pos.AddRange(ms.Positions);
                if (tt != TextureCoordinateType.None)
                    texs.AddRange(ms.TextureCoordinates);
            }

            return mesh2;
        }

        /// <summary>
        /// Returns the step outline's extent as a rectangle in a frame aligned with the tread line,
        /// with the line start at zero on both axes. The rise axis is the tread direction turned
        /// left. For example, a tread from (0,0) to (100,0) and a step covering 0 to 100 by 0 to 30
        /// gives X 0 to 100, and with a nosing of 2, Y 0 to 32.
        /// </summary>
        private static Nullable<Rect2d> GetStepProjectOnTreadLine(IStairStep st)
        {
            if (st == null) return null;

            Line2dObj ln = st.TreadLine.GeoLine;
            Matrix2d m = new Matrix2d(-ln.From);
            m.Rotate(-(ln.To - ln.From).Angle, Matrix2dOrder.Matrix2dOrderAppend);

            Vector2d vTread = ln.To - ln.From;
            Vector2d vRise = vTread;
            vRise.TurnLeft();
            Angle anTread = vTread.Angle;
            Angle anRise = vRise.Angle;
            // A zero-length tread line has no angle, so no rectangle can be formed.
            if (!anTread.IsValid || !anRise.IsValid)
                return null;

            Interval it1 = st.GeoRegion.Project(anTread);
            Interval it2 = st.GeoRegion.Project(anRise);
            // The tread line's own projections are subtracted so both intervals are measured from
            // the line rather than from the plan origin.
            double d1 = ln.From.Project(anTread);
            double d2 = ln.To.Project(anRise);
            it1.Offset(-d1);
            it2.Offset(-d2);

            // The nosing only extends the far end of the depth interval, so the near edge still
            // sits at the tread line.
            double noseing = Shape3d.GetStairStepNosing(st.Parent as IStairUnit);
            it2.Set(it2.Min, it2.Max + noseing);

            Rect2d rct = new Rect2d(it1, it2);
            return rct;
        }

        public static Model3d GetStairStringer(IFepStairStringer ss, IShapeGetMaterial matObj)
        {
            // The stringer side is found by identity: it is left only when it is the stairway's
            // LeftStringer, and any other stringer is treated as right.
            IStairway sw = Shape.GetParentShape<IStairway>(ss);
            if (sw == null) return null;

            return GetStairStringer(ss, sw, sw.LeftStringer == ss, matObj);
        }

        private static Model3d GetStairStringer(IFepStairStringer ss, IStairway sw, bool left, IShapeGetMaterial matObj)
        {
            ShapeMaterial ma = matObj.GetMaterial(ss, false);
            if (ma == null) return null;

            // All prisms are appended to pos, which was handed to the mesh first, so the stringer
            // becomes one mesh with one material.
            Mesh3d mesh = new Mesh3d();
            List<Point3d> pos = new List<Point3d>();
            mesh.SetPositions(pos, true);

            foreach (IStairUnit su in sw.Units)
            {
                // For regular units, each step contributes one sloped bar. It runs from a point on
                // the rise, placed by the rise matrix, to the matching end of the rise line,
                // placed by the tread matrix, on the chosen side.
                if (su.UnitStyle == StairUnitStyle.Regular)
                {
                    foreach (IStairStep st in su.Steps)
                    {
                        IStairLine ltd = st.TreadLine;
                        IStairLine lsr = st.RiseLine;
                        Matrix3d m1 = Shape3d.GetStairTreadMatrix(st);
                        Matrix3d m2 = Shape3d.GetStairRiseMatrix(st);

                        // Steps without a tread or rise matrix are skipped, which leaves a gap in
                        // the stringer.
                        if (m1 == null || m2 == null) continue;

                        Point2d pt1 = left ? new Point2d() : new Point2d(ltd.GeoLine.Length, 0.0);
                        Point2d pt2 = left ? lsr.GeoLine.To : lsr.GeoLine.From;
                        Point3d pl1 = m2.Transform(pt1);
                        Point3d pl2 = m1.Transform(pt2);

                        Mesh3d msh = Mesh3d.CreatePrism(_poly_stairStringer, pl1, pl2, true, true);
                        if (msh != null)
                            pos.AddRange(msh.Positions);
                    }

                    continue;
                }

                // For all other unit styles, bars follow the step's left or right outline lines at
                // tread level.
                foreach (IStairStep st in su.Steps)
                {
                    Matrix3d m = Shape3d.GetStairTreadMatrix(st);
                    if (m == null) continue;

                    foreach (Line2dObj ln in left ? st.LeftLines : st.RightLines)
                    {
                        Mesh3d msh = Mesh3d.CreatePrism(_poly_stairStringer, ln, m, true, true);
                        if (msh != null)
                            pos.AddRange(msh.Positions);
                    }
                    {
                        // A vertical post also drops from the chosen tread line end by the unit's
                        // RiseHeight, joining this tread's height to the one below.
                        Point2d pt = left ? st.TreadLine.GeoLine.From : st.TreadLine.GeoLine.To;
                        Point3d pl1 = m.Transform(pt);
                        Point3d pl2 = pl1 + new Vector3d(0, 0, -su.RiseHeight);
                        Mesh3d msh = Mesh3d.CreatePrism(_poly_stairStringer, pl1, pl2, true, true);
                        if (msh != null) pos.AddRange(msh.Positions);
                    }
                }
            }
            return Gartatec.Fep.Model.ShapeModel3d.FromMeshMaterial(ss, mesh, ma);
        }

        public static Model3d GetTransition(IFepDoor door, IShapeGetMaterial matObj)
        {
            if (door == null) return null;
            // The transition color comes from the door's transition assignment with no fallback
            // color, so without a product there is no model.
            ShapeMaterial ma = GetAssignmentMaterial(door.TransAssignment, null, matObj, Gartatec.Fep.Model.Striking.LineItem);
            if (ma == null) return null;

            // A bar the size of the stringer profile runs along the door's middle line, in the
            // frame of the floor that owns the door's floor line.
            Line2dObj ln = door.GetMiddleLine();
            Matrix3d m = Gartatec.Fep.Model.ShapeModel3d.GetMatrix3d(Shape.GetParentShape<IFloor>(door.FloorLine));
            Mesh3d mesh = Mesh3d.CreatePrism(new Polygon2d(new Point2d(), SIZE_STRINGER, 4), ln, m, true, true);
            return Gartatec.Fep.Model.ShapeModel3d.FromMeshMaterial(door, mesh, ma);
        }

        /// <summary>
        /// Returns null when there is no assignment, or when there is neither a product nor a
        /// default color. Otherwise it makes a color material from the product's DisplayColor, or
        /// from defColor when there is no product.
        /// </summary>
        private static ShapeMaterial GetAssignmentMaterial(IAssignment ag, Nullable<uint> defColor, IShapeGetMaterial matObj, Gartatec.Fep.Model.Striking striking)
        {
            if (ag == null) return null;
            var pr = ag.FirstProduct;

            if (pr == null && !defColor.HasValue)
                return null;

            uint cl = (pr == null) ? defColor.Value : pr.DisplayColor;
            return matObj.CreateColor(cl, striking);
        }

        public static Model3d GetSegmentLine(IFepSegmentLine sl, IShapeGetMaterial matObj)
        {
            if (sl == null) return null;

            var pln = sl.Parent as IPolyLine;
            // The parent polyline's pen color is the fallback, so a segment line with an
            // assignment but no product still gets a color. When the parent is not a polyline, the
            // fixed value shown here is used.
            uint defc = (pln == null) ? 0xff000000 : pln.LinePen.Color;
            ShapeMaterial ma = GetAssignmentMaterial(sl.LinearAssignment, defc, matObj, Gartatec.Fep.Model.Striking.LineItem);
            if (ma == null) return null;

            Mesh3d mesh = Mesh3d.CreatePrism(_poly_segmentline, sl.GeoLine, GetMatrix3d(sl), true, true);
            return Gartatec.Fep.Model.ShapeModel3d.FromMeshMaterial(sl, mesh, ma);
        }

        public static Model3d GetSegmentEnd(IFepSegmentLine sl, IShapeGetMaterial matObj)
        {
            if (sl == null || !sl.CountAssignmentPos.HasValue) return null;
            return GetCountAssignmentModel(sl.CountAssignment, null, sl.CountAssignmentPos.Value, matObj);
        }

        /// <summary>
        /// Draws a count marker at pt. A product with a symbol gets a symbol mesh, and any other
        /// case gets a small circular disc colored by the assignment.
        /// </summary>
        private static Model3d GetCountAssignmentModel(IAssignment ag, Nullable<uint> defColor, Point2d pt, IShapeGetMaterial matObj)
        {
            ShapeMaterial ma = null;
            // A null assignment leaves sbl null, so GetAssignmentMaterial returns null. The method
            // then returns before ag.AssignShape is read.
            IProduct prd = ag == null ? null : ag.FirstProduct;
            IconSymbol sbl = (prd == null ? null : prd.Symbol);

            if (null != sbl)
                ma = matObj.GetMaterial(ag.AssignShape, sbl, prd.SymbolColor, Gartatec.Fep.Model.Striking.CountItem);
            else
                ma = GetAssignmentMaterial(ag, defColor, matObj, Gartatec.Fep.Model.Striking.CountItem);
            if (ma == null) return null;

            if (null != sbl)
            {
                Vector2d vBlk;
                IPlanCount pcnt = ag.AssignShape as IPlanCount;
                // The symbol size and direction come from the plan count shape when there is one.
                // Otherwise they use the product's SymbolSize pointing along Angle.Right.
                if (pcnt != null) vBlk = pcnt.SymbolVector;
                else vBlk = new Vector2d(prd.SymbolSize, Angle.Right);

                IShape sd = ag.AssignShape;
                Mesh3d ms3 = GetSymbolMesh(sd, pt, vBlk, ma);

                return Gartatec.Fep.Model.ShapeModel3d.FromMeshMaterial(ag.AssignShape, ms3, ma);
            }

            // The disc is a prism of the count circle profile. It runs from 1 to 5 units along the
            // shape's Z direction, as mapped by its matrix, above the transformed point, so it
            // sits just above the plane.
            Matrix3d m = GetMatrix3d(ag.AssignShape);
            Vector3d mz = Vector3d.NormalZ;
            m.Transform(ref mz);
            Point3d ptt = m.Transform(pt);

            Mesh3d mesh = Mesh3d.CreatePrism(_poly_countCircle, ptt + mz, ptt + mz * 5, true, true);
            return Gartatec.Fep.Model.ShapeModel3d.FromMeshMaterial(ag.AssignShape, mesh, ma);
        }

        public static Model3d GetPolyLineEnd(IFepPolyLine pl, IShapeGetMaterial matObj)
        {
            // Polyline ends, segment ends and plan counts all need a CountAssignmentPos to be
            // placed. Without one, no marker is produced.
            if (pl == null || !pl.CountAssignmentPos.HasValue) return null;
            return GetCountAssignmentModel(pl.EndCountAssignment, null, pl.CountAssignmentPos.Value, matObj);
        }

        public static Model3d GetPlanCount(IPlanCount pl, IShapeGetMaterial matObj)
        {
            if (pl == null || !pl.CountAssignmentPos.HasValue) return null;
            return GetCountAssignmentModel(pl.CountAssignment, null, pl.CountAssignmentPos.Value, matObj);
        }
    }
}
