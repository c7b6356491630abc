/*
 * Renders a floor-plan layer onto an Android canvas and computes the bounds and coordinate mapping
 * used to fit it in a view. The LayerContext overload of Draw paints unselected content under the
 * plain scheme, then the doors of selected rooms, then selected shapes under the selected scheme,
 * then cut highlights. Each drawing step brackets its work with a matching PushDrawScheme and
 * PopDrawScheme on the shared DrawerManager, whose ViewOption flags decide which element groups
 * are drawn and measured. GetCoordinate sizes a view by calling GetLayerBound twice, first to get
 * a scale and then to get an offset at that scale.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Gartatec.Fep.Model;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Views;
using Android.Graphics;
using Gartatec.GeometryLib;
using Gartatec.Droid.Utils;
using Gartatec.Measurement;
using Gartatec.Geometries;
using Gartatec.Fep.Modeling;
using Gartatec.Production;
using Gartatec.Fep.Preferences;
using Gartatec.Utilities;
using Gartatec.Fep.FepModel;
using Gartatec.ValvoLio;

namespace Gartatec.Fep.Drawing
{
    public static class LayerDrawer
    {
        /// <summary>
        /// Sizes for the product summary are in dip and become pixels through DeviceUtil.Dip2Px at
        /// draw time.
        /// </summary>
        static readonly float ProductSummaryMargin = 12.0f;
        static readonly float ProductSummarySize = 24.0f;
        static readonly float ProductSummaryPadding = 6.0f;
        /// <summary>
        /// Shared by both Draw overloads, so a context draw and a plain layer draw never run at the
        /// same time. DrawImage does not take it.
        /// </summary>
        static Object LayerDraweLock = new Object();

        /// <summary>
        /// Starts from Normal and merges in Selected and each lock flag the model has. A null
        /// model, or a model that is not an IFepModel, gives only Normal, plus Selected when
        /// selected is true.
        /// </summary>
        public static DrawScheme GetDrawScheme(IFepModel model, bool selected)
        {
            DrawScheme scheme = DrawScheme.Normal;
            if (selected)
            {
                scheme = DrawScheme.Union(DrawScheme.Selected, scheme);
            }

            if (model == null)
            {
                return scheme;
            }
            if (model.IsPlanLocked)
            {
                scheme = DrawScheme.Union(DrawScheme.PlanLocked, scheme);
            }
            if (model.IsSeamLocked)
            {
                scheme = DrawScheme.Union(DrawScheme.SeamLocked, scheme);
            }
            if (model.IsImageLocked)
            {
                scheme = DrawScheme.Union(DrawScheme.ImageLocked, scheme);
            }

            return scheme;
        }

         
        /// <summary>
        /// Order matters because later calls paint over earlier ones. Selected shapes come after
        /// the unselected content, so they appear on top of it.
        /// </summary>
        public static void Draw(this LayerContext layerContext, Canvas canvas)
        {
            lock (LayerDraweLock)
            {

                // Both early returns happen before any scheme is pushed, so the scheme stack stays
                // balanced.
                if (!DrawerManager.ViewOption.DiagramVisible)
                {
                    return;
                }

                ILayer layer = layerContext.Layer;
                if (layer == null)
                {
                    return;
                }

                Coordinate coordinate = layerContext.Coordinate; 


                // The unselected pass uses the model's lock flags without Selected.
                DrawerManager.PushDrawScheme(GetDrawScheme(layer.Model as IFepModel, false));

                // Only rooms that pass IsNormalRoom are drawn here. Selected rooms are left for
                // the highlighted pass, and rooms outside the clip are skipped.
                layer.Rooms.Where(r => IsNormalRoom(r, layerContext, canvas)).Draw(canvas, coordinate);
                if (DrawerManager.ViewOption.ElevationVisible)
                {
                    layer.TopElevations.Draw(canvas, coordinate);
                }
                if (DrawerManager.ViewOption.NoteVisible)
                {
                    layer.Notes.Draw(canvas, coordinate);
                }
                if (DrawerManager.ViewOption.RulerVisible)
                {
                    layer.Dimensions.Draw(canvas, coordinate);
                }
                layer.Stairs.Draw(canvas, coordinate);
                if (DrawerManager.ViewOption.HandwritingVisible)
                {
                    layer.Handwritings.Draw(canvas, coordinate);
                }
                if (DrawerManager.ViewOption.HighlighterVisible)
                {
                    layer.Highlighters.Draw(canvas, coordinate);
                }
                if (DrawerManager.ViewOption.MarkupVisible)
                {
                    layer.Markups.Draw(canvas, coordinate);
                }

                // Pops the scheme pushed above before the selected scheme is pushed.
                DrawerManager.PopDrawScheme();

                // Selected shapes that are also in HiddenShapes are left out of both the door pass
                // and the highlighted pass.
                ReadOnlyCollection<IShape> hidderShapes = layerContext.HiddenShapes;
                IEnumerable<IShape> selectedShapes = layerContext.GetValidSelectedShapes()
                    .Where(s => !hidderShapes.Contains(s));

                //choose bring up doors of selected rooms 
                layer.Rooms.Where(r => selectedShapes.Contains(r) && r.IsActive)
                    .SelectMany(r => r.OwnWallUnits.Where(wu => wu is IDoor))
                    .Cast<IDoor>().Draw(canvas, coordinate);

                //Draw selected shapes with highlight
                DrawerManager.PushDrawScheme(GetDrawScheme(layer.Model as IFepModel, true));
                // Draws under a scheme that includes Selected, with the model's lock flags merged
                // in.
                selectedShapes.DrawSelected(canvas, layerContext);
                DrawerManager.PopDrawScheme();


                // Only highlight shapes that are ICut are drawn, and they are drawn last so they
                // sit above everything else.
                foreach (ICut cut in layerContext.HighlightShapes.Where(s => s is ICut))
                {
                    cut.DrawHighlight(canvas, layerContext);
                }
            }
        }

        /// <summary>
        /// Returns true only when the room is not in the selection and its device-space bounds
        /// overlap the canvas clip.
        /// </summary>
        private static bool IsNormalRoom(IRoom room, LayerContext layerContext, Canvas canvas)
        {
            if (room == layerContext)
            {
                return false;
            }

            if (layerContext.Selection.Contains(room))
            {
                return false;
            }
            Coordinate coordinate = layerContext.Coordinate;

            // The room's logical bounds are converted to device pixels so they can be compared
            // with the canvas clip rectangle.
            Rect bound = coordinate.LogicalToDevice(room.GetBounds(coordinate)).ToRect();

            Rect clipBounds = new Rect();
            // If the canvas reports an empty clip, GetClipBounds returns false and the room is
            // treated as off-screen.
            if (!canvas.GetClipBounds(clipBounds) || !Rect.Intersects(clipBounds, bound))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Draws only shapes whose type is DrawImage, under the unselected scheme, and does not
        /// take the drawing lock.
        /// </summary>
        public static void DrawImage(this LayerContext layerContext, Canvas canvas)
        {
            if (!DrawerManager.ViewOption.DiagramVisible)
            {
                return;
            }

            ILayer layer = layerContext.Layer;
            if (layer == null)
            {
                return;
            }

            Coordinate coordinate = layerContext.Coordinate; 

            DrawerManager.PushDrawScheme(GetDrawScheme(layer.Model as IFepModel, false));
            layerContext.GetAllShapes(). Where(shape => shape.ShapeType == ShapeType.DrawImage).Draw(canvas, coordinate);
            DrawerManager.PopDrawScheme();
        }

        /// <summary>
        /// Stacks the summary down from the top-left corner, offset by margin plus offsetX and
        /// offsetY. An optional total-area line comes first, then one swatch row per product.
        /// </summary>
        public static void DrawProductSummary(this ILayer layer, Context context, Paint paint, Canvas canvas, IEstimateArea eatimateArea, float offsetX, float offsetY)
        {
            if (!DrawerManager.ViewOption.ProductSummaryVisible)
            {
                return;
            }

            // For example, if Dip2Px doubles values, the 12 dip margin becomes 24 px and each
            // product row advances by (24 + 6) × 2 = 60 px.
            int margin = DeviceUtil.Dip2Px(context, ProductSummaryMargin);
            float leftX = margin + offsetX;
            float topY = margin + offsetY;

            // Each row is one swatch plus padding tall, which leaves a gap between swatches.
            int productWidth = DeviceUtil.Dip2Px(context, ProductSummarySize + ProductSummaryPadding);

            DrawerManager.DrawScheme.SetDefaultPaint(paint);

            // The total-area line is skipped when the layer has no rooms, and the product rows
            // then start at the margin.
            if (DrawerManager.ViewOption.TotalAreaVisible && layer.Rooms.Count() > 0)
            {
                Point2d point = new Point2d(leftX, topY);
                DrawTotalArea(context, canvas, layer.Rooms, point, paint);
                // Moves the rows down 11 dip below the total-area text.
                topY += DeviceUtil.Dip2Px(context, 11.0f);
            }

            // Tile patterns and multi-products get no row. Only the remaining assigned products
            // are listed, in enumeration order.
            foreach (IProduct product in eatimateArea.AssignedProducts.Where(p=> !(p is ITilePattern)  && !( p is IMultiProduct)))
            {
                DrawProduct(context, canvas, product, eatimateArea, leftX, topY, paint);
                topY += productWidth;
            }
        }

        /// <summary>
        /// Sums every room's area, formats it with Measure, and inserts it into the total_floor
        /// string resource.
        /// </summary>
        static void DrawTotalArea(Context context, Canvas canvas, IEnumerable<IRoom> rooms, Point2d point, Paint paint)
        {
            string strArea = Measure.AreaToString(rooms.Sum(r => r.GetArea()));
            string strTotalArea = context.GetString (Resource.String.total_floor, strArea);
            canvas.DrawString(strTotalArea, point, paint);

        }

        /// <summary>
        /// The caller's paint is reset and reconfigured here, so its settings on entry do not carry
        /// over. Save and Restore keep canvas state changes from leaking out.
        /// </summary>
        static void DrawProduct(Context context, Canvas canvas, IProduct product, IEstimateArea estimateArea, float x, float y, Paint paint)
        {
            int size = DeviceUtil.Dip2Px(context, ProductSummarySize);
            
            canvas.Save();
            RectF rect = new RectF(x, y, x + size, y + size);
            // The swatch is filled with the product's display color and then outlined in black
            // using the same rectangle.
            paint.Reset();
            paint.SetStyle(Paint.Style.Fill);
            paint.Color = product.DisplayColor.ToColor();
            canvas.DrawRect(rect, paint);
            paint.Color = Color.Black;
            paint.SetStyle(Paint.Style.Stroke);
            canvas.DrawRect(rect, paint);

            // A second reset clears the stroke style before the paint is set up for text.
            paint.Reset();
            paint.AntiAlias = true;
            paint.TextSize = DeviceUtil.Dip2Px(context, 12.0f);
            IEstimateResult result = estimateArea.GetEstimateResult(product, false, false);
            // A product that is not a roll gets an empty spec, which leaves two spaces between the
            // ID and the waste ratio.
            string str = string.Format("{0} {1} {2} {3}", product.FepID, GetProductSpec(product),
                result.WasteRatioString, result.UsageString);
            // The text starts one margin to the right of the swatch. Its baseline sits one text
            // height below the swatch top.
            canvas.DrawString(str,
                x + size + DeviceUtil.Dip2Px(context, ProductSummaryMargin), y + (int)paint.GetTextHeight(), paint);
            canvas.Restore();
        }

        /// <summary>
        /// Gives the roll width, followed by the horizontal and vertical repeats only when both are
        /// positive. For example, a width of 100 with repeats 0 and 50 yields only the width.
        /// </summary>
        static string GetProductSpec(IProduct product)
        {
            IRollProduct rollProduct = product as IRollProduct;
            if (rollProduct == null)
            {
                return string.Empty;
            }
            if (rollProduct.HoriRepeat > 0 && rollProduct.VertRepeat > 0)
            {
                return string.Format("{0} ({1} * {2})", Measure.LengthToString(rollProduct.Width)
                    , Measure.LengthToString(rollProduct.HoriRepeat)
                    , Measure.LengthToString(rollProduct.VertRepeat));
            }
            return Measure.LengthToString(rollProduct.Width);
        }


        /// <summary>
        /// Draws every room, with no clip test, selection pass or scheme push. The
        /// diagram-visibility flag is not checked here.
        /// </summary>
        public static void Draw(this ILayer layer, Canvas canvas, Coordinate coordinate)
        {
            lock (LayerDraweLock)
            {
                layer.Rooms.Draw(canvas, coordinate);
                layer.Stairs.Draw(canvas, coordinate);

                if (DrawerManager.ViewOption.HandwritingVisible)
                {
                    layer.Handwritings.Draw(canvas, coordinate);
                }
                if (DrawerManager.ViewOption.NoteVisible)
                {
                    layer.Notes.Draw(canvas, coordinate);
                }
                if (DrawerManager.ViewOption.RulerVisible)
                {
                    layer.Dimensions.Draw(canvas, coordinate);
                }
                if (DrawerManager.ViewOption.HighlighterVisible)
                {
                    layer.Highlighters.Draw(canvas, coordinate);
                }
                if (DrawerManager.ViewOption.MarkupVisible)
                {
                    layer.Markups.Draw(canvas, coordinate);
                }
            }
        }

        /// <summary>
        /// 获取图层的坐标系.
        /// </summary>
        /// <param name="layer">图层.</param>
        /// <param name="width">要绘制的窗口宽度.</param>
        /// <param name="height">要绘制的窗口高度.</param>
        /// <param name="margin">边缘宽度.</param>
        /// <returns>坐标系.</returns>
        public static Coordinate GetCoordinate(this ILayer layer, int width, int height, float margin = 8, bool includeDrawImage = false)
        {
            // Scale is taken from the bounds of a default coordinate. The bounds are then measured
            // again at that scale to get the offset. Draw images are excluded by default here,
            // unlike the GetLayerBound default.
            Coordinate coordinate = new Coordinate();
            RectF layerBound = layer.GetLayerBound(coordinate, includeDrawImage);
            // A layer with zero width or height has no usable coordinate, so callers must handle
            // null.
            if (layerBound.Width() == 0 || layerBound.Height() == 0)
            {
                return null;
            }
            // 比例.
            float scale = Math.Min((width - 2f * margin) / layerBound.Width(), (height - 2f * margin) / layerBound.Height());

            // For example, with width 400, height 300, margin 8 and a layer bound of 100 × 50,
            // scale = min(384/100, 284/50) = 3.84. If the bound grows linearly to 384 × 192, the x
            // offset is -Left + 8 and the y offset is -Top + 8 + (300 - 192 - 16)/2 = -Top + 54,
            // which centres the layer vertically.
            coordinate.Scale = scale;
            //重新计算区域大小.
            layerBound = layer.GetLayerBound(coordinate, includeDrawImage);
            //偏移量.
            coordinate.Offset = new Point2d(
                -layerBound.Left + margin + (width - layerBound.Width() - 2f * margin) / 2f,
                -layerBound.Top + margin + (height - layerBound.Height() - 2f * margin) / 2f);
            // The offset centres the scaled bound inside the margins on both axes.
            return coordinate;
        }

        /// <summary>
        /// 获取图层在指定坐标系中的大小.
        /// </summary>
        /// <param name="layer">图层.</param>
        /// <param name="coordinate">指定坐标体系.</param>
        /// <param name="includeDrawImage">是否包含底图.</param>
        /// <returns>区域大小.</returns>
        public static RectF GetLayerBound(this ILayer layer, Coordinate coordinate, bool includeDrawImage = true)
        {
            // Starts from the drawing's logical bounds, then grows them to cover each draw image.
            Rect2d rect = layer.GetLayerRect2dWithoutDrawImage(coordinate);

            if (includeDrawImage)
            {
                // Images whose bitmap cannot be loaded are skipped and do not affect the bounds.
                foreach (IDrawImage image in layer.DrawImages)
                {
                    var bmp = DrawImageManager.GetBitmap(image);
                    if (bmp == null)
                    {
                        continue;
                    }
                    int bmpWidth;
                    int bmpHeight;
                    DrawImageManager.GetBitmapSize(image, out bmpWidth, out bmpHeight);

                    RectF rc = new RectF(0, 0, bmpWidth, bmpHeight);
                    // The bitmap's pixel rectangle is mapped through the image's stored matrix,
                    // and the result is united with the logical bounds before the conversion to
                    // device space.
                    image.MatrixData.ToMatrix().MapRect(rc);
                    rect = RectHelper.Union(rect, rc.ToRect2d());
                }
            }

            return coordinate.LogicalToDevice(rect).ToRectF();
        }

        public static RectF GetLayerBoundWithoutDrawImage(this ILayer layer, Coordinate coordinate)
        {
            Rect2d rect = layer.GetLayerRect2dWithoutDrawImage(coordinate);
            return coordinate.LogicalToDevice(rect).ToRectF();
        }

        /// <summary>
        /// Rooms, stairs and dimensions are always included. Handwriting, notes, markups and
        /// highlighters count only when their view option is on, so the bounds change as those
        /// options are toggled.
        /// </summary>
        public static Rect2d GetLayerRect2dWithoutDrawImage(this ILayer layer, Coordinate coordinate)
        {

            Rect2d rect = new Rect2d();
            foreach (IRoom room in layer.Rooms)
            {
                rect = rect.Union(room.GetBounds(coordinate));
            }

            if (DrawerManager.ViewOption.HandwritingVisible)
            {
                foreach (ITopHandwriting handwrite in layer.Handwritings)
                {
                    rect = rect.Union(handwrite.GetBounds(coordinate));
                }
            }

            foreach (IStairway stairway in layer.Stairs)
            {
                rect = rect.Union(stairway.GetStairwayBounds());
            }

            // Dimensions are measured even when the ruler is hidden.
            foreach (ITopDimensioning dimension in layer.Dimensions)
            {
                rect = rect.Union(dimension.GetBounds(coordinate));
            }

            if (DrawerManager.ViewOption.NoteVisible)
            {
                foreach (ITopNote note in layer.Notes)
                {
                    rect = rect.Union(note.GetBounds(coordinate));
                }
            }

            if (DrawerManager.ViewOption.MarkupVisible)
            {
                foreach (ITopMarkup markup in layer.Markups)
                {
                    rect = rect.Union(GetMarkupBound(markup, coordinate));
                }
            }

            if (DrawerManager.ViewOption.HighlighterVisible)
            {
                foreach (ITopHighlighter markup in layer.Highlighters)
                {
                    rect = rect.Union(GetMarkupBound(markup, coordinate));
                }
            }

            return rect;
        }

        /// <summary>
        /// Returns the mark's stored bounding rectangle as it stands. The coordinate is not applied
        /// to it.
        /// </summary>
        static Rect2d GetMarkupBound(IMark makr, Coordinate coordinate)
        {
            return makr.BoundingRect.Value;
        }
    }
}
