/*
 * Places and hit-tests bitmap images of a layer: an image's stored matrix is followed by the
 * Coordinate's transform, the bitmap's pixel rectangle is mapped through that result, and points
 * are tested against the mapped box.
 */
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Android.Graphics;
using System.Linq;

namespace Gartatec.Utilities
{
    public static class DrawImageHelper
    {
        public static Matrix GetTransform(this IDrawImage drawImage, Coordinate coordinate)
        {
            Matrix matrix = drawImage.MatrixData.ToMatrix();
            // PostConcat applies the Coordinate transform after the image's own matrix.
            matrix.PostConcat(coordinate.GetTransform());
            return matrix;
        }

        public static RectF GetDrawImageRect(this IDrawImage drawImage, Coordinate coordinate)
        {
            DrawImageManager.GetBitmapSize(drawImage, out int width, out int height);
            Matrix matrix = drawImage.GetTransform(coordinate);
            RectF rectF = new RectF(0, 0, width, height);
            // MapRect replaces the rectangle with the axis-aligned bounds of its mapped corners,
            // so a rotated image gives a box larger than its pixels.
            matrix.MapRect(rectF);
            return rectF;
        }

        public static bool HitTestDrawImage(this IDrawImage drawImage, Coordinate coordinate, Point2d point)
        {
            RectF rect = drawImage.GetDrawImageRect(coordinate);
            // ToPoint yields an integer Android Point, so the tested position carries no fraction.
            Point p = point.ToPoint();
            return rect.Contains(p.X, p.Y);
        }

        public static IDrawImage HitTestDrawImage(this LayerContext layerContext, Point2d point)
        {
            // Walking backwards returns the last matching image in the list; null when none
            // contains the point.
            foreach (var drawImage in layerContext.Layer.DrawImages.Reverse())
            {
                if (drawImage.HitTestDrawImage(layerContext.Coordinate, point))
                {
                    return drawImage;
                }
            }
            return null;
        }
    }
}
