/*
 * Renders a floor's plan regions or a wall's own drawing into an offscreen Bitmap and turns it
 * into a TextureInfo. The result is null when nothing carries a product or border, when
 * IsToUseTexture is off, or when the bounds round to zero size, and callers then fall back to
 * colours. CreateImage pads the bitmap to power-of-two dimensions, so the ratios record how much
 * of it the drawing fills.
 */
using Android.Graphics;
using Java.IO;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Drawing3D;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;
using System.Linq;

namespace Gartatec.Fep.Drawing3D
{
    public static class TextureUtil
    {
        /// <summary>
        /// Returns null for a wall without a Parent. Otherwise it draws when any plan region in any
        /// layer region has a product, or when any border line has a geometric border region.
        /// </summary>
        public static TextureInfo GetWallImage(Model.IWall wall)
        {
            if (wall.Parent == null)
            {
                return null;
            }

            bool hasPlanRegion = wall.WallLayers.OfType<IFepWallLayer>().ToArray()
                .SelectMany(l => l.Regions).OfType<IFepWallLayerRegion>().ToArray()
                .SelectMany(r => r.PlanRegions).ToArray().Any((pr) => { return pr.HasProduct; });
            var hasBorder = wall.WallLayers.SelectMany(l => l.BorderLines).Any((b) => { return b.GeoBorderRegion != null; });
            if (hasPlanRegion || hasBorder)
            {
                var coordinate = new Coordinate();
                coordinate.Scale = 2;
                var logicBounds = wall.GeoRegion.BoundingRect;

                // Logical bounds are mapped to device units, and the bitmap is drawn in that
                // space.
                var deviceBounds = coordinate.LogicalToDevice(logicBounds).ToRectF();
                var bmp = DrawWall(wall, coordinate, deviceBounds);

                if (bmp == null) return null;

                var t = TextureInfo.FromImage(bmp);
                // Fraction of the padded bitmap holding the drawing; for example, 300 device units
                // in a 512 bitmap gives about 0.586.
                t.WidthRadio = deviceBounds.Width() / bmp.Width;
                t.HeightRadio = deviceBounds.Height() / bmp.Height;

                // The bitmap is disposed once FromImage has copied its pixels into the int array.
                bmp.Dispose();

                return t;
            }

            return null;
        }

        /// <summary>
        /// Only plan regions with a product trigger drawing; the floor is cast to IFepFloor to
        /// reach them.
        /// </summary>
        public static TextureInfo GetFloorImage(IFloor floor)
        {
            var planRegions = (floor as IFepFloor).PlanRegions.ToArray();

            bool hasPlanRegion = planRegions.Any((pr) => { return pr.HasProduct; });
            if (!hasPlanRegion)
            {
                return null;
            }

            var coordinate = new Coordinate();
            coordinate.Scale = 2;
            var logicBounds = floor.GeoRegion.BoundingRect;

            var deviceBounds = coordinate.LogicalToDevice(logicBounds).ToRectF();
            var bmp = DrawPlanRegions(planRegions, coordinate, deviceBounds);

            if (bmp == null) return null;

            var t = TextureInfo.FromImage(bmp);
            t.WidthRadio = deviceBounds.Width() / bmp.Width;
            t.HeightRadio = deviceBounds.Height() / bmp.Height;

            bmp.Dispose();

            return t;
        }

        private static Bitmap DrawPlanRegions(IPlanRegion[] planRegions, Coordinate coordinate, RectF bounds)
        {
            return CreateImage(bounds, (c) =>
            {
                foreach(var pr in planRegions)
                {
                    pr.Draw(c, coordinate);
                }
            });
        }

        private static Bitmap DrawWall(Model.IWall wall, Coordinate coordinate, RectF bounds)
        {
            return CreateImage(bounds, (c) =>
            {
                wall.Draw(c, coordinate);
            });
        }

        /// <summary>
        /// Rounds each side up to the next power of two: 300 becomes 512 (log2 about 8.23, ceiling
        /// 9), while 256 stays 256. A side of 0 gives Pow(2, -infinity) = 0, and a side of 0.5
        /// gives 2^-1 truncated to 0, so both return null.
        /// </summary>
        private static Bitmap CreateImage(RectF bounds, System.Action<Canvas> action)
        {
            if (!Shape3DFactoryDroid.IsToUseTexture)
            {
                return null;
            }

            int width = (int)System.Math.Pow(2, System.Math.Ceiling(System.Math.Log(bounds.Width(), 2)));
            int height = (int)System.Math.Pow(2, System.Math.Ceiling(System.Math.Log(bounds.Height(), 2)));
            if (width == 0 || height == 0) return null;

            var bmp = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
            using (var canvas = new Android.Graphics.Canvas(bmp))
            {
                canvas.Save();
                // The whole bitmap is filled white, including the padding beyond the bounds.
                canvas.DrawColor(Android.Graphics.Color.White);
                canvas.Restore();

                // The Normal scheme is pushed before drawing and popped right after it, confining
                // the change to this drawing.
                DrawerManager.PushDrawScheme(DrawScheme.Normal);

                // Moves the bounds' top-left corner to the bitmap origin, so the drawing fills the
                // top-left corner that WidthRadio and HeightRadio describe.
                canvas.Translate(-bounds.Left, -bounds.Top);

                action?.Invoke(canvas);

                DrawerManager.PopDrawScheme();
            }

            return bmp;
        }

    }
}
