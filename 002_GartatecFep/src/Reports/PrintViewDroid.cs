/*
 * Draws report-page content onto an Android Canvas. It turns generic print primitives (images,
 * lines, rectangles, text, a trial watermark) into canvas calls, and DrawExtended sends domain
 * print objects to private drawers: layer diagrams, roll cuts, unfolded rooms and stairways, 3D
 * views, product legends, and room detail walls and floors. Most drawers fit their content into
 * the object's ActualRect the same way. They project the content bound at scale 1, take the
 * smaller of the width and height ratios as zoom, project again and set Coordinate.Offset to
 * centre it. Two Paint fields are shared by every call, so each method reconfigures _paint before
 * drawing. Canvas transforms and pushed DrawerManager view options are always undone with Restore
 * and PopViewOption.
 */
using System;
using System.IO;
using System.Linq;
using Android.Graphics;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Drawing3D;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.FepPrint;
using Gartatec.Fep.Model;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.Measurement;
using Gartatec.M2CloudClient;
using Gartatec.M2CloudData;
using Gartatec.Print;

namespace Gartatec.Fep.Reports {
    /// <summary>
    /// Implements the platform hooks of PrintView and the logical/device coordinate helpers of
    /// IFepPrintView for Android canvases.
    /// </summary>
    public class PrintViewDroid : PrintView, IFepPrintView {
        /// <summary>
        /// Scratch paint reused by every drawing and measuring method; its settings last only until
        /// the next method resets or reconfigures it.
        /// </summary>
        private readonly Paint _paint;
        /// <summary>
        /// Used only for roll-cut labels and never configured in this class beyond construction.
        /// </summary>
        private readonly Paint _rollCutPaint;


        /// <summary>
        /// Stored as width and height in portrait form; PaperWidth and PaperHeight swap the two
        /// when the page is landscape.
        /// </summary>
        public Size2d PaperSize { get; set; }

        public bool IsLandscape { get; set; }

        /// <summary>
        /// Inverse view of IsLandscape with no storage of its own, so setting either property
        /// changes both.
        /// </summary>
        public bool IsPortrait {
            get { return !IsLandscape; }
            set { IsLandscape = !value; }
        }

        public PrintViewDroid() {
            _paint = new Paint();
            _rollCutPaint = new Paint();
            // Default size of 637.5 wide by 825 high, in the units PaperWidth and PaperHeight
            // return.
            PaperSize = new Size2d(637.5, 825);
            // Orientation is read from the global setting once, at construction; later changes to
            // that setting do not reach an existing instance.
            IsPortrait = Gartatec.ValvoLio.Setting.Setting.IsPrintTemplatePortrait;
        }

        #region override
        /// <summary>
        /// Example: with PaperSize 637.5 x 825, portrait gives 825 and landscape gives 637.5.
        /// </summary>
        public override double PaperHeight {
            get {
                if (IsPortrait)
                    return PaperSize.Height;
                return PaperSize.Width;
            }
        }

        public override double PaperWidth {
            get {
                if (IsPortrait)
                    return PaperSize.Width;
                return PaperSize.Height;
            }
        }

        /// <summary>
        /// Fixed value, independent of any device or printer.
        /// </summary>
        public override double PrinterDCPixelPerInch {
            get { return 96; }
        }

        /// <summary>
        /// Print preferences are neither applied nor saved on this platform; both hooks are empty.
        /// </summary>
        public override void ApplyPrefer(IPrintSetting ps) { }

        public override void SavePrefer(IPrintSetting ps) { }

        /// <summary>
        /// Sends a print object to its drawer by runtime type, checking types in the order written
        /// and stopping at the first match. Objects of any other type, or a dc that is not a
        /// Canvas, draw nothing.
        /// </summary>
        public override void DrawExtended(object dc, PrintObj obj) {
            var canvas = dc as Canvas;
            if (canvas == null) return;
            var diagram = obj as PrintDiagram;
            if (diagram != null) {
                DrawDiagram(canvas, diagram);
                return;
            }
            var rollCut = obj as PrintRollCut;
            if (rollCut != null) {
                DrawRollCut(canvas, rollCut);
                return;
            }
            var unfold = obj as PrintUnfold;
            if (unfold != null) {
                DrawUnfold(canvas, unfold);
                return;
            }
            var diagram3D = obj as PrintDiagram3D;
            if (diagram3D != null) {
                DrawDiagram3D(canvas, diagram3D);
                return;
            }
            var legend = obj as PrintProductLegend;
            if (legend != null) {
                PrintProductLegend(canvas, legend);
                return;
            }
            var roomDetailWall = obj as PrintRoomDetailWall;
            if(roomDetailWall != null)
            {
                DrawRoomDetailWall(canvas, roomDetailWall);
                return;
            }
            var roomDetailFloor = obj as PrintRoomDetailFloor;
            if(roomDetailFloor != null)
            {
                DrawRoomDetailFloor(canvas, roomDetailFloor);
                return;
            }
        }

        /// <summary>
        /// Loads the image at a resolution capped by the larger side of rc, then scales it to fit
        /// rc with its aspect ratio kept and centres it. Example: rc 200x100 and a 400x400 bitmap
        /// give zoom min(0.5, 0.25) = 0.25, so a 100x100 image at rc.Left + 50, rc.Top.
        /// </summary>
        public override void DrawImage(object dc, string url, RectPrt rc, ImageHoriAlign horAlign,
            ImageVertAlign vertAlign, Rotation rotation) {
            if (string.IsNullOrEmpty(url)) return;
            if (rc == null || rc.IsEmpty) return;
            var canvas = dc as Canvas;
            if (canvas == null) return;

            var size = (int)Math.Max(rc.Width, rc.Height);
            // Files ending in ".xml" hold base64 text of the image bytes; any other path is
            // decoded directly as an image file.
            var image = IsXmlFile(url)
                ? FromXml(url, size)
                : BitmapHelper.FromFileLessThanSize(url, size);
            if (image == null) return;

            _paint.Reset();
            var zoom = Math.Min(rc.Width / image.Width, rc.Height / image.Height);
            var width = zoom * image.Width;
            var height = zoom * image.Height;
            var left = (int)(rc.Left + (rc.Width - width) / 2);
            var top = (int)(rc.Top + (rc.Height - height) / 2);
            var right = left + (int)width;
            var bottom = top + (int)height;

            canvas.DrawBitmap(image, null, new Rect(left, top, right, bottom), _paint);
            // The bitmap is loaded fresh on every call and released as soon as it is drawn, so no
            // native bitmap memory is kept between calls.
            image.Recycle();
        }

        public override void DrawLine(object dc, PrintPen pen, PointPrt ptFrom, PointPrt ptTo) {
            var canvas = dc as Canvas;
            // A null pen means nothing is drawn, not a default line.
            if (canvas == null || pen == null) return;
            _paint.Reset();
            _paint.Color = pen.Color.ToColor();
            _paint.StrokeWidth = (float)pen.Thickness;
            canvas.Save();
            canvas.DrawLine((float)ptFrom.X, (float)ptFrom.Y, (float)ptTo.X, (float)ptTo.Y, _paint);
            canvas.Restore();
        }

        /// <summary>
        /// Fills with color first and then strokes with pen, so the outline lies on top of the
        /// fill. Returns early when rc is null or when both color and pen are null.
        /// </summary>
        public override void DrawRect(object dc, PrintPen pen, uint? color, RectPrt rc) {
            if (rc == null || color == null && pen == null) return;
            var canvas = dc as Canvas;
            if (canvas == null) return;

            canvas.Save();

            Rect rect = rc.ToRect();
            if(color != null)
            {
                // The draw scheme sets fill style in place of Reset, so any other paint settings
                // left by a previous call are kept unless the scheme overrides them.
                DrawerManager.DrawScheme.SetDefaultFillPaint(_paint);
                _paint.Color = color.Value.ToColor();
                canvas.DrawRect(rect, _paint);
            }
            if(pen != null)
            {
                DrawerManager.DrawScheme.SetDefaultStrokePaint(_paint);
                _paint.Color = pen.Color.ToColor();
                // The outline is always 1 wide; pen.Thickness is not used here.
                _paint.StrokeWidth = 1f;
                canvas.DrawRect(rect, _paint);
            }
            
            canvas.Restore();
        }

        /// <summary>
        /// The rotated cases turn the canvas about one corner of rc and draw from that corner. Left
        /// is +90 degrees about the top-right corner; Right is -90 degrees about the bottom-left
        /// corner. Restore undoes the rotation for later calls.
        /// </summary>
        public override void DrawText(object dc, PrintFont font, string text, RectPrt rc, Rotation tr) {
            var canvas = dc as Canvas;
            if (canvas == null) return;
            _paint.Reset();
            _paint.SetTypeface(font.GetTypeFace());
            _paint.TextSize = (float)font.Size;

            var rect = rc.ToRect();
            canvas.Save();
            
            switch(tr) {
                case Rotation.RotationLeft:
                    canvas.Rotate(90, rect.Right, rect.Top);
                    canvas.DrawPreciseText(text, rect.Right, rect.Top, _paint);
                    break;
                case Rotation.RotationRight:
                    canvas.Rotate(-90, rect.Left, rect.Bottom);
                    canvas.DrawPreciseText(text, rect.Left, rect.Bottom, _paint);
                    break;
                default:
                    canvas.DrawPreciseText(text, rect, _paint);
                    break;
            }
            canvas.Restore();
        }

        public override void DrawWaterMark(object dc, RectPrt rc) {
            // Draws only for trial licences; for any other licence the page is left unmarked.
            if (((IM2License)M2Client.Instance.License).IsTrial) {
                var canvas = dc as Canvas;
                if (canvas == null) return;
                _paint.Reset();
                _paint.SetStyle(Paint.Style.Stroke);
                _paint.Color = Color.Red;
                _paint.StrokeWidth = 0.5f;
                _paint.TextSize = 80;

                var text1 = "ValvoLio";
                var text2 = "Trial Version";
                // The text bound of the first line, at the 80-unit size set above, drives both the
                // diagonal offset and the spacing between the two lines.
                var bound = _paint.GetTextBounds(text1);
                // Moves the start down by width x sin 45 so that the first line, rotated to rise
                // toward the upper right, ends near rc.Top. Example: a 400-wide bound gives an
                // offset of about 282.8.
                var offset = (double)(Math.Sin(Math.PI / 4) * bound.Width());
                canvas.Save();
                canvas.Translate((float)rc.Left, (float)rc.Top);
                canvas.Translate(0, (float)offset);
                canvas.Rotate(-45);
                canvas.DrawPreciseText(text1, 0, 0, _paint);
                // Moves down by one text height in the rotated frame, so the second line sits
                // beneath and parallel to the first.
                canvas.Translate(0, bound.Height());
                canvas.DrawPreciseText(text2, 0, 0, _paint);
                canvas.Restore();
            }
        }

        /// <summary>
        /// Clamps maxWidth before measuring: zero or negative becomes 20, and anything above the
        /// stored PaperSize.Width is cut to it. Text is then measured in _paint with the font's
        /// typeface and size.
        /// </summary>
        public override SizePrt GetTextSize(string text, PrintFont font, double maxWidth) {
            if (maxWidth <= 0)
                maxWidth = 20;
            if (maxWidth > PaperSize.Width)
                maxWidth = PaperSize.Width;

            _paint.Reset();
            _paint.SetTypeface(font.GetTypeFace());
            _paint.TextSize = (float)font.Size;

            var rc = _paint.GetTextRect(text, (int)maxWidth);
            return new SizePrt(rc.Width(), rc.Height());
        }

        /// <summary>
        /// Each coordinate helper builds a fresh Coordinate with only Scale set, so results depend
        /// on zoom alone. Zoom is narrowed to float.
        /// </summary>
        public Point2d DeviceToLogical(double zoom, double devX, double devY) {
            var coordinate = new Coordinate() {Scale = (float) zoom};
            return coordinate.DeviceToLogical(new Point2d(devX, devY));
        }

        public double DeviceToLogicalLength(double zoom, double length) {
            var coordinate = new Coordinate() {Scale = (float) zoom};
            return coordinate.DeviceToLogical(length);
        }

        /// <summary>
        /// Builds a LayerContext sized to the oriented paper, takes the layer bound in that
        /// context's device space, and maps it back to logical units.
        /// </summary>
        public Rect2d? GetAllShapeRect(IFepLayer layer) {
            var sz = new Size2d(PaperWidth, PaperHeight);
            var layerCtx = new LayerContext(layer, sz);
            var bound = LayerDrawer.GetLayerBound(layer, layerCtx.Coordinate, true);
            return layerCtx.Coordinate.DeviceToLogical(bound.ToRect2d());
        }

        public string GetLengthLabel(double len) {
            return Measure.LengthToString(len);
        }

        public string GetSizeLabel(Size2d sz) {
            // The height comes first, giving "height x width".
            return Measure.LengthToString(sz.Height) + " x " + Measure.LengthToString(sz.Width);
        }

        public void LogicalToDevice(double zoom, Point2d pt, out double devX, out double devY) {
            var coordinate = new Coordinate() {Scale = (float) zoom};
            var result = coordinate.LogicalToDevice(pt);
            devX = result.X;
            devY = result.Y;
        }

        public double LogicalToDeviceLength(double zoom, double length) {
            var coordinate = new Coordinate() {Scale = (float) zoom};
            return coordinate.LogicalToDevice(length);
        }
        #endregion

        /// <summary>
        /// Does nothing for a null object or a null layer. LayerDrawer.GetCoordinate sizes the
        /// coordinate to the rect's width and height, and the canvas translation places it at the
        /// rect's corner.
        /// </summary>
        private void DrawDiagram(Canvas canvas, PrintDiagram printDiagram) {
            if (printDiagram == null) return;
            if (printDiagram.Layer == null) return;
            var rc = printDiagram.ActualRect.ToRect();
            var coordinate = LayerDrawer.GetCoordinate(printDiagram.Layer, rc.Width(), rc.Height(), 5f, true);

            canvas.Save();
            canvas.Translate(rc.Left, rc.Top);
            // Layer images are drawn before the layer's shapes, so the shapes appear on top of
            // them.
            printDiagram.Layer.DrawImages.Draw(canvas, coordinate);

            LayerDrawer.Draw(printDiagram.Layer, canvas, coordinate);
            canvas.Restore();
        }

        /// <summary>
        /// Clips to the object rect grown by 1 on each side. It then places the roll cut's top-left
        /// corner, shifted by LogicalDrawOffset along x, at the rect's left + 1 and bottom edge.
        /// </summary>
        private void DrawRollCut(Canvas canvas, PrintRollCut printRollCut) {
            if (printRollCut == null) return;
            if (printRollCut.RollCut == null) return;
            var rect = printRollCut.ActualRect.ToRect2d();
            rect.Inflate(1, 1);
            canvas.Save();
            canvas.ClipRect(rect.ToRect());
            var coordinate = new Coordinate(){Scale = (float)printRollCut.Zoom};
            var rollCutPoint = printRollCut.RollCut.RollCutRect.TopLeft + new Vector2d(printRollCut.LogicalDrawOffset, 0);
            // With the default offset this is the anchor's scaled device position; negating it and
            // adding the target moves the anchor there. Example: anchor (300, -50), rect left 10
            // and bottom 200 give offset (-289, 250).
            coordinate.Offset = coordinate.LogicalToDevice(rollCutPoint);
            coordinate.Offset = new Point2d(-coordinate.Offset.X+rect.Left + 1, -coordinate.Offset.Y + rect.Bottom);

            _paint.Reset();
            _paint.SetStyle(Paint.Style.Stroke);
            _paint.Color = Color.Blue;
            // Blue outline of the whole roll before the individual cuts are drawn inside it.
            var rcRollCut = coordinate.LogicalToDevice(printRollCut.RollCut.RollCutRect).ToRect();
            canvas.DrawRect(rcRollCut, _paint);

            // Each cut shape uses the shared _paint and each label uses _rollCutPaint.
            foreach (var cut in printRollCut.RollCut.LayoutCuts) {
                LayoutCutDrawer.DrawCut(canvas, cut, coordinate, _paint, false);
                LayoutCutDrawer.DrawCutLabel(canvas, cut, coordinate, _rollCutPaint);
            }

            canvas.Restore();
        }

        /// <summary>
        /// Only rooms and stairways are drawn; any other fold base leaves the area blank.
        /// </summary>
        private void DrawUnfold(Canvas canvas, PrintUnfold printUnfold) {
            if (printUnfold.FoldBase is IFepRoom)
                DrawRoomUnfold(canvas, printUnfold);
            else if (printUnfold.FoldBase is IFepStairway)
                DrawStairwayUnfold(canvas, printUnfold);
        }

        /// <summary>
        /// Fits the room with its unfolded walls into ActualRect. Example: rc 400x300 and a
        /// unit-scale bound of 800x400 give zoom min(0.5, 0.75) = 0.5 and a 400x200 result, centred
        /// with left 0 and top 50.
        /// </summary>
        private void DrawRoomUnfold(Canvas canvas, PrintUnfold unfold) {
            if (unfold == null) return;
            var room = unfold.FoldBase as IFepRoom;
            if (room == null) return;
            var coordinate = new Coordinate() { Scale = 1f };
            var bound1 = room.RoomAndWallsBound(coordinate);
            var rc = unfold.ActualRect.ToRect();
            var bound2 = coordinate.LogicalToDevice(bound1).ToRect();
            var zoom = Math.Min((rc.Width()*1f)/bound2.Width(), (rc.Height()*1f)/bound2.Height());
            coordinate.Scale *= zoom;
            bound2 = coordinate.LogicalToDevice(bound1).ToRect();
            // Integer division, so an odd leftover space puts the extra pixel on the right or
            // bottom.
            var left = (rc.Width() - bound2.Width())/2;
            var top = (rc.Height() - bound2.Height())/2;
            coordinate.Offset = new Point2d(-bound2.Left + left, -bound2.Top + top);

            canvas.Save();
            canvas.Translate(rc.Left, rc.Top);
            room.Draw(canvas, coordinate, _paint, false);

            // One transform per wall, taken in the order of room.Walls; the layout needs at least
            // as many entries as there are walls.
            var layout = room.GetPrismWallsLayout(coordinate);
            var index = 0;
            foreach (var wall in room.Walls) {
                canvas.Save();
                canvas.Concat(layout[index++]);
                wall.Draw(canvas, coordinate);
                // Markups and highlighters follow the global view option, while wall elevations
                // are always drawn, filtered to those whose Deck is this wall.
                if (DrawerManager.ViewOption.MarkupVisible)
                    wall.Markups.Draw(canvas, coordinate);
                if (DrawerManager.ViewOption.HighlighterVisible)
                    wall.Highlighters.Draw(canvas, coordinate);
                if (room != null) room.WallElevations.Where(e => e.Deck == wall).Draw(canvas, coordinate);
                canvas.Restore();
            }

            canvas.Restore();
        }

        /// <summary>
        /// Same fit and centring as DrawRoomUnfold, using the stairway and its walls as the bound.
        /// Each stair region gets the layout transform at its position in StairRegions.
        /// </summary>
        private void DrawStairwayUnfold(Canvas canvas, PrintUnfold unfold) {
            if (unfold == null) return;
            if (unfold.FoldBase == null) return;
            var stairway = unfold.FoldBase as IFepStairway;
            if (stairway == null) return;
            var coordinate = new Coordinate() { Scale = 1f };
            var bound1 = stairway.StairwayAndWallsBound();
            var rc = unfold.ActualRect.ToRect();
            var bound2 = coordinate.LogicalToDevice(bound1).ToRect();
            var zoom = Math.Min((rc.Width() * 1f) / bound2.Width(), (rc.Height() * 1f) / bound2.Height());
            coordinate.Scale = zoom *coordinate.Scale;
            bound2 = coordinate.LogicalToDevice(bound1).ToRect();
            var left = (rc.Width() - bound2.Width()) / 2;
            var top = (rc.Height() - bound2.Height()) / 2;
            coordinate.Offset = new Point2d(-bound2.Left + left, -bound2.Top + top);

            canvas.Save();
            canvas.Translate(rc.Left, rc.Top);
            stairway.Draw(canvas, coordinate);
            var layout = stairway.GetStairWallsLayout(coordinate);
            var index = 0;
            foreach (var region in stairway.StairRegions) {
                canvas.Save();
                canvas.Concat(layout[index++]);
                region.Draw(canvas, coordinate);
                canvas.Restore();
            }
            // The handrail is drawn after the region transforms are restored, so it uses only the
            // rect translation and the fitted coordinate.
            StairwayDrawer.DrawHandrail(canvas, stairway, coordinate, _paint);

            canvas.Restore();
        }

        /// <summary>
        /// Renders the 3D layer offscreen at twice the rect's width and height, then draws that
        /// bitmap scaled down into the rect. Example: a 300x200 rect renders at 600x400. The
        /// renderer's layer context still gets the rect's own size.
        /// </summary>
        private void DrawDiagram3D(Canvas canvas, PrintDiagram3D diagram) {
            if(diagram == null)
                return;
            if (diagram.Layer == null)
                return;
            var rc = diagram.ActualRect.ToRect();

            var renderer = new ModelGlRenderer();
            renderer.LayerContext = new LayerContext(diagram.Layer, rc.ToSize2d());

            var drawer = new PixelBuffer(rc.Width()*2, rc.Height()*2);
            drawer.SetRenderer(renderer);
            var bitmap = drawer.CreateBitmap();

            canvas.Save();
            canvas.DrawBitmap(bitmap, null, rc, null);
            canvas.Restore();
        }

        /// <summary>
        /// Fills the legend rect with the product's display colour, then strokes it in black, so
        /// the border lies over the fill.
        /// </summary>
        private void PrintProductLegend(Canvas canvas, PrintProductLegend printProductLegend) {
            var rect = printProductLegend.ActualRect.ToRect();
            DrawerManager.DrawScheme.SetDefaultFillPaint(_paint);
            _paint.Color = printProductLegend.Product.DisplayColor.ToColor();
            canvas.DrawRect(rect, _paint);
            _paint.Color = Color.Black;
            _paint.SetStyle(Paint.Style.Stroke);
            canvas.DrawRect(rect, _paint);
        }

        /// <summary>
        /// Ordinal, case-sensitive comparison: "plan.xml" matches, "plan.XML" does not.
        /// </summary>
        public static bool IsXmlFile(string path) {
            if (string.IsNullOrEmpty(path)) return false;
            return System.IO.Path.GetExtension(path).Equals(".xml");
        }

        /// <summary>
        /// Reads the whole file as base64 text and decodes it at the given size cap.
        /// Convert.FromBase64String throws FormatException when the text is not valid base64, and
        /// the reader is closed either way.
        /// </summary>
        private Bitmap FromXml(string path, int size) {
            using (var reader = new StreamReader(path)) {
                return BitmapHelper.FromBytesLessThanSize(Convert.FromBase64String(reader.ReadToEnd()), size);
            }
        }

        /// <summary>
        /// The coordinate keeps its default scale and puts its offset at the paper centre; the
        /// layer bound found with it is mapped back to logical units.
        /// </summary>
        public Rect2d? GetAllShapeRect(PrintDocument doc, IFepLayer layer, bool ignoreImage) {
            var coordinate = new Coordinate() { Offset = new Point2d(PaperWidth / 2, PaperHeight/2) };
            var bound = LayerDrawer.GetLayerBound(layer, coordinate, true).ToRect2d();
            return coordinate.DeviceToLogical(bound);
        }

        /// <summary>
        /// Returns whatever size BitmapHelper.GetBitmapSize writes for the file.
        /// </summary>
        public override SizePrt GetImageSize(string url) {
            int width;
            int height;
            BitmapHelper.GetBitmapSize(url, out width, out height);
            return new SizePrt(width, height);
        }

        /// <summary>
        /// Fits one wall's elevation into ActualRect with a small side padding and clips drawing to
        /// that area. Returns without drawing unless DataContext is an IWall.
        /// </summary>
        private void DrawRoomDetailWall(Canvas canvas, PrintRoomDetailWall detailWall) {
            var wall = detailWall?.DataContext as IWall;
            if (wall == null)
                return;

            var coordinate = new Coordinate();
            coordinate.Scale = 1f;
            var wallBound = wall.GeoRegion.BoundingRect;
            var reportContextAreaRect = detailWall.ActualRect;

            // In part mode a wall wider than the area's aspect ratio is cut to that ratio.
            // Example: area 400x200 (ratio 2) and wall 1000x250 (ratio 4) set the wall width to
            // 250 x 2 = 500.
            if (detailWall.PartMode && wallBound.Height > 0 && wallBound.Height > 0) {
                double areaAspectRatio = reportContextAreaRect.Width / reportContextAreaRect.Height;
                if (wallBound.Width / wallBound.Height > areaAspectRatio)
                    wallBound.SetWidth(wallBound.Height * areaAspectRatio);
            }

            var deviceRect = coordinate.LogicalToDevice(wallBound).ToRect();
            double zoom = Math.Min(reportContextAreaRect.Width / deviceRect.Width(), (reportContextAreaRect.Height * 1) / deviceRect.Height());
            coordinate.Scale = (float)zoom * coordinate.Scale;
            // 4 device pixels at the first-fit scale, converted to logical units and added to both
            // ends of the wall. The area is then refitted because the padded bound is wider.
            double paddingWidth = coordinate.DeviceToLogical(4);
            wallBound = new Rect2d(wallBound.Left - paddingWidth,
                wallBound.Top, wallBound.Right + paddingWidth, wallBound.Bottom);

            deviceRect = coordinate.LogicalToDevice(wallBound).ToRect();
            zoom = Math.Min(reportContextAreaRect.Width / deviceRect.Width(), reportContextAreaRect.Height / deviceRect.Height());
            coordinate.Scale = (float)zoom * coordinate.Scale;

            deviceRect = coordinate.LogicalToDevice(wallBound).ToRect();
            // Centres the refitted bound inside the area in both directions.
            var offsetX = (reportContextAreaRect.Left - deviceRect.Left) + (reportContextAreaRect.Width - deviceRect.Width()) / 2;
            var offsetY = (reportContextAreaRect.Top - deviceRect.Top) + (reportContextAreaRect.Height - deviceRect.Height()) / 2;
            coordinate.Offset = new Point2d(offsetX, offsetY);

            canvas.Save();
            canvas.ClipRect(reportContextAreaRect.ToRect());
            var viewOption = DrawerManager.ViewOption;
            viewOption.DimensionVisible = true;
            viewOption.StaticFontSizing = true;
            // Dimensions are shown with static font sizing only for this drawing; PopViewOption
            // restores the previous options before Restore.
            DrawerManager.PushViewOption(viewOption);
            wall.Draw(canvas, coordinate);

            // Elevations that belong to this wall are reached through the parent room; a wall with
            // no room parent draws none.
            var room = wall.Parent as IRoom;
            if (room != null)
                room.WallElevations.Where(e => e.Deck == wall).Draw(canvas, coordinate);
            DrawerManager.PopViewOption();
            canvas.Restore();

        }

        /// <summary>
        /// Checks DataContext types in the order written and draws with the first match; any other
        /// type draws nothing.
        /// </summary>
        private void DrawRoomDetailFloor(Canvas canvas, PrintRoomDetailFloor detailFloor) {
            if (detailFloor.DataContext is IFepRoom)
                DrawDetailRoom(canvas, detailFloor);
            else if (detailFloor.DataContext is IStairway)
                DrawDetailStairway(canvas, detailFloor);
            else if (detailFloor.DataContext is IElevation)
                DrawDetailElevation(canvas, detailFloor);
            else if(detailFloor.DataContext is ITopElevation)
                DrawDetailTopElevation(canvas, detailFloor);
        }

        /// <summary>
        /// Fits the elevation's floor into ActualRect with one text height of padding, then numbers
        /// each wall. Returns without drawing unless DataContext is an IElevation.
        /// </summary>
        protected void DrawDetailElevation(Canvas canvas, PrintRoomDetailFloor detailFloor) {
            var elevation = detailFloor?.DataContext as IElevation;
            if (elevation == null)
                return;
            // The dimension paint is set before GetTextHeight, so the padding matches the
            // wall-number text drawn later.
            DrawerManager.DrawScheme.SetDimensionPaint(_paint);
            var coordinate = new Coordinate { Scale = 1 };
            var padding = 0d; var paddingBlock = 0d;

            var bound = elevation.Floor.GeoRegion.BoundingRect;
            var rectDevice = coordinate.LogicalToDevice(bound).ToRect();
            var contentWidthDevice = rectDevice.Width();
            var contentHeightDevice = rectDevice.Height();

            var contentRatio = detailFloor.ActualRect.Width / contentWidthDevice;
            var pageRatio = detailFloor.ActualRect.Height / contentHeightDevice;
            // A larger width ratio means height limits the zoom, so padding goes on top and
            // bottom; otherwise it goes on left and right. Example: area 400x300 and content
            // 800x400 give 0.5 against 0.75, so with a 12-unit text height the rect becomes 376
            // wide starting at left + 12.
            if (contentRatio > pageRatio) {
                paddingBlock = _paint.GetTextHeight();
            } else {
                padding = _paint.GetTextHeight();
            }
            var left = (int)(detailFloor.ActualRect.Left + padding);
            var top = (int)(detailFloor.ActualRect.Top + paddingBlock);
            var right = left + (int)(detailFloor.ActualRect.Width - padding * 2);
            var bottom = top + (int)(detailFloor.ActualRect.Height - paddingBlock * 2);
            var rect = new Rect(left, top, right, bottom);

            var zoom = Math.Min((float)rect.Width() / (float)contentWidthDevice, (float)rect.Height() / (float)contentHeightDevice);
            coordinate.Scale = zoom * coordinate.Scale;

            rectDevice = coordinate.LogicalToDevice(bound).ToRect();
            var offsetX = rect.Left + (rect.Width() - rectDevice.Width()) / 2 - rectDevice.Left;
            var offsetY = rect.Top + (rect.Height() - rectDevice.Height()) / 2 - rectDevice.Top;
            coordinate.Offset = new Point2d(offsetX, offsetY);

            canvas.Save();
            var viewOption = DrawerManager.ViewOption;
            viewOption.LabelVisible = false;
            viewOption.StaticFontSizing = true;
            DrawerManager.PushViewOption(viewOption);
            elevation.Draw(canvas, coordinate);
            foreach(var wall in elevation.Walls) {
                // Wall numbers shown are one-based: the index from Shape.GetWallIndex plus 1.
                var index = Shape.GetWallIndex(wall.FloorLine) + 1;
                DrawHelper.DrawWallFloorLineWallNumber(canvas, index, coordinate, wall.FloorLine.GeoLine, _paint);
            }

            DrawerManager.PopViewOption();
            canvas.Restore();
        }

        /// <summary>
        /// Uses the stairway-plus-regions bound with no padding. The stairway is drawn with labels
        /// hidden; the option is popped before the regions are drawn, so regions and handrail use
        /// the previous options.
        /// </summary>
        protected void DrawDetailStairway(Canvas context, PrintRoomDetailFloor detailFloor) {
            var stairway = detailFloor?.DataContext as IFepStairway;
            if (stairway == null)
                return;
            var coordinate = new Coordinate { Scale = 1 };
            var contentBound = StairwayAndWallsBound(stairway);
            var page = detailFloor.ActualRect;
            var rect = coordinate.LogicalToDevice(contentBound).ToRect();
            var zoom = Math.Min(page.Width / rect.Width(), page.Height / rect.Height());
            coordinate.Scale = (float)zoom * coordinate.Scale;
            rect = coordinate.LogicalToDevice(contentBound).ToRect();
            var offsetX = page.Left + (page.Width - rect.Width()) / 2 - rect.Left;
            var offsetY = page.Top + (page.Height - rect.Height()) / 2 - rect.Top;
            coordinate.Offset = new Point2d(offsetX, offsetY);

            context.Save();

            var viewOption = DrawerManager.ViewOption;
            viewOption.LabelVisible = false;
            DrawerManager.PushViewOption(viewOption);
            stairway.Draw(context, coordinate);
            DrawerManager.PopViewOption();

            var layout = stairway.GetStairWallsLayout(coordinate);
            var index = 0;
            foreach (var region in stairway.StairRegions) {
                context.Save();
                context.Concat(layout[index++]);
                region.Draw(context, coordinate);
                context.Restore();
            }
            StairwayDrawer.DrawHandrail(context, stairway, coordinate, _paint);
            context.Restore();
        }

        /// <summary>
        /// Same padded fit and wall numbering as DrawDetailElevation, with the bound taken from
        /// room.BoundingRect().
        /// </summary>
        protected void DrawDetailRoom(Canvas context, PrintRoomDetailFloor detailFloor) {
            var room = detailFloor?.DataContext as IFepRoom;
            if (room == null)
                return;
            DrawerManager.DrawScheme.SetDimensionPaint(_paint);
            var coordinate = new Coordinate { Scale = 1 };
            var padding = 0d; var paddingBlock = 0d;
            var boundingRect = room.BoundingRect();
            var rectDevice = coordinate.LogicalToDevice(boundingRect).ToRect();
            var contentWidthDevice = rectDevice.Width();
            var contentHeightDevice = rectDevice.Height();

            var contentRatio = detailFloor.ActualRect.Width / contentWidthDevice;
            var pageRatio = detailFloor.ActualRect.Height / contentHeightDevice;
            if (contentRatio > pageRatio) {
                paddingBlock = _paint.GetTextHeight();
            } else {
                padding = _paint.GetTextHeight();
            }
            var left = (int)(detailFloor.ActualRect.Left + padding);
            var top = (int)(detailFloor.ActualRect.Top + paddingBlock);
            var right = left + (int)(detailFloor.ActualRect.Width - padding * 2);
            var bottom = top + (int)(detailFloor.ActualRect.Height - paddingBlock * 2);
            var rect = new Rect(left, top, right, bottom);

            var zoom = Math.Min((float)rect.Width() / (float)contentWidthDevice, (float)rect.Height() / (float)contentHeightDevice);
            coordinate.Scale = zoom * coordinate.Scale;

            rectDevice = coordinate.LogicalToDevice(boundingRect).ToRect();
            var offsetX = rect.Left + (rect.Width() - rectDevice.Width()) / 2 - rectDevice.Left;
            var offsetY = rect.Top + (rect.Height() - rectDevice.Height()) / 2 - rectDevice.Top;
            coordinate.Offset = new Point2d(offsetX, offsetY);

            context.Save();
            var viewOption = DrawerManager.ViewOption;
            viewOption.LabelVisible = false;
            viewOption.StaticFontSizing = true;
            DrawerManager.PushViewOption(viewOption);
            ShapeDrawerExtensions.Draw(room, context, coordinate);

            foreach (var wall in room.Walls) {
                var index = Shape.GetWallIndex(wall.FloorLine) + 1;
                DrawHelper.DrawWallFloorLineWallNumber(context, index, coordinate, wall.FloorLine.GeoLine, _paint);
            }

            DrawerManager.PopViewOption();

            context.Restore();
        }

        /// <summary>
        /// Same padded fit and wall numbering as DrawDetailElevation, applied to a top elevation's
        /// floor bound.
        /// </summary>
        protected void DrawDetailTopElevation(Canvas context, PrintRoomDetailFloor detailFloor) {
            var topElevation = detailFloor?.DataContext as ITopElevation;
            if (topElevation == null)
                return;
            DrawerManager.DrawScheme.SetDimensionPaint(_paint);
            
            var coordinate = new Coordinate { Scale = 1 };
            var padding = 0d; var paddingBlock = 0d;

            var bound = topElevation.Floor.GeoRegion.BoundingRect;
            var rectDevice = coordinate.LogicalToDevice(bound).ToRect();
            var contentWidthDevice = rectDevice.Width();
            var contentHeightDevice = rectDevice.Height();

            var contentRatio = detailFloor.ActualRect.Width / contentWidthDevice;
            var pageRatio = detailFloor.ActualRect.Height / contentHeightDevice;
            if (contentRatio > pageRatio) {
                paddingBlock = _paint.GetTextHeight();
            } else {
                padding = _paint.GetTextHeight();
            }
            var left = (int)(detailFloor.ActualRect.Left + padding);
            var top = (int)(detailFloor.ActualRect.Top + paddingBlock);
            var right = left + (int)(detailFloor.ActualRect.Width - padding * 2);
            var bottom = top + (int)(detailFloor.ActualRect.Height - paddingBlock * 2);
            var rect = new Rect(left, top, right, bottom);

            var zoom = Math.Min((float)rect.Width() / (float)contentWidthDevice, (float)rect.Height() / (float)contentHeightDevice);
            coordinate.Scale = zoom * coordinate.Scale;

            rectDevice = coordinate.LogicalToDevice(bound).ToRect();
            var offsetX = rect.Left + (rect.Width() - rectDevice.Width()) / 2 - rectDevice.Left;
            var offsetY = rect.Top + (rect.Height() - rectDevice.Height()) / 2 - rectDevice.Top;
            coordinate.Offset = new Point2d(offsetX, offsetY);

            context.Save();
            var viewOption = DrawerManager.ViewOption;
            viewOption.LabelVisible = false;
            viewOption.StaticFontSizing = true;
            DrawerManager.PushViewOption(viewOption);
            topElevation.Draw(context, coordinate);
            
            foreach (var wall in topElevation.Walls) {
                var index = Shape.GetWallIndex(wall.FloorLine) + 1;
                DrawHelper.DrawWallFloorLineWallNumber(context, index, coordinate, wall.FloorLine.GeoLine, _paint);
            }

            DrawerManager.PopViewOption();

            context.Restore();
        }

        /// <summary>
        /// Bound of the stairway plus a column of its regions stacked to its right. Gaps of 250
        /// logical units separate the column from the stairway and follow each region, and the
        /// column is centred on the stairway's vertical centre.
        /// </summary>
        private Rect2d StairwayAndWallsBound(IFepStairway stairway) {
            var gap = 250;
            var regionsHeight = 0d;
            var regionsWidth = 0d;
            var stairwayBound = StairwayHelper.GetBounds(stairway);
            foreach (var region in stairway.StairRegions) {
                regionsWidth = Math.Max(regionsWidth, region.GeoRegion.BoundingRect.Size.Width);
                regionsHeight += region.GeoRegion.BoundingRect.Size.Height + gap;
            }
            var width = regionsWidth + gap * 2;
            // Example: stairway centre (0, 0) and width 1000, regions 300x400 and 500x600. That
            // gives regionsHeight 400+250+600+250 = 1500, width 500+500 = 1000 and origin (750,
            // -750), so the column spans x 750 to 1750 and y -750 to 750.
            var origin = new Point2d(stairwayBound.Center.X + stairwayBound.Width / 2 + gap, stairwayBound.Center.Y - regionsHeight / 2);
            var regionsBound = new Rect2d(origin.X, origin.Y + regionsHeight, origin.X + width, origin.Y);
            var result = stairwayBound.ToRect();
            // The union is taken on Rect values and converted back, so the result covers both the
            // stairway and the region column.
            result.Union(regionsBound.ToRect());
            return result.ToRect2d();
        }
    }
}
