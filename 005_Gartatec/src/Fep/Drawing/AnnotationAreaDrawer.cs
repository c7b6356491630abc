/*
 * Draws an annotation area onto an Android canvas, one layer at a time, each layer switched on or
 * off by its flag in DrawerManager.ViewOption. Layers are drawn in a fixed order: polylines,
 * notes, dimensions, handwriting, markups, then highlighters. Later layers paint over earlier
 * ones, so highlighters and markups end up on top.
 */
using Android.Graphics;
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;

namespace Gartatec.Fep.Drawing
{
    /// <summary>
    /// 标注图层绘图
    /// </summary>
    public static class AnnotationAreaDrawer
    {
        /// <summary>
        /// 标注图层绘图
        /// </summary>
        /// <param name="area">标注图</param>
        /// <param name="context">画布</param>
        /// <param name="coordinate">坐标转换</param>
        public static void DrawAnnotationArea(this IAnnotationArea area, Canvas context, Coordinate coordinate)
        {
            // A null area is allowed and draws nothing, so callers need not check first.
            if (area == null)
            {
                return;
            }

            // The flags are read on every call, so changing a ViewOption flag takes effect on the
            // next redraw without any other step.
            if (DrawerManager.ViewOption.SegmentVisible)
            {
                area.PolyLines.Draw(context, coordinate);
            }

            if (DrawerManager.ViewOption.NoteVisible)
            {
                foreach (var note in area.Notes)
                {
                    note.Draw(context, coordinate);
                }
            }

            if (DrawerManager.ViewOption.DimensionLineVisible)
            {
                foreach (var dimensioning in area.Dimensions)
                {
                    dimensioning.Draw(context, coordinate);
                }
            }

            if (DrawerManager.ViewOption.HandwritingVisible)
            {
                foreach (var handwriting in area.Handwritings)
                {
                    handwriting.Draw(context, coordinate);
                }
            }

            // Markups and highlighters come last so they cover segments, notes, dimensions and
            // handwriting where they overlap; reordering these blocks changes what is visible on
            // top.
            if (DrawerManager.ViewOption.MarkupVisible)
            {
                area.Markups.Draw(context, coordinate);
            }

            if (DrawerManager.ViewOption.HighlighterVisible)
            {
                area.Highlighters.Draw(context, coordinate);
            }
        }
    }
}
