/*
 * Renders a layer to a white bitmap thumbnail. The thumbnail view option is active while the
 * coordinate is fitted and the layer is drawn. The model overloads draw the first layer at 200×200
 * by default.
 */
using Android.Graphics;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model
{
    public static class ModelGraphicsExtensions
    {
        public static Bitmap GetThumbnail(this IModel model)
        {
            return GetThumbnail(model, 200, 200);
        }

        public static Bitmap GetThumbnail(this IModel model, int width, int height)
        {
            // The model must have at least one layer.
            return GetThumbnail(model.Layers[0], width, height);
        }

        public static Bitmap GetThumbnail(this ILayer layer, int width, int height)
        {
            var bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
            var canvas = new Android.Graphics.Canvas(bitmap);
            canvas.DrawColor(Color.White);

            // Pushed before GetCoordinate so that both fitting and drawing use the thumbnail
            // option, then popped to restore the previous option.
            DrawerManager.PushViewOption(ViewOption.Thumbnail);
            var coordinate = LayerDrawer.GetCoordinate(layer, width, height);
            // Without a coordinate, the returned bitmap stays plain white.
            if (coordinate != null)
                LayerDrawer.Draw(layer, canvas, coordinate);
            DrawerManager.PopViewOption();

            return bitmap;
        }
    }
}
