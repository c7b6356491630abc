/*
 * Builds 3D placement matrices for shapes that sit on stairs, and decides which top-level shapes
 * count as 3D. GetFepFoldableMatrix passes stair plan regions on to GetStairPlanRegionMatrix. That
 * method finds the step behind the region and places the region on the step's rise line. It then
 * tilts, turns or stretches the region according to the stair's covering style.
 * GetFepInStairMatrix gives a plan count the tread matrix of the step that holds its position.
 * Null means no matrix applies.
 */
using System;
using System.Collections.Generic;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.GeometryLib.G3d;

namespace Gartatec.Fep.FepModel
{
    public static class FepShape3d
    {
        public static Matrix3d GetFepFoldableMatrix(IFoldable fd)
        {
            if (fd == null) return null;

            // Only stair plan regions get a matrix here; any other foldable gives null.
            IStairPlanRegion spr = fd as IStairPlanRegion;
            if (spr != null) return GetStairPlanRegionMatrix(spr);

            return null;
        }

        public static Matrix3d GetStairPlanRegionMatrix(IStairPlanRegion spr)
        {
            IFepStairway stair = spr == null ? null : spr.Stair;
            if (stair == null) return null;

            // Only the first source shape decides the step; a stair line source is resolved to the
            // step that owns it.
            IList<IShape> src = stair.GetStairRegionSource(spr);
            if (src == null || src.Count == 0) return null;

            IStairUnit par = Shape.GetParentShape<IStairUnit>(src[0]);

            IStairStep step = src[0] as IStairStep;
            IStairLine line = src[0] as IStairLine;
            if (line != null) step = Shape.GetParentShape<IStairStep>(line);

            if (step == null) return null;

            Rect2d rect = ((IAreaShape)spr).GeoRegion.BoundingRect;
            Matrix3d result = new Matrix3d();
            // Both calls are appended, so the region is first turned to the rise line's direction
            // about Z and then moved to the line's start point.
            result.Rotate(Vector3d.NormalZ, (step.RiseLine.GeoLine.To - step.RiseLine.GeoLine.From).Angle, 
                Matrix3dOrder.Matrix3dOrderAppend);
            result.Translate(new Vector3d(step.RiseLine.GeoLine.From), Matrix3dOrder.Matrix3dOrderAppend);

            switch (stair.CoveringStyle)
            {
                case StairCoveringStyle.Waterfall:
                case StairCoveringStyle.TreadAndRise:
                    {
                        // Example: tread width 30, nosing 2 and rise 14 give bottom 28, slope
                        // length sqrt(784 + 196) ≈ 31.30 and angle atan(0.5) ≈ 0.464 rad. The
                        // region is tilted by that angle about X and stretched by 31.30 /
                        // rect.Height.
                        double bottom = par.TreadWidth - Shape3d.GetStairStepNosing(par);
                        double height = Math.Sqrt(bottom * bottom + par.RiseHeight * par.RiseHeight);

                        double ang = Math.Atan(par.RiseHeight / bottom);
                        result.Rotate(Vector3d.NormalX, new Angle(ang), Matrix3dOrder.Matrix3dOrderPrepend);
                        result.Scale(0, height / rect.Height, 0, Matrix3dOrder.Matrix3dOrderPrepend);
                    }
                    break;
                case StairCoveringStyle.TreadOnly:
                    // Tread-only covering lies flat, so only the turn and move onto the rise line
                    // are used.
                    return result;
                case StairCoveringStyle.RiseOnly:
                    // This is prepended, so it turns the region in its own coordinates before it
                    // is moved onto the rise line.
                    result.Rotate(Vector3d.NormalX, Angle.Up, Matrix3dOrder.Matrix3dOrderPrepend);
                    break;
                case StairCoveringStyle.Fullwrap:
                    // The stretch factor is tread width over the region's bounding height.
                    result.Scale(0, par.TreadWidth/rect.Height, 0, Matrix3dOrder.Matrix3dOrderPrepend);
                    break;

            }

            return result;
        }

        public static Matrix3d GetFepInStairMatrix(IShape shape)
        {
            IPlanCount pc = shape as IPlanCount;
            if (pc == null) return null;

            IStairUnit par = pc.Parent as IStairUnit;
            if (par == null) return null;

            foreach (IStairStep step in par.Steps)
            {
                // Steps are checked in order, and the first one whose containment test is
                // non-negative gives the result.
                if (step.GeoRegion.Contains(pc.Position) >= 0)
                    return Shape3d.GetStairTreadMatrix(step);
            }

            return null;
        }

        public static bool IsTopShape3D(ITopLevelShape ts)
        {
            if (ts == null) return false;

            if (Shape3d.IsTopShape3D(ts)) return true;

            // Besides Shape3d's own test, extended shapes that are plan counts also count as 3D.
            if (ts.ShapeType == ShapeType.Extended && ts is IPlanCount)
                return true;

            return false;
        }
    }
}
