/*
 * Draws the auto-close guide lines of either kind of auto-close manager as blue strokes, using a
 * Paint the caller supplies. The two overloads do the same work and differ only in the manager
 * type they accept.
 */
using Android.Graphics;
using Gartatec.Fep.AutoClose;
using Gartatec.Fep.Views;

namespace Gartatec.Fep.Drawing
{
    /// <summary>
    /// 绘制自动闭合标志。
    /// </summary>
    public static class AutoCloseManagerDrawer
    {
        public static void Draw(this AutoCloseManager autoCloseManager, Canvas canvas, Coordinate coordinate, Paint paint)
        {
            // The supplied Paint is set to the scheme's default stroke before color and width are
            // overridden, so whatever the caller left on it does not carry into these lines.
            DrawerManager.DrawScheme.SetDefaultStrokePaint(paint);
            paint.Color = Color.Blue;
            // The width grows with the view scale. For example, Scale 2 gives a 10-pixel stroke.
            paint.StrokeWidth = 5 * coordinate.Scale;
            foreach (var line in autoCloseManager.AutoImplements)
            {
                DrawHelper.DrawLine(canvas, line, coordinate, paint);
            }

        }

        public static void Draw(this AutoCloseElevationManager autoCloseManager, Canvas canvas, Coordinate coordinate, Paint paint)
        {
            DrawerManager.DrawScheme.SetDefaultStrokePaint(paint);
            paint.Color = Color.Blue;
            paint.StrokeWidth = 5 * coordinate.Scale;
            foreach (var line in autoCloseManager.AutoImplements)
            {
                DrawHelper.DrawLine(canvas, line, coordinate, paint);
            }
        }
    }
}
