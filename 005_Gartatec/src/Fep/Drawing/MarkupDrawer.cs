/*
 * Draws markup shapes (arrows, clouds, lines, ovals, closed polygons and image symbols) by
 * dispatching on the markup type, with every routine reconfiguring the shared inherited Paint
 * before use. Symbol images are loaded once and kept in a cache keyed by file path and color. SVG
 * files are rasterized with Svg.Skia and tinted through a blend filter unless the markup color
 * equals the clear value, and other files are decoded by BitmapFactory. The cache lasts until
 * Clear is called.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using Android.Content.Res;
using Android.Graphics;
using Android.Content;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Model;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using SkiaSharp;
using SkiaSharp.Views.Android;
using Svg.Skia;
using AssetManager = Android.Content.Res.AssetManager;
using Path = Android.Graphics.Path;
using Point = Gartatec.GeometryLib.Point2d;
using RectF = Android.Graphics.RectF;
using System.IO;
using Color = Android.Graphics.Color;
using Point2d = Gartatec.GeometryLib.Point2d;

namespace Gartatec.Fep.Drawing
{
    /// <summary>
    /// 标注绘制
    /// </summary>
    public class MarkupDrawer : ShapeDrawer
    {
        /// <summary>
        /// The cache key ignores the target size, so a symbol is rasterized at the size of its
        /// first draw, and later draws of the same file and color rescale that bitmap.
        /// </summary>
        private Dictionary<int, Bitmap> _svgBitmap = new Dictionary<int, Bitmap>();
        /// <summary>
        /// When a markup's color equals this value, SVG symbols are rendered in their own colors
        /// instead of being tinted.
        /// </summary>
        private const int _clearColor = 0xffffff;

        /// <summary>
        /// 缩放SVG的比例
        /// </summary>
        public float SvgScale { get; set; } = 1;

        /// <summary>
        /// Emptying the cache makes the next draw of each symbol load it again and rasterize it at
        /// the size current at that time.
        /// </summary>
        public void Clear()
        {
            _svgBitmap.Clear();
        }

        protected override void DoDraw(Canvas context, IShape shape, Coordinate coordinate)
        {
            if (!(shape is IMarkup markup))
            {
                return;
            }

            bool isClear = (markup.Color == _clearColor);

            var shapeColor = markup.Color.ToColor();

            // Markup types without a case here are skipped and draw nothing.
            switch (markup.MarkupType)
            {
                case MarkupType.Arrow:
                    {
                        DrawArrow(context, coordinate, markup, shapeColor);
                    }
                    break;
                case MarkupType.Cloud:
                    {
                        DrawCloud(context, coordinate, markup, shapeColor);
                    }
                    break;
                case MarkupType.Line:
                    {
                        DrawLine(context, coordinate, markup, shapeColor);
                    }
                    break;
                case MarkupType.Oval:
                    {
                        DrawOval(context, coordinate, markup, shapeColor);
                    }
                    break;
                case MarkupType.Polygon:
                    {
                        DrawPolygon(context, coordinate, markup, shapeColor);
                    }
                    break;
                case MarkupType.Symbol:
                    {
                        DrawSymbol(context, coordinate, markup,isClear, shapeColor);
                    }
                    break;
            }
        }

        //箭头=线+尖角
        private void DrawArrow(Canvas context, Coordinate coordinate, IMarkup markup, Color color)
        {
            context.Save();
            DrawerManager.DrawScheme.SetDefaultPaint(Paint);
            Paint.StrokeWidth = (float)markup.Thickness * coordinate.Scale;
            Paint.Color = color;

            // Only Points[0] (tail) and Points[1] (tip) are used, so an arrow needs at least two
            // points.
            DrawHelper.DrawLine(context, markup.Points[0], markup.Points[1], coordinate, Paint);

            var start = markup.Points[0];
            var end = markup.Points[1];

            //计算角尖点
            var diagonal = GeoApiLine.GetPointOnPosition(new Line2d(end, start), coordinate.DeviceToLogical(markup.Thickness * coordinate.Scale * 5));
            var diagonalEnd = diagonal;

            //计算两个角
            Point2d.RotateAt(ref diagonal, end, new Angle(0.5235987755982988));
            Point2d.RotateAt(ref diagonalEnd, end, new Angle(-0.5235987755982988));

            // The point is rotated the same angle each way around the tip, which gives two barbs
            // symmetric about the shaft, each drawn as a line out from the tip.
            DrawHelper.DrawLine(context, end, diagonal, coordinate, Paint);
            DrawHelper.DrawLine(context, end, diagonalEnd, coordinate, Paint);
            // The dot at the tip uses Thickness/2 as its radius without multiplying by Scale,
            // unlike the stroke width above.
            DrawHelper.DrawCircle(context, coordinate.LogicalToDevice(end), (float)markup.Thickness / 2, Paint, color,color);

            context.Restore();
        }

        //椭圆形
        private void DrawOval(Canvas context, Coordinate coordinate, IMarkup markup, Color color)
        {
            context.Save();
            var width = (float)markup.Thickness * coordinate.Scale;

            DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
            Paint.StrokeWidth = width;
            Paint.Color = color;

            //画一个椭圆
            var rectDevice = coordinate.LogicalToDevice(markup.BoundingRect.Value);
            var rectF = rectDevice.ToRectF();
            // The oval is inscribed in the markup's bounding rectangle after it is converted to
            // device space, and the markup must have a bounding rectangle.
            context.DrawOval(rectF, Paint);
            context.Restore();
        }

        private void DrawSymbol(Canvas context, Coordinate coordinate, IMarkup markup,bool isClear, Color color)
        {
            var icon = markup.Symbol;
            var path = icon.Content;
            double radian = markup.SymbolVector.Radian;

            // Only symbols whose content is a path to an existing file are drawn; anything else
            // returns before any canvas state changes.
            if (!icon.IsContentFile || !File.Exists(path))
            {
                return;
            }

            //获取矩形1.计算矩形宽和高
            var rectDevice = coordinate.LogicalToDevice(markup.BoundingRect.Value);
            var width = rectDevice.Width;
            var height = rectDevice.Height;

            //1.计算矩形新的顶点坐标
            //获取矩形中心点，并更新矩形左上角坐标使得旋转后中心点不变
            double dx = -width / 2d;
            double dy = -height / 2d;
            // The rectangle is centered on the origin so that, after the canvas is moved to the
            // slot's center, rotating about the origin turns the image about that center.
            RectF rectF = new RectF((float)dx, (float)dy, (float)(dx + width), (float)(dy + height));

            var bitmap = LoadBitmap(path, rectF,isClear,color);
            if (bitmap == null)
            {
                return;
            }


            context.Save();
            // Canvas.Rotate takes degrees and turns clockwise on screen, so the radian is
            // converted and negated. Restore undoes both the translation and the rotation.
            context.Translate((float)rectDevice.Center.X, (float)rectDevice.Center.Y);
            //构造旋转矩阵
            context.Rotate(-(float)(radian * 180 / Math.PI));

            // Letterboxing when the bitmap and rect aspect ratios differ. For example, with a 100x50 rect and a 40x40
            // bitmap, scaleWidth is 2.5 and scaleHeight is 1.25, so 50 is removed from the width
            // and the rect becomes 50 wide, inset by 25 on each side.
            if (MathF.Abs(rectF.Width() * bitmap.Height - rectF.Height() * bitmap.Width) > 0)
            {
                var scaleWidth = rectF.Width() / bitmap.Width;
                var scaleHeight = rectF.Height() / bitmap.Height;
                if (scaleWidth > scaleHeight)
                {
                    var deleteWidth = rectF.Width() - scaleHeight * bitmap.Width;
                    var line = rectF.Left + deleteWidth / 2;
                    rectF = new RectF(line, rectF.Top, line + rectF.Width() - deleteWidth, rectF.Top + rectF.Height());
                }
                else
                {
                    var deleteHeight = rectF.Height() - scaleWidth * bitmap.Height;
                    var line = rectF.Top + deleteHeight / 2;
                    rectF = new RectF(rectF.Left, line, rectF.Left + rectF.Width(), line + rectF.Height() - deleteHeight);
                }
            }

            var src = new Rect(0, 0, bitmap.Width, bitmap.Height);
            DrawerManager.DrawScheme.SetDefaultPaint(Paint);
            context.DrawBitmap(bitmap, src, rectF, Paint);
            context.Restore();
        }

        private Bitmap LoadBitmap(string pictureSrc, RectF rect,bool isClear,Color color)
        {
            // unchecked lets the multiply-and-add wrap around instead of throwing on overflow.
            var HashCode =unchecked( 17 * pictureSrc.GetHashCode() + color.GetHashCode());
            if (_svgBitmap.TryGetValue(HashCode, out var value))
            {
                return value;
            }

            // The extension check is case-sensitive, so a file ending in ".SVG" goes through
            // BitmapFactory instead.
            if (System.IO.Path.GetExtension(pictureSrc).Equals(".svg"))
            {
                value = GetSvgSymbolImage(pictureSrc, rect.ToSize2d(),isClear,color);
            }
            else
            {
                value = BitmapFactory.DecodeFile(pictureSrc);
            }

            // Failed loads are not cached, so a file that cannot be loaded is tried again on every
            // draw.
            if (value != null)
            {
                _svgBitmap.Add(HashCode, value);
            }

            return value;

        }

        /// <summary>
        /// Rasterizes an SVG at the slot size times SvgScale, rounded up. It scales the picture
        /// uniformly by the smaller of the two fit ratios and trims the empty band when the SVG is
        /// not square. For example, a 100x100 target with an 80x40 cull gives ratios 1.25 and 2.5
        /// and a scale of 1.25; emptyHeight is 100 - 40*1.25 = 50, so the bitmap is 100x50 and the
        /// picture fills it exactly.
        /// </summary>
        private Bitmap GetSvgSymbolImage(string file, Size2d size,bool isClear,Color color)
        {
            try
            {
                using(var svgParser=new SKSvg())
                {
                    using var svg = svgParser.Load(file);

                    SKRect cull = svg.CullRect;

                    Int32 width = (Int32)Math.Ceiling(size.Width * SvgScale);
                    Int32 height = (Int32)Math.Ceiling(size.Height * SvgScale);

                    SKSizeI skSize = new SKSizeI(width, height);
                    var svgWidthScale = width / cull.Width;
                    var svgHeightScale = height / cull.Height;
                    var min = MathF.Min(svgWidthScale, svgHeightScale);

                    if (MathF.Abs(cull.Width - cull.Height) > 0)
                    {
                        if (svgWidthScale > svgHeightScale)
                        {
                            var emptyWidth = (int)(skSize.Width - cull.Width * svgHeightScale);
                            skSize.Width -= emptyWidth;
                        }
                        else
                        {
                            var emptyHeight = (int)(skSize.Height - cull.Height * svgWidthScale);
                            skSize.Height -= emptyHeight;
                        }
                    }

                    var matrix = SKMatrix.CreateScale(min,min);

                    // The clear color skips tinting and keeps the SVG's own colors.
                    if(isClear)
                    {
                        using var image = SKImage.FromPicture(svg, skSize, matrix);
                        return image.ToBitmap();
                    }

                    // SrcIn blending with the markup color repaints every drawn pixel in that
                    // color while keeping the pixel's alpha, which turns the symbol into a
                    // single-color silhouette.
                    using (var paint = new SKPaint
                    {

                        ColorFilter = SKColorFilter.CreateBlendMode(color.ToSKColor(), SKBlendMode.SrcIn)
                    })
                    {
                        using var image = SKImage.FromPicture(svg, skSize, matrix, paint);
                        return image.ToBitmap();
                    }

                }
            }
            catch(Exception e)
            {
                // Any load or render exception is written to the console and turned into null,
                // which DrawSymbol treats as nothing to draw.
                Console.WriteLine(e);
                return null;
            }
        }

        //直线
        private void DrawLine(Canvas context, Coordinate coordinate, IMarkup markup, Color color)
        {
            context.Save();
            DrawerManager.DrawScheme.SetDefaultPaint(Paint);
            Paint.StrokeWidth = (float)markup.Thickness * coordinate.Scale;
            // Stroke style is forced here so the curved path is outlined and never filled.
            Paint.SetStyle(Paint.Style.Stroke);
            Paint.Color = color;


            var points = markup.Points;
            // This uses the same pairwise quadratic chaining as the highlighter; a markup with
            // zero or one point draws nothing.
            if (points.Count > 2)
            {
                var path = new Path();
                path.MoveTo(coordinate.LogicalToDevice(points[0]));
                int i = 1;
                for (; i < points.Count - 1; i += 2)
                {
                    var p1 = coordinate.LogicalToDevice(points[i]);
                    var p2 = coordinate.LogicalToDevice(points[i + 1]);
                    path.QuadTo((float)p1.X, (float)p1.Y, (float)p2.X, (float)p2.Y);
                }

                if (points.Count == i + 1)
                {
                    var p = coordinate.LogicalToDevice(points[points.Count - 1]);
                    path.LineTo(p);
                }

                context.DrawPath(path, Paint);
            }
            else if (points.Count == 2)
            {
                DrawHelper.DrawLine(context, points[0], points[1], coordinate, Paint);
            }

            context.Restore();
        }

        //多边形
        private void DrawPolygon(Canvas context, Coordinate coordinate, IMarkup markup, Color color)
        {
            // Open polygon markups are skipped entirely.
            if (!markup.IsClosed)
            {
                return;
            }

            context.Save();
            DrawerManager.DrawScheme.SetDefaultPaint(Paint);
            Paint.StrokeWidth = (float)markup.Thickness * coordinate.Scale;
            Paint.Color = color;
            var polygon = markup.GetPolygon();
            DrawHelper.DrawPolygon(context, polygon, coordinate, Paint);
            context.Restore();
        }

        /// <summary>
        /// 云线
        /// </summary>
        /// <param name="context"></param>
        /// <param name="coordinate"></param>
        /// <param name="markup"></param>
        /// <param name="color"></param>
        private void DrawCloud(Canvas context, Coordinate coordinate, IMarkup markup, Android.Graphics.Color color)
        {
            context.Save();
            DrawerManager.DrawScheme.SetDefaultPaint(Paint);
            // Cloud strokes are drawn at 80% of the usual markup width.
            Paint.StrokeWidth = (float)markup.Thickness * coordinate.Scale * 0.8f;
            Paint.Color = color;
            Paint.SetStyle(Paint.Style.Stroke);
            Paint.StrokeCap = Android.Graphics.Paint.Cap.Round;

            // Each scallop is a circular arc of radius 5 pixels times Scale; scale holds the same
            // length in logical units so edge vectors can be sized before conversion.
            float deviceDistance = 5 * coordinate.Scale;
            float deviceDistanceSqr = deviceDistance * deviceDistance;
            var scale = coordinate.DeviceToLogical(deviceDistance);

            var path = new Path();
            for (int i = 0; i < markup.Points.Count; i++)
            {
                // The last point wraps to the first, so the cloud is always traced as a closed
                // loop, including the edge from the last point back to the first.
                int j = i == markup.Points.Count - 1 ? 0 : i + 1;

                Point2d p1 = coordinate.LogicalToDevice(markup.Points[i]);
                Point2d p2 = coordinate.LogicalToDevice(markup.Points[j]);

                Vector2d v = markup.Points[j] - markup.Points[i];
                v.SetLength(scale);

                float angle1 = (float)(360 - (markup.Points[j] - markup.Points[i]).Angle.Degree);
                float angle2 = (float)(360 - (markup.Points[i] - markup.Points[j]).Angle.Degree);
                // angle1 is the edge direction and angle2 the reverse, both mirrored by 360 minus
                // to suit screen angles. For an edge along +x: angle1 = 360, angle2 = 180, sweep =
                // (360 - 180 - 360) % 360 = -180, so each scallop is a half circle starting from
                // the backward direction.
                float sweep = (angle1 - angle2 - 360) % 360;

                float stepX = (float)coordinate.LogicalToDevice(v.I * 2);
                // Each step is twice the arc radius, so successive arc centers sit one diameter
                // apart along the edge; stepY is negated to match the mirrored angles above.
                float stepY = -(float)coordinate.LogicalToDevice(v.J * 2);

                // The first center is half a step from p1, which starts the first arc at the
                // edge's start point.
                PointF currentPoint = new PointF((float)(p1.X + stepX / 2), (float)(p1.Y + stepY / 2));
                // Full arcs are added while more than one radius remains to p2. ArcTo links each
                // arc to the path's current point, and the path keeps growing across edges and is
                // drawn after each arc.
                while ((Math.Pow((p2.X - currentPoint.X), 2) + Math.Pow((p2.Y - currentPoint.Y), 2)) > deviceDistanceSqr)
                {
                    RectF ov = new RectF((currentPoint.X - deviceDistance), currentPoint.Y - deviceDistance, currentPoint.X + deviceDistance, currentPoint.Y + deviceDistance);
                    path.ArcTo(ov, angle2, sweep);
                    context.DrawPath(path, Paint);
                    currentPoint.X += stepX;
                    currentPoint.Y += stepY;
                }

                // Stepping back half a step gives the end of the last full arc; the closing arc
                // then spans from there to p2, with that remaining distance as its diameter.
                currentPoint.X -= stepX / 2;
                currentPoint.Y -= stepY / 2;

                PointF pCenter = new PointF((float)(p2.X + currentPoint.X) / 2, (float)(p2.Y + currentPoint.Y) / 2);
                var closingRadius = Math.Sqrt(Math.Pow((p2.X - currentPoint.X), 2) + Math.Pow((p2.Y - currentPoint.Y), 2)) / 2;

                RectF ov2 = new RectF((float)(pCenter.X - closingRadius), (float)(pCenter.Y - closingRadius), (float)(pCenter.X + closingRadius), (float)(pCenter.Y + closingRadius));
                path.ArcTo(ov2, angle2, sweep);
                context.DrawPath(path, Paint);
            }

            context.Restore();
        }
    }
}
