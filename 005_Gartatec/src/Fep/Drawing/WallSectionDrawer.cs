/*
 * Draws wall sections. Normal drawing fills the section's region together with the wall units of
 * its floor line under the even-odd rule, then strokes some of its edges. Highlighting fills the
 * same kind of region set in blue. When the section belongs to a room, the units come from the
 * room and are filtered by floor line; otherwise only the section's own region is filled. The
 * drawer passes its inherited Paint and reusable Path to static extension methods, which reset
 * both before use.
 */
using System.Linq;
using Android.Graphics;
using Gartatec.Fep.Model;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Color = Android.Graphics.Color;
using Point = Gartatec.GeometryLib.Point2d;
namespace Gartatec.Fep.Drawing
{
    public class WallSectionDrawer:ShapeDrawer
    {
        protected override void DoDraw(Canvas canvas, IShape shape, Coordinate coordinate)
        {
            if (shape is IWallSection wallSection)
            {
                // The shared ReusePath is passed in and is reset inside Draw, so state from the
                // previous shape does not carry over.
                wallSection.Draw(canvas,coordinate,Paint,ReusePath);
            }
        }

        /// <summary>
        /// 墙的选中状态与踢脚线互斥，
        /// 所以此绘制时不需要管踢脚线的选中状态。
        /// 踢脚线的选中状态在<see cref="WallSectionDrawerExt"/>中处理
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="shape"></param>
        /// <param name="layerContext"></param>
        protected override void DoDrawHighlight(Canvas canvas, IShape shape, LayerContext layerContext)
        {
            if (shape is IWallSection wallSection)
            {
                wallSection.Draw(canvas, layerContext.Coordinate, Color.Blue, Paint, ReusePath);
            }
        }

        protected override void DoDrawSelected(Canvas canvas, IShape shape, LayerContext layerContext)
        {
            // Selection drawing is left entirely to the base drawer.
            base.DoDrawSelected(canvas, shape, layerContext);
        }

    }

    public static class WallSectionDrawerExt
    {
        public static void Draw(this IWallSection wallSection, Canvas canvas, Coordinate coordinate, Paint paint, Path path)
        {
            path.Reset();
            // Under the even-odd rule, a point is filled only if it lies inside an odd number of
            // the added outlines. A wall unit lying wholly inside the section's region is crossed
            // twice and is left unfilled, as a hole.
            path.SetFillType(Path.FillType.EvenOdd);

            ShapeDrawHelper.BuildPath( ((IAreaShape)wallSection).GeoRegion, path, coordinate);
            // Union drops units that appear in both the own and dock lists. A unit added twice
            // would cancel itself out under even-odd and never show.
            foreach (var unit in wallSection.FloorLine.OwnWallUnits.Union(wallSection.FloorLine.DockWallUnits))
            {
                ShapeDrawHelper.BuildPath(((IAreaShape)unit).GeoRegion, path, coordinate);
            }

            DrawerManager.DrawScheme.SetWallFillPaint(paint);
            canvas.DrawPath(path, paint);

            DrawerManager.DrawScheme.SetDefaultStrokePaint(paint);
            var lineCount = ((IAreaShape)wallSection).GeoRegion.Lines.Count;
            // Only edges from index 2 to lineCount - 2 are stroked. With 4 lines that is index 2
            // alone; with 6 lines it is indices 2, 3 and 4.
            if (4 == lineCount)
            {
                DrawHelper.DrawLine(canvas, ((IAreaShape)wallSection).GeoRegion.Lines[2], coordinate, paint);
                return;
            }
            for (int i = 2; i < lineCount - 1; i++)
            {
                DrawHelper.DrawLine(canvas, ((IAreaShape)wallSection).GeoRegion.Lines[i], coordinate, paint);
            }

        }

        public static void Draw(this IWallSection wallSection, Canvas canvas, Coordinate coordinate, Color color, Paint paint, Path path)
        {

            var room = wallSection.Parent as IRoom;

            // For a section inside a room, every unit of the room whose FloorLine is the same
            // object as the section's is added to the highlight path.
            if (room != null)
            {
                path.Reset();
                ShapeDrawHelper.BuildPath( ((IAreaShape)wallSection).GeoRegion, path, coordinate);
                foreach (var unit in room.OwnWallUnits.Union(room.DockWallUnits))
                {
                    if (unit.FloorLine == wallSection.FloorLine)
                    {
                        ShapeDrawHelper.BuildPath(((IAreaShape)unit).GeoRegion, path, coordinate);
                    }
                }

                DrawerManager.DrawScheme.SetDefaultFillPaint(paint);
                paint.Color = color;
                canvas.Save();
                canvas.DrawPath(path, paint);
                canvas.Restore();
                return;
            }

            // Without a room parent, only the section's own region is filled in the highlight
            // color.
            canvas.Save();
            DrawerManager.DrawScheme.SetDefaultFillPaint(paint);
            paint.Color = color;
            DrawHelper.DrawPolygon(canvas, ((IAreaShape)wallSection).GeoRegion, coordinate, paint);
            canvas.Restore();
        }
    }
}
