/*
 * Draws a seam as separate line segments in device space, solid for length seams and dashed for
 * every other type, and skips seams whose room ancestor is inactive.
 */
using Android.Graphics;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;

namespace Gartatec.Fep.Drawing
{
    public class SeamDrawer : ShapeDrawer
    {
        protected override void DoDraw(Canvas canvas, IShape shape, Coordinate coordinate)
        {
            var seam = shape as ISeam;
            if (seam.Parent.Parent.Parent is IRoom room && !room.IsActive)
                return;
            DrawerManager.DrawScheme.SetSeamPaint(Paint);

            // Setting a null effect clears any dash left on the shared Paint by an earlier dashed
            // seam.
            DashPathEffect dpe = seam.SeamType == SeamType.LengthSeam
                ? null
                : DrawScheme.DashSeam;
            Paint.SetPathEffect(dpe);

            CreateSeamPath(ReusePath, seam, coordinate);
            canvas.DrawPath(ReusePath, Paint);
        }

        public static void CreateSeamPath(Path path, ISeam seam, Coordinate coordinate)
        {
            // Reset discards the previous seam's contours. Each line gets its own MoveTo, so the
            // segments are not joined to each other.
            path.Reset();
            foreach (var line in seam.Lines)
            {
                path.MoveTo(coordinate.LogicalToDevice(line.GeoLine.From));
                path.LineTo(coordinate.LogicalToDevice(line.GeoLine.To));
            }
        }
    }
}
