/*
 * Turns model shapes into 3D geometry during a shape enumeration. EnumrateShape tests each shape
 * against a fixed list of types in order and appends the geometry built by FepModel3d or
 * ShapeModel3d, resolving materials through GetMat. Only the first matching test is acted on, so a
 * shape implementing several of these interfaces is built once, by the earliest branch. Every
 * branch, and the fall-through, returns false. Stair plan regions also get riser or tread
 * surfaces, depending on the covering style of the enclosing stairway.
 */
using Gartatec.GeometryLib;
using Gartatec.GeometryLib.G3d;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.FepModel
{
    public class FepModel3dEnumObj : Shape3dEnumObj
    {
        public FepModel3dEnumObj(IShapeGetMaterial matObj) : base(matObj) { }

        public override bool EnumrateShape(IShape shape)
        {
            // Tested before IPlanRegion, so a shape that is both is built only as a stair plan
            // region.
            if (shape is IStairPlanRegion)
            {
                AddStairPlanRegion(shape as IStairPlanRegion);
                return false;
            }
            if (shape is IFepStairStringer)
            {
                Append(FepModel3d.GetStairStringer(shape as IFepStairStringer, GetMat));
                return false;
            }
            if (shape is IPlanRegion)
            {
                Append(FepModel3d.GetPlanRegion(shape as IPlanRegion, GetMat));
                return false;
            }
            if (shape is IWallLayerBorder)
            {
                var border = shape as IWallLayerBorder;
                AddModel(border, border.GeoBorderRegion, 0d);
                return false;
            }
            if (shape is IFloor)
            {
                // The orientation sign is 1 when IsShapeOnCeiling returns null and -1 otherwise;
                // ceilings and walls below use the same rule.
                AddAreaModel(shape as IFloor, Shape.IsShapeOnCeiling(shape) == null ? 1 : -1);
                return false;
            }
            if (shape is ICeiling)
            {
                AddAreaModel(shape as ICeiling, Shape.IsShapeOnCeiling(shape) == null ? 1 : -1);
                return false;
            }
            if (shape is IWall)
            {
                AddAreaModel(shape as IWall, Shape.IsShapeOnCeiling(shape) == null ? 1 : -1);
                // Walls get their auxiliaries in addition to the area model.
                Append(ShapeModel3d.GetWallAuxiliaries(shape as IWall, GetMat));
                return false;
            }
            if (shape is IElevation)
            {
                Append(ShapeModel3d.GetElevationMissingWalls(shape as IElevation, GetMat));
                return false;
            }
            if (shape is IWallUnit)
            {
                Append(ShapeModel3d.GetWallUnit(shape as IWallUnit, GetMat));
                // The cast gives null when the wall unit is not an IFepDoor.
                Append(FepModel3d.GetTransition(shape as IFepDoor, GetMat));
                return false;
            }
            if (shape is IFepSegmentLine)
            {
                Append(FepModel3d.GetSegmentLine(shape as IFepSegmentLine, GetMat));
                Append(FepModel3d.GetSegmentEnd(shape as IFepSegmentLine, GetMat));
                return false;
            }
            // Only the direct parent is checked here, while the plan count test below goes through
            // GetParentShape.
            if (shape is IFepPolyLine && !(shape.Parent is IAnnotationArea))
            {
                Append(FepModel3d.GetPolyLineEnd(shape as IFepPolyLine, GetMat));
                return false;
            }
            if (shape is IPlanCount && Shape.GetParentShape<IAnnotationArea>(shape) == null)
            {
                Append(FepModel3d.GetPlanCount(shape as IPlanCount, GetMat));
                return false;
            }
            var markup = shape as IMarkup;
            // Only Symbol markups produce geometry; other markup types fall through.
            if (markup != null && markup.MarkupType == MarkupType.Symbol
                && !(shape.Parent is IAnnotationArea))
            {
                Append(ShapeModel3d.GetMarkupSymbol(shape as IMarkup, GetMat));
                return false;
            }
            // Unmatched shapes add nothing.
            return false;
        }

        protected void AddStairPlanRegion(IStairPlanRegion stpr)
        {
            Append(FepModel3d.GetStairPlanRegion(stpr, GetMat));
            // Riser or tread surfaces are added only when the region sits under an IFepStairway;
            // other styles add just the plan region.
            var sw = Shape.GetParentShape<IFepStairway>(stpr);
            if (sw != null)
            {
                if (sw.CoveringStyle == StairCoveringStyle.RiseOnly)
                {
                    // In RiseOnly style the region's source shapes are stair lines, and the owning
                    // step of each gets area geometry.
                    foreach (IShape sh in sw.GetStairRegionSource(stpr))
                    {
                        IStairLine sl = sh as IStairLine;
                        IStairStep step = sl == null ? null : sl.Parent as IStairStep;
                        Append(ShapeModel3d.GetAreaShape(step, GetMat));
                    }
                }
                else if (sw.CoveringStyle == StairCoveringStyle.TreadOnly)
                {
                    // In TreadOnly style the sources are steps; each one's tread line and unit
                    // rise height size a rectangle.
                    foreach (IShape sh in sw.GetStairRegionSource(stpr))
                    {
                        IStairStep step = sh as IStairStep;
                        IStairLine sl = step == null ? null : step.TreadLine;
                        IStairUnit stu = step == null ? null : step.Parent as IStairUnit;
                        // Steps without a tread line or stair unit, or with a rise under 0.1, are
                        // skipped; a rise of 0.05 yields no surface.
                        if (sl == null || stu == null || stu.RiseHeight < 0.1)
                            continue;
                        Polygon2d poly = new Polygon2d(
                            new Rect2d(new Size2d(sl.GeoLine.Length, stu.RiseHeight)));
                        Append(ShapeModel3d.GetRegion(poly,
                            Shape3d.GetStairRiseMatrix(step), step, GetMat));
                    }
                }
            }
        }
    }
}
