/*
 * Outlines a window's region in the default stroke style, resetting the shared path first so that
 * earlier windows' contours are not drawn again.
 */
using Android.Graphics;
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;

namespace Gartatec.Fep.Drawing
{
    public class WindowDrawer : ShapeDrawer
    {
        protected override void DoDraw(Canvas canvas, IShape shape, Coordinate coordinate)
        {
            var window = shape as IWindow;
            ReusePath.Reset();
            ShapeDrawHelper.BuildPath(window.GeoRegion, ReusePath, coordinate);
            DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
            canvas.DrawPath(ReusePath, Paint);
        }
    }
}
