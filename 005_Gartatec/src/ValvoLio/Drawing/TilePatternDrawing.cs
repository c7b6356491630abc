/*
 * Renders tile layouts onto an Android canvas. DrawTilePattern draws one lattice cell of a tile
 * pattern into a small bitmap, through a skew built from the two lattice vectors. It then fills a
 * polygon with that bitmap as a repeating shader, undoing the skew, rotating by the layout
 * direction and moving to the pattern start. DrawTileCell and DrawPatternUnit paint each cell:
 * tile colours, an optional texture, and grout formed by the pattern outline minus its tile units.
 * NeedDrawTileCut compares tile size with a fixed on-screen length, and DrawReplaceTile overpaints
 * single tiles listed as replacements.
 */
using System;
using Android.Graphics;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Fep.Drawing;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;

namespace Gartatec.ValvoLio.Drawing
{
    public static class TilePatternDrawing
    {
        public static void DrawTilePattern(Canvas canvas, IPlanRegion planRegion, ITilePattern tilePattern, Coordinate coordinate, Paint paint, int? alpla = null)
        {
            // Returns without drawing when the region or pattern is missing or the pattern is
            // invalid; otherwise passes on the region's geometry, pattern position and layout
            // direction in degrees.
            if (planRegion == null || tilePattern == null || !tilePattern.IsValid) return;

            DrawTilePattern(canvas, planRegion.GeoRegion, tilePattern, planRegion.PatternPos, (float)planRegion.LayoutDirection.Degree, coordinate, paint, alpla);
        }

        public static void DrawTilePattern(Canvas canvas, Polygon2dObj polygon, ITilePattern tilePattern, Point2d patternStart, float degree, Coordinate coordinate, Paint paint, int? alpla = null)
        {
            if (polygon == null || tilePattern == null || !tilePattern.IsValid) return;

            // The two lattice vectors give the skew: d1 becomes the angle of the flatter vector
            // (smaller absolute sine), and d2 becomes the other vector's deviation from vertical.
            // For vectors at 0° and 90°, d1 = 0 and d2 = π/2 − π/2 = 0, so both shear terms are
            // tan 0 = 0 and the matrix is the identity; a second vector at 60° instead gives tan
            // 30° ≈ 0.577.
            var vector1 = tilePattern.Vector1;
            var vector2 = tilePattern.Vector2;
            var angle1 = vector1.Angle;
            var angle2 = vector2.Angle;
            var d1 = angle1.Radian;
            var d2 = angle2.Radian;
            if (Math.Abs(Math.Sin(d1)) > Math.Abs(Math.Sin(d2)))
            {
                var temp = d1; d1 = d2; d2 = temp;
            }
            d2 = Math.PI / 2 - d2;

            var matrix = new Matrix2d(1.0, Math.Tan(d1), Math.Tan(d2), 1.0, 0, 0).ToMatrix();
            // Inverted in place on a copy, so matrix itself stays the forward skew used for the
            // tile bitmap.
            var inverseMatrix = new Android.Graphics.Matrix(matrix);
            inverseMatrix.Invert(inverseMatrix);

            var tileBounds = GetTilePatternBounds(tilePattern, coordinate, matrix);
            var bitmap = GetBitmapFromTilePattern(tilePattern, matrix, coordinate, tileBounds, paint);

            // A null bitmap means the cell bounds had no width or height, so nothing is drawn.
            if (bitmap == null) return;

            canvas.Save();

            // Even-odd filling keeps holes in the polygon outside the clip.
            var path = ShapeDrawHelper.CreatePath(polygon, coordinate);
            path.SetFillType(Android.Graphics.Path.FillType.EvenOdd);
            canvas.ClipPath(path);

            // An unskewed bitmap needs no unskew; otherwise the inverse skew restores the
            // lattice shape. Then the pattern is rotated by the layout direction and moved to the
            // device position of the pattern start.
            var shader = new Android.Graphics.Matrix(matrix.IsIdentity ? new Android.Graphics.Matrix() : inverseMatrix);
            var point = coordinate.LogicalToDevice(patternStart);
            var rotation = new Android.Graphics.Matrix();
            rotation.PostRotate(-degree);
            rotation.PostTranslate((float)point.X, (float)point.Y);
            shader.PostConcat(rotation);

            // The polygon's device bounding box is mapped back through the inverse shader into
            // pattern space, because after canvas.Concat(shader) the rectangle is drawn in that
            // space. MapRect keeps the axis-aligned bounds of the mapped box, so the drawn
            // rectangle still covers the whole polygon, and the clip trims it.
            var rect = coordinate.LogicalToDevice(polygon.BoundingRect).ToRectF();
            var inverseShader = new Android.Graphics.Matrix(shader);
            inverseShader.Invert(inverseShader);
            inverseShader.MapRect(rect);

            canvas.Concat(shader);

            // Reset clears whatever the caller's paint held before the repeating bitmap shader is
            // set; alpla, when given, sets its alpha.
            paint.Reset();
            paint.SetShader(new BitmapShader(bitmap, Shader.TileMode.Repeat, Shader.TileMode.Repeat));
            if (alpla.HasValue)
            {
                paint.Alpha = alpla.Value;
            }

            canvas.DrawRect(rect, paint);
            // Restore undoes the clip and the concatenated shader matrix from the Save above.
            canvas.Restore();
        }

        /// <summary>
        /// Takes the lattice cell as the bottom-left of the pattern bounds plus both vectors,
        /// converts both corners to device space and maps them through the skew. The rectangle
        /// starts at the first mapped point and extends right and down by the absolute spans:
        /// mapped points (10, 50) and (40, 20) give left 10, top 50, right 40, bottom 80.
        /// </summary>
        private static RectF GetTilePatternBounds(ITilePattern tilePattern, Coordinate coordinate, Android.Graphics.Matrix skewMatrix)
        {
            var start = tilePattern.PatternPolygon.BoundingRect.BottomLeft;
            var end = start + tilePattern.Vector1 + tilePattern.Vector2;

            var bound1 = coordinate.LogicalToDevice(start);
            var bound2 = coordinate.LogicalToDevice(end);
            var bounds = new[] { (float)bound1.X, (float)bound1.Y, (float)bound2.X, (float)bound2.Y };
            if (skewMatrix != null)
            {
                skewMatrix.MapPoints(bounds);
            }

            var rect = new RectF()
            {
                Left = bounds[0],
                Top = bounds[1],
                Right = bounds[0] + Math.Abs(bounds[0] - bounds[2]),
                Bottom = bounds[1] + Math.Abs(bounds[1] - bounds[3])
            };

            return rect;
        }

        public static Bitmap GetBitmapFromTilePattern(ITilePattern tilePattern, Android.Graphics.Matrix mtPattenToLogical, Coordinate coordinate, RectF bounds, Paint paint)
        {
            // Sizes are rounded up, and a zero or negative width or height yields null instead of
            // a bitmap.
            var width = (int)Math.Ceiling(bounds.Width());
            var height = (int)Math.Ceiling(bounds.Height());
            if (width <= 0 || height <= 0) return null;

            // Argb4444 stores four bits per channel for the cell image.
            var bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb4444);
            var canvas = new Canvas(bitmap);

            canvas.Save();
            // Translating first and concatenating the skew after means points are skewed and then
            // shifted, so the bounds' corner lands on the bitmap origin.
            canvas.Translate(-bounds.Left, -bounds.Top);
            if (mtPattenToLogical != null)
            {
                canvas.Concat(mtPattenToLogical);
            }

            DrawTileCell(canvas, tilePattern, coordinate, paint);

            canvas.Restore();

            return bitmap;
        }

        private static void DrawTileCell(Canvas canvas, ITilePattern tilePattern, Coordinate coordinate, Paint paint)
        {
            var vector1 = tilePattern.Vector1;
            var vector2 = tilePattern.Vector2;

            // Draws the unit at 25 lattice offsets, with i and j from −2 to 2, so parts of
            // neighbouring units that reach into the cell also appear in the bitmap; anything
            // outside the bitmap is cut off.
            var unitCount = 2;
            for (var i = -unitCount; i <= unitCount; i++)
            {
                for (var j = -unitCount; j <= unitCount; j++)
                {
                    DrawPatternUnit(canvas, paint,  tilePattern, coordinate, vector1 * i + vector2 * j);
                }
            }
        }

        private static void DrawPatternUnit(Canvas canvas, Paint paint, ITilePattern tilePattern, Coordinate coordinate, Vector2d vtOffset)
        {
            var patternPolygon = tilePattern.PatternPolygon;
            patternPolygon.Offset(vtOffset);

            canvas.Save();

            // The region starts as the whole pattern outline, and each tile unit is added as a
            // hole, so after the loop it holds only the grout between tiles.
            var extractedPattern = new Region2d(patternPolygon, false);
            foreach (var tileUnit in tilePattern.TileUnits)
            {
                var tileUnitPolygon = tileUnit.TileUnitPolygon;
                tileUnitPolygon.Offset(vtOffset);
                GeoApiPoly.ClonePolygon(tileUnitPolygon, false).ReverseDirection();

                extractedPattern.AddHole(tileUnitPolygon, false);

                var path = ShapeDrawHelper.CreatePath(tileUnitPolygon, coordinate);
                DrawerManager.DrawScheme.SetDefaultFillPaint(paint);
                // Each unit is filled with its tile's display colour on top of the default fill
                // paint settings.
                paint.Color = tileUnit.Tile.DisplayColor.ToColor();

                canvas.DrawPath(path, paint);

                // A texture is drawn only when the pattern has exactly one tile unit and textures
                // are visible. It is loaded from the first tile product's texture path, limited by
                // the larger of the unit's device width and height, and disposed right after
                // drawing.
                if (tilePattern.TileUnits.Count == 1)
                {
                    if (DrawerManager.ViewOption.TextureVisible)
                    {
                        var bounds = coordinate.LogicalToDevice(tileUnitPolygon.BoundingRect).ToRectF();
                        var width = (int)bounds.Width() + 1;
                        var height = (int)bounds.Height() + 1;
                        var maxLength = Math.Max(width, height);

                        var bitmap = BitmapHelper.FromFileLessThanSize(ProductHelper.GetTexturePath(tilePattern.TileProducts[0]), maxLength);
                        if (bitmap != null)
                        {
                            canvas.Save();
                            canvas.Translate(bounds.Left, bounds.Bottom);
                            canvas.DrawBitmap(bitmap, null, new Android.Graphics.Rect(0, 0, width, height), null);

                            canvas.Restore();
                            bitmap.Dispose();
                        }
                    }
                }
            }

            var gounds = ShapeDrawHelper.CreatePath(extractedPattern, coordinate);

            // The grout colour is the contrast of the first unit's colour, so the pattern needs at
            // least one tile unit.
            var color = tilePattern.TileUnits[0].Tile.DisplayColor.ToColor();

            DrawerManager.DrawScheme.SetDefaultStrokePaint(paint, null);
            paint.Color = color.GetContractColor();

            // With no grout width only the outlines are stroked; otherwise the grout region is
            // filled, and even-odd filling leaves the tile holes unpainted.
            if (tilePattern.GroutWidth == 0)
            {
                paint.SetStyle(Paint.Style.Stroke);

                canvas.DrawPath(gounds, paint);
            }
            else
            {
                paint.SetStyle(Paint.Style.Fill);

                gounds.SetFillType(Android.Graphics.Path.FillType.EvenOdd);

                canvas.DrawPath(gounds, paint);
            }


            canvas.Restore();
        }

        /// <summary>
        /// Random planks are measured by their thickness and other patterns by the shorter side of
        /// the pattern bounds; a pattern with neither always returns true. The size is compared
        /// with 8 device units converted to logical length: if 8 device units equal 5 logical
        /// units, a 30 by 20 pattern gives 20 &gt; 5 and returns true.
        /// </summary>
        public static bool NeedDrawTileCut(ITilePattern tilePattern, Coordinate coordinate)
        {
            double size;
            if (tilePattern.IsRandomPlank)
            {
                size = tilePattern.Thickness;
            }
            else if (tilePattern.PatternPolygon != null)
            {
                size = Math.Min(tilePattern.PatternPolygon.BoundingRect.Width, tilePattern.PatternPolygon.BoundingRect.Height);
            }
            else
            {
                return true;
            }

            var cutMinLineLength = 8;
            var lineMax = coordinate.DeviceToLogical((double)cutMinLineLength);

            return size > lineMax;
        }

        public static void DrawReplaceTile(Canvas context, IPlanRegion planRegion, ITilePattern tilePattern, Coordinate coordinate, Paint paint)
        {
            // Nothing is drawn without a pattern or when the region's assignment has no tile
            // replacements.
            if (tilePattern == null || !planRegion.AreaAssignment.HasTileReplacement)
            {
                return;
            }

            var tileRepalces = planRegion.AreaAssignment.TileReplacement;
            var vector1 = tilePattern.Vector1;
            // The lattice vectors are turned by the layout direction so that lattice positions
            // land in plan coordinates.
            vector1.Rotate(planRegion.LayoutDirection.Radian);
            var vector2 = tilePattern.Vector2;
            vector2.Rotate(planRegion.LayoutDirection.Radian);
            var basePoint = tilePattern.PatternPolygon.BoundingRect.BottomLeft;

            #region Draw Removed Tile

            context.Save();

            DrawerManager.DrawScheme.SetDefaultStrokePaint(paint, null);
            paint.Color = Color.Red;

            var removedPath = new Android.Graphics.Path();
            ShapeDrawHelper.BuildPath(planRegion.GeoRegion, removedPath, coordinate);
            removedPath.SetFillType(Android.Graphics.Path.FillType.EvenOdd);
            // All replacement tiles are clipped to the region, with holes excluded by even-odd
            // filling.
            context.ClipPath(removedPath);

            foreach (var tileRepalce in tileRepalces)
            {
                context.Save();

                var tilePos = tileRepalce.Key;
                // Each key gives lattice steps and a unit index: Position1 = 2 and Position2 = −1
                // place the unit at PatternPos + 2·vector1 − vector2. The unit polygon is first
                // rotated about the pattern's bottom-left corner, then shifted by patternPos minus
                // that corner.
                var patternPos = planRegion.PatternPos + vector1 * tilePos.Position1 + vector2 * tilePos.Position2;
                var tileUnit = tilePattern.GetTileUnit(tilePos.UnitIndex);
                var offset = patternPos - basePoint;
                var polygon = tileUnit.TileUnitPolygon;
                polygon.RotateAt(basePoint, planRegion.LayoutDirection);
                polygon.Offset(offset);

                var replaceProduct = tileRepalce.Value.Tile;
                // A replacement without a tile is painted white.
                var fillColor = replaceProduct == null ? Color.White : replaceProduct.DisplayColor.ToColor();

                DrawerManager.DrawScheme.SetDefaultFillPaint(paint);
                paint.Color = fillColor;
                var path = new Android.Graphics.Path();
                ShapeDrawHelper.BuildPath(polygon, path, coordinate);
                context.DrawPath(path, paint);

                context.Restore();
            }

            context.Restore();

            #endregion
        }
    }
}
