/*
 * Draws an elevation shape and its floor, and highlights it when selected. A normal draw paints
 * floor elevations, then the floor, then dimensions, then the label, and later items cover earlier
 * ones. The selected draw adds a thick blue outline and, when walls are visible, each wall under
 * its own layout transform from the layer context. Whether the elevation or floor counts as active
 * comes from the owning room, and inactive parts are drawn at DeactivateAlpha. All drawing shares
 * the inherited Paint and ReusePath, which each step reconfigures before use.
 */
using System.Collections.Generic;
using Android.Graphics;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.Droid.Utils;

namespace Gartatec.Fep.Drawing
{
    public class ElevationDrawer : ShapeDrawer
    {
        protected override void DoDraw(Canvas canvas, IShape shape, Coordinate coordinate)
        {
            // The shape must be an IElevation; the cast result is used without a check.
            var elevation = shape as IElevation;
            elevation.FloorElevations.Draw(canvas, coordinate);
            DrawFloor(canvas, elevation.Floor as IFepFloor, coordinate);
            canvas.DrawDimension(elevation.Floor.GeoRegion, coordinate, IsElevationActivated(elevation), Paint);
            DrawLabel(canvas, elevation, coordinate, Paint);
        }

        protected override void DoDrawSelected(Canvas canvas, IShape shape, LayerContext layerContext)
        {
            var elevation = shape as IElevation;
            DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
            Paint.Color = Color.Blue;
            Paint.StrokeWidth = 8.0f;
            // Alpha is assigned after Color, so the outline is dimmed for inactive rooms instead
            // of taking Blue's full opacity.
            Paint.Alpha = IsElevationActivated(elevation) ? DrawerManager.DrawScheme.Alpha : DrawerManager.DrawScheme.DeactivateAlpha;
            var path = ShapeDrawHelper.CreatePath(elevation.Floor.GeoRegion, layerContext.Coordinate, ReusePath);
            canvas.DrawPath(path, Paint);
            if (DrawerManager.ViewOption.WallVisible)
            {
                DrawWalls(canvas, elevation, layerContext);
            }
        }

        private void DrawWalls(Canvas canvas, IElevation elevation, LayerContext layerContext)
        {
            // Layouts are matched to walls by position, so the list must have at least one entry
            // per wall, in the same order as elevation.Walls.
            List<Matrix2d> wallLayouts = layerContext.GetPrismWallsLayout(elevation);
            int index = 0;
            foreach (IWall wall in elevation.Walls)
            {
                // Save and Restore around each Concat keep one wall's transform from adding to the
                // next wall's.
                canvas.Save();
                canvas.Concat(wallLayouts[index++].ToMatrix());
                wall.Draw(canvas, layerContext.Coordinate);
                canvas.Restore();
            }
        }

        private void DrawFloor(Canvas canvas, IFepFloor floor, Coordinate coordinate)
        {
            // An active floor draws its plan regions, and an inactive one draws only a faint
            // outline in their place.
            if (IsElevationActivated(floor))
            {
                floor.PlanRegions.Draw(canvas, coordinate);
            }
            else
            {
                DrawDeactivateFloor(canvas, floor, coordinate);
            }

            // Floor lines need both the linear and general assignment options on, and plan counts
            // need both the general and count options on; annotation areas are drawn either way.
            if (DrawerManager.ViewOption.LinearAssignmentVisible)
            {
                if (DrawerManager.ViewOption.AssignmentVisible)
                {
                    floor.FloorLines.Draw(canvas, coordinate);
                }
            }

            if (DrawerManager.ViewOption.AssignmentVisible)
            {
                if (DrawerManager.ViewOption.CountAssignmentVisible)
                {
                    floor.PlanCounts.Draw(canvas, coordinate);
                }
            }

            AnnotationAreaDrawer.DrawAnnotationArea(floor, canvas, coordinate);
        }

        private void DrawDeactivateFloor(Canvas canvas, IFepFloor floor, Coordinate coordinate)
        {
            // Default stroke at the floor's 1 px default width, dimmed to DeactivateAlpha.
            DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
            Paint.Alpha = DrawerManager.DrawScheme.DeactivateAlpha;
            var path = ShapeDrawHelper.CreatePath(floor.GeoRegion, coordinate, ReusePath);
            canvas.DrawPath(path, Paint);
        }

        private static void DrawLabel(Canvas canvas, IElevation elevation, Coordinate coordinate, Paint paint)
        {
            // The label position is stored in logical units and converted to device pixels before
            // drawing.
            Point2d p = coordinate.LogicalToDevice(elevation.LabelPosition);
            canvas.DrawLabel(elevation.Label, (float)p.X, (float)p.Y, coordinate, IsElevationActivated(elevation), paint);
        }

        private static bool IsElevationActivated(IShape shape)
        {
            // An elevation's room is its parent, and a floor's is its grandparent. Any other
            // shape, or a missing room, counts as active.
            if (shape is IElevation)
            {
                IRoom room = shape.Parent as IRoom;
                if (null != room)
                {
                    return room.IsActive;
                }
            }
            else if (shape is IFepFloor)
            {
                IRoom room = shape.Parent.Parent as IRoom;
                if (null != room)
                {
                    return room.IsActive;
                }
            }
            return true;
        }
    }
}
