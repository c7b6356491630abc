/*
 * Draws a note shape on an Android canvas: an optional arrow from the note's label position to its
 * arrow position, then the label text one line at a time. DoDraw sets up the shared text paint
 * from the note's font and measures the comment through NoteExtender. It then converts the
 * computed text origin to device coordinates and stores it in the two cursor fields. DrawComment
 * walks the label lines: DrawProduct and DrawNormalString both draw at the cursor and move its Y
 * down by one text height. Lines written as #*@, #*#, #ID@ or #ID# become product
 * swatch-and-legend rows, with or without usage counts. DoDrawSelected draws only the highlighted
 * arrow and its handles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Graphics;
using Android.Text;
using Gartatec.Droid.Utils;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Modeling;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Utilities;

namespace Gartatec.Fep.Drawing
{
    /// <summary>
    /// Noteシェイプを描画するクラス
    /// </summary>
    public class NoteDrawer : ShapeDrawer
    {
        /// <summary>
        /// コメント文字列中の製品ID（使用数字付き）を表す正規表現
        /// </summary>
        private Regex _reg1 = new Regex(@"^#(.+)@$");

        /// <summary>
        /// コメント文字列中の製品ID（使用数字抜き）を表す正規表現
        /// </summary>
        private Regex _reg2 = new Regex(@"^#(.+)#$");

        /// <summary>
        /// 描画を行う現在位置を保持する
        /// </summary>
        private float _currentDrawPositionX;

        /// <summary>
        /// 製品描画時に使用する矩形
        /// </summary>
        private RectF _productRect;

        /// <summary>
        /// 製品,文字列描画時に使用するPaint
        /// </summary>
        private TextPaint _textPaint;

        /// <summary>
        /// Vertical counterpart of the X cursor; unlike X it is advanced by one text height after
        /// every drawn row, so successive rows stack downwards.
        /// </summary>
        private float _currentDrawPositionY;

        /// <summary>
        /// 初期化
        /// </summary>
        public NoteDrawer()
        {
            // Both objects are created once and then reset or overwritten on every draw call
            // rather than reallocated.
            _productRect = new RectF();
            _textPaint = new TextPaint();
        }

        /// <summary>
        /// Noteシェイプの描画
        /// </summary>
        protected override void DoDraw(Canvas canvas, IShape shape, Coordinate coordinate)
        {
            // The cast yields null for a shape that is not an INote, and note is dereferenced
            // below without a check, so this drawer expects only note shapes.
            var note = shape as INote;

            // 矢印描画
            DrawArrow(canvas, note, coordinate);

            // コメント用のpaint設定
            ConfigPaint(note, coordinate);

            // The paint must be configured before this measurement, since the measured size
            // depends on its text size and typeface; the result is converted to logical units for
            // the location lookup.
            var commentSize = NoteExtender.GetNoteCommentSize(note, _textPaint);

            // 描画の基準とする座標を取得
            Point2d textLocation = GetTextLocation(note, coordinate.DeviceToLogical(commentSize), coordinate);

            // 描画開始位置を設定
            _currentDrawPositionX = (float)textLocation.X;
            // Only the Y cursor changes while drawing; X stays at the left edge of the text block
            // for every row.
            _currentDrawPositionY = (float)textLocation.Y;

            // コメント文字列描画
            DrawComment(canvas, note, _textPaint);
        }

        /// <summary>
        /// 矢印の描画
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="note"></param>
        /// <param name="coordinate"></param>
        private void DrawArrow(Canvas canvas, INote note, Coordinate coordinate)
        {
            if (note.IsArrowVisible)
            {
                // The line runs from the note's label position to its arrow position.
                Point2d endPosition = note.ArrowPosition;
                Point2d arrowPosition = note.LabelPosition;

                // The arrow head length is a fixed 10 device pixels converted to logical units, so
                // it keeps the same on-screen size at any zoom.
                double endLength = coordinate.DeviceToLogical(10);

                DrawerManager.DrawScheme.SetDefaultFillPaint(Paint);
                DrawHelper.DrawLineWithArrow(canvas, arrowPosition, endPosition, endLength, coordinate, Paint);
            }
        }

        /// <summary>
        /// コメント文字列描画用のPaintの設定
        /// </summary>
        private void ConfigPaint(INote note, Coordinate coordinate)
        {
            // Reset clears whatever DrawProduct left on this shared paint during the previous
            // draw, so alignment, antialiasing and alpha are reapplied from scratch.
            _textPaint.Reset();
            _textPaint.AntiAlias = true;
            _textPaint.TextAlign = Paint.Align.Left;
            _textPaint.Alpha = DrawerManager.DrawScheme.Alpha;

            _textPaint.TextSize = DrawScheme.GetFontSize((FontSizeOption)(int)note.NoteFont.Size, coordinate);
            Typeface typeface = TypefaceUtil.GetTypeface(note.NoteFont.Name);
            // When no typeface is found for the font name, the paint keeps the default typeface
            // restored by Reset.
            if (typeface != null)
            {
                _textPaint.SetTypeface(typeface);
            }

            _textPaint.Color = note.NoteFont.Color.ToColor();
        }

        /// <summary>
        /// コメント文字列を描画
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="note"></param>
        /// <param name="paint"></param>
        private void DrawComment(Canvas canvas, INote note, Paint paint)
        {
            (List<IProduct> products, List<IAssignment> assignments, IEstimateArea estimateArea) =
                NoteExtender.GetEstimateAndAssignment(note);

            // コメント（改行区切り文字列）を一行毎に描画
            string[] strArray = Regex.Split(note.Label.Trim(), "\n");
            // Each trimmed line is tested whole. The exact #*@ and #*# checks must come before the
            // regexes, because "#*@" would also match _reg1 with the ID "*". For "#P12@", _reg1
            // captures "P12"; for "#P12#", _reg2 does.
            for (int i = 0; i < strArray.Length; i++)
            {
                var text = strArray[i];

                if (string.Equals(text, "#*@"))
                {
                    // 表現形式：#*@
                    // 全製品を、使用数字付きで表示
                    foreach (IProduct product in products)
                    {
                        // One row per product; an empty product list draws nothing for this line.
                        DrawProduct(canvas, paint, note.NoteFont, product, estimateArea, assignments, true);
                    }
                }
                else if (string.Equals(text, "#*#"))
                {
                    // 表現形式：#*#
                    // 全製品を、使用数字抜きで表示
                    foreach (IProduct product in products)
                    {
                        DrawProduct(canvas, paint, note.NoteFont, product, estimateArea, assignments, false);
                    }
                }
                else if (_reg1.IsMatch(text))
                {
                    // 表現形式：#ID@
                    // 指定した製品を使用数字付きで一つ、表示
                    string productID = _reg1.Match(text).Groups[1].ToString();

                    // Only the first product whose FepID equals the captured ID is drawn, even
                    // when several share it.
                    var targetProduct = products.FirstOrDefault(p => p.FepID.Equals(productID));
                    if (targetProduct != null)
                    {
                        DrawProduct(canvas, paint, note.NoteFont, targetProduct, estimateArea, assignments, true);
                    }
                    else
                    {
                        // An unknown ID falls back to drawing the marker line literally, for
                        // example "#P12@".
                        DrawNormalString(canvas, text, paint);
                    }
                }
                else if (_reg2.IsMatch(text))
                {
                    // 表現形式：#ID#
                    // 指定した製品を使用数字抜きで一つ、表示
                    string productID = _reg2.Match(text).Groups[1].ToString();

                    var targetProduct = products.FirstOrDefault(p => p.FepID.Equals(productID));
                    if (targetProduct is not null)
                    {
                        DrawProduct(canvas, paint, note.NoteFont, targetProduct, estimateArea, assignments, false);
                    }
                    else
                    {
                        DrawNormalString(canvas, text, paint);
                    }
                }
                else
                {
                    // Any line that fits no marker pattern, including an empty line between
                    // others, takes one row as plain text.
                    DrawNormalString(canvas, text, paint);
                }
            }
        }

        /// <summary>
        /// 製品配置を描画
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="paint"></param>
        /// <param name="font"></param>
        /// <param name="product"></param>
        /// <param name="estimateArea"></param>
        /// <param name="assignments"></param>
        /// <param name="isUsages"></param>
        private void DrawProduct(Canvas canvas, Paint paint, ModelFont font, IProduct product,
            IEstimateArea estimateArea, List<IAssignment> assignments, bool isUsages = false)
        {
            // The text size is captured before Reset clears it; it is reused as the swatch side,
            // the legend's text size and its horizontal offset.
            float textSize = paint.TextSize;
            canvas.Save();
            // The swatch is a square of side textSize whose top-left corner is at the cursor.
            _productRect.Set(_currentDrawPositionX, _currentDrawPositionY, _currentDrawPositionX + textSize,
                _currentDrawPositionY + textSize);

            // Reset discards the note's text settings on the shared paint; text properties are
            // rebuilt below, and later plain rows use the paint as this method leaves it.
            paint.Reset();

            // フィルを描画
            paint.SetStyle(Paint.Style.Fill);
            paint.Color = product.DisplayColor.ToColor();
            canvas.DrawRect(_productRect, paint);

            // 線を描画
            paint.Color = Color.Black;
            paint.SetStyle(Paint.Style.Stroke);
            // Redrawing the same rectangle as a stroke gives the filled swatch a black border.
            canvas.DrawRect(_productRect, paint);

            // 文字列描画
            Typeface typeface = TypefaceUtil.GetTypeface(font.Name);
            paint.Reset();
            paint.AntiAlias = true;
            paint.TextSize = textSize;
            paint.SetTypeface(typeface);
            paint.Color = font.Color.ToColor();

            // The two leading spaces separate the legend from the swatch.
            string legend = "  ";

            if (isUsages)
            {
                // Usage comes from the estimate area when one exists; otherwise it is derived from
                // the assignment list.
                if (estimateArea != null)
                {
                    legend += ProductUtils.GetProductLegendWithUsage(estimateArea, product);
                }
                else
                {
                    legend += ProductUtils.GetProductLegendWithUsage(product, assignments);
                }
            }
            else
            {
                legend += ProductUtils.GetProductLegend(product);
            }

            // The legend starts at the swatch's right edge with its baseline at the swatch's
            // bottom, so the text sits beside the square.
            canvas.DrawText(legend, _currentDrawPositionX + textSize, _currentDrawPositionY + textSize, paint);
            canvas.Restore();

            // The advance is measured with the rebuilt paint, which has the same text size as the
            // note text.
            _currentDrawPositionY += (float)PaintExtensions.GetTextHeight(paint);
        }

        /// <summary>
        /// 普通の文字列を描画
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="label"></param>
        /// <param name="paint"></param>
        private void DrawNormalString(Canvas canvas, string label, Paint paint)
        {
            // Adding TextSize turns the cursor, which marks the row's top, into a baseline,
            // matching the row layout of DrawProduct.
            canvas.DrawText(label, _currentDrawPositionX,
                _currentDrawPositionY + paint.TextSize, paint);

            _currentDrawPositionY += (float)PaintExtensions.GetTextHeight(paint);
        }

        /// <summary>
        /// 描画用テキストの座標を取得する。
        /// </summary>
        /// <param name="note">対象シェイプ</param>
        /// <param name="size">テキストサイズ(論理座標)</param>
        /// <param name="coordinate">座標変換オブジェクト</param>
        /// <returns>テキスト開始座標</returns>
        private Point2d GetTextLocation(INote note, Size2d size, Coordinate coordinate)
        {
            Point2d textLocation = NoteExtender.GetTextLocation(note, size);

            // NoteExtender works in logical units; the cursor fields are in device units, hence
            // the conversion.
            return coordinate.LogicalToDevice(textLocation);
        }

        /// <summary>
        /// 選択されたNoteを描画
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="shape"></param>
        /// <param name="layerContext"></param>
        protected override void DoDrawSelected(Canvas canvas, IShape shape, LayerContext layerContext)
        {
            // Unlike DoDraw, the label text is not drawn here, and nothing is drawn when the arrow
            // is hidden.
            Coordinate coordinate = layerContext.Coordinate;
            var note = shape as INote;

            // 矢印描画
            if (note.IsArrowVisible)
            {
                Point2d endPosition = note.ArrowPosition;
                Point2d arrowPosition = note.LabelPosition;

                double endLength = coordinate.DeviceToLogical(10);

                DrawerManager.DrawScheme.SetSelectedIAnnotationPaint(Paint);
                DrawHelper.DrawLineWithArrow(canvas, arrowPosition, endPosition, endLength, coordinate, Paint);

                // Handles are drawn only inside the visible-arrow branch, after the highlighted
                // line.
                var handles = HandleHelper.GetNoteHandle(note);
                foreach (Handle handle in handles)
                {
                    handle.Draw(canvas, coordinate);
                }
            }
        }
    }
}
